/*
 * Connects PHP file functions that are called dynamically to static methods on
 * PHP.Library.PhpFile. Each public method reads its arguments from a PhpStack, picks an overload
 * by argument count, converts each value to the CLR type the library expects, removes the stack
 * frame and returns the result as an object. A resource or array parameter is let through when
 * null; any other value of the wrong type is reported through PhpException.InvalidImplicitCast
 * with the value the caller gave, and the library is not called. An argument count with no
 * matching case is reported through PhpException.InvalidArgumentCount and returns null. The
 * instance parameter is not read by any method here.
 */
namespace PHP.Dynamic
{
    /// <summary>
    /// Holds one entry point per PHP function, all with the signature (object instance, PhpStack
    /// stack) returning object. Any of them can therefore be called the same way, whatever the
    /// underlying PhpFile signature is. Boxed bools, ints, arrays or resources come back as plain
    /// object values.
    /// </summary>
    public sealed class PhpNetClassLibrary
    {
        /// <summary>
        /// Accepts exactly one argument, a file handle. Returns the bool from PhpFile.Rewind, or
        /// false with a warning when the handle is neither null nor a PhpResource.
        /// </summary>
        public static object rewind(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                // PeekValueUnchecked counts arguments from 1, so index 1 is the first argument the
                // PHP caller passed.
                object handle = stack.PeekValueUnchecked(1);
                // The original value is copied aside because the as-cast below sets handle to null
                // when the type does not match. The warning must still show what the caller
                // actually passed.
                object givenHandle = handle;
                bool result;
                
                // A null handle fails the first test, so it skips this branch and reaches Rewind
                // as null. Only a non-null value that is not a PhpResource is rejected. For
                // example, a string "abc" makes handle null here, and InvalidImplicitCast receives
                // "abc" through givenHandle.
                if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                {
                    PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "rewind");
                    result = false;
                }
                else
                {
                    // The frame is removed after every argument has been read and right before the
                    // library call. Every successful path in this class uses the same order, so
                    // the call works only with values already taken off the stack.
                    stack.RemoveFrame(); result = PHP.Library.PhpFile.Rewind((PHP.Core.PhpResource)handle);
                }

                // The bool is boxed on return. A rejected handle gives false, the same value a
                // failing Rewind would report.
                return result;

