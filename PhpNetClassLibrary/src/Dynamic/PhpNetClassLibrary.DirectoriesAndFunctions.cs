using System;

using PHP;
using PHP.Core;
using PHP.Core.Reflection;
using PHP.Library;
using PHP.Library.SPL;

#pragma warning disable 162, 219

namespace PHP.Dynamic
{
	public sealed partial class PhpNetClassLibrary
	{
		/// <summary>
		/// Adapts the script function fgets. It takes one or two arguments from the stack, with the
		/// handle first and an optional length.
		/// </summary>
		public static object/*!*/fgets(object/*!*/context, PhpStack/*!*/stack)
		{
			// Each case reads its arguments by 1-based position, counting from the first script
			// argument. All peeks are done before RemoveFrame, because the values are no longer on
			// the stack once the frame is popped.
			switch (stack.ArgCount)
			{
				case 1:
				{
					// A null handle passes the type check and is handed on as null. Only a
					// non-null value that is not a PhpResource is reported as a bad implicit cast.
					object handleArg = stack.PeekValueUnchecked(1);
					PhpResource @handle = handleArg as PhpResource;
					if (handleArg != null && @handle == null)
					{
						// This path returns before RemoveFrame, so the frame is removed only when
						// the call goes ahead.
						PhpException.InvalidImplicitCast(handleArg, "resource", "fgets");
						return null;
					}
 
					stack.RemoveFrame();
					// A null result from the reader becomes the script value false, so a script
					// sees false rather than null at end of input or on error.
					return PhpFile.ReadLine(/*!!!*/@handle) ?? (object)false;
				}
				case 2:
				{
					object handleArg = stack.PeekValueUnchecked(1);
					PhpResource @handle = handleArg as PhpResource;
					if (handleArg != null && @handle == null)
					{
						PhpException.InvalidImplicitCast(handleArg, "resource", "fgets");
						return null;
					}
					// The length is converted with the runtime's integer conversion, so
					// non-numeric values are coerced instead of rejected.
					int @length = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					return PhpFile.ReadLine(/*!!!*/@handle, @length) ?? (object)false;
				}
			}
 
