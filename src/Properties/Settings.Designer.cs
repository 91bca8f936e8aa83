namespace DmsNetCommon.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point GetUserAuthorizationForm_Location
        {
            get
            {
                return ((global::System.Drawing.Point)(this["GetUserAuthorizationForm_Location"]));
            }
            set
            {
                this["GetUserAuthorizationForm_Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point DocumentProperties_Location
        {
            get
            {
                return ((global::System.Drawing.Point)(this["DocumentProperties_Location"]));
            }
            set
            {
                this["DocumentProperties_Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size DocumentProperties_Size
        {
            get
            {
                return ((global::System.Drawing.Size)(this["DocumentProperties_Size"]));
            }
            set
            {
                this["DocumentProperties_Size"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point ContentPickerForm_Location
        {
            get
            {
                return ((global::System.Drawing.Point)(this["ContentPickerForm_Location"]));
            }
            set
            {
                this["ContentPickerForm_Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size ContentPickerForm_Size
        {
            get
            {
                return ((global::System.Drawing.Size)(this["ContentPickerForm_Size"]));
            }
            set
            {
                this["ContentPickerForm_Size"] = value;
            }
        }
    }
}
