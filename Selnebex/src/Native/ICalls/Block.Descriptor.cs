namespace Selnebex.Native.ICalls;

internal static partial class Block
{
    /// <summary>
    /// One descriptor serves every block: the size covers the two handle fields after the header, so
    /// a copy made by the block runtime carries them, and the helpers manage the handles.
    /// </summary>
    static unsafe BlockDescriptor CreateSharedDescriptor()
    {
        return new BlockDescriptor
        {
            Reserved = 0,
            Size = (nuint)sizeof(BlockLayout),
            Copy = &BlockCopyHelper,
            Dispose = &BlockDisposeHelper,
        };
    }
}
