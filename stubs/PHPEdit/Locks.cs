// Plain stand-in for the editor's lock interfaces (WaterProof.Tools) and one lockable object of the
// editor that really locks: an exclusive lock on its sync root, and read and write locks.
using System.Threading;

namespace WaterProof.Tools {
    public interface IExclusiveLock {
        object SyncRoot { get; }
    }

    public interface IReaderAccess {
        void BeginRead();
        /// <returns>False when the lock was not obtained within <paramref name="timeout"/> ms (-1 waits without limit).</returns>
        bool BeginRead(int timeout);
        void EndRead();
    }

    public interface IReaderWriterAccess : IReaderAccess {
        void BeginWrite();
        /// <returns>False when the lock was not obtained within <paramref name="timeout"/> ms (-1 waits without limit).</returns>
        bool BeginWrite(int timeout);
        void EndWrite();
    }

    /// <summary>
    /// An editor object that scripts may lock exclusively, for reading or for writing.
    /// </summary>
    public class LockableObject : IExclusiveLock, IReaderWriterAccess {
        readonly object syncRoot = new object();
        readonly ReaderWriterLockSlim readerWriterLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public object SyncRoot {
            get { return syncRoot; }
        }

        public void BeginRead() {
            readerWriterLock.EnterReadLock();
        }

        public bool BeginRead(int timeout) {
            return readerWriterLock.TryEnterReadLock(timeout);
        }

        public void EndRead() {
            readerWriterLock.ExitReadLock();
        }

        public void BeginWrite() {
            readerWriterLock.EnterWriteLock();
        }

        public bool BeginWrite(int timeout) {
            return readerWriterLock.TryEnterWriteLock(timeout);
        }

        public void EndWrite() {
            readerWriterLock.ExitWriteLock();
        }
    }
}
