// Stand-in for a DMS server, which can't be had here: serves local folders as DMS connections,
// one connection for each folder it is given. An item's id is its path below the connection's
// folder, "/" being the root, so that every connection shares the root's id. A symbolic link is a
// shortcut, and a read-only file is locked by its owner.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DmsNetCommon.GenericTypes;
using Mono.Unix;

namespace Stubs
{
    public class LocalFolderDms
    {
        public const string RootId = "/";

        /// <summary>
        /// The characters that this DMS refuses in a name: those of Windows' file names.
        /// </summary>
        public static readonly char[] InvalidNameCharacters = "\\/:*?\"<>|".ToCharArray();

        private readonly List<string> Folders;

        public LocalFolderDms(IEnumerable<string> folders)
        {
            Folders = folders.Select(folder => Path.GetFullPath(folder).TrimEnd('/')).ToList();
        }

        public List<ConnectionItem> GetConnections()
        {
            return Folders.Select(folder => new ConnectionItem(folder, Path.GetFileName(folder))).ToList();
        }

        public Dictionary<string, DMSItem> GetFolderItems(string connectionId, string folderId)
        {
            var items = new Dictionary<string, DMSItem>();
            var folder = new DirectoryInfo(Path.Combine(connectionId, folderId.TrimStart('/')));
            foreach (FileSystemInfo entry in folder.GetFileSystemInfos())
            {
                string id = folderId.TrimEnd('/') + "/" + entry.Name;
                bool isFile = entry is FileInfo;
                string owner = new UnixFileInfo(entry.FullName).OwnerUser.UserName;
                DMSUser[] lockedBy = (isFile && entry.Attributes.HasFlag(FileAttributes.ReadOnly))
                    ? new[] { new DMSUser(owner) } : new DMSUser[0];
                items.Add(id, new DMSItem(id, entry.Name, string.Empty, folderId, isFile,
                    entry.Attributes.HasFlag(FileAttributes.ReparsePoint), entry.LastWriteTime,
                    isFile ? ((FileInfo)entry).Length : (long?)null, owner, lockedBy));
            }
            return items;
        }
    }
}
