using System;
using System.ComponentModel;

namespace Cysaren.Shell
{
	/// <summary>
	/// The BeforeShellCommandEventArgs contains data for the BeforeShellCommand event.
	/// </summary>
	[Description( "The BeforeShellCommandEventArgs contains data for the BeforeShellCommand event." )]
	public class BeforeShellCommandEventArgs : EventArgs
	{
		private string m_Verb;
		private PathCollection m_Paths;

		/// <summary>
		/// Shell verb.
		/// </summary>
		public string Verb
		{
			get
			{
				return m_Verb;
			}
		}

		/// <summary>
		/// Paths / object.
		/// </summary>
		public PathCollection Paths
		{
			get
			{
				return m_Paths;
			}
		}

		/// <summary>
		/// Execute the shell command.
		/// </summary>
		public bool ExecuteShellCommand
		{
			get
			{
				return m_ExecuteShellCommand;
			}
			set
			{
				m_ExecuteShellCommand = value;
			}
		}
		/// <summary>
		/// Defaults to true, so the command runs unless a handler sets this to false.
		/// </summary>
		private bool m_ExecuteShellCommand = true;

		/// <summary>
		/// Constructor.
		/// </summary>
		public BeforeShellCommandEventArgs( string verb, PathCollection paths )
		{
			// Both values are stored as given, with no null check or copy.
			m_Verb = verb;
			m_Paths = paths;
		}
	}
}
