using System.Collections.Generic;
using System.Linq;

namespace DmsNetCommon.GenericTypes
{
    /// <summary>
    /// The folders from the root down to the current folder, which is the last one.
    /// </summary>
    public class PathItemCollection
    {
        public List<PathItem> Items { get; } = new List<PathItem>();

        public int Length => Items.Count;

        /// <summary>
        /// The current folder's id; null while the path is empty.
        /// </summary>
        public string FolderId => Items.Count > 0 ? Items[Items.Count - 1].FolderId : null;

        /// <summary>
        /// The id of the folder above the current one; null at the root.
        /// </summary>
        public string ParentId => Items.Count > 1 ? Items[Items.Count - 2].FolderId : null;

        public string FullPathString => string.Join(" > ", Items.Select(item => item.FolderName));

        public void Append(PathItem item)
        {
            Items.Add(item);
        }

        /// <summary>
        /// Goes back to the given folder of the path, dropping the folders after it. An id that is
        /// not on the path leaves it as it is.
        /// </summary>
        public void GoToFolder(string folderId)
        {
            int index = Items.FindLastIndex(item => item.FolderId == folderId);
            if (index >= 0)
                Items.RemoveRange(index + 1, Items.Count - index - 1);
        }

        public void GoToRoot()
        {
            if (Items.Count > 1)
                Items.RemoveRange(1, Items.Count - 1);
        }
    }
}
