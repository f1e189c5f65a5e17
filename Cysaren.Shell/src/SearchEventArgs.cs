using System;

namespace Cysaren.Shell
{
	/// <summary>
	/// Progress report for a running search. Only MatchCount can change after construction; the
	/// file, folder and percentage are fixed.
	/// </summary>
	public class SearchProgressChangedEventArgs : EventArgs
	{
		/// <summary>
		/// This overload reports no estimate, so the percentage is 0.
		/// </summary>
		public SearchProgressChangedEventArgs(string p_LastSeenFile, string p_CurrentFolder)
			: this(p_LastSeenFile, p_CurrentFolder, 0)
		{
		}
		public SearchProgressChangedEventArgs(string p_LastSeenFile, string p_CurrentFolder, int p_PercentageEstimated)
		{
			m_CurrentFolder = p_CurrentFolder;
			m_LastFileSeen = p_LastSeenFile;
			m_PercentageEstimated = p_PercentageEstimated;
		}

		public string LastFileSeen { get { return m_LastFileSeen; } }
		public string CurrentFolder { get { return m_CurrentFolder; } }
		public int PercentageEstimated { get { return m_PercentageEstimated; } }
		public int MatchCount { get { return m_MatchCount; } set { m_MatchCount = value; } }

		private readonly string m_LastFileSeen;
		private readonly string m_CurrentFolder;
		private readonly int m_PercentageEstimated;
		private int m_MatchCount;
	}


	/// <summary>
	/// Holds event information after an exception occurred during a file's search. Indicate by setting ExceptionHandled to true
	/// if the exception was handled and that search should continue at the following file. Keep ExceptionHandled false (default) to
	/// throw exception outside of file enumeration process.
	/// </summary>
	public class SearchExceptionEventArgs : EventArgs
	{
		public SearchExceptionEventArgs(Exception p_Exception, string p_CurrentFileFullPath)
		{
			m_Exception = p_Exception;
			m_CurrentFileFullPath = p_CurrentFileFullPath;
		}

		public Exception Exception { get { return m_Exception; } }
		public string CurrentFile { get { return m_CurrentFileFullPath; } }
		/// <summary>
		/// This is false by default, so the exception leaves the enumeration unless a handler sets
		/// it to true.
		/// </summary>
		public bool ExceptionHandled { get { return m_ExceptionHandled; } set { m_ExceptionHandled = value; } }
		/// <summary>
		/// Per default exceptions are only worthy of the folder/file for which they were thrown and
		/// not considered permanent to following folders/files. If this property is set, the exception
		/// is considered permanent and enumeration will fail (assuming the exception is thrown again).
		/// Search exceptions are always handled, handled case only indicates that the search shouldn't
		/// be terminate but continue at the next folder/file.
		/// </summary>
		public bool ExceptionPermanent { get { return m_ExceptionPermanent; } set { m_ExceptionPermanent = value; } }
		private readonly Exception m_Exception;
		private readonly string m_CurrentFileFullPath;
		private bool m_ExceptionHandled;
		private bool m_ExceptionPermanent;
	}

	/// <summary>
	/// Carries one list item to event handlers. The item cannot be replaced after construction.
	/// </summary>
	public class ItemEventArgs<LIST_ITEM> : EventArgs
		where LIST_ITEM : IListBaseItem
	{
		public ItemEventArgs(LIST_ITEM aItem)
		{
			m_Item = aItem;
		}

		public LIST_ITEM Item { get { return m_Item; } }

		private LIST_ITEM m_Item;
	}

	public class AddItemEventArgsBase<LIST_ITEM> : ItemEventArgs<LIST_ITEM>
		where LIST_ITEM : IListBaseItem
	{
		public AddItemEventArgsBase(LIST_ITEM aItem)
			: base(aItem)
		{
		}

		/// <summary>
		/// This defaults to true, so an item is added unless a handler explicitly sets it to false.
		/// </summary>
		public bool CanAdd { get { return m_CanAdd; } set { m_CanAdd = value; } }

		private bool m_CanAdd = true;
	}

	/// <summary>
	/// Add-approval data for file items; whether the file is added follows CanAdd from the base
	/// class.
	/// </summary>
	public class AddFileItemEventArgs : AddItemEventArgsBase<FileListItem>
	{
		public AddFileItemEventArgs(FileListItem aItem)
			: base(aItem)
		{
		}
	}

}
