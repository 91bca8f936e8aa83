namespace DmsNetCommon.GenericTypes
{
    /// <summary>
    /// One folder of a path in the DMS.
    /// </summary>
    public class PathItem
    {
        public PathItem(string folderId, string folderName)
        {
            FolderId = folderId;
            FolderName = folderName;
        }

        public string FolderId { get; }
        public string FolderName { get; }
    }
}
