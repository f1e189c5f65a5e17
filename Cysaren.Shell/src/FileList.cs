namespace Cysaren.Shell
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Security.Permissions;

    using Cysaren.Shell.Utils;

    /// <summary>
    /// A list of files and folders which may reside in different folders and can be filled by a search operation.
    /// </summary>
    [ToolboxBitmap(typeof(Resfinder), "Cysaren.Shell.Resources.CysarenShellFileList16.gif")]
    [Description("Use the Filelist if you want to search for files or folders within a specific path. You can also display several files residing in different folders, and allow the user to use drag&drop operations to manage the files.")]
    public class FileList : CustomFileList<FileListItem>, IFileMatcher
    {
        #region Private / Internal Member Variables

        internal const int NUM_ITEM_DETAILS = 4;
        private SearchOptions m_SearchOptions;
        private FileSearcher m_FileSearcher;

        private int m_PreserveSortColumn;

        private int m_TotalFileCount;
        private Int64 m_TotalFileSize;
        #endregion

        #region Public Events

        /// <summary>
        /// Register to this event if you want to further investigate the files the component examines.
        /// In the 'FileMatchEventArgs' you have access to the Filename and can explicitly specify whether the file matches, e.g. after you performed a pattern match within the data of the file.
        /// </summary>
        [Category("ShellBrowser")]
        [Description("Register to this event if you want to further investigate the files the component examines.In the 'FileMatchEventArgs' you have access to the Filename and can explicitly specify whether the file matches, e.g. after you performed a pattern match within the data of the file.")]
        public event EventHandler<FileMatchEventArgs> SearchFileMatches;

        /// <summary>
        /// This event is fired when a search operation is complete, has been cancelled, or an error has been thrown.
        /// </summary>
        [Category("ShellBrowser")]
        [Description("This event is fired when a search operation is complete, has been cancelled, or an error has been thrown.")]
        public event EventHandler<SearchCompletedEventArgs> SearchCompleted;

        /// <summary>
        /// This event is fired everytime the progress of the searcher changes, that is, when new items are filled to the FileList.
        /// </summary>
		[Category("ShellBrowser")]
        [Description("This event is fired everytime the progress of the searcher changes, that is, when new items are filled to the FileList.")]
       public event EventHandler<SearchProgressChangedEventArgs> SearchProgressChanged;

        /// <summary>
        /// This event is fired when a shell command is to be executed, ie. via the context menu
        /// It is possible to permit the execution of the shell command by modifying the BeforeShellCommandEventArgs
        /// </summary>
        [Category("ShellBrowser")]
        [Description("This event is fired when a shell command is to be executed, ie. via the context menuIt is possible to permit the execution of the shell command by modifying the BeforeShellCommandEventArgs")]
        public event EventHandler<BeforeShellCommandEventArgs> BeforeShellCommand
        {
            add { ShellBrowser.BeforeShellCommand += value; }
            remove { ShellBrowser.BeforeShellCommand -= value; }
        }

        /// <summary>
        /// This event is fired everytime an exception occurs when a single item is processed during the search process.
        /// It is possible to handle or ignore the exception and mark this in the SearchExceptionEventArgs
        /// If e.g. the exception is permanent and is left unhandled the search will cancel, a FileList.SearchCompleted event will immediately follow which passes the Exception in the event args again, so it can be finally handled.
        /// </summary>
        [Description("This event is fired everytime an exception occurs when a single item is processed during the search process. It is possible to handle or ignore the exception and mark this in the SearchExceptionEventArgs If e.g. the exception is permanent and is left unhandled the search will cancel, a FileList.SearchCompleted event will immediately follow which passes the Exception in the event args again, so it can be finally handled.")]
        [Category("ShellBrowser")]
        public event EventHandler<SearchExceptionEventArgs> SearchExceptionOccurred;

        /// <summary>
        /// This event is fired if the columns have just been freshly initialized.
        /// </summary>
        [Description("This event is fired if the columns have just been freshly initialized.")]
        [Category("ShellBrowser")]
        public event EventHandler InitColumns;

        #endregion

        #region Public Methods / Properties


        /// <summary>
        /// The SearchOptions are used to set different options before calling the Search method.
        /// </summary>
        [Category("ShellBrowser")]
        [Description("The SearchOptions are used to set different options before calling the Search method.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SearchOptions SearchOptions
        {
            get { return m_SearchOptions; }
            set
            {
                if (value == null) throw new ArgumentNullException("SearchOptions");
                m_SearchOptions = value;
            }
        }

        /// <summary>
        /// Set this property to true if you like the component should be automatically refreshed, if a file or folder is renamed, added,removed or its attributes changed.
        /// </summary>
        [Category("ShellBrowser")]
        [DefaultValue(false)]
        [Description("Set this property to true if you like the component should be automatically refreshed, if a file or folder is renamed, added,removed or its attributes changed.")]
        public bool AutomaticRefresh
        {
            get { return ShellChangeNotifier.Enabled; }
            set { ShellChangeNotifier.Enabled = value; }
        }

        /// <summary>
        /// These three handlers keep TotalFileCount and TotalFileSize in step with the items. Every
        /// add must be matched by a remove or a clear, or the totals drift.
        /// </summary>
        private void FileList_AddItem(object sender, AddItemEventArgsBase<FileListItem> e)
        {
            m_TotalFileCount += e.Item.FileCount;
            m_TotalFileSize += e.Item.FileSize;
        }

        void FileList_RemoveItem(object sender, ItemEventArgs<FileListItem> e)
        {
            m_TotalFileCount -= e.Item.FileCount;
            m_TotalFileSize -= e.Item.FileSize;
        }

        void FileList_ClearItems(object sender, EventArgs e)
        {
            m_TotalFileSize = 0;
            m_TotalFileCount = 0;
        }

        /// <summary>
        /// This property returns the number of files in the FileList. If the FileList contains folders the files in those particular folders are also counted.
        /// </summary>
        [Category("ShellBrowser")]
        [Description("This property returns the number of files in the FileList. If the FileList contains folders the files in those particular folders are also counted.")]
        public int TotalFileCount
        {
            get { return m_TotalFileCount; }
        }

        /// <summary>
        /// This property returns the size of all files in the FileList. If the FileList contains folders, the foldersize is determined recursively.
        /// </summary>
        [Category("ShellBrowser")]
        [Description("This property returns the size of all files in the FileList. If the FileList contains folders, the foldersize is determined recursively.")]
        public long TotalFileSize
        {
            get { return m_TotalFileSize; }
        }

        /// <summary>
        /// Initializes a new instance of the FileList class.
        /// </summary>
        public FileList()
        {
            SearchOptions = new SearchOptions();
            AddItem += new EventHandler<AddItemEventArgsBase<FileListItem>>(FileList_AddItem);
            RemoveItem += new EventHandler<ItemEventArgs<FileListItem>>(FileList_RemoveItem);
            ClearItems += new EventHandler<EventArgs>(FileList_ClearItems);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the FileList and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // A running search is cancelled before disposal so the worker does not keep delivering
            // results to a disposed control.
            if (m_FileSearcher != null)
            {
                m_FileSearcher.Cancel();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Compare two LIST_ITEM objects with their ItemIdList with each other.
        /// User added columns will be compared by the Text property of the ShellListItems.
        /// </summary>
        /// <param name="x">a FileListItem</param>
        /// <param name="y">a FileListItem</param>
        /// <returns>the result of the comparison according to the sort column and order</returns>
        [Description("Compare two LIST_ITEM objects with their ItemIdList with each other. User added columns will be compared by the Text property of the ShellListItems.")]
        public override int Compare(Object x, Object y)
        {
            // A negative SortColumn means unsorted, and every pair is reported as equal.
            if (SortColumn < 0) return 0;

            FileListItem objX = x as FileListItem;
            FileListItem objY = y as FileListItem;
            if (objX == null || objY == null) return 0;

            // Column 1 ("In Folder") and any column past the initialized ones have no shell column
            // behind them. These, and items whose ID list is invalid, are compared by sub-item
            // text instead.
            if (SortColumn < NumColumns &&
                SortColumn != 1 &&
                !objX.RelativeItemIdList.IsInvalid && !objY.RelativeItemIdList.IsInvalid)
            {
                // The shell columns are numbered without the extra "In Folder" column, which this
                // list inserts at index 1. Indices above 1 are shifted down by one. For example,
                // list column 3 becomes shell column 2.
                int sortCol = SortColumn > 1 ? SortColumn - 1 : SortColumn;
                // The relative ID lists are compared from the desktop folder, so the browser is
                // pointed there before CompareIDs is called. This changes the ShellBrowser's
                // current folder as a side effect.
                ShellBrowser.SpecialFolder = ShellFolder.Desktop;
                if (Sorting == SortOrder.Ascending)
                {
                    return ShellBrowser.CompareIDs(objX.RelativeItemIdList, objY.RelativeItemIdList, sortCol);
                }
                else
                {
                    return ShellBrowser.CompareIDs(objY.RelativeItemIdList, objX.RelativeItemIdList, sortCol);
                }

            }
            else
            {
                // Items whose details are not filled in yet may have fewer sub-items than the sort
                // column needs. They compare as equal instead of throwing.
                if (SortColumn >= objX.SubItems.Count || SortColumn >= objY.SubItems.Count)
                    return 0;
                if (Sorting == SortOrder.Ascending)
                {
                    return objX.SubItems[SortColumn].Text.CompareTo(objY.SubItems[SortColumn].Text);
                }
                else
                {
                    return objY.SubItems[SortColumn].Text.CompareTo(objX.SubItems[SortColumn].Text);
                }
            }
        }

        /// <summary>
        /// Adds a new item to the custom file list
        /// </summary>
        /// <param name="p_Path">Path which should be added. Need to be a valid directory name or file path</param>
        /// <param name="p_Checked">checked state of the new item</param>
        /// <returns>new item object added</returns>
        public FileListItem Add(string p_Path, bool p_Checked)
        {
            FileListItem item = Add(p_Path, p_Checked, false);
            // Runs only when a control connector exists and checkboxes are shown, so the connected
            // control also learns the new item's checked state.
            if (ShellControlConnector != null && this.CheckBoxes)
            {
                CheckBoxHit(item.Path);
            }
            return item;
        }

        /// <summary>
        /// Search files specified by existing path, considering the settings specified in the SearchOptions property.
        /// </summary>
        /// <param name="p_Path">A path. Existence will be check.</param>
        public void Search(string p_Path)
        {
            Search(p_Path, false);
        }

        /// <summary>
        /// Search files specified by existing path, considering the settings specified in the SearchOptions property. 
        /// </summary>
        /// <param name="p_Path">A path. Existence will be check</param>
        /// <param name="p_Estimate">Whether the searcher should use estimation</param>
        public void Search(string p_Path, bool p_Estimate)
        {
            if (!System.IO.Directory.Exists(p_Path))
            {
                throw new ArgumentException("No valid, existing directory passed as p_Path parameter");
            }
            string[] paths = { p_Path };
            Search(paths, p_Estimate);
        }

        /// <summary>
        /// Search files specified by existing paths, considering the settings specified in the SearchOptions property. 
        /// Please specify the 'p_Paths' parameter with a non empty string array.
        /// </summary>
        /// <param name="p_Paths">Existing paths. Existence will be checked</param>
        public void Search(string[] p_Paths)
        {
            Search(p_Paths, false);
        }

        /// <summary>
        /// Search files specified by existing paths, considering the settings specified in the SearchOptions property. 
        /// Please specify the 'p_Paths' parameter with a non empty string array.
        /// </summary>
        /// <param name="p_Paths">Existing paths. Existence will be checked</param>
        /// <param name="p_Estimate">Whether the searcher should use estimation</param>
        public void Search(string[] p_Paths, bool p_Estimate)
        {
            // Every path is checked before any state changes. One bad entry throws
            // ArgumentException before the notifier or the searcher is touched. A null array
            // throws before the loop starts.
            foreach (string path in p_Paths)
            {
                if (!System.IO.Directory.Exists(path))
                {
                    throw new ArgumentException(
                        "No valid, existing directory passed as p_Paths parameter");
                }
            }
            // The watched directories are replaced with the current search paths, and recursion
            // follows the search option. The Change handler is subscribed once, however many
            // searches run.
            if (AutomaticRefresh)
            {
                ShellChangeNotifier.Directories.Clear();
                foreach (string path in p_Paths)
                {
                    ShellChangeNotifier.Directories.Add(path);
                }
                ShellChangeNotifier.Recursive = SearchOptions.RecursiveSearch;
                ShellChangeNotifier.Change -= new EventHandler<ChangeNotificationEventArgs>(ShellChangeNotifier_Change);
                ShellChangeNotifier.Change += new EventHandler<ChangeNotificationEventArgs>(ShellChangeNotifier_Change);
            }

            // The sort column is saved here and put back in WorkerSearchCompleted once the results
            // are in.
            m_PreserveSortColumn = SortColumn;

            // A search still running is cancelled, and its worker's reports no longer reach this
            // list, so they cannot take from or clear the new searcher's queue.
            if (m_FileSearcher != null)
            {
                m_FileSearcher.Cancel();
                m_FileSearcher.Worker.ProgressChanged -= WorkerSearchProgressChanged;
                m_FileSearcher.Worker.RunWorkerCompleted -= WorkerSearchCompleted;
            }

            BackgroundWorker worker = new BackgroundWorker
                                          {
                                              WorkerReportsProgress = true,
                                              WorkerSupportsCancellation = true
                                          };
            worker.ProgressChanged += WorkerSearchProgressChanged;
            worker.RunWorkerCompleted += WorkerSearchCompleted;
            // A request for estimation is passed to the searcher as 2, and no estimation as 0.
            byte estimate = p_Estimate ? (byte)2 : (byte)0;
            m_FileSearcher = new FileSearcher(
                m_SearchOptions, p_Paths, worker, this, estimate);
            // Per-item exceptions from the searcher are forwarded to this control's
            // SearchExceptionOccurred event, with the searcher as sender.
            m_FileSearcher.SearchExceptionOccurred += new EventHandler<SearchExceptionEventArgs>(m_FileSearcher_SearchExceptionOccurred);
            m_FileSearcher.Start();

        }

        void m_FileSearcher_SearchExceptionOccurred(object sender, SearchExceptionEventArgs e)
        {
            if (SearchExceptionOccurred != null)
            {
                SearchExceptionOccurred(sender, e);
            }
        }

        /// <summary>
        /// Handles shell change notifications for the searched directories
        /// </summary>
        /// <param name="sender">the change notifier</param>
        /// <param name="e">ChangeNotificationEventArgs</param>
        internal void ShellChangeNotifier_Change(object sender, ChangeNotificationEventArgs e)
    {
        IFileMatcher fm = this;
        // Skips the rename, delete and create events selected by this mask when the options ask
        // for files only. The mask value is taken as it stands and is not broken down into its
        // events.
        if (((int)e.Event & 135192) != 0 && m_SearchOptions.FilesOnly)
        {
            return;
        }
        switch (e.Event)
        {
            case NotificationEvents.FolderRename:
            case NotificationEvents.FileRename:
                {
                    // A rename is handled as a remove of the old path followed by a re-check of
                    // the new path. A renamed item that no longer matches therefore drops out of
                    // the list.
                    Remove(e.Path1);
                    if (fm.FileMatches(m_SearchOptions, e.Path2))
                        Add(e.Path2); break;
                }
            case NotificationEvents.FolderDelete:
                Remove(e.Path1);
                break;
            case NotificationEvents.FileDelete:
                Remove(e.Path1);
                break;
            case NotificationEvents.FileCreate:
            case NotificationEvents.FolderCreate:
            case NotificationEvents.AttributesChange:
                {
                    if (fm.FileMatches(m_SearchOptions, e.Path1))
                    {
                        // With duplicates allowed, Add would not stop a second entry, so the path
                        // is looked up first. Without that check, each create or attribute change
                        // on an existing item would add another row.
                        if (AllowDuplicates)
                        {
                            if (ReturnItemInList(e.Path1) == null)
                                Add(e.Path1);
                        }
                        else
                        {
                            Add(e.Path1);
                        }
                    }
                    break;
                }

            // Content changes, free-space changes and folder updates leave the list's membership
            // as it is, so they are ignored on purpose.
            case NotificationEvents.DriveSpaceChange:
            case NotificationEvents.FileChange:
            case NotificationEvents.FolderUpdate:
                break;
            default:
                break;
        }
    }

        /// <summary>
        /// Stops the current search operation cancelling the procress.
        /// </summary>
        public void SearchCancel()
        {
            if (m_FileSearcher != null)
            {
                m_FileSearcher.Cancel();
            }
        }

        internal void WorkerSearchProgressChanged(object sender, ProgressChangedEventArgs arguments)
        {
            SearchProgressChangedEventArgs eventArgs =
                arguments.UserState as SearchProgressChangedEventArgs;
            // Found files are taken from the searcher's queue only when this report holds matches.
            // BeginUpdate and EndUpdate wrap the batch so the list redraws once for the whole
            // batch.
            if (eventArgs.MatchCount > 0)
            {
                BeginUpdate();
                // The cast above yields null if UserState is not a SearchProgressChangedEventArgs.
                // In that case, reading MatchCount throws.
                m_FileSearcher.DequeueAllFilesAvailableTo(this);
                EndUpdate();
            }
            OnSearchProgressChanged(eventArgs);
        }


        internal void WorkerSearchCompleted(object sender, RunWorkerCompletedEventArgs arguments)
        {
            SearchCompletedEventArgs eventArgs = null;
            // On error the queue is neither flushed nor cleared. On cancel, queued results are
            // thrown away. Only a normal completion moves the remaining queued files into the
            // list.
            if (arguments.Error != null)
            {
                eventArgs = new SearchCompletedEventArgs(arguments.Error);
            }
            else
                if (arguments.Cancelled)
                {
                    eventArgs = new SearchCompletedEventArgs(arguments.Cancelled);
                    m_FileSearcher.ClearQueueOfFoundFiles();
                }
                else
                {
                    m_FileSearcher.DequeueAllFilesAvailableTo(this);
                    eventArgs = new SearchCompletedEventArgs();
                }
            // -1 marks "nothing saved", so the stored column is restored once and not again on a
            // later completion.
            if (m_PreserveSortColumn >= 0)
            {
                SortColumn = m_PreserveSortColumn;
                m_PreserveSortColumn = -1;
            }
            OnSearchCompleted(eventArgs);
        }


        /// <summary>
        /// Checks whether a given file matches the specified criteria or not. Override this method to heavily modify the search algorithms.
        /// You should only change the behavior if Search(...) methods the are about to be used.
        /// </summary>
        /// <param name="p_SearchOptions">SearchOptions determining your search</param>
        /// <param name="filename">filename to check</param>
        /// <returns>true if matches otherwise false</returns>
        public virtual bool FileMatches(SearchOptions p_SearchOptions, String filename)
        {
            if (p_SearchOptions == null)
            {
                throw new ArgumentNullException("p_SearchOptions");
            }
            // Every date interval that is set must contain the matching file time. Intervals left
            // null do not restrict the match. With none set, the file matches unless a handler
            // says otherwise.
            bool result = true;
            try
            {
                if (p_SearchOptions.CreationInterval != null)
                {
                    result &= p_SearchOptions.CreationInterval.IsInInterval(
                        File.GetCreationTime(filename));
                }
                if (p_SearchOptions.AccessInterval != null)
                {
                    result &= p_SearchOptions.AccessInterval.IsInInterval(
                        File.GetLastAccessTime(filename));
                }
                if (p_SearchOptions.LastWriteInterval != null)
                {
                    result &= p_SearchOptions.LastWriteInterval.IsInInterval(
                        File.GetLastWriteTime(filename));
                }
            }
            catch (ArgumentNullException)
            {
                result = false;
            }
            catch (UnauthorizedAccessException)
            {
                result = false;
            }
            catch (NotSupportedException)
            {
                result = false;
            }
            catch (FileNotFoundException)
            {
                result = false;
            }
            // The computed result is only the default. SearchFileMatches handlers may overrule it
            // either way, and the value after all handlers have run is returned.
            FileMatchEventArgs fileMatchEventArgs = new FileMatchEventArgs(filename)
                                                        {FileMatchesSearchCriterion = result};
            OnFileMatches(fileMatchEventArgs);
            return fileMatchEventArgs.FileMatchesSearchCriterion;
        }

        #endregion



        #region Protected Methods

        /// <summary>
        /// Initializes the Columns.
        /// </summary>
        protected override void InitializeColumns()
        {
            Columns.Clear();

            // Column headers and widths are read from the system temp folder as a representative
            // file-system folder.
            ShellBrowser.Folder = System.IO.Path.GetTempPath();
            string columnText;
            int index = 0;

            // Shell detail columns are added until the shell returns an empty header or
            // NUM_ITEM_DETAILS columns have been read. An empty header is still added before the
            // loop ends.
            do
            {
                int width;
                HorizontalAlignment ha = ShellBrowser.GetColumnInfo(index, out width);
                columnText = ShellBrowser.GetColumnText(index, true);
                Columns.Add(columnText, width, ha);

                // "In Folder" is inserted right after the name column. This puts it at index 1,
                // which Compare and FillColumns depend on. The fixed text is used when the shell32
                // resource string cannot be read.
                if (index == 0)
                {
                    string subitemColumn = ShellApi.GetShell32ResourceString(
                        RES_ID_SHELL32.IN_FOLDER);
                    Columns.Add(
                        subitemColumn != null ? subitemColumn : "In Folder",
                        120, HorizontalAlignment.Left);
                }
                ++index;
            }
            while (columnText.Length > 0 && index < NUM_ITEM_DETAILS);
            NumColumns = Columns.Count;
            OnInitColumns(new EventArgs());
        }

        /// <summary>
        /// Fills the Columns with the relevant informationm
        /// </summary>
        /// <param name="p_Item">the item to fill</param>
        protected override void FillColumns(FileListItem p_Item)
        {
            // The name becomes the item text, and sub-item 1 holds the containing folder, matching
            // the "In Folder" column.
            string itemName = Path.GetFileName(p_Item.Path);
            p_Item.Text = itemName;
            p_Item.SubItems.Add(Path.GetDirectoryName(p_Item.Path));
        }

        protected override void CompleteDetails(FileListItem aItem)
        {
            if (aItem == null) throw new ArgumentNullException("aItem");
            aItem.CompleteColumns();
            aItem.CompleteDetails(this);
        }

        #endregion


        #region Protected Methods which run Events

        /// <summary>
        /// Raises the 'SearchFileMatches' event.
        /// </summary>
        /// <param name="p_EventArgs"></param>
        protected void OnFileMatches(FileMatchEventArgs p_EventArgs)
        {
            if (SearchFileMatches == null) return;
            SearchFileMatches(this, p_EventArgs);
        }


        /// <summary>
        /// Raises the 'SearchCompleted' event.
        /// </summary>
        /// <param name="p_EventArgs"></param>
        protected void OnSearchCompleted(SearchCompletedEventArgs p_EventArgs)
        {
            if (SearchCompleted == null) return;
            SearchCompleted(this, p_EventArgs);
        }

        /// <summary>
        /// Raises the 'SearchProgressChanged' event.
        /// </summary>
        /// <param name="p_EventArgs"></param>
        protected void OnSearchProgressChanged(SearchProgressChangedEventArgs p_EventArgs)
        {
            if (SearchProgressChanged == null) return;
            SearchProgressChanged(this, p_EventArgs);
        }


        /// <summary>
        /// Raises the 'InitColumns' event.
        /// </summary>
        /// <param name="p_EventArgs"></param>
        protected void OnInitColumns(EventArgs p_EventArgs)
        {
            if (InitColumns == null) return;
            InitColumns(this, p_EventArgs);
        }
        #endregion
    }
}