			// This is reached for any count not matched by a case, including zero and more than
			// two arguments.
			PhpException.InvalidArgumentCount(null, "fgets");
			return null;
		}
		/// <summary>
		/// Reads a line from a file or stream and strips HTML and PHP tags.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="file">The file or stream.</param>
		/// <param name="length">Length to be read.</param>
		/// <param name="allowableTags">Tags not to be removed.</param>
		/// <returns>The line read with the tags stripped, or <B>false</B> on error.</returns>
		public static object/*!*/fgetss(object/*!*/context, PhpStack/*!*/stack)
		{
			// One, two or three arguments are accepted: handle, length and allowable tags, in that
			// order.
			switch (stack.ArgCount)
			{
				case 1:
				{
					object handleArg = stack.PeekValueUnchecked(1);
					PhpResource @handle = handleArg as PhpResource;
					if (handleArg != null && @handle == null)
					{
						PhpException.InvalidImplicitCast(handleArg, "resource", "fgetss");
						return null;
					}
 
					stack.RemoveFrame();
					return PhpFile.ReadLineStripTags(/*!!!*/@handle) ?? (object)false;
				}
				case 2:
				{
					object handleArg = stack.PeekValueUnchecked(1);
					PhpResource @handle = handleArg as PhpResource;
					if (handleArg != null && @handle == null)
					{
						PhpException.InvalidImplicitCast(handleArg, "resource", "fgetss");
						return null;
					}
					int @length = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					return PhpFile.ReadLineStripTags(/*!!!*/@handle, @length) ?? (object)false;
				}
				case 3:
				{
					object handleArg = stack.PeekValueUnchecked(1);
					PhpResource @handle = handleArg as PhpResource;
					if (handleArg != null && @handle == null)
					{
						PhpException.InvalidImplicitCast(handleArg, "resource", "fgetss");
						return null;
					}
					int @length = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
					// The allowable tags are converted to a string, so a script may pass any
					// scalar here.
					string allowableTags = Core.Convert.ObjectToString(stack.PeekValueUnchecked(3));
 
					stack.RemoveFrame();
					return PhpFile.ReadLineStripTags(/*!!!*/@handle, length, allowableTags) ?? (object)false;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "fgetss");
			return null;
		}
		/// <summary>
		/// Reads entire file into an array
		/// </summary>
		/// <param name="context">The script context</param>
		/// <param name="fileName">Name of the file.</param>
		/// <returns>Content.</returns>
		public static object/*!*/file(object/*!*/context, PhpStack/*!*/stack)
		{
			// One to three arguments are accepted: file name, flags and stream context.
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpFile.ReadArray(/*!!!*/fileName) ?? (object)false;
				}
				case 2:
				{
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					int flags = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					// The integer flags are cast straight to FileOptions, so any bit pattern
					// passes through to the reader unchecked.
					return PhpFile.ReadArray(/*!!!*/fileName, (FileOptions)flags) ?? (object)false;
				}
				case 3:
				{
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					int flags = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
					object contextArg = stack.PeekValueUnchecked(3);
					// Only the context argument is type-checked. The file name and flags are
					// coerced and never rejected.
					PhpResource context2 = contextArg as PhpResource;
					if (contextArg != null && context2 == null)
					{
						PhpException.InvalidImplicitCast(contextArg, "resource", "file");
						return null;
					}
 
					stack.RemoveFrame();
					return PhpFile.ReadArray(/*!!!*/fileName, (FileOptions)flags, /*!!!*/context2) ?? (object)false;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "file");
			return null;
		}
		/// <summary>
		/// Takes whole file and returns it as a string.
		/// </summary>
		/// <param name="context">The script context</param>
		/// <param name="fileName">Name of the file to read.</param>
		/// <param name="useIncludePath">Specifies whether to search for the file 
		/// in the <ilink id="ini.include_path">include_path</ilink>.</param>
		/// <param name="openContext">Context of the open request.</param>
		public static object/*!*/file_get_contents(object/*!*/context, PhpStack/*!*/stack)
		{
			// One to five arguments are accepted in a fixed order: file name, flags, context,
			// offset and maximum length. Each case repeats the reads of the shorter cases before
			// adding its own.
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpFile.ReadContents(/*!!!*/fileName) ?? (object)false;
				}
				case 2:
				{
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					int flags = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					// Here the flags are cast to FileOpenOptions, not to the FileOptions used by
					// file.
					return PhpFile.ReadContents(/*!!!*/fileName, (FileOpenOptions)flags) ?? (object)false;
				}
				case 3:
				{
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					int flags = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
					object contextArg = stack.PeekValueUnchecked(3);
					PhpResource context2 = contextArg as PhpResource;
					if (contextArg != null && context2 == null)
					{
						PhpException.InvalidImplicitCast(contextArg, "resource", "file_get_contents");
						return null;
					}
 
					stack.RemoveFrame();
					return PhpFile.ReadContents(/*!!!*/fileName, (FileOpenOptions)flags, /*!!!*/context2) ?? (object)false;
				}
				case 4:
				{
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					int flags = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
					object contextArg = stack.PeekValueUnchecked(3);
					PhpResource context2 = contextArg as PhpResource;
					if (contextArg != null && context2 == null)
					{
						PhpException.InvalidImplicitCast(contextArg, "resource", "file_get_contents");
						return null;
					}
					// The offset is read only after the context check succeeds, so a bad context
					// stops the call before later arguments are converted.
					int offset = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(4));
 
