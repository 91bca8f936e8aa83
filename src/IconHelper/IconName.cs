namespace DmsNetCommon.IconHelper
{
    /// <summary>
    /// The window icons that a connector can give the dialogs. Each member names an icon resource
    /// in Properties.Resources.
    /// </summary>
    public enum IconName
    {
        DMS
    }
}
