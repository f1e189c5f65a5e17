// Stand-in for the look-and-feel types of the library's look-and-feel assembly, which no registry serves.
// The print helpers only hand a look and feel on to the absent printing library's preview.
namespace DevExpress.LookAndFeel {
	public class UserLookAndFeel {
	}
	public interface ISupportLookAndFeel {
		UserLookAndFeel LookAndFeel { get; }
	}
}
