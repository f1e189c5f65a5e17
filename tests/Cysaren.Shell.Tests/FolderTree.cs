using System;
using System.IO;

namespace Cysaren.Shell.Tests
{
    /// <summary>
    /// A folder tree under the temp folder, made from relative paths ("sub/" is a folder, anything
    /// else a file of the given size), deleted on Dispose.
    /// </summary>
    sealed class FolderTree : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "cysaren-" + Guid.NewGuid().ToString("N"));

        public FolderTree(params string[] entries)
        {
            Directory.CreateDirectory(Root);
            foreach (string entry in entries)
            {
                string[] parts = entry.Split('=');
                string path = this[parts[0]];
                if (parts[0].EndsWith("/")) Directory.CreateDirectory(path);
                else File.WriteAllBytes(path, new byte[parts.Length > 1 ? int.Parse(parts[1]) : 0]);
            }
        }

        public string this[string relative]
        {
            get { return Path.Combine(Root, relative.TrimEnd('/').Replace('/', Path.DirectorySeparatorChar)); }
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
