// Stands in for the PHP runtime's PHP.Core.Reflection namespace, which PHPEditPHPLibrary.Dynamic imports: only the base of the
// objects a script creates, which nothing here uses yet.
namespace PHP.Core.Reflection {
    public abstract class DObject {
    }
}
