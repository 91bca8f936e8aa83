using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DmsNetCommon.Properties;

namespace DmsNetCommon.IconHelper
{
    /// <summary>
    /// Keeps the folder and file icons of a list view in its small and large image lists, each
    /// distinct icon added once. The icons come from the library's resources, with a shortcut
    /// overlay drawn on those of shortcuts.
    /// </summary>
    public class IconListManager
    {
        private readonly ImageList _smallImageList;
        private readonly ImageList _largeImageList;
        private readonly Dictionary<string, int> _indexes = new Dictionary<string, int>();

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            _smallImageList = smallImageList;
            _largeImageList = largeImageList;
        }

        public int AddFolderIcon(bool isShortcut)
        {
            return AddIcon("folder", isShortcut);
        }

        /// <summary>
        /// The resources hold one icon for all files, so the file name does not change the icon.
        /// </summary>
        public int AddFileIcon(string fileName, bool isShortcut)
        {
            return AddIcon("file", isShortcut);
        }

        private int AddIcon(string resourceName, bool isShortcut)
        {
            string key = isShortcut ? resourceName + "_shortcut" : resourceName;
            if (!_indexes.TryGetValue(key, out int index))
            {
                Icon icon = (Icon)Resources.ResourceManager.GetObject(resourceName);
                _smallImageList.Images.Add(GetImage(icon, _smallImageList.ImageSize, isShortcut));
                _largeImageList.Images.Add(GetImage(icon, _largeImageList.ImageSize, isShortcut));
                index = _smallImageList.Images.Count - 1;
                _indexes.Add(key, index);
            }
            return index;
        }

        private static Image GetImage(Icon icon, Size size, bool isShortcut)
        {
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.DrawIcon(icon, new Rectangle(Point.Empty, size));
                if (isShortcut)
                {
                    Icon overlay = (Icon)Resources.ResourceManager.GetObject("shortcut");
                    graphics.DrawIcon(overlay, new Rectangle(0, size.Height / 2, size.Width / 2, size.Height / 2));
                }
            }
            return bitmap;
        }
    }
}
