using System;
using System.Windows.Forms;
using Cysaren.Shell;

namespace CysarenFileSearch
{
    /// <summary>
    /// Shows a FileList in a window, searches a folder with an optional filter such as "*.cs",
    /// prints what was found and closes once the search is complete.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CysarenFileSearch <folder> [filter]");
                return 2;
            }

            Form form = new Form { Text = "Searching " + args[0], Width = 640, Height = 480 };
            FileList fileList = new FileList { Dock = DockStyle.Fill, View = View.List };
            if (args.Length > 1) fileList.SearchOptions.Filter = args[1];
            form.Controls.Add(fileList);

            int status = 0;
            fileList.SearchCompleted += (sender, e) =>
            {
                if (e.Error != null)
                {
                    Console.Error.WriteLine(e.Error.Message);
                    status = 1;
                }
                foreach (FileListItem item in fileList.Items) Console.WriteLine(item.Path);
                Console.WriteLine("{0} items, {1} files, {2} bytes", fileList.Items.Count, fileList.TotalFileCount, fileList.TotalFileSize);
                form.Close();
            };
            form.Shown += (sender, e) => fileList.Search(args[0]);
            Application.Run(form);
            return status;
        }
    }
}
