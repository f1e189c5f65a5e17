/*
 * Exposes lock and unlock operations to PHP scripts through stack-based dynamic calls. Each method
 * reads its arguments from the PhpStack, removes the call frame, and then forwards the values to
 * the matching PHPFunctions method. Forms that take a timeout return that method's result, while
 * the other forms return null. Any unsupported argument count is reported through PhpException.
 */
using System;
using PHP.Core;
using PHP.Core.Reflection;

#pragma warning disable 1591

namespace PHP.Dynamic
{
	#region PHPEditPHPLibrary

	public sealed class PHPEditPHPLibrary
	{
		#region _ext_lock

		/// <summary>
		/// With one argument, the lock is taken without a timeout and null is returned. With two
		/// arguments, the second is converted to an integer timeout and PHPLock's result is passed
		/// back to the script.
		/// </summary>
		public static object @lock(object /*!*/ scope, PhpStack /*!*/ stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
					{
						// Arguments are peeked 1-based, so index 1 is the first script argument.
						object var = stack.PeekValueUnchecked(1);
						// The values are read before the frame is removed, since they are taken
						// from that frame.
						stack.RemoveFrame();
						PHP.Library.PHPFunctions.PHPLock(@var);
						return null;
					}
				case 2:
					{
						object var = stack.PeekValueUnchecked(1);
						int timeout = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
						stack.RemoveFrame();
						return PHP.Library.PHPFunctions.PHPLock(var, timeout);
					}
				default:
					// Any other count, including zero or three arguments, only reports the error
					// and returns null.
					PhpException.InvalidArgumentCount(null, "lock"); return null;
			}
		}

		#endregion

		#region _ext_unlock

		/// <summary>
		/// Accepts exactly one argument, the variable to release.
		/// </summary>
		public static object unlock(object /*!*/ scope, PhpStack /*!*/ stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
					{
						object var = stack.PeekValueUnchecked(1);
						stack.RemoveFrame();
						PHP.Library.PHPFunctions.PHPUnlock(@var);
						return null;
					}
				default:
					PhpException.InvalidArgumentCount(null, "unlock"); return null;
			}
		}

		#endregion

		#region _ext_lock_read

		/// <summary>
		/// Follows the same one-or-two-argument pattern as lock, forwarding to PHPLockRead.
		/// </summary>
		public static object lock_read(object /*!*/ scope, PhpStack /*!*/ stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
					{
						object var = stack.PeekValueUnchecked(1);
						stack.RemoveFrame();
						PHP.Library.PHPFunctions.PHPLockRead(@var);
						return null;
					}
				case 2:
					{
						object var = stack.PeekValueUnchecked(1);
						int timeout = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
						stack.RemoveFrame();
						return PHP.Library.PHPFunctions.PHPLockRead(var, timeout);
					}
				default:
					PhpException.InvalidArgumentCount(null, "lock_read"); return null;
			}
		}

		#endregion

		#region _ext_unlock_read

		/// <summary>
		/// Accepts exactly one argument and always returns null.
		/// </summary>
		public static object unlock_read(object /*!*/ scope, PhpStack /*!*/ stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
					{
						object var = stack.PeekValueUnchecked(1);
						stack.RemoveFrame();
						PHP.Library.PHPFunctions.PHPUnlockRead(@var);
						return null;
					}
				default:
					PhpException.InvalidArgumentCount(null, "unlock_read"); return null;
			}
		}

		#endregion

		#region _ext_lock_write

		/// <summary>
		/// Follows the same pattern as lock, forwarding to PHPLockWrite.
		/// </summary>
		public static object lock_write(object /*!*/ scope, PhpStack /*!*/ stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
					{
						object var = stack.PeekValueUnchecked(1);
						stack.RemoveFrame();
						PHP.Library.PHPFunctions.PHPLockWrite(@var);
						return null;
					}
				case 2:
					{
						object var = stack.PeekValueUnchecked(1);
						int timeout = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
						stack.RemoveFrame();
						return PHP.Library.PHPFunctions.PHPLockWrite(var, timeout);
					}
				default:
					PhpException.InvalidArgumentCount(null, "lock_write"); return null;
			}
		}

		#endregion

		#region _ext_unlock_write

		/// <summary>
		/// Accepts exactly one argument and releases it through PHPUnlockWrite.
		/// </summary>
		public static object unlock_write(object /*!*/ scope, PhpStack /*!*/ stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
					{
						object var = stack.PeekValueUnchecked(1);
						stack.RemoveFrame();
						PHP.Library.PHPFunctions.PHPUnlockWrite(@var);
						return null;
					}
				default:
					PhpException.InvalidArgumentCount(null, "unlock_write"); return null;
			}
		}

		#endregion
	}

	#endregion
}

#pragma warning restore 1591
