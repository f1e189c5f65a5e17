/*
 * Runs a fixed script against the services program's classes, looking each up by class name and
 * driving it only through selectors. Database and table come first, then columns, indexes and
 * three rows; the rows are printed in name-index order, searched and filtered, and the date
 * converter is tried both ways. Everything made here is closed and released before the autorelease
 * pool is drained, and the file's size is read last.
 */
using System.Reflection;
using Selnebex;
using Selnebex.Foundation;

namespace FTMServicesHost;

/// <summary>
/// Does the Objective-C application's part: runs the services program's entry point, which registers its classes,
/// then reaches them only by class name and selector: a database in a folder, a table with a text, an int, a date
/// and a blob column, rows, an index, a find, a filter, and the date converter.
/// </summary>
public static class Program
{
    // The column types as the host passes them: the numbers of the VistaDB replacement's VistaDBType.
    private const int NVarChar = 0, Int = 1, DateTime = 2, Image = 3;

    public static void Main(string[] args)
    {
        // Must run before any Class.Get below, because the classes are registered there; the entry
        // point gets one empty argument array.
        Assembly.Load("FTMDotNetServices").EntryPoint!.Invoke(null, [Array.Empty<string>()]);
        var pool = Class.Get("NSAutoreleasePool").SendMessage<Id>("new");

        // Without an argument a new temporary folder is made, so create:withPassword: starts with
        // no file from an earlier run.
        var folder = args.Length > 0 ? args[0] : Directory.CreateTempSubdirectory("FTMServicesHost").FullName;
        var path = Path.Combine(folder, "people.vdb");
        var database = Class.Get("VistaDatabase").SendMessage<Id>("alloc").SendMessage<Id>("init");
        Console.WriteLine($"create:{path} withPassword: -> {database.SendMessage<bool>("create:withPassword:", (NSString)path, (NSString)"secret")}");

        var table = Class.Get("VistaTable").SendMessage<Id>("alloc").SendMessage<Id>("initWithBase:andName:", database, (NSString)"People");
        // The order of the columns fixes the field indexes 0 to 3 that the put and
        // objectFromFieldAtIndex: calls use.
        table.SendMessage("addColumnDescription:type:maxLen:", (NSString)"ID", Int, 0);
        table.SendMessage("addColumnDescription:type:maxLen:", (NSString)"Name", NVarChar, 40);
        table.SendMessage("addColumnDescription:type:maxLen:", (NSString)"Born", DateTime, 0);
        table.SendMessage("addColumnDescription:type:maxLen:", (NSString)"Photo", Image, 0);
        table.SendMessage("create");
        // The indexes are added after create; the ID index is primary but not unique.
        table.SendMessage("createIndex:keyExpression:primary:unique:", (NSString)"People_ID_IDX", (NSString)"ID", true, false);
        table.SendMessage("createIndex:keyExpression:primary:unique:", (NSString)"People_Name_IDX", (NSString)"Name", false, false);
        Console.WriteLine($"containsTable:People -> {database.SendMessage<bool>("containsTable:", (NSString)"People")}");

        var date = Class.Get("NSDate");
        foreach (var (name, born) in new[] { ("Mary Smith", "1950-03-14"), ("John Brown", "1948-11-02"), ("Martha Jones", "1975-07-30") })
        {
            var id = (int)table.SendMessage<long>("idForTable");
            table.SendMessage<bool>("insert");
            table.SendMessage("putInt32:toFieldAtIndex:", id, 0);
            table.SendMessage("putString:toFieldAtIndex:", (NSString)name, 1);
            // NSDate counts seconds from 2001-01-01, so 1950-03-14 gives a negative interval; the
            // type is written in full because the DateTime constant hides it.
            var seconds = (System.DateTime.Parse(born) - new System.DateTime(2001, 1, 1)).TotalSeconds;
            table.SendMessage("putDate:toFieldAtIndex:", date.SendMessage<Id>("dateWithTimeIntervalSinceReferenceDate:", seconds), 2);
            table.SendMessage("putBlob:toFieldAtIndex:", ((NSString)("photo of " + name)).SendMessage<Id>("dataUsingEncoding:", NSStringEncoding.NSUTF8StringEncoding), 3);
            Console.WriteLine($"insert ID {id}, {name}, born {born}: post -> {table.SendMessage<bool>("post")}");
        }

        Console.WriteLine($"recordCount -> {table.SendMessage<long>("recordCount")}");
        table.SendMessage("setActiveIndex:", (NSString)"People_Name_IDX");
        Console.WriteLine("rows in the order of People_Name_IDX:");
        PrintRows(table);

        // The key is quoted as in a filter expression; with partial matching 'Mar' is a prefix
        // shared by Mary Smith and Martha Jones, and Describe prints the row the table is on
        // afterwards.
        var found = table.SendMessage<bool>("find:usingIndex:partialMatching:softPosition:", (NSString)"'Mar'", (NSString)"People_Name_IDX", true, false);
        Console.WriteLine($"find:'Mar' partialMatching:YES -> {found}: {Describe(table)}");

        // By date alone Mary Smith (1950) and Martha Jones (1975) pass and John Brown (1948) does
        // not; the ID test can drop one more.
        table.SendMessage("setFilter:", (NSString)"Born > '1949-01-01' AND ID <> 3");
        Console.WriteLine("setFilter:Born > '1949-01-01' AND ID <> 3");
        PrintRows(table);
        table.SendMessage("clearFilter");

        var sample = date.SendMessage<Id>("dateWithTimeIntervalSinceReferenceDate:", 737_000_000.25);
        var number = Class.Get("ConverterBridge").SendMessage<Id>("new").SendMessage<NSString>("numberFromCalendarDate:", sample);
        var back = Class.Get("ConverterBridge").SendMessage<Id>("new").SendMessage<Id>("calendarDateFromNumber:", number);
        Console.WriteLine($"numberFromCalendarDate:{sample.SendMessage<NSString>("description")} -> {number}");
        Console.WriteLine($"calendarDateFromNumber:{number} -> {back.SendMessage<NSString>("description")}");

        // The table, opened on the database, is closed first; the pool is drained only after both
        // are released.
        table.SendMessage("close");
        database.SendMessage("close");
        table.Release();
        database.Release();
        pool.SendMessage("drain");
        Console.WriteLine($"database file: {path} ({new FileInfo(path).Length} bytes)");
    }

    private static void PrintRows(Id table)
    {
        // first and next return false when there is no row, so an empty or fully filtered table
        // prints nothing.
        for (var more = table.SendMessage<bool>("first"); more; more = table.SendMessage<bool>("next"))
        {
            Console.WriteLine("  " + Describe(table));
        }
    }

    private static string Describe(Id table)
    {
        // A nil field gives null, which string.Join prints as an empty cell.
        var fields = Enumerable.Range(0, 4).Select(i => table.SendMessage<Id>("objectFromFieldAtIndex:", i)?.SendMessage<NSString>("description")?.ToString());
        return string.Join(" | ", fields);
    }
}
