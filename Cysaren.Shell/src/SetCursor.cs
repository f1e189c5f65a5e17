using System;
using System.Windows.Forms;

namespace Cysaren.Shell
{
	/// <summary>
	/// SetCursor sets and resets the cursor in a using block.
	/// </summary>
	public sealed class SetCursor : IDisposable
	{
		private Cursor m_OldCursor;


		/// <summary>
		/// Sets the cursor to a wait cursor.
		/// </summary>
		public SetCursor()
			: this(Cursors.WaitCursor)
		{
		}


		/// <summary>
		/// Sets the cursor to the specified cursor.
		/// </summary>
		public SetCursor(Cursor p_NewCursor)
		{
			// The previous cursor is captured so Dispose can restore it; nesting works when
			// instances are disposed in reverse order.
			m_OldCursor = Cursor.Current;
			Cursor.Current = p_NewCursor;
		}


		/// <summary>
		/// Resets the cursor to the previous cursor.
		/// </summary>
		public void Dispose()
		{
			Cursor.Current = m_OldCursor;
		}
	}
}
