using System;
using System.ComponentModel;

namespace Cysaren.Shell
{
	/// <summary>
	/// The ContextMenuItemSelectedEventArgs contains data for the ContextMenuItemSelected event.
	/// </summary>
	[Description( "The ContextMenuItemSelectedEventArgs contains data for the ContextMenuItemSelected event." )]
	public class ContextMenuItemSelectedEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ContextMenuItemSelectedEventArgs( string aCommand )
		{
			m_Command = aCommand;
		}

		private string m_Command;

		/// <summary>
		/// Selected command.
		/// </summary>
		public string Command
		{
			get
			{
				return m_Command;
			}
		}

		/// <summary>
		/// Defaults to false, so the command is not executed unless a handler sets this to true;
		/// this is the opposite default to BeforeShellCommandEventArgs.
		/// </summary>
		private bool m_ExecuteCommand;

		/// <summary>
		/// Execute the command.
		/// </summary>
		public bool ExecuteCommand
		{
			get
			{
				return m_ExecuteCommand;
			}
			set
			{
				m_ExecuteCommand = value;
			}
		}
	}
}
