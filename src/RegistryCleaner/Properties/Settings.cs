using System.Configuration;

namespace RegistryCleaner.Properties
{
    /// <summary>
    /// The program's settings; Language looks up the links and manual names by name with the language code
    /// at the end. The example.com addresses are placeholders for the real pages.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://example.com/en/buy")]
        public string BuyLink_en { get { return (string)this["BuyLink_en"]; } }

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://example.com/de/kaufen")]
        public string BuyLink_de { get { return (string)this["BuyLink_de"]; } }

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://example.com/en/registrycleaner")]
        public string WebsiteLink_en { get { return (string)this["WebsiteLink_en"]; } }

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://example.com/de/registrycleaner")]
        public string WebsiteLink_de { get { return (string)this["WebsiteLink_de"]; } }

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://example.com/en")]
        public string WebSiteCompany_en { get { return (string)this["WebSiteCompany_en"]; } }

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://example.com/de")]
        public string WebSiteCompany_de { get { return (string)this["WebSiteCompany_de"]; } }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Manual.pdf")]
        public string ManualName_en { get { return (string)this["ManualName_en"]; } }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Handbuch.pdf")]
        public string ManualName_de { get { return (string)this["ManualName_de"]; } }

        /// <summary>
        /// The API's address; empty, no update check is made.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string ApiUrl { get { return (string)this["ApiUrl"]; } }
    }
}
