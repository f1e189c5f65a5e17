using System;
using System.Collections.Generic;
using System.Threading;
using PHP.Core;
using System.Collections;
using WaterProof.Tools;

namespace PHP.Library {
    /// <summary>
    /// PHP functions which currently belongs to Library.
    /// </summary>
    public static class PHPFunctions {
        enum LockType {
            Monitor,
            Read,
            Write
        }

        class Lock {
            public LockType Type;
            public object Obj;

            public Lock(LockType lockType, object obj) {
                Type = lockType;
                Obj = obj;
            }
        }

        /// <summary>
        /// Per thread, a stack of monitored blocks; each list holds the locks taken inside the
        /// innermost block, in acquisition order.
        /// </summary>
        static Dictionary<Thread, Stack<List<Lock>>> _locks = new Dictionary<Thread, Stack<List<Lock>>>();
        /// <summary>
        /// Every access to _locks goes through this one object, since the dictionary is shared by
        /// all threads.
        /// </summary>
        static object _locksSyncRoot = _locks;

        static void AddLock(LockType lockType, object obj) {
            lock (_locksSyncRoot) {
                Stack<List<Lock>> innerLocks;
                if (_locks.TryGetValue(Thread.CurrentThread, out innerLocks)) {
                    // A lock taken outside any monitored block is still acquired but not recorded,
                    // so EndLockMonitoring will never release it.
                    if (innerLocks.Count > 0)
                        innerLocks.Peek().Add(new Lock(lockType, obj));
                }
            }
        }

