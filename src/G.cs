using System;
using System.Diagnostics;
using AbFlexTrans;
using BelbeTia;
using TelmeRel.Properties;

namespace TelmeRel
{
    public static class G
    {
        public static event EventHandler CurrentLanguageChanged;

        public static Settings S => Settings.Default;

        /// <summary>
        /// The language the texts are filled from; setting it makes every Language reload.
        /// </summary>
        public static LanguageInfo Language
        {
            get { return LanguageFactory.CurrentLanguage; }
            set
            {
                LanguageFactory.CurrentLanguage = value;
                CurrentLanguageChanged?.Invoke( null, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Nothing in this program registers a licence.
        /// </summary>
        public static LicenseLevel LicenseType { get; } = LicenseLevel.License_Standard_UnRegistered;

        public static void log( string text )
        {
            Trace.WriteLine( DateTime.Now.ToString( "HH:mm:ss.fff" ) + " " + text );
        }
    }
}
