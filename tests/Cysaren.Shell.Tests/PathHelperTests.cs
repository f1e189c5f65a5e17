/*
 * Tests for the path helpers: wildcard filters in search options, path comparison and parent
 * lookup, sub-path checks, drive and UNC recognition, change events of the path collection,
 * directory handling of the change notifier, and folder size counting over a real temporary tree.
 */
using System;
using System.IO;
using Xunit;

namespace Cysaren.Shell.Tests
{
    public class PathHelperTests
    {
        /// <summary>
        /// Builds the expected paths with the platform's separator, so the assertions hold on both
        /// Windows and Unix.
        /// </summary>
        static readonly string S = Path.DirectorySeparatorChar.ToString();

        [Fact]
        public void WildcardFiltersBecomeAnchoredRegexes()
        {
            SearchOptions options = new SearchOptions { Filter = "*.txt" };
            // Matching ignores case unless it is turned off, and the pattern is anchored at both
            // ends, so a trailing ".bak" fails the match.
            Assert.True(options.FilterMatches("notes.TXT"));
            Assert.False(options.FilterMatches("notes.txt.bak"));
            // The dot in the pattern is literal, so any other character in that place fails the
            // match.
            Assert.False(options.FilterMatches("notesXtxt"));

            // Patterns are separated by semicolons. Each "?" stands for exactly one character, so
            // "report-7" fails against "??".
            options.Filter = "report-??.doc;*.png";
            Assert.True(options.FilterMatches("report-07.doc"));
            Assert.False(options.FilterMatches("report-7.doc"));
            Assert.True(options.FilterMatches("a.png"));

            options.FilterIgnoreCase = false;
            Assert.False(options.FilterMatches("A.PNG"));

            // "*.*" builds no regex at all, and with no regex every name passes.
            options.Filter = "*.*";
            Assert.Null(options.FilterRegex);
            Assert.True(options.FilterMatches("anything"));
        }

        [Fact]
        public void PathsCompareWithoutCaseAndTrailingSeparator()
        {
            string folder = S + "data" + S + "Reports";
            Assert.Equal(folder + S, PathCollection.IncludeTrailingPathDelimiter(folder));
            Assert.Equal(folder, PathCollection.ExcludeTrailingPathDelimiter(folder + S));
            Assert.True(PathCollection.SamePath(folder + S, folder.ToUpperInvariant()));
            // A shared prefix is not enough: "Reports2" is a different path from "Reports".
            Assert.False(PathCollection.SamePath(folder, folder + "2"));
            Assert.Equal(S + "data", PathCollection.GetParentPathFromPath(folder + S));
            // The root has no parent, so null is returned.
            Assert.Null(PathCollection.GetParentPathFromPath(S));
        }

        [Fact]
        public void SubPathsLieStrictlyBelowTheirParent()
        {
            string folder = S + "data" + S + "A";
            Assert.True(PathCollection.IsSubPathOf(folder + S + "*", folder + S + "B" + S + "*"));
            Assert.True(PathCollection.IsSubPathOf(folder, folder + S + "x.txt"));
            // A path is not below itself, and "AB" is not below "A" even though its name starts
            // with it.
            Assert.False(PathCollection.IsSubPathOf(folder + S + "*", folder + S + "*"));
            Assert.False(PathCollection.IsSubPathOf(folder, folder + "B" + S + "x.txt"));
        }

        [Fact]
        public void DrivesAndUNCPathsAreRecognised()
        {
            Assert.True(PathCollection.IsDrive("C:"));
            // Only a drive letter and colon with nothing after them count as a drive.
            Assert.False(PathCollection.IsDrive("C:x"));
            Assert.True(PathCollection.IsUNCPath(@"\\server\share\folder"));
            Assert.Equal("server", PathCollection.GetDomainFromUNCPath(@"\\server\share\folder"));
            Assert.Equal("server", PathCollection.GetDomainFromUNCPath(@"\\server"));
            Assert.Null(PathCollection.GetDomainFromUNCPath(@"C:\folder"));
        }

        [Fact]
        public void ThePathCollectionReportsEveryChangeAndKeepsAnObjectPerPath()
        {
            PathCollection paths = new PathCollection();
            int changing = 0, change = 0;
            // Checks that every Changing comes before its matching Change and that no Change
            // arrives without one.
            paths.Changing += (sender, e) => { Assert.Equal(changing, change); changing++; };
            paths.Change += (sender, e) => change++;

            // Add returns the new index in order of insertion, so "b" stays at 0 even though "a"
            // sorts first.
            Assert.Equal(0, paths.Add("b"));
            Assert.Equal(1, paths.Add("a"));
            paths.Update(1, 42u);
            Assert.Equal(42u, paths.Objects(1));
            Assert.Null(paths.Objects(0));
            // The object stored with a path moves along with it when an earlier entry is deleted.
            paths.Delete(0);
            Assert.Equal("a", paths[0]);
            Assert.Equal(42u, paths.Objects(0));
            paths.Clear();
            Assert.Equal(0, paths.Count);
            // Two adds, one update, one delete and one clear give five changes.
            Assert.Equal(5, change);
        }

        [Fact]
        public void TheNotifierDropsTheWholeNamespaceEntryOnceADirectoryJoins()
        {
            using (ShellChangeNotifier notifier = new ShellChangeNotifier())
            {
                // The empty entry stands for the whole namespace. It is dropped as soon as a real
                // directory is added.
                notifier.Directories.Add("");
                notifier.Directories.Add(S + "data");
                Assert.Equal(1, notifier.Directories.Count);
                Assert.Equal(S + "data", notifier.Directories[0]);
                // Adding directories does not turn the notifier on.
                Assert.False(notifier.Enabled);
            }
        }

        [Fact]
        public void FolderSizeCountsTheFilesAndFoldersBelow()
        {
            using (FolderTree tree = new FolderTree("a=5", "sub/", "sub/b=7", "sub/deeper/", "empty/"))
            {
                long size = 0;
                int files = 0, folders = 0;
                object state = new object(), passed = null;
                // The callback gets the totals and the state object passed in unchanged. The file
                // sizes give 5 + 7 = 12 bytes across two files.
                PathCollection.GetFolderSize(tree.Root, (path, s, f, d, st) => { size = s; files = f; folders = d; passed = st; }, state);
                Assert.Equal(12, size);
                Assert.Equal(2, files);
                Assert.Equal(4, folders);
                Assert.Same(state, passed);
            }
        }
    }
}
