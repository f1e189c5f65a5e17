/*
 * Form that receives a shell context menu's window messages and passes owner-draw, popup-init and
 * menu-char messages to the menu's IContextMenu2 handler.
 */
using System.Windows.Forms;

namespace Cysaren.Shell
{
	sealed class ContextMenuCallBackForm: Form
	{
		public ContextMenuCallBackForm(IContextMenu c)
		{
			// The cast yields null when the menu lacks IContextMenu2, and forwarding is then
			// skipped.
			m_ShellContextMenu = c as IContextMenu2;
		}
		
		protected override void WndProc(ref Message message)
		{
			try
			{
				switch( (ShellApi.WM)message.Msg )
				{
				case ShellApi.WM.DRAWITEM:
				case ShellApi.WM.MEASUREITEM:
				case ShellApi.WM.INITMENUPOPUP:
				case ShellApi.WM.MENUCHAR:
					if( m_ShellContextMenu != null )
					{
						m_ShellContextMenu.HandleMenuMsg(message.Msg, message.WParam.ToInt32(),
						                                 message.LParam.ToInt32());
					}
					break;
				// MENUSELECT gets no extra handling here and still reaches default processing.
				case ShellApi.WM.MENUSELECT:
					break;
				}
			}
			finally
			{
				// DRAWITEM and MEASUREITEM stop here; all other messages, including the forwarded
				// ones, still go to base.WndProc.
				if( message.Msg !=
				          (int)ShellApi.WM.DRAWITEM && message.Msg !=
				          (int)ShellApi.WM.MEASUREITEM )
				{
					base.WndProc(ref message);
				}
			}
		}

		private IContextMenu2 m_ShellContextMenu;
	}
}
