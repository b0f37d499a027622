// Stand-in for the maker's AbSettings library: the language manager that finds the .lang files
// shipped beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AbFlexTrans;
using AbSettingsKeeper;

namespace AbSettings
{
    public class LanguageManager
    {
        public static LanguageManager Instance { get; private set; }

        /// <summary>
        /// The keeper has made the program's settings folder; the languages come with the program.
        /// </summary>
        public static void InitializeLanguageManager( SettingsKeeper settingsKeeper )
        {
            Instance = new LanguageManager();
        }

        /// <summary>
        /// The language of each lang/*.lang file in the program's folder.
        /// </summary>
        public List<LanguageInfo> GetSupportedLanguages()
        {
            string folder = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "lang" );
            return Directory.GetFiles( folder, "*.lang" ).Select( AbFlexTrans.AbFlexTrans.LoadFromFile ).ToList();
        }
    }
}