            // Reached for zero arguments or two or more. The warning names the PHP function, and
            // null is returned rather than false.
            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "rewind");
                return null;
            }
        }

        /// <summary>
        /// Takes the handle and the new size. The size is read and converted only after the handle
        /// passes the resource check, so a rejected handle never causes the second argument to be
        /// converted.
        /// </summary>
        public static object ftruncate(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 2:
                object handle = stack.PeekValueUnchecked(1);
                object givenHandle = handle;
                bool result;
                
                if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                {
                    PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "ftruncate");
                    result = false;
                }
                else
                {
                    // The size is converted with ObjectToInteger, so Truncate only ever receives a
                    // 32-bit int, whatever numeric type the PHP value had.
                    int size = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
                    stack.RemoveFrame(); result = PHP.Library.PhpFile.Truncate(
                        (PHP.Core.PhpResource)handle, 
                        size);
                }

                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "ftruncate");
                return null;
            }
        }

        /// <summary>
        /// Both arguments are converted to strings and passed in the order source, destination. The
        /// library's return value is returned unchanged, with no type check or null-to-false
        /// mapping.
        /// </summary>
        public static object copy(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 2:
                // Both paths are converted before RemoveFrame, matching the read-then-remove order
                // used throughout.
                string source = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                string destination = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
                stack.RemoveFrame(); return PHP.Library.PhpFile.Copy(
                    source, 
                    destination);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "copy");
                return null;
            }
        }

        /// <summary>
        /// Converts the old and new names to strings and returns PhpFile.Rename's result unchanged.
        /// As in copy, argument order on the stack is the order passed to the library.
        /// </summary>
        public static object rename(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 2:
                string oldName = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                string newName = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
                stack.RemoveFrame(); return PHP.Library.PhpFile.Rename(
                    oldName, 
                    newName);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "rename");
                return null;
            }
        }

        /// <summary>
        /// With one argument it deletes by path alone. With two, the second is a stream context
        /// that must be a PhpResource or null, and a rejected context returns false without
        /// deleting anything.
        /// </summary>
        public static object unlink(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            // Each case has its own block so the local path, context and result names can be
            // declared again in the next case without clashing.
            case 1:
                {
                    string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    stack.RemoveFrame(); return PHP.Library.PhpFile.Delete(
                        path);
                }

            case 2:
                {
                    string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    // The context is read as a plain object so the same as-cast test used for
                    // handles can be applied to it.
                    object context = stack.PeekValueUnchecked(2);
                    object givenContext = context;
                    bool result;
                    
                    // A null context passes this check and is handed to Delete as a null
                    // PhpResource. For example, unlink("x", null) calls Delete("x", null), while
                    // unlink("x", 5) warns and returns false.
                    if (context != null && null == (context = context as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenContext, "resource", "unlink");
                        result = false;
                    }
                    else
                    {
                        stack.RemoveFrame(); result = PHP.Library.PhpFile.Delete(
                            path, 
                            (PHP.Core.PhpResource)context);
                    }

                    return result;
                }

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "unlink");
                return null;
            }
        }

        /// <summary>
        /// Takes two or three arguments. The optional third is a PHP variable passed by reference,
        /// which receives the would-block value produced by PhpFile.Lock.
        /// </summary>
        public static object flock(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 2:
                {
                    object handle = stack.PeekValueUnchecked(1);
                    object givenHandle = handle;
                    bool result;
                    
                    if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "flock");
                        result = false;
                    }
                    else
                    {
                        // The lock operation is converted to int and passed through unchanged.
                        // What its values mean is decided by PhpFile.Lock, not here.
                        int operation = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
                        stack.RemoveFrame(); result = PHP.Library.PhpFile.Lock(
                            (PHP.Core.PhpResource)handle, 
                            operation);
                    }

                    return result;
                }

            // Repeats the two-argument handle check, then also reads the reference argument, which
            // the two-argument case never touches.
            case 3:
                {
                    object handle = stack.PeekValueUnchecked(1);
                    object givenHandle = handle;
                    bool result;
                    
                    if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "flock");
                        result = false;
                    }
                    else
                    {
                        int operation = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
                        // PeekReferenceUnchecked returns the PhpReference itself rather than a
                        // copy of its value, so the result can be stored back into the caller's
                        // variable after the call.
                        PHP.Core.PhpReference wouldBlockReference = stack.PeekReferenceUnchecked(3);
                        // The variable's current value is converted to int and used as the
                        // starting value of the ref parameter.
                        int wouldBlock = PHP.Core.Convert.ObjectToInteger(wouldBlockReference.value);
                        stack.RemoveFrame(); result = PHP.Library.PhpFile.Lock(
                            (PHP.Core.PhpResource)handle, 
                            operation, 
                            ref wouldBlock);
                        // The updated wouldBlock is written back only on this path. When the
                        // handle is rejected, the caller's variable keeps its previous value.
                        wouldBlockReference.value = wouldBlock;
                    }

                    return result;
                }

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "flock");
                return null;
            }
        }

        /// <summary>
        /// Converts the path to a string and returns the array from PhpFile.LinkStat. If LinkStat
        /// yields null, the ?? operator turns that into false.
        /// </summary>
        public static object lstat(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                // The (object) cast gives both sides of ?? a common type, so a non-null result is
                // returned as is and a null result becomes boxed false.
                stack.RemoveFrame(); return PHP.Library.PhpFile.LinkStat(
                        path) ?? (object)false;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "lstat");
                return null;
            }
        }

        /// <summary>
        /// Same shape as lstat but calls PhpFile.Stat on a path. A null result becomes false
        /// through ??.
        /// </summary>
        public static object stat(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.Stat(
                        path) ?? (object)false;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "stat");
                return null;
            }
        }

        /// <summary>
        /// Unlike stat, this does not turn a null result into false. The PhpArray from Stat(handle)
        /// is returned as is, and a rejected handle returns null rather than false.
        /// </summary>
        public static object fstat(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                object handle = stack.PeekValueUnchecked(1);
                object givenHandle = handle;
                PHP.Core.PhpArray result;
                
                if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                {
                    PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fstat");
                    // The rejection value here is null because result is typed PhpArray, which
                    // cannot hold a bool.
                    result = null;
                }
                else
                {
                    stack.RemoveFrame(); result = PHP.Library.PhpFile.Stat(
                        (PHP.Core.PhpResource)handle);
                }

                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fstat");
                return null;
            }
        }

        /// <summary>
        /// Accepts zero, one or two arguments and forwards as many to the matching ClearStatCache
        /// overload. It returns null in every case, including the wrong-count case.
        /// </summary>
        public static object clearstatcache(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 0:
                stack.RemoveFrame(); PHP.Library.PhpFile.ClearStatCache();
                return null;

            case 1:
                {
                    // The first argument is converted with ObjectToBoolean, so any PHP value is
                    // accepted and reduced to true or false before the call.
                    bool clearRealPathCache = PHP.Core.Convert.ObjectToBoolean(stack.PeekValueUnchecked(1));
                    stack.RemoveFrame(); PHP.Library.PhpFile.ClearStatCache(
                        clearRealPathCache);
                    return null;
                }

            case 2:
                {
                    bool clearRealPathCache = PHP.Core.Convert.ObjectToBoolean(stack.PeekValueUnchecked(1));
                    // The file name is read only in the two-argument case. It is converted after
                    // the boolean, keeping argument order.
                    string fileName = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
                    stack.RemoveFrame(); PHP.Library.PhpFile.ClearStatCache(
                        clearRealPathCache, 
                        fileName);
                    return null;
                }

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "clearstatcache");
                return null;
            }
        }

        /// <summary>
        /// Converts the path to a string and returns PhpFile.Exists's result boxed. There is no
        /// type check because any value converts to a string.
        /// </summary>
        public static object file_exists(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.Exists(
                    path);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "file_exists");
                return null;
            }
        }

        /// <summary>
        /// One to three arguments map onto three Touch overloads: path, then modification time,
        /// then access time. Each time is converted to int before the call.
        /// </summary>
        public static object touch(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                {
                    string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    stack.RemoveFrame(); return PHP.Library.PhpFile.Touch(
                        path);
                }

            case 2:
                {
                    string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    // The modification time is narrowed to int by ObjectToInteger, so values
                    // outside the int range depend on that converter's behaviour.
                    int modificationTime = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
                    stack.RemoveFrame(); return PHP.Library.PhpFile.Touch(
                        path, 
                        modificationTime);
                }

            case 3:
                {
                    string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    int modificationTime = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
                    int accessTime = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
                    stack.RemoveFrame(); return PHP.Library.PhpFile.Touch(
                        path, 
                        modificationTime, 
                        accessTime);
                }

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "touch");
                return null;
            }
        }

        /// <summary>
        /// Converts the directory to a string and returns PhpFile.GetDiskFreeSpace's result
        /// unchanged.
        /// </summary>
        public static object disk_free_space(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string directory = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.GetDiskFreeSpace(
                    directory);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "disk_free_space");
                return null;
            }
        }

        /// <summary>
        /// Handles its argument exactly like disk_free_space but calls PhpFile.GetFreeSpace, a
        /// separately named library method.
        /// </summary>
        public static object diskfreespace(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string directory = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.GetFreeSpace(
                    directory);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "diskfreespace");
                return null;
            }
        }

        /// <summary>
        /// Converts the directory to a string and returns PhpFile.GetDiskTotalSpace's result
        /// unchanged.
        /// </summary>
        public static object disk_total_space(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string directory = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.GetDiskTotalSpace(
                    directory);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "disk_total_space");
                return null;
            }
        }

        /// <summary>
        /// Returns the value from PhpFile.GetType for the path. A null from the library becomes
        /// false through ??.
        /// </summary>
        public static object filetype(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.GetType(
                        path) ?? (object)false;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "filetype");
                return null;
            }
        }

        /// <summary>
        /// Returns the access time from PhpFile.GetAccessTime, with -1 taken as the failure marker
        /// and turned into false.
        /// </summary>
        public static object fileatime(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                // RemoveFrame runs before result is declared. The path has already been read, so
                // nothing more is taken from the stack afterwards.
                stack.RemoveFrame(); object result;
                int time = PHP.Library.PhpFile.GetAccessTime(
                    path);
                
                // Only -1 is mapped. For example, a library result of 0 is returned as integer 0,
                // while -1 becomes false, so a caller can tell failure from a zero time with a
                // strict comparison.
                if (time == -1)
                {
                    result = false;
                }
                else
                {
                    result = time;
                }
                
                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fileatime");
                return null;
            }
        }

        /// <summary>
        /// Same -1-to-false mapping as fileatime, applied to PhpFile.GetCreationTime.
        /// </summary>
        public static object filectime(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); object result;
                int time = PHP.Library.PhpFile.GetCreationTime(
                    path);
                
                // Any value other than -1, including other negative numbers, is returned as a
                // boxed int.
                if (time == -1)
                {
                    result = false;
                }
                else
                {
                    result = time;
                }
                
                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "filectime");
                return null;
            }
        }

        /// <summary>
        /// Returns the group id from PhpFile.GetGroup, with -1 mapped to false as in the time
        /// functions.
        /// </summary>
        public static object filegroup(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); object result;
                int group = PHP.Library.PhpFile.GetGroup(
                    path);
                
                if (group == -1)
                {
                    result = false;
                }
                else
                {
                    result = group;
                }
                
                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "filegroup");
                return null;
            }
        }

        /// <summary>
        /// Returns the inode number from PhpFile.GetINode. A result of -1 becomes false, and every
        /// other int is boxed.
        /// </summary>
        public static object fileinode(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); object result;
                int inode = PHP.Library.PhpFile.GetINode(
                    path);
                
                if (inode == -1)
                {
                    result = false;
                }
                else
                {
                    result = inode;
                }
                
                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fileinode");
                return null;
            }
        }

        /// <summary>
        /// Returns PhpFile.GetModificationTime's value, turning -1 into false, with the same
        /// mapping as fileatime and filectime.
        /// </summary>
        public static object filemtime(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); object result;
                int time = PHP.Library.PhpFile.GetModificationTime(
                    path);
                
                if (time == -1)
                {
                    result = false;
                }
                else
                {
                    result = time;
                }
                
                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "filemtime");
                return null;
            }
        }

        /// <summary>
        /// Returns the owner id from PhpFile.GetOwner. -1 becomes false, and every other value is
        /// returned as an int.
        /// </summary>
        public static object fileowner(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); object result;
                int owner = PHP.Library.PhpFile.GetOwner(
                    path);
                
                if (owner == -1)
                {
                    result = false;
                }
                else
                {
                    result = owner;
                }
                
                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fileowner");
                return null;
            }
        }

        /// <summary>
        /// Returns the permission bits from PhpFile.GetPermissions as an int, or false when the
        /// library reports -1.
        /// </summary>
        public static object fileperms(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); object result;
                int permissions = PHP.Library.PhpFile.GetPermissions(
                    path);
                
                if (permissions == -1)
                {
                    result = false;
                }
                else
                {
                    result = permissions;
                }
                
                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fileperms");
                return null;
            }
        }

        /// <summary>
        /// Returns the size from PhpFile.GetSize, with -1 turned into false.
        /// </summary>
        public static object filesize(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); object result;
                int size = PHP.Library.PhpFile.GetSize(
                    path);
                
                // For example, a size of 1024 is returned as 1024 and an empty file's 0 stays 0.
                // Only -1 becomes false, so sizes that do not fit the int return of GetSize cannot
                // be reported here.
                if (size == -1)
                {
                    result = false;
                }
                else
                {
                    result = size;
                }
                
                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "filesize");
                return null;
            }
        }

        /// <summary>
        /// Converts the path to a string and returns PhpFile.IsDirectory's bool boxed. The other
        /// is_* wrappers below share this one-argument shape.
        /// </summary>
        public static object is_dir(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.IsDirectory(
                    path);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "is_dir");
                return null;
            }
        }

        /// <summary>
        /// Returns PhpFile.IsExecutable's result for the path, converted to a string first.
        /// </summary>
        public static object is_executable(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.IsExecutable(
                    path);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "is_executable");
                return null;
            }
        }

        /// <summary>
        /// Returns PhpFile.IsFile's result for the given path.
        /// </summary>
        public static object is_file(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.IsFile(
                    path);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "is_file");
                return null;
            }
        }

        /// <summary>
        /// Returns PhpFile.IsLink's result for the given path.
        /// </summary>
        public static object is_link(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.IsLink(
                    path);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "is_link");
                return null;
            }
        }

        /// <summary>
        /// Returns PhpFile.IsReadable's result for the given path.
        /// </summary>
        public static object is_readable(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.IsReadable(
                    path);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "is_readable");
                return null;
            }
        }

        /// <summary>
        /// Calls PhpFile.IsWriteable, while is_writable below calls the separately named
        /// PhpFile.IsWritable. Each PHP spelling is bound to its own library method.
        /// </summary>
        public static object is_writeable(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.IsWriteable(
                    path);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "is_writeable");
                return null;
            }
        }

        /// <summary>
        /// Converts the path and returns PhpFile.IsWritable's result boxed.
        /// </summary>
        public static object is_writable(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                stack.RemoveFrame(); return PHP.Library.PhpFile.IsWritable(
                    path);

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "is_writable");
                return null;
            }
        }

        /// <summary>
        /// Takes two to four arguments: path, mode, optional open flags and an optional stream
        /// context. When the library returns null for a failed open, the caller gets false instead.
        /// </summary>
        public static object fopen(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 2:
                {
                    string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    string mode = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
                    // The ?? with (object)false returns the opened resource unchanged or false
                    // when Open returns null.
                    stack.RemoveFrame(); return PHP.Library.PhpFile.Open(
                            path, 
                            mode) ?? (object)false;
                }

            case 3:
                {
                    string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    string mode = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
                    // The flags are converted to int and then cast straight to FileOpenOptions. A
                    // C# enum cast accepts any int, so values that are not named members are
                    // passed on as they are.
                    int flags = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
                    stack.RemoveFrame(); return PHP.Library.PhpFile.Open(
                            path, 
                            mode, 
                            (PHP.Library.FileOpenOptions)flags) ?? (object)false;
                }

            case 4:
                {
                    string path = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    string mode = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
                    int flags = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
                    // The context argument is read only in the four-argument case and goes through
                    // the same null-or-resource test as file handles.
                    object context = stack.PeekValueUnchecked(4);
                    object givenContext = context;
                    object result;
                    
                    // A rejected context leaves result null, and null is what this case then
                    // returns. The null-to-false mapping only runs inside the else branch, after
                    // Open has been called.
                    if (context != null && null == (context = context as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenContext, "resource", "fopen");
                        result = null;
                    }
                    else
                    {
                        stack.RemoveFrame(); result = PHP.Library.PhpFile.Open(
                            path, 
                            mode, 
                            (PHP.Library.FileOpenOptions)flags, 
                            (PHP.Core.PhpResource)context);
                        
                        // This explicit check does the same job as the ?? used in the shorter
                        // cases, written as an if because result is an object variable assigned
                        // inside a branch.
                        if (result == null)
                        {
                            result = false;
                        }
                    }

                    return result;
                }

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fopen");
                return null;
            }
        }

        /// <summary>
        /// Takes no arguments and returns PhpFile.OpenTemporary's result directly, without the
        /// null-to-false mapping that fopen applies.
        /// </summary>
        public static object tmpfile(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 0:
                stack.RemoveFrame(); return PHP.Library.PhpFile.OpenTemporary();

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "tmpfile");
                return null;
            }
        }

        /// <summary>
        /// Takes one handle and returns PhpFile.Close's bool. A non-resource handle warns and
        /// returns false; a null handle is passed to Close.
        /// </summary>
        public static object fclose(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                object handle = stack.PeekValueUnchecked(1);
                object givenHandle = handle;
                bool result;
                
                if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                {
                    PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fclose");
                    result = false;
                }
                else
                {
                    stack.RemoveFrame(); result = PHP.Library.PhpFile.Close((PHP.Core.PhpResource)handle);
                }

                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fclose");
                return null;
            }
        }

        /// <summary>
        /// Takes one handle and returns PhpFile.Eof's bool. A rejected handle gives false, the same
        /// value as not at end of file.
        /// </summary>
        public static object feof(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                object handle = stack.PeekValueUnchecked(1);
                object givenHandle = handle;
                bool result;
                
                if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                {
                    PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "feof");
                    result = false;
                }
                else
                {
                    stack.RemoveFrame(); result = PHP.Library.PhpFile.Eof((PHP.Core.PhpResource)handle);
                }

                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "feof");
                return null;
            }
        }

        /// <summary>
        /// Takes one handle and returns PhpFile.Flush's bool, or false after a warning when the
        /// handle is not a resource.
        /// </summary>
        public static object fflush(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                object handle = stack.PeekValueUnchecked(1);
                object givenHandle = handle;
                bool result;
                
                if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                {
                    PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fflush");
                    result = false;
                }
                else
                {
                    stack.RemoveFrame(); result = PHP.Library.PhpFile.Flush((PHP.Core.PhpResource)handle);
                }

                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fflush");
                return null;
            }
        }

        /// <summary>
        /// Takes one to four arguments. The delimiter, enclosure and escape are each converted with
        /// ObjectToChar and passed by position, so an enclosure can only be given together with a
        /// delimiter.
        /// </summary>
        public static object str_getcsv(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                {
                    string input = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    stack.RemoveFrame(); return PHP.Library.PhpFile.ReadStrLineCsv(
                        input);
                }

            case 2:
                {
                    string input = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    // ObjectToChar reduces the PHP value to a single char. How longer or empty
                    // strings are reduced is left to that converter.
                    char delimiter = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(2));
                    stack.RemoveFrame(); return PHP.Library.PhpFile.ReadStrLineCsv(
                        input, 
                        delimiter);
                }

            case 3:
                {
                    string input = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    char delimiter = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(2));
                    char enclosure = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(3));
                    stack.RemoveFrame(); return PHP.Library.PhpFile.ReadStrLineCsv(
                        input, 
                        delimiter, 
                        enclosure);
                }

            case 4:
                {
                    string input = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
                    char delimiter = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(2));
                    char enclosure = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(3));
                    char escape = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(4));
                    stack.RemoveFrame(); return PHP.Library.PhpFile.ReadStrLineCsv(
                        input, 
                        delimiter, 
                        enclosure, 
                        escape);
                }

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "str_getcsv");
                return null;
            }
        }

        /// <summary>
        /// Takes one to five arguments: handle, length, delimiter, enclosure and escape. The handle
        /// is checked before any other argument is read, and a rejected handle returns null.
        /// </summary>
        public static object fgetcsv(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                {
                    object handle = stack.PeekValueUnchecked(1);
                    object givenHandle = handle;
                    object result;
                    
                    if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fgetcsv");
                        result = null;
                    }
                    else
                    {
                        stack.RemoveFrame(); result = PHP.Library.PhpFile.ReadLineCsv((PHP.Core.PhpResource)handle);
                    }

                    return result;
                }

            case 2:
                {
                    object handle = stack.PeekValueUnchecked(1);
                    object givenHandle = handle;
                    object result;
                    
                    if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fgetcsv");
                        result = null;
                    }
                    else
                    {
                        // The length is converted only after the handle check, and only in the
                        // cases that take it, so a bad handle never leads to reading it.
                        int length = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
                        stack.RemoveFrame(); result = PHP.Library.PhpFile.ReadLineCsv(
                            (PHP.Core.PhpResource)handle, 
                            length);
                    }

                    return result;
                }

            case 3:
                {
                    object handle = stack.PeekValueUnchecked(1);
                    object givenHandle = handle;
                    object result;
                    
                    if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fgetcsv");
                        result = null;
                    }
                    else
                    {
                        int length = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
                        // The delimiter is converted only in the three-argument case and above,
                        // matching the ReadLineCsv overload chosen by the count.
                        char delimiter = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(3));
                        stack.RemoveFrame(); result = PHP.Library.PhpFile.ReadLineCsv(
                            (PHP.Core.PhpResource)handle, 
                            length, 
                            delimiter);
                    }

                    return result;
                }

            case 4:
                {
                    object handle = stack.PeekValueUnchecked(1);
                    object givenHandle = handle;
                    object result;
                    
                    if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fgetcsv");
                        result = null;
                    }
                    else
                    {
                        int length = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
                        // In the four-argument case, the delimiter and enclosure are both
                        // converted to char before the frame is removed.
                        char delimiter = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(3));
                        char enclosure = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(4));
                        stack.RemoveFrame(); result = PHP.Library.PhpFile.ReadLineCsv(
                            (PHP.Core.PhpResource)handle, 
                            length, 
                            delimiter, 
                            enclosure);
                    }

                    return result;
                }

            case 5:
                {
                    object handle = stack.PeekValueUnchecked(1);
                    object givenHandle = handle;
                    object result;
                    
                    if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fgetcsv");
                        result = null;
                    }
                    else
                    {
                        int length = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
                        char delimiter = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(3));
                        char enclosure = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(4));
                        // The five-argument case adds the escape char and calls the longest
                        // ReadLineCsv overload.
                        char escape = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(5));
                        stack.RemoveFrame(); result = PHP.Library.PhpFile.ReadLineCsv(
                            (PHP.Core.PhpResource)handle, 
                            length, 
                            delimiter, 
                            enclosure, 
                            escape);
                    }

                    return result;
                }

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fgetcsv");
                return null;
            }
        }

        /// <summary>
        /// Takes two to four arguments and runs two nested checks. The handle must be a PhpResource
        /// and the fields a PhpArray, and each may be null. Either rejection returns 0, boxed as an
        /// integer because result is an int.
        /// </summary>
        public static object fputcsv(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 2:
                {
                    object handle = stack.PeekValueUnchecked(1);
                    object givenHandle = handle;
                    int result;
                    
                    if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fputcsv");
                        result = 0;
                    }
                    else
                    {
                        // The fields are read only after the handle is accepted, so a bad handle
                        // produces a single warning about the resource.
                        object fields = stack.PeekValueUnchecked(2);
                        // The original value is kept for the warning because the as-cast below
                        // overwrites fields with null on a type mismatch.
                        object givenFields = fields;

                        // For example, passing the string "a,b" as fields makes the as-cast yield
                        // null, so this branch warns with "a,b" under the expected type "array"
                        // and returns 0.
                        if (fields != null && null == (fields = fields as PHP.Core.PhpArray))
                        {
                            PHP.Core.PhpException.InvalidImplicitCast(givenFields, "array", "fputcsv");
                            result = 0;
                        }
                        else
                        {
                            stack.RemoveFrame(); result = PHP.Library.PhpFile.WriteLineCsv(
                                (PHP.Core.PhpResource)handle, 
                                (PHP.Core.PhpArray)fields);
                        }
                    }

                    return result;
                }

            case 3:
                {
                    object handle = stack.PeekValueUnchecked(1);
                    object givenHandle = handle;
                    int result;
                    
                    if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fputcsv");
                        result = 0;
                    }
                    else
                    {
                        object fields = stack.PeekValueUnchecked(2);
                        object givenFields = fields;

                        if (fields != null && null == (fields = fields as PHP.Core.PhpArray))
                        {
                            PHP.Core.PhpException.InvalidImplicitCast(givenFields, "array", "fputcsv");
                            result = 0;
                        }
                        else
                        {
                            // The delimiter is converted only after both checks pass, so rejected
                            // input never reaches ObjectToChar.
                            char delimiter = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(3));
                            stack.RemoveFrame(); result = PHP.Library.PhpFile.WriteLineCsv(
                                (PHP.Core.PhpResource)handle, 
                                (PHP.Core.PhpArray)fields, 
                                delimiter);
                        }
                    }

                    return result;
                }

            case 4:
                {
                    object handle = stack.PeekValueUnchecked(1);
                    object givenHandle = handle;
                    int result;
                    
                    if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                    {
                        PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fputcsv");
                        result = 0;
                    }
                    else
                    {
                        object fields = stack.PeekValueUnchecked(2);
                        object givenFields = fields;

                        if (fields != null && null == (fields = fields as PHP.Core.PhpArray))
                        {
                            PHP.Core.PhpException.InvalidImplicitCast(givenFields, "array", "fputcsv");
                            result = 0;
                        }
                        else
                        {
                            // With four arguments, the delimiter and enclosure are converted in
                            // order and passed together to the longest WriteLineCsv overload used
                            // here.
                            char delimiter = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(3));
                            char enclosure = PHP.Core.Convert.ObjectToChar(stack.PeekValueUnchecked(4));
                            stack.RemoveFrame(); result = PHP.Library.PhpFile.WriteLineCsv(
                                (PHP.Core.PhpResource)handle, 
                                (PHP.Core.PhpArray)fields, 
                                delimiter, 
                                enclosure);
                        }
                    }

                    return result;
                }

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fputcsv");
                return null;
            }
        }

        /// <summary>
        /// Takes exactly two arguments, handle and length, and returns PhpFile.Read's result
        /// unchanged. A rejected handle returns null.
        /// </summary>
        public static object fread(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 2:
                object handle = stack.PeekValueUnchecked(1);
                object givenHandle = handle;
                object result;
                
                if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                {
                    PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fread");
                    result = null;
                }
                else
                {
                    // The length is converted to int only once the handle is accepted.
                    int length = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
                    stack.RemoveFrame(); result = PHP.Library.PhpFile.Read(
                        (PHP.Core.PhpResource)handle, 
                        length);
                }

                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fread");
                return null;
            }
        }

        /// <summary>
        /// Takes one handle and returns the value from PhpFile.ReadChar, turning a null result into
        /// false. A rejected handle returns null instead, because the mapping only runs after the
        /// call.
        /// </summary>
        public static object fgetc(object instance, PHP.Core.PhpStack stack)
        {
            switch (stack.ArgCount)
            {
            case 1:
                object handle = stack.PeekValueUnchecked(1);
                object givenHandle = handle;
                object result;
                
                if (handle != null && null == (handle = handle as PHP.Core.PhpResource))
                {
                    PHP.Core.PhpException.InvalidImplicitCast(givenHandle, "resource", "fgetc");
                    result = null;
                }
                else
                {
                    stack.RemoveFrame(); result = PHP.Library.PhpFile.ReadChar((PHP.Core.PhpResource)handle);
                    
                    // Done inside the else branch, so this false marks a failed read and stays
                    // separate from the null returned for a bad handle.
                    if (result == null)
                    {
                        result = false;
                    }
                }

                return result;

            default:
                PHP.Core.PhpException.InvalidArgumentCount(null, "fgetc");
                return null;
            }
        }
    }
}
