/*
 * Tests of the Language text class. They load the shipped lang files, switch G.Language and check
 * that the texts and their change notices follow. They also check that the generated lang files
 * merge the attribute texts with the old entries, and that the links depend on the culture alone.
 * They change the process-wide current language and, in one test, the working directory, so those
 * are reset afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AbFlexTrans;
using AbSettings;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;
using Xunit;

namespace TelmeRel.Tests
{
    public class LanguageTests
    {
        /// <summary>
        /// The languages shipped in lang/, found as the program finds them at start-up.
        /// </summary>
        private static LanguageInfo Shipped( string culture )
        {
            // The files are read anew on each call. Single throws unless exactly one shipped file
            // has that culture.
            LanguageManager.InitializeLanguageManager( new SettingsKeeper( ManagerType.AppDataRoaming, G.S.AppName, true ) );
            return LanguageManager.Instance.GetSupportedLanguages().Single( info => info.LanguageCultureName == culture );
        }

        [Fact]
        public void TextsFollowTheCurrentLanguage()
        {
            // Setting G.Language raises CurrentLanguageChanged, which makes every Language reload.
            G.Language = Shipped( "de" );
            Assert.Equal( "Wecker", Language.Instance.Alarms );
            Assert.Equal( "Mo", Language.Instance.Weekday_Short_Monday );

            var raised = new List<string>();
            Language.Instance.PropertyChanged += ( sender, args ) => raised.Add( args.PropertyName );
            G.Language = Shipped( "en" );

            Assert.Equal( "Alarms", Language.Instance.Alarms );
            Assert.Contains( "Alarms", raised );
            // HasManual depends on the culture, so its notice must come with the text notices.
            Assert.Contains( "HasManual", raised );
        }

        [Fact]
        public void WriteLanguageFilesWritesTheAttributeTextsTwoFoldersUp()
        {
            string root = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
            // A bin/Debug folder below a random root copies a build output; the files are expected
            // two folders up, in the root.
            string work = Path.Combine( root, "bin", "Debug" );
            Directory.CreateDirectory( Path.Combine( work, "lang" ) );
            // Alarms holds an outdated text that must be replaced. Retired matches no property and
            // must survive, which shows that writing merges into the old file.
            var stale = new LanguageInfo { LanguageId = "en", LanguageCultureName = "en" };
            stale.Entries[ "Alarms" ] = "Old text";
            stale.Entries[ "Retired" ] = "Kept";
            AbFlexTrans.AbFlexTrans.WriteToFile( stale, Path.Combine( work, "lang", "default.lang" ) );
            // The German file starts empty and must be filled from the German attribute texts.
            AbFlexTrans.AbFlexTrans.WriteToFile( new LanguageInfo { LanguageId = "de", LanguageCultureName = "de" }, Path.Combine( work, "lang", "de.lang" ) );
            G.Language = stale;

            string before = Directory.GetCurrentDirectory();
            // The current directory is process-wide, so the finally block puts it back even when
            // writing fails.
            Directory.SetCurrentDirectory( work );
            try
            {
                Language.Instance.WriteLanguageFiles( true );
            }
            finally
            {
                Directory.SetCurrentDirectory( before );
                // A null language makes FillInstance fall back to each property's DefaultValue in
                // later tests.
                G.Language = null;
            }

            LanguageInfo english = AbFlexTrans.AbFlexTrans.LoadFromFile( Path.Combine( root, "default.lang" ) );
            LanguageInfo german = AbFlexTrans.AbFlexTrans.LoadFromFile( Path.Combine( root, "de.lang" ) );
            Assert.Equal( "Alarms", english.GetEntry( "Alarms" ) );
            Assert.Equal( "Kept", english.GetEntry( "Retired" ) );
            // An entry missing from the old file is added.
            Assert.Equal( "Mon", english.GetEntry( "Weekday_Short_Monday" ) );
            Assert.Equal( "Wecker", german.GetEntry( "Alarms" ) );
            Assert.Equal( "de", german.LanguageCultureName );
            Directory.Delete( root, true );
        }

        [Fact]
        public void LinksFollowTheCultureAndAreEmptyForAnUnknownOne()
        {
            // The language has no entries, so the links come from the culture name alone.
            G.Language = new LanguageInfo { LanguageCultureName = "de" };
            Assert.Equal( "https://vendor-de.example/telmerel/kaufen", Language.Instance.GetBuyLink() );
            Assert.Equal( "https://vendor-de.example/telmerel", Language.Instance.GetProgramWebsiteLink() );
            Assert.Equal( "https://vendor-de.example", Language.Instance.GetCompanyWebsiteLink() );
            Assert.Equal( "TelmeRel_Handbuch.pdf", Language.Instance.GetManualName() );
            Assert.True( Language.Instance.HasManual );

            // An uppercase EN still finds the en links.
            G.Language = new LanguageInfo { LanguageCultureName = "EN" };
            Assert.Equal( "https://vendor.example/telmerel/buy", Language.Instance.GetBuyLink() );

            // A culture with no settings gives empty links, and HasManual is false.
            G.Language = new LanguageInfo { LanguageCultureName = "fr" };
            Assert.Equal( string.Empty, Language.Instance.GetBuyLink() );
            Assert.Equal( string.Empty, Language.Instance.GetProgramWebsiteLink() );
            Assert.Equal( string.Empty, Language.Instance.GetCompanyWebsiteLink() );
            Assert.False( Language.Instance.HasManual );
            G.Language = null;
        }
    }
}
