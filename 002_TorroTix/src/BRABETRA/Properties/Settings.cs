using System.Configuration;

namespace BRABETRA.Properties
{
    /// <summary>
    /// The module's user settings, kept by .NET in the user's user.config.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        /// <summary>
        /// The grid label options as "wipeout;color;circle;" (see AxisNameSetting).
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string TextWipeout
        {
            get { return (string)this["TextWipeout"]; }
            set { this["TextWipeout"] = value; }
        }
    }
}
