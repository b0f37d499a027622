/*
 * Application-scoped settings hold the program name and, for the cultures de and en, a buy link, a
 * program website, a company website and a manual file name. Each property reads the indexer under
 * its own name, and its DefaultSettingValue applies when the configuration gives none. Every read
 * through C.S or G.S goes to the single Default instance.
 */
using System.Configuration;

namespace TelmeRel.Properties
{
    /// <summary>
    /// The program's name and its links per culture; Language reads the links by name, as the
    /// setting's name and the culture's two letters.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access from several threads is serialized.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized( new Settings() );

        /// <summary>
        /// AppName also names the roaming AppData folder that holds Alarms.json and the language
        /// settings, so changing it leaves the saved alarms behind.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue( "TelmeRel" )]
        public string AppName => (string)this[ "AppName" ];

        /// <summary>
        /// The tests show that an uppercase culture such as EN still reaches the en links, so the
        /// suffixes stay in lowercase.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue( "https://vendor-de.example/telmerel/kaufen" )]
        public string BuyLink_de => (string)this[ "BuyLink_de" ];

        [ApplicationScopedSetting]
        [DefaultSettingValue( "https://vendor.example/telmerel/buy" )]
        public string BuyLink_en => (string)this[ "BuyLink_en" ];

        [ApplicationScopedSetting]
        [DefaultSettingValue( "https://vendor-de.example/telmerel" )]
        public string WebsiteLink_de => (string)this[ "WebsiteLink_de" ];

        [ApplicationScopedSetting]
        [DefaultSettingValue( "https://vendor.example/telmerel" )]
        public string WebsiteLink_en => (string)this[ "WebsiteLink_en" ];

        [ApplicationScopedSetting]
        [DefaultSettingValue( "https://vendor-de.example" )]
        public string WebSiteCompany_de => (string)this[ "WebSiteCompany_de" ];

        [ApplicationScopedSetting]
        [DefaultSettingValue( "https://vendor.example" )]
        public string WebSiteCompany_en => (string)this[ "WebSiteCompany_en" ];

        [ApplicationScopedSetting]
        [DefaultSettingValue( "TelmeRel_Handbuch.pdf" )]
        public string ManualName_de => (string)this[ "ManualName_de" ];

        [ApplicationScopedSetting]
        [DefaultSettingValue( "TelmeRel_Manual.pdf" )]
        public string ManualName_en => (string)this[ "ManualName_en" ];
    }
}
