/*
 * Tests a VistaDB-backed table object by sending it Objective-C-style messages through
 * SendMessage. xUnit builds a new instance for each test, so every test begins from a People table
 * that the constructor has filled. That table has five columns, a primary ID index, a ByName index
 * and three posted rows. Each test writes fields by column index and then posts, moves the cursor
 * with first/next, find, scope and filter, and reads values back through Field. Names lists rows
 * in the order of the active index, so a test sets the index before it checks an order.
 */
using Selnebex;
using Selnebex.Foundation;
using VistaDB;
using Xunit;

namespace FTMDotNetServices.Tests;

public class VistaTableTests : HostTest
{
    /// <summary>
    /// Fields are written by position, so this order fixes the indexes the tests use: 0 ID, 1 Name,
    /// 2 Born, 3 Photo, 4 Day. MaxLength matters only for NVarChar.
    /// </summary>
    private static readonly (string Name, VistaDBType Type, int MaxLength)[] PeopleColumns =
        [("ID", VistaDBType.Int, 0), ("Name", VistaDBType.NVarChar, 20), ("Born", VistaDBType.DateTime, 0), ("Photo", VistaDBType.Image, 0), ("Day", VistaDBType.Int, 0)];

    private readonly Id _database;
    private readonly Id _people;

    public VistaTableTests()
    {
        _database = CreateDatabase("people.vdb");
        _people = CreateTable(_database, "People", PeopleColumns);
        // The arguments are the index name, the key expression, primary and unique. This one is
        // primary but not unique.
        _people.SendMessage("createIndex:keyExpression:primary:unique:", (NSString)"People_ID_IDX", (NSString)"ID", true, false);
        _people.SendMessage("createIndex:keyExpression:primary:unique:", (NSString)"ByName", (NSString)"Name", false, false);
        foreach (var name in new[] { "Mary Smith", "John Brown", "Martha Jones" })
        {
            var id = (int)_people.SendMessage<long>("idForTable");
            _people.SendMessage<bool>("insert");
            _people.SendMessage("putInt32:toFieldAtIndex:", id, 0);
            _people.SendMessage("putString:toFieldAtIndex:", (NSString)name, 1);
            Assert.True(_people.SendMessage<bool>("post"));
        }
    }

    /// <summary>
    /// Walks from first until next returns false and collects the Name field. It leaves the cursor
    /// past the last row.
    /// </summary>
    private static List<string> Names(Id table)
    {
        var names = new List<string>();
        for (var more = table.SendMessage<bool>("first"); more; more = table.SendMessage<bool>("next"))
        {
            names.Add(Field<NSString>(table, 1));
        }

        return names;
    }

    [Fact]
    public void RowsFollowTheActiveIndexWithinTheFilterAndScope()
    {
        Assert.Equal(["Mary Smith", "John Brown", "Martha Jones"], Names(_people));
        Assert.Equal(4L, _people.SendMessage<long>("idForTable"));

        _people.SendMessage("setActiveIndex:", (NSString)"ByName");
        Assert.Equal(["John Brown", "Martha Jones", "Mary Smith"], Names(_people));
        // Mary (1) and Martha (3) match 'M%', and [ID] <> 3 then drops Martha.
        _people.SendMessage("setFilter:", (NSString)"Name LIKE 'M%' AND [ID] <> 3");
        Assert.Equal(["Mary Smith"], Names(_people));
        _people.SendMessage("clearFilter");
        // Under ByName, John Brown sorts below 'K' and Mary Smith above 'Martha Jones', so only
        // Martha lies in the scope.
        _people.SendMessage("setScope:high:", (NSString)"'K'", (NSString)"'Martha Jones'");
        Assert.Equal(["Martha Jones"], Names(_people));
        _people.SendMessage("clearScope");

        // With ByName still active, first is John Brown, and he is the row deleted.
        _people.SendMessage<bool>("first");
        _people.SendMessage("deleteCurrentRow");
        Assert.Equal(["Martha Jones", "Mary Smith"], Names(_people));
        Assert.Equal(2L, _people.SendMessage<long>("recordCount"));
    }

    [Fact]
    public void FindMatchesExactlyOrByPrefixAndSoftPositionStopsOnTheNextKey()
    {
        // Key values are passed as quoted expressions, the same way as the scope bounds.
        bool Find(string key, bool partial, bool soft) =>
            _people.SendMessage<bool>("find:usingIndex:partialMatching:softPosition:", (NSString)key, (NSString)"ByName", partial, soft);

        Assert.True(Find("'Mary Smith'", false, false));
        Assert.Equal("Mary Smith", (string)Field<NSString>(_people, 1));
        // An exact 'Mar' fails, and the cursor stays on Mary Smith from the previous find.
        Assert.False(Find("'Mar'", false, false));
        Assert.Equal("Mary Smith", (string)Field<NSString>(_people, 1));
        // With partial matching, Martha Jones is the first ByName key that begins with 'Mar'.
        Assert.True(Find("'Mar'", true, false));
        Assert.Equal("Martha Jones", (string)Field<NSString>(_people, 1));
        // 'Ken' sorts between John and Martha. The find fails, but soft positioning stops on the
        // next key.
        Assert.False(Find("'Ken'", false, true));
        Assert.Equal("Martha Jones", (string)Field<NSString>(_people, 1));
        // No key follows 'Zoe', so soft positioning leaves the cursor at end of table.
        Assert.False(Find("'Zoe'", false, true));
        Assert.True(_people.SendMessage<bool>("isEndOfTable"));

        _people.SendMessage("dropIndex:", (NSString)"ByName");
        Assert.False(_people.SendMessage<bool>("isIndexExists:", (NSString)"ByName"));
        Assert.True(_people.SendMessage<bool>("isIndexExists:", (NSString)"People_ID_IDX"));

        // The new index is unique on Name, so posting a second "Mary Smith" is refused.
        _people.SendMessage("createIndex:keyExpression:primary:unique:", (NSString)"UniqueName", (NSString)"Name", false, true);
        _people.SendMessage<bool>("insert");
        _people.SendMessage("putInt32:toFieldAtIndex:", 4, 0);
        _people.SendMessage("putString:toFieldAtIndex:", (NSString)"Mary Smith", 1);
        Assert.False(_people.SendMessage<bool>("post"));
    }

