namespace DmsNetCommon.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DmsNetCommon.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        internal static string ContentPicker_WarningInvalidChar
        {
            get
            {
                return ResourceManager.GetString("ContentPicker_WarningInvalidChar");
            }
        }

        internal static string ContentPicker_WarningNameEmpty
        {
            get
            {
                return ResourceManager.GetString("ContentPicker_WarningNameEmpty");
            }
        }

        internal static string DocumentProperties_BtnClose
        {
            get
            {
                return ResourceManager.GetString("DocumentProperties_BtnClose");
            }
        }

        internal static string DocumentProperties_Title
        {
            get
            {
                return ResourceManager.GetString("DocumentProperties_Title");
            }
        }

        internal static global::System.Drawing.Icon lock_16_200
        {
            get
            {
                return ((global::System.Drawing.Icon)(ResourceManager.GetObject("lock_16_200")));
            }
        }

        internal static global::System.Drawing.Icon lock_white_16_200
        {
            get
            {
                return ((global::System.Drawing.Icon)(ResourceManager.GetObject("lock_white_16_200")));
            }
        }
    }
}
