// Plain stand-in for the editor's user interface managers (PHPEdit.UserInterface) and the PHPEdit.P entry
// through which scripts reach them; no window or dialog is shown.
namespace PHPEdit.UserInterface {
    public interface IPHPEditCommonDialogsManager {
    }

    public interface IPHPEditUserInterfaceManager {
        IPHPEditCommonDialogsManager CommonDialogs { get; }
    }

    class CommonDialogsManager : IPHPEditCommonDialogsManager {
    }

    class UserInterfaceManager : IPHPEditUserInterfaceManager {
        readonly IPHPEditCommonDialogsManager commonDialogs = new CommonDialogsManager();

        public IPHPEditCommonDialogsManager CommonDialogs {
            get { return commonDialogs; }
        }
    }
}

namespace PHPEdit {
    using PHPEdit.UserInterface;

    public static class P {
        static readonly IPHPEditUserInterfaceManager userInterface = new UserInterfaceManager();

        public static IPHPEditUserInterfaceManager UserInterface {
            get { return userInterface; }
        }
    }
}
