using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DmsNetCommon.Forms;
using DmsNetCommon.GenericTypes;
using DmsNetCommon.IconHelper;
using Stubs;

namespace Example
{
    /// <summary>
    /// Opens the content picker on the stand-in DMS over the folders given, as a connector does,
    /// and prints what it gets back. Usage: Example.exe [--save NAME] [--multi] [--vertical] FOLDER...
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WinForms dialogs need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            string saveName = null;
            bool multi = false, vertical = false;
            var folders = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                // "--save" takes the next argument only when one follows. A trailing "--save"
                // falls through and is added as a folder.
                if (args[i] == "--save" && i + 1 < args.Length)
                    saveName = args[++i];
                else if (args[i] == "--multi")
                    multi = true;
                else if (args[i] == "--vertical")
                    vertical = true;
                else
                    folders.Add(args[i]);
            }
            if (folders.Count == 0)
            {
                Console.Error.WriteLine("Usage: Example.exe [--save NAME] [--multi] [--vertical] FOLDER...");
                // Exit code 2 means no folder was given; every other path returns 0.
                return 2;
            }

            var dms = new LocalFolderDms(folders);
            var path = new PathItemCollection();
            path.Append(new PathItem(LocalFolderDms.RootId, LocalFolderDms.RootId));
            List<DMSItem> selectedItems;
            // Save mode is on exactly when a name was given. The picker starts on the first
            // connection, at a path whose single entry uses the root id as both id and label.
            using (var picker = new ContentPickerForm("Local folders", IconName.DMS, saveName != null, dms.GetConnections()[0].Id, ref path, saveName, dms.GetConnections, dms.GetFolderItems))
            {
                picker.AllowMultiSelect = multi;
                picker.InvalidCharacters = LocalFolderDms.InvalidNameCharacters.ToList();
                DialogResult result = picker.ShowDialog();
                Console.WriteLine("DialogResult: " + result);
                selectedItems = picker.SelectedItems;
                foreach (DMSItem item in selectedItems)
                    Console.WriteLine($"id: \"{item.Id}\", name: \"{item.Name}\", folder: \"{item.ParentId}\"");
                // On cancel or in save mode nothing more is shown. Only an opened item goes on to
                // the properties dialog.
                if (result != DialogResult.OK || saveName != null)
                    return 0;
            }

            // Only the first pick is shown, even with --multi. ModifiedAt and Size are read with
            // .Value, so the item must carry both.
            DMSItem document = selectedItems[0];
            using (var properties = new DocPropertiesForm(IconName.DMS))
            {
                properties.FileName = document.Name;
                properties.Description = document.Description;
                properties.LayoutType = vertical ? DocPropertiesForm.LayoutTypes.Vertical : DocPropertiesForm.LayoutTypes.Horizontal;
                properties.Properties.Add(new KeyValuePair<string, string>("Modified", DMSItem.GetFormattedDate(document.ModifiedAt.Value)));
                properties.Properties.Add(new KeyValuePair<string, string>("Modified by", document.ModifiedBy));
                properties.Properties.Add(new KeyValuePair<string, string>("Size", DMSItem.GetFormattedSize(document.Size.Value)));
                properties.ShowDialog();
            }
            return 0;
        }
    }
}
