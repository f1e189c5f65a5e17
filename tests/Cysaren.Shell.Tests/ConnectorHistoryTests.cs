/*
 * Tests for reading shell item ID lists from clipboard data objects and for the connector that
 * passes folder changes between registered shell controls and keeps a back/forward history. A
 * recording control stands in for a navigating control. It echoes each folder it receives back
 * through the connector, so the tests can check that a change is not returned to the control it
 * came from and that registering the same control twice does not double its notifications.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Cysaren.Shell.Tests
{
    public class ConnectorHistoryTests
    {
        /// <summary>
        /// Records what the connector tells it; a folder change it receives is reported back, as a
        /// control that navigates would.
        /// </summary>
        class RecordingControl : IShellControl
        {
            /// <summary>
            /// Every folder the connector pushed to this control, in the order they arrived,
            /// including pushes caused by history moves.
            /// </summary>
            public readonly List<ItemIdList> Folders = new List<ItemIdList>();
            public ShellControlConnector Connector;
            /// <summary>
            /// Counts the calls that the selection list's BeginUpdate/EndUpdate pair causes on this
            /// control.
            /// </summary>
            public int SmartRefreshes;

            public void SmartRefresh() { SmartRefreshes++; }
            public void FullRefresh() { }
            public void SelectedFileChange(ItemIdList p_ItemIdList) { }

            public void FolderChanged(ItemIdList p_ItemIdList)
            {
                Folders.Add(p_ItemIdList);
                // Reporting back with itself as sender matches what a control that navigated would
                // do, so the connector's handling of changes that start at a control is exercised.
                Connector.PathChanged(this, p_ItemIdList);
            }
        }

        /// <summary>
        /// A "Shell IDList Array" as the shell puts it on the clipboard: the count, the offsets of
        /// the folder and of each item, then the lists. The folder is the desktop and each item a
        /// single entry holding one byte.
        /// </summary>
        static DataObject ShellIdListArray(params byte[] items)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // The header holds the count, the folder offset and one offset per item, four bytes
            // each; with two items the folder list starts at byte 16.
            int offset = 4 * (items.Length + 2);
            writer.Write(items.Length);
            writer.Write(offset);
            // Each item list is five bytes: a two-byte size, one data byte and a two-byte
            // terminator. The first item follows the two-byte folder list, so two items sit at 18
            // and 23.
            for (int i = 0; i < items.Length; i++) writer.Write(offset + 2 + 5 * i);
            // A folder list that holds only its terminator is empty, which is the namespace root,
            // the desktop.
            writer.Write((short)0);
            foreach (byte item in items)
            {
                // The size of 3 covers the two size bytes plus the single data byte.
                writer.Write((short)3);
                writer.Write(item);
                writer.Write((short)0);
            }
            DataObject data = new DataObject();
            data.SetData("Shell IDList Array", stream);
            return data;
        }

        [Fact]
        public void ItemIdListsDroppedFromTheShellAreReadWithTheirFolder()
        {
            ItemIdList folder;
            // With the desktop as the folder, the relative lists and the absolute lists must match
            // entry for entry.
            List<ItemIdList> relative = ShellBrowser.GetRelativeItemIDListsFromDataObject(ShellIdListArray(1, 2), out folder);
            List<ItemIdList> absolute = ShellBrowser.GetItemIDListsFromDataObject(ShellIdListArray(1, 2));

            Assert.True(folder.IsRootOfNamespace);
            Assert.Equal(ShellFolder.Desktop, folder.SpecialFolder);
            Assert.Equal(2, absolute.Count);
            Assert.Equal(1, absolute[1].Count);
            // Joining a relative entry to the root folder adds nothing, so the relative and
            // absolute lists for the same item are equal.
            Assert.Equal(relative[1], absolute[1]);
            Assert.NotEqual(absolute[0], absolute[1]);
            Assert.Equal(absolute[0], ShellBrowser.GetFirstItemIDListFromDataObject(ShellIdListArray(1, 2)));

            // Joining two one-entry lists gives a two-entry list whose parts can be split out
            // again. Taking zero entries yields the root.
            ItemIdList joined = absolute[0].Concat(absolute[1]);
            Assert.Equal(2, joined.Count);
            Assert.Equal(absolute[1], joined.LastPart());
            Assert.Equal(absolute[0], joined.GetPart(0, 1));
            Assert.Equal(joined, new ItemIdList(joined));
            Assert.True(joined.GetPart(0, 0).IsRootOfNamespace);
        }

        [Fact]
        public void MalformedShellIdListArraysAreRefused()
        {
            DataObject data = ShellIdListArray(1);
            byte[] bytes = ((MemoryStream)data.GetData("Shell IDList Array")).ToArray();
            // The count now claims nine items, while the data holds the offset and the list for
            // only one item, so the reader has to refuse it.
            bytes[0] = 9;
            data.SetData("Shell IDList Array", new MemoryStream(bytes));

            Assert.Null(ShellBrowser.GetFirstItemIDListFromDataObject(data));
            // A data object without the format gives null as well, not an exception.
            Assert.Null(ShellBrowser.GetFirstItemIDListFromDataObject(new DataObject()));
        }

        [Fact]
        public void PathChangesAreSentToTheOtherControlsAndKeptInTheHistory()
        {
            List<ItemIdList> folders = ShellBrowser.GetItemIDListsFromDataObject(ShellIdListArray(1, 2, 3));
            ShellControlConnector connector = new ShellControlConnector();
            RecordingControl control = new RecordingControl { Connector = connector };
            connector.RegisterShellControl(control);
            // A second registration of the same control must not make it receive each change
            // twice.
            connector.RegisterShellControl(control);
            int folderChanges = 0;
            connector.FolderChanged += (sender, e) => folderChanges++;

            connector.PathChanged(null, folders[0]);
            // A copy with an equal value counts as the same path, so it adds no history entry but
            // is still pushed to the control.
            connector.PathChanged(null, new ItemIdList(folders[0]));
            // A change made by the control itself is not sent back to it, so the control records
            // only the two earlier pushes.
            connector.PathChanged(control, folders[1]);

            Assert.Equal(new[] { folders[0], folders[0] }, control.Folders);
            Assert.Equal(3, folderChanges);
            Assert.Equal(2, connector.HistoryCount);
            Assert.Equal(1, connector.HistoryCursor);
            Assert.True(connector.IsMovePossible(-1));
            Assert.False(connector.IsMovePossible(1));

            // A move past the start is clamped to the first entry, and that folder is pushed to
            // the controls.
            connector.MoveInHistory(-5);
            Assert.Equal(0, connector.HistoryCursor);
            Assert.Equal(folders[0], control.Folders[2]);

            // A new path after moving back replaces the forward entries: the count stays at 2 and
            // entry 1 becomes this folder.
            connector.PathChanged(null, folders[2]);
            Assert.Equal(2, connector.HistoryCount);
            Assert.Equal(folders[2], connector.GetHistoryElement(1).PIDL);
            // Asking past the end of the history gives null.
            Assert.Null(connector.GetHistoryElement(2));

            connector.SelectionList.BeginUpdate();
            connector.SelectionList.EndUpdate();
            // One update block causes one smart refresh on the registered control, even though it
            // was registered twice.
            Assert.Equal(1, control.SmartRefreshes);
        }
    }
}
