/*
 * Calls the lock entry points of PHP.Dynamic.PHPEditPHPLibrary the way the PHP runtime does. The
 * resulting Monitor and reader/writer state is checked from another thread, because a Monitor lets
 * its owning thread enter again. Without a timeout the entry points return null; with one they
 * return true or false for whether the lock was taken. A wrong argument count is reported through
 * PhpException and locks nothing.
 */
using System.Collections.Generic;
using PHP.Core;
using Dynamic = PHP.Dynamic.PHPEditPHPLibrary;
using WaterProof.Tools;
using Xunit;
using static PHPEditPHPLibrary.Tests.Runtime;

namespace PHPEditPHPLibrary.Tests {
    public class LockFunctionsTests {
        [Fact]
        public void LockAndUnlockThroughTheEntryPoints() {
            object obj = new object();
            // With one argument the object is left locked by this thread and null is returned.
            Assert.Null(Call(Dynamic.@lock, obj));
            Assert.False(IsFree(obj));
            Assert.Null(Call(Dynamic.unlock, obj));
            Assert.True(IsFree(obj));
        }

        [Fact]
        public void LockWithTimeoutFailsWhileAnotherThreadHoldsTheObject() {
            object obj = new object();
            // The timeout arrives as a script string and is converted by PHP's integer rules.
            Assert.Equal(true, Call(Dynamic.@lock, obj, "20"));
            // While this thread holds obj, another thread asking with a timeout of 20 gets false.
            Assert.True(OnOtherThread(() => false.Equals(Call(Dynamic.@lock, obj, 20))));
            Call(Dynamic.unlock, obj);
            // After the unlock the other thread gets true, even with -1 as the timeout. It unlocks
            // before returning, so obj is left free.
            Assert.True(OnOtherThread(() => {
                bool locked = true.Equals(Call(Dynamic.@lock, obj, -1));
                Call(Dynamic.unlock, obj);
                return locked;
            }));
        }

        [Fact]
        public void LockTakesTheSyncRootOfAnExclusiveLockAndAReferenceLocksItsValue() {
            LockableObject obj = new LockableObject();
            // Given a PhpReference, the value inside it is locked. For a LockableObject that means
            // its SyncRoot, not the object itself.
            Call(Dynamic.@lock, new PhpReference(obj));
            Assert.False(IsFree(obj.SyncRoot));
            Assert.True(IsFree(obj));
            // A second, new reference to the same object releases the SyncRoot, so what counts is
            // the value, not the reference.
            PHP.Library.PHPFunctions.PHPUnlock(new PhpReference(obj));
            Assert.True(IsFree(obj.SyncRoot));
        }

        [Fact]
        public void ReadAndWriteLocksThroughTheEntryPoints() {
            LockableObject obj = new LockableObject();
            Assert.Null(Call(Dynamic.lock_read, obj));
            // A read lock still lets another thread read, but not write.
            Assert.True(CanRead(obj));
            Assert.False(CanWrite(obj));
            Assert.Null(Call(Dynamic.unlock_read, obj));
            Assert.True(CanWrite(obj));

            Assert.Null(Call(Dynamic.lock_write, obj));
            // A write lock keeps other readers out as well.
            Assert.False(CanRead(obj));
            Assert.Null(Call(Dynamic.unlock_write, obj));
            Assert.True(CanRead(obj));
        }

        [Fact]
        public void ReadAndWriteLocksWithTimeout() {
            LockableObject obj = new LockableObject();
            Assert.Equal(true, Call(Dynamic.lock_read, obj, 20));
            // The held read lock makes another thread's write attempt time out with false; further
            // down, the held write lock does the same to a read attempt.
            Assert.True(OnOtherThread(() => false.Equals(Call(Dynamic.lock_write, obj, 20))));
            Call(Dynamic.unlock_read, obj);

            Assert.Equal(true, Call(Dynamic.lock_write, obj, 20));
            Assert.True(OnOtherThread(() => false.Equals(Call(Dynamic.lock_read, obj, 20))));
            Call(Dynamic.unlock_write, obj);
            Assert.True(CanWrite(obj));
        }

        [Fact]
        public void WrongArgumentCountIsReportedAndLocksNothing() {
            List<string> reported = new List<string>();
            object obj = new object();
            PhpStack stack = new PhpStack();
            // ErrorReported is static, so the handler is removed in finally to keep it out of
            // other tests.
            PhpException.ErrorReported += reported.Add;
            try {
                // Three arguments are one too many for lock, and the empty frame below gives
                // unlock_write too few.
                stack.AddFrame(obj, 20, 30);
                Assert.Null(Dynamic.@lock(null, stack));
                stack.AddFrame();
                Assert.Null(Dynamic.unlock_write(null, stack));
            } finally {
                PhpException.ErrorReported -= reported.Add;
            }
            Assert.Equal(new[] { "Wrong parameter count for lock()", "Wrong parameter count for unlock_write()" }, reported);
            // The refused call left obj unlocked.
            Assert.True(IsFree(obj));
        }

        [Fact]
        public void LoadingTheLibraryKeepsItsDescriptor() {
            // Loading the library assembly returns the library's own singleton descriptor rather
            // than a new one, named ExtPHPEdit by its attribute.
            PhpLibraryDescriptor descriptor = PhpLibraryDescriptor.Load(typeof(PHP.Library.PHPFunctions).Assembly);
            Assert.Same(LibraryDescriptor.Singleton, descriptor);
            Assert.Equal(LibraryDescriptor.ExtPHPEdit, descriptor.LibraryAttribute.Name);
        }
    }
}
