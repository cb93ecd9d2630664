using System.Configuration;

namespace ExcelSMS2015.Properties
{
    /// <summary>
    /// The add-in's settings: the profile id that the gateway gives at log-in, the gateway's address
    /// and its web site.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SMSProfileID
        {
            get { return (string)this["SMSProfileID"]; }
            set { this["SMSProfileID"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("http://www.textgateway.example/api/")]
        public string GatewayUrl
        {
            get { return (string)this["GatewayUrl"]; }
            set { this["GatewayUrl"] = value; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://www.textgateway.example")]
        public string HomePage
        {
            get { return (string)this["HomePage"]; }
        }
    }
}
