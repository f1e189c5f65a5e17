/*
 * Tests for the connector's path selection on a real temporary tree. Checking a folder stores one
 * "folder\*" entry; its descendants then read as checked and its ancestors as grayed. Unchecking
 * inside such a folder splits the entry into its remaining siblings, and checking every entry of a
 * folder merges them back. xUnit builds a fresh instance for each test, so every test gets its own
 * tree and connector, and Dispose deletes the tree.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Cysaren.Shell.Tests
{
    public class SelectionTests : IDisposable
    {
        /// <summary>
        /// Sizes are chosen so that sums are easy to trace: A holds 10 + 20 + 40 bytes, and
        /// other.txt holds 1.
        /// </summary>
        readonly FolderTree m_Tree = new FolderTree("other.txt=1", "A/", "A/x.txt=10", "A/y.txt=20", "A/B/", "A/B/z.txt=40");
        readonly ShellControlConnector m_Connector = new ShellControlConnector();
        readonly char S = Path.DirectorySeparatorChar;

        PathSelectionList Selection
        {
            get { return m_Connector.SelectionList; }
        }

        public void Dispose()
        {
            m_Tree.Dispose();
        }

        [Fact]
        public void CheckingAFolderChecksWhatLiesBelowItAndGraysItsParent()
        {
            int changes = 0;
            Selection.SelectionChanged += (sender, e) => changes++;
            Selection.AddPathToSelection(m_Tree["A"]);

            // Checking a folder stores a single wildcard entry for it and raises SelectionChanged
            // once.
            Assert.Equal(new[] { m_Tree["A"] + S + "*" }, Selection.ToArray());
            Assert.Equal(1, changes);
            Assert.Equal(CheckState.Checked, Selection.IsPathSelected(m_Tree["A"]));
            Assert.Equal(CheckState.Checked, Selection.IsPathSelected(m_Tree["A/B/z.txt"]));
            Assert.Equal(CheckState.Grayed, Selection.IsPathSelected(m_Tree.Root));
            Assert.Equal(CheckState.UnChecked, Selection.IsPathSelected(m_Tree["other.txt"]));
            // A path that does not exist reads as None, not as UnChecked.
            Assert.Equal(CheckState.None, Selection.IsPathSelected(m_Tree["missing"]));
        }

        [Fact]
        public void CheckingTheLastUncheckedEntryOfAFolderSelectsTheFolder()
        {
            // The update block groups the three additions; the gray state is still readable inside
            // it.
            Selection.BeginUpdate();
            Selection.AddPathToSelection(m_Tree["A/x.txt"]);
            Selection.AddPathToSelection(m_Tree["A/B"]);
            Assert.Equal(CheckState.Grayed, Selection.IsPathSelected(m_Tree["A"]));
            // This checks the last unchecked entry of A, so the three entries merge into the
            // single "A\*" entry.
            Selection.AddPathToSelection(m_Tree["A/y.txt"]);
            Selection.EndUpdate();

            Assert.Equal(new[] { m_Tree["A"] + S + "*" }, Selection.ToArray());
        }

        [Fact]
        public void UncheckingAnEntryOfACheckedFolderKeepsItsSiblings()
        {
            Selection.AddPathToSelection(m_Tree["A"]);
            Selection.RemovePathFromSelection(m_Tree["A/x.txt"]);

            // Removing x.txt from the checked folder replaces "A\*" with entries for its remaining
            // siblings. The order is not fixed, hence the sort.
            Assert.Equal(new[] { m_Tree["A/B"] + S + "*", m_Tree["A/y.txt"] }, Selection.OrderBy(p => p, StringComparer.Ordinal).ToArray());
            Assert.Equal(CheckState.Grayed, Selection.IsPathSelected(m_Tree["A"]));
            Assert.Equal(CheckState.UnChecked, Selection.IsPathSelected(m_Tree["A/x.txt"]));
            // The file enumerator expands folder entries into their files, giving z.txt under B
            // plus y.txt.
            Assert.Equal(new[] { m_Tree["A/B/z.txt"], m_Tree["A/y.txt"] }, Selection.GetFileEnumerator().OrderBy(p => p, StringComparer.Ordinal).ToArray());

            // Unchecking the parent removes the entries below it as well.
            Selection.RemovePathFromSelection(m_Tree["A"]);
            Assert.Empty(Selection.ToArray());
        }

        [Fact]
        public void TheEntryOfADeletedFolderIsRemoved()
        {
            Selection.AddPathToSelection(m_Tree["A/B"]);
            string entry = Selection.ToArray()[0];
            Directory.Delete(m_Tree["A/B"], true);

            // The entry is removed even though its folder no longer exists on disk.
            Selection.RemovePathFromSelection(entry);
            Assert.Empty(Selection.ToArray());
        }

        [Fact]
        public void SizesFollowTheSelection()
        {
            int calculations = 0;
            Selection.CalculateSelectedFiles = true;
            Selection.CompletedSizeCalculation += (sender, e) => calculations++;

            Selection.AddPathToSelection(m_Tree["A"]);
            // Checking A counts 10 + 20 + 40 = 70 bytes in three files.
            Assert.Equal(70, Selection.Size);
            Assert.Equal(3, Selection.FileCount);
            Assert.Equal(2, Selection.FolderCount);
            Assert.Equal(1, calculations);

            Selection.RemovePathFromSelection(m_Tree["A/B"]);
            // Without B, only x.txt and y.txt remain: 30 bytes, two files. A is no longer wholly
            // checked, so no folders are counted.
            Assert.Equal(30, Selection.Size);
            Assert.Equal(2, Selection.FileCount);
            Assert.Equal(0, Selection.FolderCount);

            Selection.AddPathToSelection(m_Tree["other.txt"]);
            // Adding the one-byte file outside A gives 31 bytes in three files.
            Assert.Equal(31, Selection.Size);
            Assert.Equal(3, Selection.FileCount);
        }

        [Fact]
        public void FileListCheckboxesFollowAndChangeTheConnectorSelection()
        {
            using (FileList list = new FileList { CheckBoxes = true, ShellControlConnector = m_Connector })
            {
                FileListItem z = list.Add(m_Tree["A/B/z.txt"], false);
                // Adding an item already checked puts its path into the connector's selection.
                list.Add(m_Tree["other.txt"], true);
                Assert.Equal(CheckState.Checked, Selection.IsPathSelected(m_Tree["other.txt"]));

                Selection.AddPathToSelection(m_Tree["A/B"]);
                // The item's checkbox follows selection changes made through the connector,
                // including through a checked parent folder.
                Assert.True(z.Checked);
                Selection.RemovePathFromSelection(m_Tree["A/B"]);
                Assert.False(z.Checked);

                // Once the connector is detached, the list no longer follows the selection.
                list.ShellControlConnector = null;
                Selection.AddPathToSelection(m_Tree["A"]);
                Assert.False(z.Checked);
            }
        }
    }
}
