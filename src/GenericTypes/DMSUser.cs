namespace DmsNetCommon.GenericTypes
{
    /// <summary>
    /// A DMS user, such as one who holds a lock on an item.
    /// </summary>
    public class DMSUser
    {
        public DMSUser(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
