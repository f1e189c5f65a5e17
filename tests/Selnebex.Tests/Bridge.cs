using Selnebex;
using Selnebex.Foundation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selnebex.Tests;

/// <summary>
/// Starts the bridge once, on GNUstep Base through the trampoline library, with a logger that keeps
/// what it is told; each test runs inside an autorelease pool.
/// </summary>
public abstract class BridgeTest : IDisposable
{
    internal static readonly RecordingLogger Log = new();

    private static readonly Lazy<bool> _started = new(() =>
    {
        ObjectiveCRuntime.Initialize(Log);
        ObjectiveCRuntime.LoadFramework("Foundation");
        return true;
    });

    private readonly Id _pool;

    protected BridgeTest()
    {
        _ = _started.Value;
        _pool = Class.Get("NSAutoreleasePool").SendMessage<Id>("new");
    }

    public void Dispose()
    {
        _pool.SendMessage("drain");
    }

    internal sealed class RecordingLogger : ILogger
    {
        public List<string> Warnings { get; } = new();

        public List<string> Errors { get; } = new();

        public bool DebugEnabled => false;

        public bool InfoEnabled => false;

        public bool WarningEnabled => true;

        public bool ErrorEnabled => true;

        public void LogDebug(string source, string message)
        {
        }

        public void LogInfo(string source, string message)
        {
        }

        public void LogWarning(string source, string message) => Warnings.Add(message);

        public void LogError(string source, string message) => Errors.Add(message);
    }
}
