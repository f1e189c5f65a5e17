using Selnebex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StyleGuard.Tests;

/// <summary>
/// Starts the bridge once on GNUstep, as StyleGuard's Main does, so the app's classes can be made;
/// each test runs inside an autorelease pool.
/// </summary>
public abstract class AppTest : IDisposable
{
    private static readonly Lazy<bool> _started = new(() =>
    {
        ObjectiveCRuntime.LoadFramework("AppKit");
        ObjectiveCRuntime.LoadFramework("Foundation");
        ObjectiveCRuntime.Initialize(null);
        return true;
    });

    private readonly Id _pool;

    protected AppTest()
    {
        _ = _started.Value;
        _pool = Class.Get("NSAutoreleasePool").SendMessage<Id>("new");
    }

    public void Dispose()
    {
        _pool.SendMessage("drain");
    }
}