					stack.RemoveFrame();
					return PhpFile.ReadContents(/*!!!*/fileName, (FileOpenOptions)flags, /*!!!*/context2, offset) ?? (object)false;
				}
				case 5:
				{
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					int flags = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
					object contextArg = stack.PeekValueUnchecked(3);
					PhpResource context2 = contextArg as PhpResource;
					if (contextArg != null && context2 == null)
					{
						PhpException.InvalidImplicitCast(contextArg, "resource", "file_get_contents");
						return null;
					}
					int offset = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(4));
					int maxLength = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(5));
 
					stack.RemoveFrame();
					return PhpFile.ReadContents(/*!!!*/fileName, (FileOpenOptions)flags, /*!!!*/context2, offset, maxLength) ?? (object)false;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "file_get_contents");
			return null;
		}
		/// <summary>
		/// Attempts to change the group of a file.
		/// </summary>
		/// <param name="context">The script context</param>
		/// <param name="fileName">Path to the file.</param>
		/// <param name="group">New group ID or group name.</param>
		/// <returns>Success.</returns>
		/// <exception cref="PhpWarningException">Function is not supported on this platform.</exception>
		public static object/*!*/chgrp(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 2:
				{
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					// The group is passed on unconverted, so it may be a numeric ID or a name. The
					// same holds for the user in chown.
					object group = stack.PeekValueUnchecked(2);
 
					stack.RemoveFrame();
					return UnixFile.ChangeFileGroup(/*!!!*/fileName, group);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "chgrp");
			return null;
		}
		/// <summary>
		/// Attempts to change the mode of a file.
		/// </summary>
		/// <param name="context">The script context</param>
		/// <param name="fileName">Path to the file.</param>
		/// <param name="mode">New file mode.</param>
		/// <returns>Success.</returns>
		/// <exception cref="PhpWarningException">Function is not supported on this platform.</exception>
		public static object/*!*/chmod(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 2:
				{
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					// The mode is coerced to an integer, so a script string such as "0755" goes
					// through the runtime's string-to-integer rules, not octal parsing.
					int mode = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					return UnixFile.ChangeFileMode(/*!!!*/fileName, mode);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "chmod");
			return null;
		}
		/// <summary>
		/// Attempts to change the owner of a file.
		/// </summary>
		/// <param name="context">The script context</param>
		/// <param name="fileName">Path to the file.</param>
		/// <param name="user">New owner ID or owner user name.</param>
		/// <returns>Success.</returns>
		/// <exception cref="PhpWarningException">Function is not supported on this platform.</exception>
		public static object/*!*/chown(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 2:
				{
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					object user = stack.PeekValueUnchecked(2);
 
					stack.RemoveFrame();
					return UnixFile.ChangeFileOwner(/*!!!*/fileName, user);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "chown");
			return null;
		}
		/// <summary>
		/// Changes the current umask.
		/// </summary>
		/// <param name="context">The script context</param>
		/// <param name="mask">The new umask.</param>
		/// <returns>The previous umask or 0777 if something went wrong.</returns>
		/// <exception cref="PhpWarningException">Function is not supported on this platform.</exception>
		public static object/*!*/umask(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				// With no argument the current umask is only read. With one argument it is set.
				case 0:
				{

					stack.RemoveFrame();
					return UnixFile.UMask();
				}
				case 1:
				{
					int mask = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return UnixFile.UMask(mask);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "umask");
			return null;
		}
		/// <summary>
		/// Creates a hard link to file.
		/// </summary>
		/// <param name="context">The script context</param>
		/// <param name="target">A target file name.</param>
		/// <param name="link">Name of the created link.</param>
		/// <returns>Success.</returns>
		/// <exception cref="PhpWarningException">Function is not supported on this platform.</exception>
		public static object/*!*/link(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 2:
				{
					// The target comes first and the link name second. Swapping them would create
					// the link in the wrong direction.
					string/*!*/target = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					string/*!*/link = Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					return UnixFile.MakeHardLink(/*!!!*/target, /*!!!*/link);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "link");
			return null;
		}
		/// <summary>
		/// Creates a symbolic link to a file.
		/// </summary>
		/// <param name="context">The script context</param>
		/// <param name="target">A target file name.</param>
		/// <param name="link">Name of the created link.</param>
		/// <returns>Success.</returns>
		/// <exception cref="PhpWarningException">Function is not supported on this platform.</exception>
		public static object/*!*/symlink(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 2:
				{
					string/*!*/target = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					string/*!*/link = Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					return UnixFile.MakeSymbolicLink(/*!!!*/target, /*!!!*/link);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "symlink");
			return null;
		}
		/// <summary>Returns the target of a symbolic link.</summary>
		/// <param name="context">The script context</param>
		/// <param name="link">Path to the symolic link.</param>
		/// <returns>Target, or <B>false</B> on error.</returns>
		/// <exception cref="PhpWarningException">The function is not supported on this platform.</exception>
		public static object/*!*/readlink(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/link = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return UnixFile.ReadLink(/*!!!*/link);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "readlink");
			return null;
		}
		/// <summary>
		/// Tests whether the given path exists as a link.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="link">Path to the link.</param>
		/// <returns>Whether the link exists.</returns>
		/// <exception cref="PhpWarningException">Function is not supported on this platform.</exception>
		public static object/*!*/linkinfo(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/link = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return UnixFile.GetLinkInfo(/*!!!*/link);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "linkinfo");
			return null;
		}

		/// <summary>
		/// Returns the current working directory.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <returns>Current working directory.</returns>
		public static object/*!*/getcwd(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				// This accepts exactly zero arguments. Any argument makes the call fail with an
				// argument-count warning.
				case 0:
				{

					stack.RemoveFrame();
					return PhpDirectory.GetWorking();
				}
			}
 
			PhpException.InvalidArgumentCount(null, "getcwd");
			return null;
		}
		/// <summary>
		/// Changes the current directory.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <param name="path">Path to a new working directory.</param>
		/// <returns>Success.</returns>
		public static object/*!*/chdir(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpDirectory.SetWorking(/*!!!*/path);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "chdir");
			return null;
		}
		/// <summary>
		/// Changes the functions root directory.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="path">New root directory.</param>
		/// <returns><B>True</B> on success, <B>false</B> on failure.</returns>
		/// <remarks>
		/// Changes the functions root directory. 
		/// <para>Make sure that the working directory is within the new root,
		/// otherwise [possibly unsuccessful] attempt to change the working directory takes place.</para>
		/// </remarks>
		public static object/*!*/chroot(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpDirectory.SetRoot(/*!!!*/path);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "chroot");
			return null;
		}
		/// <summary>
		/// Returns an object for reading the entries of a directory.
		/// </summary>
		/// <param name="directory">Directory path.</param>
		/// <returns>Directory entry.</returns>
		public static object/*!*/dir(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/directory = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpDirectory.GetIterator(/*!!!*/directory);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "dir");
			return null;
		}
		/// <summary>
		/// Opens a directory.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="path">Path to a directory.</param>
		/// <returns>Directory handle or <B>false</B> on error.</returns>
		public static object/*!*/opendir(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					// A null handle from Open becomes false for the script.
					return PhpDirectory.Open(/*!!!*/path) ?? (object)false;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "opendir");
			return null;
		}
		/// <summary>
		/// Reads a (next) directory entry.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="handle">Directory handle.</param>
		/// <returns>Entry name or <B>false</B> on error.</returns>
		public static object/*!*/readdir(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					object handleArg = stack.PeekValueUnchecked(1);
					PhpResource @handle = handleArg as PhpResource;
					if (handleArg != null && @handle == null)
					{
						PhpException.InvalidImplicitCast(handleArg, "resource", "readdir");
						return null;
					}
 
					stack.RemoveFrame();
					return PhpDirectory.Read(/*!!!*/@handle) ?? (object)false;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "readdir");
			return null;
		}
		/// <summary>
		/// Rewinds the current entry pointer.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="handle">Directory handle.</param>
		public static object/*!*/rewinddir(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					object handleArg = stack.PeekValueUnchecked(1);
					PhpResource @handle = handleArg as PhpResource;
					if (handleArg != null && @handle == null)
					{
						PhpException.InvalidImplicitCast(handleArg, "resource", "rewinddir");
						return null;
					}
 
					stack.RemoveFrame();
					// The result is discarded and script null is returned. closedir does the same.
					PhpDirectory.Rewind(/*!!!*/@handle);
						return null;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "rewinddir");
			return null;
		}
		/// <summary>
		/// Closes a directory.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		public static object/*!*/closedir(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					object handleArg = stack.PeekValueUnchecked(1);
					PhpResource @handle = handleArg as PhpResource;
					if (handleArg != null && @handle == null)
					{
						PhpException.InvalidImplicitCast(handleArg, "resource", "closedir");
						return null;
					}
 
					stack.RemoveFrame();
					PhpDirectory.Close(/*!!!*/@handle);
						return null;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "closedir");
			return null;
		}
		/// <summary>
		/// Returns the entries of a directory.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="directory">Directory path.</param>
		/// <returns>Array of entries.</returns>
		public static object/*!*/scandir(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/directory = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpDirectory.Scan(/*!!!*/directory) ?? (object)false;
				}
				case 2:
				{
					string/*!*/directory = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					// The sorting order is passed as a plain integer with no range check here.
					int sortingOrder = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					return PhpDirectory.Scan(/*!!!*/directory, sortingOrder) ?? (object)false;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "scandir");
			return null;
		}
		/// <summary>
		/// Makes a directory.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="path">Path.</param>
		/// <returns>Success.</returns>
		public static object/*!*/mkdir(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpDirectory.MakeDirectory(/*!!!*/path);
				}
				case 2:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					int mode = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					return PhpDirectory.MakeDirectory(/*!!!*/path, mode);
				}
				case 3:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					int mode = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
					// The recursive flag uses the runtime's boolean conversion, so values like 0,
					// "" or "0" mean false.
					bool recursive = Core.Convert.ObjectToBoolean(stack.PeekValueUnchecked(3));
 
					stack.RemoveFrame();
					return PhpDirectory.MakeDirectory(/*!!!*/path, mode, recursive);
				}
				case 4:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					int mode = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
					bool recursive = Core.Convert.ObjectToBoolean(stack.PeekValueUnchecked(3));
					object contextArg = stack.PeekValueUnchecked(4);
					PhpResource context2 = contextArg as PhpResource;
					if (contextArg != null && context2 == null)
					{
						PhpException.InvalidImplicitCast(contextArg, "resource", "mkdir");
						// A bad context here returns false instead of null, and the frame is not
						// removed.
						return false;
					}
 
					stack.RemoveFrame();
					return PhpDirectory.MakeDirectory(/*!!!*/path, mode, recursive, /*!!!*/context2);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "mkdir");
			return null;
		}
		/// <summary>
		/// Removes a directory.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="path">Path.</param>
		/// <returns>Success.</returns>
		public static object/*!*/rmdir(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpDirectory.RemoveDirectory(/*!!!*/path);
				}
				case 2:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					object contextArg = stack.PeekValueUnchecked(2);
					// Unlike mkdir, the context must be a StreamContext. A plain PhpResource is
					// reported as a bad cast.
					StreamContext context2 = contextArg as StreamContext;
					if (contextArg != null && context2 == null)
					{
						PhpException.InvalidImplicitCast(contextArg, "StreamContext", "rmdir");
						return false;
					}
 
					stack.RemoveFrame();
					return PhpDirectory.RemoveDirectory(/*!!!*/path, /*!!!*/context2);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "rmdir");
			return null;
		}

		/// <summary>
		/// Returns base name component of a given file path.
		/// </summary>
		/// <param name="context">The script context</param>
		/// <param name="path">File path.</param>
		/// <returns>File name.</returns>
		public static object/*!*/basename(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpPath.GetBase(/*!!!*/path);
				}
				case 2:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					// The suffix is always a string here. A missing second argument selects the
					// one-argument overload instead of passing an empty suffix.
					string/*!*/suffix = Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					return PhpPath.GetBase(/*!!!*/path, /*!!!*/suffix);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "basename");
			return null;
		}
		/// <summary>
		/// Returns the directory path component.
		/// </summary>
		/// <param name="context">The script context</param>
		/// <param name="path">Path with file name.</param>
		/// <returns>Directory path.</returns>
		public static object/*!*/dirname(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpPath.GetDirectory(/*!!!*/path);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "dirname");
			return null;
		}
		/// <summary>
		/// Returns information about a file path.
		/// </summary>
		/// <param name="context">The script context</param>
		/// <param name="path">Path with file name.</param>
		/// <param name="options">Option which component to return.</param>
		/// <returns>If PathInfoOption is given the function returns string, else an array 
		/// (dirname, basename, extension).</returns>
		public static object/*!*/pathinfo(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpPath.GetInfo(/*!!!*/path);
				}
				case 2:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					int options = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					// The integer options are cast to PathInfoOptions. The one-argument form
					// returns the full info rather than a single component.
					return PhpPath.GetInfo(/*!!!*/path, (PathInfoOptions)options);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "pathinfo");
			return null;
		}
		/// <summary>
		/// Creates a temporary file with unique name that preferablly starts with the prefix 
		/// and is inside the directory.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <remarks>
		/// Creates a file with unique name in the <paramref name="directory"/>. Strings 
		/// <paramref name="directory"/> and <paramref name="prefix"/> may not reflect the structure 
		/// of the returned path therefore should not be used for any file interpretations. 
		/// <paramref name="prefix"/> is attempted to be used as a filename prefix.
		/// </remarks>
		/// <param name="directory">Path to directory to create the file within.</param>
		/// <param name="prefix">Prefix attempted to be used.</param>
		/// <returns>Path to the created unique file.</returns>
		public static object/*!*/tempnam(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				// Both the directory and the prefix are required. One argument is rejected as a
				// wrong count.
				case 2:
				{
					string/*!*/directory = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					string/*!*/prefix = Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					return PhpPath.GetTemporaryFilename(/*!!!*/directory, /*!!!*/prefix);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "tempnam");
			return null;
		}
		/// <summary>Returns a directory reserved for temporary files.</summary>
		/// <returns>Full path to the directory.</returns>
		public static object/*!*/sys_get_temp_dir(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 0:
				{

					stack.RemoveFrame();
					return PhpPath.GetTempDirectoryName();
				}
			}
 
			PhpException.InvalidArgumentCount(null, "sys_get_temp_dir");
			return null;
		}
		/// <summary>
		/// Returns canonicalized absolute pathname.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="path">Path to be made absolute and canonical</param>
		/// <returns>Canonicalized absolute path, or <B>false</B> if the specified path does not exist or was not accessible.</returns>
		/// <remarks>
		/// Depending on the platform the path does not have to point to an existing
		/// file or directory. It is only successfuly resolved if the path did not end with '\' or '/'.
		/// </remarks>
		public static object/*!*/realpath(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/path = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					// A null from RealPath, meaning the path could not be resolved, is returned as
					// false.
					return PhpPath.RealPath(/*!!!*/path) ?? (object)false;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "realpath");
			return null;
		}

		/// <summary>
		/// Attempts to match a file name using a simple pattern matching.
		/// </summary>
		/// <param name="pattern">Pattern.</param>
		/// <param name="fileName">Candidate string.</param>
		/// <returns>Whether matched.</returns>
		public static object/*!*/fnmatch(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 2:
				{
					string/*!*/pattern = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					return PhpPath.Match(/*!!!*/pattern, /*!!!*/fileName);
				}
				case 3:
				{
					string/*!*/pattern = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					string/*!*/fileName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
					int flags = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
 
					stack.RemoveFrame();
					return PhpPath.Match(/*!!!*/pattern, /*!!!*/fileName, flags);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "fnmatch");
			return null;
		}
		/// <summary>
		/// Return filenames that match a given pattern.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="pattern">Pattern to search.</param>
		/// <returns>PhpArray of matched filenames.</returns>
		public static object/*!*/glob(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/pattern = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpPath.Glob(/*!!!*/pattern);
				}
				case 2:
				{
					string/*!*/pattern = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					int flags = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					// The flags are cast to PhpPath.GlobOptions without validation.
					return PhpPath.Glob(/*!!!*/pattern, (PhpPath.GlobOptions)flags);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "glob");
			return null;
		}

		/// <summary>
		/// Calls specified function with parameters.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <param name="function">The function to be called.</param>
		/// <param name="args">Additional parameters passed to the function.</param>
		/// <returns>The value returned from the called function.</returns>
		public static object/*!*/call_user_func(object/*!*/context, PhpStack/*!*/stack)
		{
			// Argument 1 is the callback and the remaining arguments are forwarded. For example, a
			// call with 3 arguments gives argCount 2, copied from stack positions 2 and 3. A call
			// with no arguments gives -1 and reports a wrong count.
			int argCount = stack.ArgCount - 1;
			if (argCount >= 0)
			{
				// The callback is invoked with the unknown-type descriptor because no caller class
				// is known at this dynamic call site.
				UnknownTypeDesc dtdesc = UnknownTypeDesc.Singleton;
				PhpCallback @function = Core.Convert.ObjectToCallback(stack.PeekValueUnchecked(1));
				object[] args = new object[argCount];

				// The extra arguments are collected in order before RemoveFrame, since the loop
				// reads from the frame being popped.
				for (int i = 0; i < argCount; i++)
				{
					object arg = stack.PeekValueUnchecked(i + 2);
					args[i] = arg;
				}
				stack.RemoveFrame();
				return PhpFunctions.CallUserFunction(/*!*/ dtdesc, /*!!!*/@function, /*!!!*/args);
			}
 
			PhpException.InvalidArgumentCount(null, "call_user_func");
			return null;
		}
		/// <summary>
		/// Calls specified function with parameters passed in an array.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <param name="function">The function to be called.</param>
		/// <param name="args">Array of function parameters.</param>
		public static object/*!*/call_user_func_array(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 2:
				{
					UnknownTypeDesc dtdesc = UnknownTypeDesc.Singleton;
					PhpCallback @function = Core.Convert.ObjectToCallback(stack.PeekValueUnchecked(1));
					object arg = stack.PeekValueUnchecked(2);
					// A null parameter array is allowed through. Any other non-array value is
					// reported as a bad cast to array.
					PhpArray @params = arg as PhpArray;
					if (arg != null && @params == null)
					{
						PhpException.InvalidImplicitCast(arg, "array", "call_user_func_array");
						return null;
					}
 
					stack.RemoveFrame();
					return PhpFunctions.CallUserFunctionArray(/*!*/ dtdesc, /*!!!*/@function, /*!!!*/@params);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "call_user_func_array");
			return null;
		}
		/// <summary>
		/// Creates an instance of an anonymous function represented by ASCII string 
		/// (for API mismatch).
		/// </summary>
		/// <param name="context">The script context.</param>
		/// <param name="args">Parameter list of the function.</param>
		/// <param name="code">PHP code to be used as a function body.</param>
		/// <returns>Function identity string.</returns>
		public static object/*!*/create_function(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 2:
				{
					string/*!*/args = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
					string/*!*/code = Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
 
					stack.RemoveFrame();
					return PhpFunctions.CreateFunction(/*!!!*/args, /*!!!*/code);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "create_function");
			return null;
		}
		/// <summary>
		/// Retrieves the number of arguments passed to the current user-defined function.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <returns>The number of arguments passed to the current user-defined function.</returns>
		public static object/*!*/func_num_args(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 0:
				{

					stack.RemoveFrame();
					return PhpFunctions.GetArgsNumber();
				}
			}
 
			PhpException.InvalidArgumentCount(null, "func_num_args");
			return null;
		}
		/// <summary>
		/// Retrieves a copy of specified argument passed to the current user-defined function.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <param name="argumentIndex">Index of desired argument.</param>
		/// <returns>Copy of argument passed to the current user-defined function at index.</returns>
		public static object/*!*/func_get_arg(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					int argumentIndex = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					// The argument is copied with ReturnedByCopy so the script gets a value, not
					// an alias of the caller's argument.
					return PhpVariable.Copy(PhpFunctions.GetArg(argumentIndex), CopyReason.ReturnedByCopy);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "func_get_arg");
			return null;
		}
		/// <summary>
		/// Retrieves a copy of the list of arguments passed to the current user-defined function.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <returns>PhpArray of arguments, or <B>false</B> on error.</returns>
		public static object/*!*/func_get_args(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 0:
				{

					stack.RemoveFrame();
					// A null from GetArgs is turned into false for the script.
					return PhpFunctions.GetArgs() ?? (object)false;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "func_get_args");
			return null;
		}
		/// <summary>
		/// Retrieves the number of generic arguments passed to the current user-defined function.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <returns>The number of generic arguments passed to the current user-defined function.</returns>
		/// <remarks>
		/// Generic arguments are arguments that have not been declared in the PHP fuction header.
		/// These are arguments given by the fuction caller. If the caller provided less than declared
		/// parameters some parameters will be dropped from the generic arguments list.
		/// Also Generic arguments can be retrieved for functions with 
		/// variable number of arguments only.
		/// </remarks>
		/// <seealso cref="func_get_args"/>
		public static object/*!*/func_num_generic_args(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 0:
				{

					stack.RemoveFrame();
					return PhpFunctions.GetGenericArgsNumber();
				}
			}
 
			PhpException.InvalidArgumentCount(null, "func_num_generic_args");
			return null;
		}
		/// <summary>
		/// Retrieves a copy of specified generic argument passed to the current user-defined function.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <param name="argumentIndex">Index of desired argument.</param>
		/// <returns>Copy of argument passed to the current user-defined function at index.</returns>
		/// <seealso cref="func_num_generic_args"/>
		public static object/*!*/func_get_generic_arg(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					int argumentIndex = Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpVariable.Copy(PhpFunctions.GetGenericArg(argumentIndex), CopyReason.ReturnedByCopy);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "func_get_generic_arg");
			return null;
		}
		/// <summary>
		/// Retrieves a copy of the generic arguments passed to the current user-defined function.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <returns>PhpArray of generic arguments.</returns>
		/// <seealso cref="func_num_generic_args"/>
		public static object/*!*/func_get_generic_args(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 0:
				{

					stack.RemoveFrame();
					// The whole generic argument array is copied before it is returned, so changes
					// made by the script do not reach the stored arguments.
					return PhpVariable.Copy(PhpFunctions.GetGenericArgs(), CopyReason.ReturnedByCopy);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "func_get_generic_args");
			return null;
		}

		/// <summary>
		/// Tests whether a user-defined function with the specified name was defined.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <param name="functionName">A name of the searched function.</param>
		/// <returns>Whether the function was defined.</returns>
		public static object/*!*/function_exists(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
					string/*!*/functionName = Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
					return PhpFunctions.Exists(/*!!!*/functionName);
				}
			}
 
			PhpException.InvalidArgumentCount(null, "function_exists");
			return null;
		}
		/// <summary>
		/// Returns an array of user-defined functions.
		/// </summary>
		/// <param name="context">Current runtime context.</param>
		/// <returns>PhpArray of arrays ("internal"=>string[], "user"=>string[]).</returns>
		public static object/*!*/get_defined_functions(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 0:
				{

					stack.RemoveFrame();
					return PhpFunctions.GetDefinedFunctions();
				}
			}
 
			PhpException.InvalidArgumentCount(null, "get_defined_functions");
			return null;
		}

		/// <summary>
		/// Registers a function with variable argument count to be executed when script shutdown occures.
		/// </summary>
		/// <param name="context">The script context</param>
		public static object/*!*/register_shutdown_function(object/*!*/context, PhpStack/*!*/stack)
		{
			// This works like call_user_func: argument 1 is the callback and the rest are stored
			// for later. Zero arguments gives -1 and reports a wrong count.
			int argCount = stack.ArgCount - 1;
			if (argCount >= 0)
			{
				PhpCallback @function = Core.Convert.ObjectToCallback(stack.PeekValueUnchecked(1));
				object[] args = new object[argCount];

				for (int i = 0; i < argCount; i++)
				{
					object arg = stack.PeekValueUnchecked(i + 2);
					args[i] = arg;
				}
				stack.RemoveFrame();
				// Registration returns script null. The callback runs at shutdown with the
				// collected arguments.
				PhpFunctions.RegisterShutdownFunction(/*!!!*/@function, /*!!!*/args);
				return null;
			}
 
			PhpException.InvalidArgumentCount(null, "register_shutdown_function");
			return null;
		}
		/// <summary>
		/// Registers a function to be executed every n-th tick.
		/// </summary>
		/// <param name="context">Runtime context.</param>
		/// <param name="function">Function to be called.</param>
		/// <param name="n">Interval between calls (number of tokens).</param>
		public static object/*!*/register_tick_function(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
			PhpCallback @function = Core.Convert.ObjectToCallback(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
						PhpFunctions.RegisterTickFunction(/*!!!*/@function);
						return null;
				}
				case 2:
				{
			PhpCallback @function = Core.Convert.ObjectToCallback(stack.PeekValueUnchecked(1));
					// The second argument is passed through unconverted to the tick registration.
					object @params = stack.PeekValueUnchecked(2);
 
					stack.RemoveFrame();
						PhpFunctions.RegisterTickFunction(/*!!!*/@function, /*!!!*/@params);
						return null;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "register_tick_function");
			return null;
		}
		/// <summary>Unregisters a tick function.</summary>
		/// <param name="function">A function to unregister.</param>
		public static object/*!*/unregister_tick_function(object/*!*/context, PhpStack/*!*/stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
				{
			// The callback is converted the same way as in registration, so the same script value
			// identifies the same tick function.
			PhpCallback @function = Core.Convert.ObjectToCallback(stack.PeekValueUnchecked(1));
 
					stack.RemoveFrame();
						PhpFunctions.UnregisterTickFunction(/*!!!*/@function);
						return null;
				}
			}
 
			PhpException.InvalidArgumentCount(null, "unregister_tick_function");
			return null;
		}
	}
}
