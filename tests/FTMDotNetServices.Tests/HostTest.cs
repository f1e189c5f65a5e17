/*
 * Base class for the FTMDotNetServices tests. Each constructor first makes sure the program's
 * entry point has run, then opens an autorelease pool and a temp folder; Dispose drains the pool
 * and deletes the folder with every file in it. The helpers create databases and tables, make
 * dates and read fields by sending selectors to the program's classes. Test parallelization is off
 * for the assembly, so two tests never share the started program and its pools at the same time.
 */
using System.Reflection;
using Selnebex;
using Selnebex.Foundation;
using VistaDB;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FTMDotNetServices.Tests;

/// <summary>
/// Starts the program once, as its Objective-C host does, and reaches its classes by name and selector; each test
/// runs inside an autorelease pool, with a folder of its own for database files.
/// </summary>
public abstract class HostTest : IDisposable
{
    /// <summary>
    /// Lazy runs the entry point only once per process, however many test instances are built. The
    /// collection expression passes a single argument, an empty string array, as the args of the
    /// entry point.
    /// </summary>
    private static readonly Lazy<bool> _started = new(() =>
    {
        Assembly.Load("FTMDotNetServices").EntryPoint!.Invoke(null, [Array.Empty<string>()]);
        return true;
    });

    private readonly Id _pool;

    protected HostTest()
    {
        _ = _started.Value;
        // Objects autoreleased during the test collect in this pool until Dispose drains it.
        _pool = Class.Get("NSAutoreleasePool").SendMessage<Id>("new");
        Folder = Directory.CreateTempSubdirectory("FTMDotNetServices.Tests").FullName;
    }

    protected string Folder { get; }

    public void Dispose()
    {
        _pool.SendMessage("drain");
        // The delete is recursive, so any database files the test left in the folder are removed
        // with it.
        Directory.Delete(Folder, true);
    }

    protected Id CreateDatabase(string name, string password = "")
    {
        var database = Class.Get("VistaDatabase").SendMessage<Id>("new");
        // Fails the test at once if the file can't be created, so callers can go straight on to
        // make tables in the database.
        Assert.True(database.SendMessage<bool>("create:withPassword:", (NSString)Path.Combine(Folder, name), (NSString)password));
        return database;
    }

    protected static Id CreateTable(Id database, string name, params (string Name, VistaDBType Type, int MaxLength)[] columns)
    {
        // The table is allocated and then initialised against the database by name. Columns are
        // added in order before create, and each VistaDBType is sent as its int value.
        var table = Class.Get("VistaTable").SendMessage<Id>("alloc").SendMessage<Id>("initWithBase:andName:", database, (NSString)name);
        foreach (var column in columns)
        {
            table.SendMessage("addColumnDescription:type:maxLen:", (NSString)column.Name, (int)column.Type, column.MaxLength);
        }

        table.SendMessage("create");
        return table;
    }

    protected static NSDate Date(double secondsSinceReferenceDate)
    {
        return Class.Get("NSDate").SendMessage<NSDate>("dateWithTimeIntervalSinceReferenceDate:", secondsSinceReferenceDate);
    }

    protected static T Field<T>(Id table, int index)
    {
        return table.SendMessage<T>("objectFromFieldAtIndex:", index);
    }
}
