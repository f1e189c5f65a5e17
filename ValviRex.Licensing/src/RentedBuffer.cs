/*
 * Borrows an array from the shared pool for a scoped span and gives it back on Dispose, clearing
 * it first when marked sensitive.
 */
using System.Buffers;
using System.Runtime.InteropServices;

namespace ValviRex.Licensing;

[StructLayout(LayoutKind.Auto)]
internal readonly ref struct RentedBuffer<T> where T : struct {
    private readonly int _length;
    private readonly bool _sensitive;

    // Careful: The buffer is likely larger than the minimum requested length!
    internal readonly T[] Buffer;
    internal Span<T> Span => Buffer.AsSpan(0, _length);

    internal RentedBuffer(int minimumLength, bool containsSensitiveData = false) {
        // Span is cut to this length, so callers never see the pool's extra elements.
        _length = minimumLength;
        _sensitive = containsSensitiveData;
        Buffer = ArrayPool<T>.Shared.Rent(minimumLength);
    }

    internal void Dispose() {
        ArrayPool<T>.Shared.Return(Buffer, _sensitive);
    }
}