    [Fact]
    public void AnIdScanThatFailsGivesNoIdInUse()
    {
        // Notes has no index, and idForTable works from its Number column. One row numbered 1
        // gives 2, but once a row with no number exists the result is 0.
        var notes = CreateTable(_database, "Notes", ("Number", VistaDBType.Int, 0), ("Text", VistaDBType.NVarChar, 20));
        notes.SendMessage<bool>("insert");
        notes.SendMessage("putInt32:toFieldAtIndex:", 1, 0);
        Assert.True(notes.SendMessage<bool>("post"));
        Assert.Equal(2L, notes.SendMessage<long>("idForTable"));
        notes.SendMessage<bool>("insert");
        notes.SendMessage("putString:toFieldAtIndex:", (NSString)"no number", 1);
        Assert.True(notes.SendMessage<bool>("post"));
        Assert.Equal(0L, notes.SendMessage<long>("idForTable"));
    }

    [Fact]
    public void FieldsReadBackAsTheirTypes()
    {
        var photo = new NSData([1, 2, 3], 3);
        var born = Date(737_000_000.25);
        _people.SendMessage<bool>("first");
        _people.SendMessage("putDate:toFieldAtIndex:", born, 2);
        _people.SendMessage("putBlob:toFieldAtIndex:", photo, 3);
        _people.SendMessage("putDateAsInt32:toFieldAtIndex:", born, 4);
        Assert.True(_people.SendMessage<bool>("post"));
        photo.Release();

        _people.SendMessage<bool>("first");
        Assert.Equal(1, Field<NSNumber>(_people, 0).SendMessage<int>("intValue"));
        Assert.Equal(1, _people.SendMessage<int>("intFromIntFieldAtIndex:", 0));
        Assert.Equal("Mary Smith", (string)Field<NSString>(_people, 1));
        // Compared to three decimal places.
        Assert.Equal(born.TimeIntervalSinceReferenceDate, Field<NSDate>(_people, 2).TimeIntervalSinceReferenceDate, 3);
        Assert.Equal([1, 2, 3], Field<NSData>(_people, 3).GetBuffer());
        var minutes = Math.Floor(born.TimeIntervalSinceReferenceDate / 60) * 60;
        Assert.Equal(minutes, _people.SendMessage<NSDate>("dateFromIntFieldAtIndex:", 4).TimeIntervalSinceReferenceDate);

        // The same row is still current, so writing null and posting clears its Name.
        _people.SendMessage("putNullToFieldAtIndex:", 1);
        Assert.True(_people.SendMessage<bool>("post"));
        Assert.Null(Field<NSString>(_people, 1));
    }

    [Fact]
    public void NVarCharColumnsAreCappedAt8192Characters()
    {
        // 10000 is requested, and the column is still reported as NVarChar.
        var notes = CreateTable(_database, "Notes", ("Text", VistaDBType.NVarChar, 10000));
        Assert.Equal((int)VistaDBType.NVarChar, notes.SendMessage<int>("typeOfColumn:", (NSString)"Text"));

        notes.SendMessage<bool>("insert");
        notes.SendMessage("putString:toFieldAtIndex:", (NSString)new string('a', 8192), 0);
        Assert.True(notes.SendMessage<bool>("post"));
        notes.SendMessage("putString:toFieldAtIndex:", (NSString)new string('b', 8193), 0);
        notes.SendMessage<bool>("post");

        notes.SendMessage<bool>("first");
        Assert.Equal(new string('a', 8192), (string)Field<NSString>(notes, 0));
    }

    [Fact]
    public void ColumnsAreInsertedAddedDroppedAndTheTableRenamedKeepingTheRows()
    {
        // Place goes in at index 1, which moves Name to index 2. Existing rows read null in the
        // new column.
        Assert.True(_people.SendMessage<bool>("insertColumn:atIndex:withType:maxLen:", (NSString)"Place", 1, (int)VistaDBType.NVarChar, 30));
        Assert.True(_people.SendMessage<bool>("createColumn:type:maxLen:", (NSString)"Note", (int)VistaDBType.NVarChar, 30));
        _people.SendMessage<bool>("first");
        Assert.Null(Field<NSString>(_people, 1));
        Assert.Equal("Mary Smith", (string)Field<NSString>(_people, 2));
        Assert.True(_people.SendMessage<bool>("isColumnExists:", (NSString)"Note"));

        // dropColumns takes an NSArray of column names.
        Assert.True(_people.SendMessage<bool>("dropColumns:", Class.Get("NSArray").SendMessage<Id>("arrayWithObject:", (NSString)"Place")));
        Assert.False(_people.SendMessage<bool>("isColumnExists:", (NSString)"Place"));
        // After the rename, the same _people handle still reads all rows, and its ByName index
        // remains.
        Assert.True(_people.SendMessage<bool>("rename:", (NSString)"Persons"));

        Assert.True(_database.SendMessage<bool>("containsTable:", (NSString)"Persons"));
        Assert.False(_database.SendMessage<bool>("containsTable:", (NSString)"People"));
        Assert.Equal(["Mary Smith", "John Brown", "Martha Jones"], Names(_people));
        Assert.True(_people.SendMessage<bool>("isIndexExists:", (NSString)"ByName"));
    }
}
