/*
 * Takes a VistaDatabase through creation, password checks, read-only opening, a table drop and
 * compaction, and checks the file on disk between the steps. Both tests close the database before
 * the base class deletes the folder.
 */
using Selnebex;
using Selnebex.Foundation;
using VistaDB;
using Xunit;

namespace FTMDotNetServices.Tests;

public class VistaDatabaseTests : HostTest
{
    [Fact]
    public void DatabaseIsCreatedOpenedWithItsPasswordAndCompacted()
    {
        // NSString converts from the C# string, so the same path can be sent as a selector
        // argument.
        NSString file = Path.Combine(Folder, "family.vdb");
        var database = CreateDatabase("family.vdb", "old");
        Assert.False(database.SendMessage<bool>("isReadOnly"));
        var people = CreateTable(database, "People", ("Name", VistaDBType.NVarChar, 20));
        // Photos holds Image blobs. Twenty rows of 10,000 bytes put about 200,000 bytes into the
        // file, which the compaction below has to reclaim.
        var photos = CreateTable(database, "Photos", ("Data", VistaDBType.Image, 0));
        var photo = new NSData(new byte[10000], 10000);
        for (var i = 0; i < 20; i++)
        {
            photos.SendMessage<bool>("insert");
            photos.SendMessage("putBlob:toFieldAtIndex:", photo, 0);
            photos.SendMessage<bool>("post");
        }

        photo.Release();

        Assert.True(database.SendMessage<bool>("dropTableWithName:", (NSString)"Photos"));
        database.SendMessage("close");
        Assert.False(database.SendMessage<bool>("isOpen"));
        // A second create on a file that already exists fails.
        Assert.False(Class.Get("VistaDatabase").SendMessage<Id>("new").SendMessage<bool>("create:withPassword:", file, (NSString)"old"));

        // A wrong password is refused; the right one opens the file, here read-only.
        Assert.False(database.SendMessage<bool>("open:withPassword:readOnly:", file, (NSString)"wrong", false));
        Assert.True(database.SendMessage<bool>("open:withPassword:readOnly:", file, (NSString)"old", true));
        Assert.True(database.SendMessage<bool>("isReadOnly"));
        people = Class.Get("VistaTable").SendMessage<Id>("alloc").SendMessage<Id>("initWithBase:andName:", database, (NSString)"People");
        people.SendMessage("open:", false);
        people.SendMessage<bool>("insert");
        people.SendMessage("putString:toFieldAtIndex:", (NSString)"Mary", 0);
        // Post fails because the database was opened read-only, so nothing is written to People.
        Assert.False(people.SendMessage<bool>("post"));
        database.SendMessage("close");

        // The measured size still includes the dropped photo data, and compaction has to bring the
        // file under a quarter of it.
        var size = new FileInfo(file).Length;
        Assert.True(database.SendMessage<bool>("compactDatabase:password:", file, (NSString)"old"));
        Assert.True(new FileInfo(file).Length < size / 4);
        // Compacting with a new password re-keys the file. Afterwards only the new password opens
        // it, and People survives while Photos stays gone.
        Assert.True(database.SendMessage<bool>("compactDatabase:password:newPassword:", file, (NSString)"old", (NSString)"new"));
        Assert.False(database.SendMessage<bool>("open:withPassword:readOnly:", file, (NSString)"old", false));
        Assert.True(database.SendMessage<bool>("open:withPassword:readOnly:", file, (NSString)"new", false));
        Assert.True(database.SendMessage<bool>("containsTable:", (NSString)"People"));
        Assert.False(database.SendMessage<bool>("containsTable:", (NSString)"Photos"));
        database.SendMessage("close");
    }

    [Fact]
    public void ADatabaseWithoutPasswordOpensAndCompactsWithNil()
    {
        NSString file = Path.Combine(Folder, "plain.vdb");
        var database = CreateDatabase("plain.vdb");
        database.SendMessage("close");

        // A nil password stands for "no password", both when opening and when compacting.
        Assert.True(database.SendMessage<bool>("open:withPassword:readOnly:", file, (NSString)null, false));
        database.SendMessage("close");
        Assert.True(database.SendMessage<bool>("compactDatabase:password:", file, (NSString)null));
    }
}
