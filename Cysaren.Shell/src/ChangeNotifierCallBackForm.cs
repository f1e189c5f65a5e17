/*
 * Forwards the shell notification message to its ShellChangeNotifier, then lets the base form
 * process every message as usual.
 */
using System.Windows.Forms;

namespace Cysaren.Shell
{
    internal sealed class ChangeNotifierCallBackForm : Form
    {
        private ShellChangeNotifier ChangeNotifier;

        public ChangeNotifierCallBackForm(ShellChangeNotifier c)
        {
            ChangeNotifier = c;
        }

        protected override void WndProc(ref Message message)
        {
            if (message.Msg == ShellChangeNotifier.CYSAREN_SHELL_NOTIFICATION_MESSAGE)
            {
                ChangeNotifier.HandleMessage(ref message);
            }
            base.WndProc(ref message);
        }
    }
}
