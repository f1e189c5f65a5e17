/*
 * Checks lock monitoring blocks. StartLockMonitoring opens a block on the current thread, and
 * blocks nest. EndLockMonitoring releases the locks taken in the innermost open block on that
 * thread. Locks taken before any block, or taken by another thread, stay held.
 */
using System;
using System.Threading;
using Dynamic = PHP.Dynamic.PHPEditPHPLibrary;
using PHP.Library;
using WaterProof.Tools;
using Xunit;
using static PHPEditPHPLibrary.Tests.Runtime;

namespace PHPEditPHPLibrary.Tests {
    public class LockMonitoringTests {
        [Fact]
        public void LocksTakenInsideABlockAreReleasedAtItsEnd() {
            object outer = new object();
            object inner = new object();
            LockableObject read = new LockableObject();
            LockableObject write = new LockableObject();
            object unmonitored = new object();

            // This lock is taken before any block, so no End releases it, and it is unlocked by
            // hand at the end.
            Call(Dynamic.@lock, unmonitored);
            PHPFunctions.StartLockMonitoring();
            Call(Dynamic.@lock, outer);
            PHPFunctions.StartLockMonitoring();
            Call(Dynamic.@lock, inner);
            Call(Dynamic.lock_read, read);
            Call(Dynamic.lock_write, write);
            // write is locked twice and unlocked once, so one write lock is still held when the
            // block ends.
            Call(Dynamic.lock_write, write);
            Call(Dynamic.unlock_write, write);
            // Ends the inner block: inner, the read lock and the remaining write lock are all
            // released, while outer belongs to the outer block.
            PHPFunctions.EndLockMonitoring();

            Assert.True(IsFree(inner));
            Assert.True(CanWrite(read));
            Assert.True(CanRead(write));
            Assert.False(IsFree(outer));
            PHPFunctions.EndLockMonitoring();
            Assert.True(IsFree(outer));
            Assert.False(IsFree(unmonitored));
            Call(Dynamic.unlock, unmonitored);
        }

        [Fact]
        public void EndingABlockReleasesOnlyTheLocksOfItsOwnThread() {
            object mine = new object();
            object theirs = new object();
            ManualResetEvent locked = new ManualResetEvent(false);
            ManualResetEvent ended = new ManualResetEvent(false);
            Exception error = null;
            // The other thread opens its own block and holds theirs until ended is set. If it
            // throws, it still sets locked, so the main thread does not wait forever.
            Thread other = new Thread(() => {
                try {
                    PHPFunctions.StartLockMonitoring();
                    Call(Dynamic.@lock, theirs);
                    locked.Set();
                    ended.WaitOne();
                    PHPFunctions.EndLockMonitoring();
                } catch (Exception e) {
                    error = e;
                    locked.Set();
                }
            });

            PHPFunctions.StartLockMonitoring();
            other.Start();
            locked.WaitOne();
            Call(Dynamic.@lock, mine);
            // Ends the main thread's block: mine is released, but theirs, locked inside the other
            // thread's block, is not.
            PHPFunctions.EndLockMonitoring();
            Assert.True(IsFree(mine));
            Assert.False(IsFree(theirs));
            ended.Set();
            other.Join();
            // An exception on the other thread would otherwise be lost, so it is checked here,
            // after Join.
            Assert.Null(error);
            Assert.True(IsFree(theirs));
        }
    }
}
