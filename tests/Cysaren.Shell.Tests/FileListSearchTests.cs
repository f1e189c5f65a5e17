/*
 * Runs FileList searches over a temporary folder tree and checks the listed paths, the options
 * that narrow them, exception and cancel handling, percentage estimates, change handling after
 * repeated searches, column sorting and folder totals. Most tests go through Search, which runs
 * the search as on a Windows Forms UI thread. It returns the listed paths relative to the tree's
 * root, with '/' separators, in ordinal order. m_Completed keeps the completion arguments of the
 * last search for the checks that follow. xUnit makes a new instance for each test, so each test
 * gets a new tree and list, disposed by Dispose.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Cysaren.Shell.Tests
{
    public class FileListSearchTests : IDisposable
    {
        /// <summary>
        /// A trailing '/' marks a folder. The number after '=' is the file's size: the three .txt
        /// files add up to the 1110 checked as TotalFileSize.
        /// </summary>
        readonly FolderTree m_Tree = new FolderTree("a.txt=10", "b.log=20", "sub/", "sub/c.txt=100", "sub/deep/", "sub/deep/d.TXT=1000");
        readonly FileList m_List = new FileList();
        /// <summary>
        /// Set by the SearchCompleted handler in Search; tests read Cancelled and Error from it
        /// after Search returns.
        /// </summary>
        SearchCompletedEventArgs m_Completed;

        public void Dispose()
        {
            m_List.Dispose();
            m_Tree.Dispose();
        }

        string[] Search(params string[] paths)
        {
            return Search(m_List, false, paths);
        }

        /// <summary>
        /// Searches as on the UI thread of a program: the worker's events arrive through the
        /// Windows Forms message loop, which runs until the search completes.
        /// </summary>
        string[] Search(FileList list, bool estimate, params string[] paths)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            // With this context current, the BackgroundWorker posts its progress and completion
            // events back to this thread's message loop instead of the thread pool. The previous
            // context is restored in finally so that other tests are not affected.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                bool done = false;
                list.SearchCompleted += (sender, e) => { m_Completed = e; done = true; };
                list.Search(paths, estimate);
                Stopwatch watch = Stopwatch.StartNew();
                // The 20-second limit turns a search that never completes into a failed assertion
                // instead of a hang.
                while (!done && watch.Elapsed < TimeSpan.FromSeconds(20))
                {
                    // DoEvents runs the callbacks the worker posted, including the one that sets
                    // done.
                    Application.DoEvents();
                    Thread.Sleep(1);
                }
                Assert.True(done, "the search did not complete");
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            // Root.Length + 1 also strips the separator after the root. Sorting with the ordinal
            // comparer makes the result independent of the order in which items were added.
            return list.Items.Cast<FileListItem>().Select(item => item.Path.Substring(m_Tree.Root.Length + 1).Replace('\\', '/')).OrderBy(p => p, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void SearchListsTheFilesMatchingTheFilterInAllSubfolders()
        {
            int progressReports = 0;
            m_List.SearchProgressChanged += (sender, e) => progressReports++;
            m_List.SearchOptions.Filter = "*.txt";

            // d.TXT is listed under "*.txt", so the filter ignores case unless told otherwise;
            // b.log is left out.
            Assert.Equal(new[] { "a.txt", "sub/c.txt", "sub/deep/d.TXT" }, Search(m_Tree.Root));
            Assert.False(m_Completed.Cancelled);
            Assert.Null(m_Completed.Error);
            // Three reports, one for each folder searched: the root, sub and sub/deep.
            Assert.Equal(3, progressReports);
            Assert.Equal(3, m_List.TotalFileCount);
            // 10 + 100 + 1000 bytes from a.txt, sub/c.txt and sub/deep/d.TXT.
            Assert.Equal(1110, m_List.TotalFileSize);
            Assert.Equal("a.txt", m_List.Items.Cast<FileListItem>().Single(i => i.Path.EndsWith("a.txt")).Text);
        }

        [Fact]
        public void OptionsLimitRecursionFoldersAndSize()
        {
            m_List.SearchOptions.RecursiveSearch = false;
            // Without recursion, sub is still listed as a match but is not entered, so c.txt does
            // not appear.
            Assert.Equal(new[] { "a.txt", "b.log", "sub" }, Search(m_Tree.Root));

            m_List.Clear();
            Assert.Equal(0, m_List.TotalFileCount);
            m_List.SearchOptions.RecursiveSearch = true;
            m_List.SearchOptions.FilesOnly = true;
            m_List.SearchOptions.MinFileSize = 20;
            m_List.SearchOptions.MaxFileSize = 100;
            // FilesOnly drops sub and sub/deep. The inclusive bounds keep b.log at 20 and c.txt at
            // 100, and drop a.txt at 10 and d.TXT at 1000.
            Assert.Equal(new[] { "b.log", "sub/c.txt" }, Search(m_Tree.Root));
        }

        [Fact]
        public void FilterIsCaseSensitiveOnlyWhenAskedFor()
        {
            m_List.SearchOptions.FilterIgnoreCase = false;
            m_List.SearchOptions.Filter = "*.txt;*.log";
            // With case-sensitive matching, d.TXT fails "*.txt"; the ';' separates the two
            // patterns.
            Assert.Equal(new[] { "a.txt", "b.log", "sub/c.txt" }, Search(m_Tree.Root));
        }

        [Fact]
        public void DateIntervalsAndHandlersDecideWhetherAFileMatches()
        {
            File.SetLastWriteTime(m_Tree["sub/c.txt"], new DateTime(2001, 1, 1));
            m_List.SearchOptions.FilesOnly = true;
            m_List.SearchOptions.LastWriteInterval = new DateTimeInterval(new DateTime(2010, 1, 1), true);
            m_List.SearchFileMatches += (sender, e) =>
            {
                if (e.File.EndsWith("b.log")) e.FileMatchesSearchCriterion = false;
            };

            // c.txt, dated 2001, is excluded by the interval built on 2010; b.log is rejected by
            // the handler. Both other files keep their current write times and pass.
            Assert.Equal(new[] { "a.txt", "sub/deep/d.TXT" }, Search(m_Tree.Root));
        }

        [Fact]
        public void AHandledExceptionSkipsTheFileAndAnUnhandledOneEndsTheSearch()
        {
            m_List.SearchOptions.FilesOnly = true;
            m_List.SearchFileMatches += (sender, e) =>
            {
                // The exception is thrown while c.txt is being matched; the handler below marks it
                // handled, so only that file is skipped.
                if (e.File.EndsWith("c.txt")) throw new IOException("unreadable");
            };
            string failedFile = null;
            m_List.SearchExceptionOccurred += (sender, e) =>
            {
                failedFile = e.CurrentFile;
                e.ExceptionHandled = true;
            };
            Assert.Equal(new[] { "a.txt", "b.log", "sub/deep/d.TXT" }, Search(m_Tree.Root));
            // CurrentFile is the full path of the entry whose check failed.
            Assert.Equal(m_Tree["sub/c.txt"], failedFile);

            using (FileList list = new FileList())
            {
                // This list has no exception handler, so the first failure is rethrown. The search
                // ends with that IOException as its error, and nothing is listed.
                list.SearchFileMatches += (sender, e) => { throw new IOException("unreadable"); };
                Assert.Empty(Search(list, false, m_Tree.Root));
                Assert.IsType<IOException>(m_Completed.Error);
            }
        }

        [Fact]
        public void CancelledSearchDropsWhatItFound()
        {
            // The cancel is asked for during the first match check; the cancelled search ends with
            // an empty list.
            m_List.SearchFileMatches += (sender, e) => m_List.SearchCancel();
            Assert.Empty(Search(m_Tree.Root));
            Assert.True(m_Completed.Cancelled);
        }

        [Fact]
        public void ANewSearchReplacesOneThatHasNotEnded()
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                m_List.Search(m_Tree["sub"]);
                m_List.SearchCancel();
                // The search started on sub and cancelled is replaced by the full search. The list
                // then holds exactly the six entries of the new search, and its completion is not
                // marked cancelled.
                Assert.Equal(new[] { "a.txt", "b.log", "sub", "sub/c.txt", "sub/deep", "sub/deep/d.TXT" }, Search(m_Tree.Root));
                Assert.False(m_Completed.Cancelled);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        [Fact]
        public void AnEstimatedSearchReportsThePercentageDone()
        {
            var percentages = new System.Collections.Generic.List<int>();
            m_List.SearchProgressChanged += (sender, e) => percentages.Add(e.PercentageEstimated);
            Search(m_List, true, m_Tree.Root);

            // Reading the values through FileSearcher: the root gives 1 of 2 (50%), and sub gives
            // 2 of 2 (100%). sub/deep lies below the counted levels and repeats 100.
            Assert.Equal(new[] { 50, 100, 100 }, percentages);
        }

        /// <summary>
        /// In design mode the notifier registers nothing with the shell, so searches run here with
        /// automatic refresh.
        /// </summary>
        class DesignSite : ISite
        {
            public IComponent Component { get; set; }
            public IContainer Container { get { return null; } }
            /// <summary>
            /// DesignMode true keeps the notifier from registering with the shell.
            /// </summary>
            public bool DesignMode { get { return true; } }
            public string Name { get; set; }
            public object GetService(Type serviceType) { return null; }
        }

        [Fact]
        public void AfterSeveralSearchesEachChangeIsHandledOnce()
        {
            m_List.ShellChangeNotifier.Site = new DesignSite();
            m_List.AutomaticRefresh = true;
            // Three searches with automatic refresh on; the check handler is added only
            // afterwards, so it counts just the change below.
            for (int i = 0; i < 3; i++) Search(m_Tree.Root);
            int checks = 0;
            m_List.SearchFileMatches += (sender, e) => checks++;

            // The notifier reports a change as it does for one the shell sent.
            typeof(ShellChangeNotifier).GetMethod("OnChange", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(m_List.ShellChangeNotifier, new object[] { NotificationEvents.FileCreate, m_Tree["a.txt"], "" });
            // One check for one change shows that the repeated searches did not each leave a
            // handler behind.
            Assert.Equal(1, checks);
        }

        [Fact]
        public void SearchRejectsAMissingFolder()
        {
            // A missing folder is rejected at once, before any worker starts.
            Assert.Throws<ArgumentException>(() => m_List.Search(m_Tree["missing"]));
        }

        [Fact]
        public void ClickingAColumnSortsByItAndAgainReversesTheOrder()
        {
            m_List.SearchOptions.FilesOnly = true;
            Search(m_Tree.Root);
            // Reading Handle creates the control's window, which the sorting below is tested with.
            Assert.NotEqual(IntPtr.Zero, m_List.Handle);

            m_List.Sorting = SortOrder.Ascending;
            m_List.SortColumn = 0;
            Assert.Equal(new[] { "a.txt", "b.log", "c.txt", "d.TXT" }, m_List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            // Choosing the same column again reverses the order.
            m_List.SortColumn = 0;
            Assert.Equal(SortOrder.Descending, m_List.Sorting);
            Assert.Equal(new[] { "d.TXT", "c.txt", "b.log", "a.txt" }, m_List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());

            m_List.SortColumn = -1;
            // Choosing the column after -1 counts as a new choice and starts ascending again.
            m_List.SortColumn = 0;
            Assert.Equal(SortOrder.Ascending, m_List.Sorting);
            Assert.Equal(new[] { "a.txt", "b.log", "c.txt", "d.TXT" }, m_List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        [Fact]
        public void AFolderItemCountsTheFilesBelowIt()
        {
            FileListItem item = m_List.Add(m_Tree["sub"], false);
            Assert.Equal(2, item.FileCount);
            // Two files below sub: c.txt at 100 bytes and d.TXT at 1000.
            Assert.Equal(1100, item.FileSize);
            // A trailing separator names the same folder, so the existing item is returned rather
            // than a second one added.
            Assert.Same(item, m_List.Add(m_Tree["sub"] + Path.DirectorySeparatorChar, false));
            m_List.Remove(m_Tree["sub"]);
            Assert.Empty(m_List.Items);
            // Removing the folder's item also takes its size out of the list's total.
            Assert.Equal(0, m_List.TotalFileSize);
        }
    }
}
