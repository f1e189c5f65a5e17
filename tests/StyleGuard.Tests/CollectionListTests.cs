/*
 * Serves two zipped packages from a temporary folder over a local HTTP server and checks the
 * collection list the app downloads from it. The server's address is put in an environment
 * variable when the module loads, before the app's type can read it. The port comes from the
 * system and is released for the server to bind.
 */
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Ionic.Zip;
using PrivoLix.StyleGuard.Core;
using StyleGuardServer;
using Xunit;

namespace StyleGuard.Tests;

public class CollectionListTests : AppTest
{
    // AppDelegate reads the server's address when its type is first used, so the setting is made as the tests load.
    private static readonly string ServerUrl = "http://localhost:" + FreePort();

    /// <summary>
    /// A module initializer runs when the assembly loads, before any test uses the app's types.
    /// </summary>
    [ModuleInitializer]
    internal static void PointTheAppAtTheServer() => Environment.SetEnvironmentVariable(StyleGuardSystem.ServerUrlSetting, ServerUrl);

    private static int FreePort()
    {
        // Port 0 makes the system choose a free port; the listener is stopped so the server can
        // bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private static void Package(string folder, string fileName, string name, string version)
    {
        using var zip = new ZipFile();
        // Each package holds one dictionary.xml whose name and version are what the list shows;
        // the id is new each time.
        zip.AddEntry("dictionary.xml", $"""
            <?xml version="1.0" encoding="utf-8"?>
            <Styles id="{Guid.NewGuid()}" name="{name}" version="{version}" author="Ann Author" price="9.5" license="365">
              <Description>About {name}.</Description>
            </Styles>
            """);
        zip.Save(Path.Combine(folder, fileName));
    }

    /// <summary>The app's collection list, read from the server over a folder of two packages: each is offered for download.</summary>
    [Fact]
    public void CollectionListOffersTheServersPackages()
    {
        string folder = Directory.CreateTempSubdirectory("sgserver-").FullName;
        try
        {
            Package(folder, "plain.styleguard", "Plain Words", "1.3");
            Package(folder, "legal terms.sgcollection", "Legal Terms", "2.0");
            using var server = new CollectionServer(folder, ServerUrl);
            server.Start();

            // Both packages are expected with status DOWNLOAD, with Legal Terms first although it
            // was packaged second.
            List<Collection> list = Util.DownloadStyleCollectionList();

            Assert.Equal([("Legal Terms", "2.0", "legal terms.sgcollection", CollectionStatus.DOWNLOAD), ("Plain Words", "1.3", "plain.styleguard", CollectionStatus.DOWNLOAD)],
                list.Select(c => (c.name, c.version, c.filename, c.status)));
        }
        finally
        {
            // Runs even when an assertion fails. The server, a using declaration in the try block,
            // is disposed before this.
            Directory.Delete(folder, true);
        }
    }
}