        static void RemoveLock(LockType lockType, object obj) {
            lock (_locksSyncRoot) {
                Stack<List<Lock>> innerLocks;
                if (_locks.TryGetValue(Thread.CurrentThread, out innerLocks) && innerLocks.Count > 0) {
                    List<Lock> innerLockList = innerLocks.Peek();
                    // Searches from the newest entry so a lock taken twice on the same object
                    // drops its latest record first; only one entry is removed.
                    for (int i = innerLockList.Count - 1; i >= 0; i--) {
                        Lock l = innerLockList[i];
                        if (l.Type == lockType && l.Obj == obj) {
                            innerLockList.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            // Runs even when no record matched, so unlocking something never recorded still
            // releases it, and releasing what this thread does not hold fails in the underlying
            // call.
            Unlock(lockType, obj);
        }

        static void Unlock(LockType lockType, object obj) {
            switch (lockType) {
                case LockType.Monitor:
                    // Must pick the same sync root PHPLock entered, otherwise Monitor.Exit targets
                    // an object this thread never entered.
                    IExclusiveLock exclusiveLock = obj as IExclusiveLock;
                    if (exclusiveLock != null)
                        Monitor.Exit(exclusiveLock.SyncRoot);
                    else
                        Monitor.Exit(obj);
                    break;
                case LockType.Read:
                    ((IReaderAccess)obj).EndRead();
                    break;
                case LockType.Write:
                    ((IReaderWriterAccess)obj).EndWrite();
                    break;
            }
        }

        /// <summary>
        /// Calls may nest; each call pushes a new list and must be paired with one
        /// EndLockMonitoring on the same thread.
        /// </summary>
        internal static void StartLockMonitoring() {
            lock (_locksSyncRoot) {
                Thread thread = Thread.CurrentThread;
                Stack<List<Lock>> innerLocks;
                if (!_locks.TryGetValue(thread, out innerLocks)) {
                    innerLocks = new Stack<List<Lock>>();
                    _locks[thread] = innerLocks;
                }
                // Thread entries are never removed from _locks, so each thread that monitors stays
                // in the dictionary after its stack empties.
                innerLocks.Push(new List<Lock>());
            }
        }

        internal static void EndLockMonitoring() {
            List<Lock> innerLocks;
            lock (_locksSyncRoot) {
                Thread thread = Thread.CurrentThread;
                Stack<List<Lock>> allInnerLocks;
                if (!_locks.TryGetValue(thread, out allInnerLocks)) {
                    return;
                }
                // Only the pop happens under the shared lock; releasing outside it keeps other
                // threads from waiting on the unlock calls.
                innerLocks = allInnerLocks.Pop();
            }

            // Released newest first, the reverse of acquisition; for example locks taken on A then
            // B are released B then A.
            for (int i = innerLocks.Count - 1; i >= 0; i--) {
                Unlock(innerLocks[i].Type, innerLocks[i].Obj);
            }
        }

        [ImplementsFunction("lock")]
        public static void PHPLock(object obj) {
            if (obj == null)
                throw new ArgumentNullException("obj");

            // Unwrapped before choosing the sync root so a wrapped variable and its value lock the
            // same object.
            obj = PhpVariable.Unwrap(obj);
            object syncRoot = obj;
            IExclusiveLock exclusiveLock = obj as IExclusiveLock;
            if (exclusiveLock != null)
                syncRoot = exclusiveLock.SyncRoot;
            // Entered before recording, so a throw from Monitor.Enter leaves no record for
            // EndLockMonitoring to release.
            Monitor.Enter(syncRoot);
            AddLock(LockType.Monitor, obj);
        }

        /// <summary>
        /// Obtain a lock on an exclusively lockable object.
        /// </summary>
        /// <param name="obj">Exclusively lockable object.</param>
        /// <param name="timeout">If -1, wait indefinitely for the lock. Otherwise time in milliseconds to wait for the lock.</param>
        /// <returns><B>True</B> if the lock was acquired; <B>false</B> otherwise (timeout).</returns>
        [ImplementsFunction("lock")]
        public static bool PHPLock(object obj, int timeout) {
            if (obj == null)
                throw new ArgumentNullException("obj");

            obj = PhpVariable.Unwrap(obj);
            IExclusiveLock exclusiveLock = obj as IExclusiveLock;
            object syncRoot = exclusiveLock == null ? obj : exclusiveLock.SyncRoot;
            // Only -1 waits without limit; a value Monitor.TryEnter does not accept throws from it
            // rather than returning false.
            if (timeout == -1) {
                Monitor.Enter(syncRoot);
            } else if (!Monitor.TryEnter(syncRoot, timeout))
                return false;
            AddLock(LockType.Monitor, obj);
            return true;
        }

        /// <summary>
        /// Releases the lock held on object.
        /// </summary>
        /// <param name="obj"></param>
        [ImplementsFunction("unlock")]
        public static void PHPUnlock(object obj) {
            if (obj == null)
                throw new ArgumentNullException("obj");

            obj = PhpVariable.Unwrap(obj);
            // The record is matched by reference against the unwrapped object, the same object
            // PHPLock recorded.
            RemoveLock(LockType.Monitor, obj);
        }



        /// <summary>
        /// This method obtains a read lock on the instance. Once a read lock is obtained, any write locks will have
        /// to wait until all the read locks are released.
        /// </summary>
        /// <param name="read"></param>
        [ImplementsFunction("lock_read")]
        public static void PHPLockRead(object read) {
            if (read == null)
                throw new ArgumentNullException("read");

            // An object that does not implement IReaderAccess throws InvalidCastException here
            // before any lock is taken.
            IReaderAccess readerAccess = (IReaderAccess)PhpVariable.Unwrap(read);
            readerAccess.BeginRead();
            AddLock(LockType.Read, readerAccess);
        }

        /// <summary>
        /// This method obtains a read lock on the instance with the specified timeout (in milliseconds).
        /// </summary>
        /// <param name="read">Reader object.</param>
        /// <param name="timeout">If -1, wait indefinitely for the lock. Otherwise time in milliseconds to wait for the lock.</param>
        /// <returns><B>True</B> if the lock was obtained; <B>false</B> otherwise.</returns>
        [ImplementsFunction("lock_read")]
        public static bool PHPLockRead(object read, int timeout) {
            if (read == null)
                throw new ArgumentNullException("read");

            IReaderAccess readerAccess = (IReaderAccess)PhpVariable.Unwrap(read);
            // On timeout nothing is recorded, so the caller must not call unlock_read afterwards.
            if (!readerAccess.BeginRead(timeout))
                return false;
            AddLock(LockType.Read, readerAccess);
            return true;
        }

        /// <summary>
        /// This method releases a read lock on the instance.
        /// </summary>
        /// <param name="read"></param>
        [ImplementsFunction("unlock_read")]
        public static void PHPUnlockRead(object read) {
            if (read == null)
                throw new ArgumentNullException("read");

            IReaderAccess readerAccess = (IReaderAccess)PhpVariable.Unwrap(read);
            RemoveLock(LockType.Read, readerAccess);
        }

        /// <summary>
        /// This method obtains a write lock on the instance. A write lock allows only one thread to read and
        /// write to the fields of the class. Furthermore it forces all existing read locks and any
        /// new read lock requests to wait until the write lock is released.
        /// </summary>
        /// <param name="write"></param>
        [ImplementsFunction("lock_write")]
        public static void PHPLockWrite(object write) {
            if (write == null)
                throw new ArgumentNullException("write");

            // The recorded object is the cast interface reference, which PHPUnlockWrite matches by
            // reference after the same unwrap.
            IReaderWriterAccess writerAccess = (IReaderWriterAccess)PhpVariable.Unwrap(write);
            writerAccess.BeginWrite();
            AddLock(LockType.Write, writerAccess);
        }

        /// <summary>
        /// This method obtains a write lock on the instance.
        /// </summary>
        /// <param name="write"></param>
        /// <param name="timeout">Timeout in ms.</param>
        /// <returns><B>False</B> - timeout.</returns>
        [ImplementsFunction("lock_write")]
        public static bool PHPLockWrite(object write, int timeout) {
            if (write == null)
                throw new ArgumentNullException("write");

            IReaderWriterAccess writerAccess = (IReaderWriterAccess)PhpVariable.Unwrap(write);
            if (!writerAccess.BeginWrite(timeout))
                return false;
            AddLock(LockType.Write, writerAccess);
            return true;
        }

        /// <summary>
        /// Remove granted write lock.
        /// </summary>
        /// <param name="write"></param>
        [ImplementsFunction("unlock_write")]
        public static void PHPUnlockWrite(object write) {
            if (write == null)
                throw new ArgumentNullException("write");

            IReaderWriterAccess writerAccess = (IReaderWriterAccess)PhpVariable.Unwrap(write);
            RemoveLock(LockType.Write, writerAccess);
        }
    }
}
