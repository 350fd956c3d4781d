using System.Configuration;

namespace FenteDex.Admin.Security.Properties
{
    /// <summary>
    /// User settings of the login dialog: the last user name and whether settings of a previous
    /// version are still to be upgraded.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            get => (bool)this[nameof(UpgradeRequired)];
            set => this[nameof(UpgradeRequired)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Login_UserName
        {
            get => (string)this[nameof(Login_UserName)];
            set => this[nameof(Login_UserName)] = value;
        }
    }
}
