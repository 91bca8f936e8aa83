namespace DmsNetCommon.GenericTypes
{
    /// <summary>
    /// One DMS connection, as listed in the content picker's connections combo.
    /// </summary>
    public class ConnectionItem
    {
        public ConnectionItem(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
    }
}
