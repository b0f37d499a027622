using PritaNix.Controls.NotifyIcon;
using TelmeRel.Properties;

namespace TelmeRel
{
    public static class C
    {
        public static Language L => Language.Instance;

        public static Settings S => Settings.Default;

        /// <summary>
        /// The tray icon's notifier, set at start-up.
        /// </summary>
        public static TaskbarNotifier N { get; set; }

        public static string VersionInfo => typeof( C ).Assembly.GetName().Version.ToString();
    }
}
