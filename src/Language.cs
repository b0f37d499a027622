/*
 * Holds the program's UI texts as string properties of a bindable singleton; each property
 * declares its English text with DefaultValue and its German text with German. Load passes this
 * instance to LanguageFactory.FillInstance for the current language held in G. It then raises
 * PropertyChanged for every public property name so data bindings reread them, and a handler on
 * G.CurrentLanguageChanged repeats this when the language switches. WriteLanguageFiles works the
 * other way: it collects the attribute texts by reflection and merges them into the default.lang
 * and de.lang files. The link getters at the end read per-language values from the application
 * settings, choosing the setting by a name built from the lowercased culture name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AbSettings;
using System.ComponentModel;
using System.IO;
using AbFlexTrans;
using AbGui.Converters;

namespace TelmeRel
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that views bound to these string properties update
    /// after a language switch without being rebuilt.
    /// </summary>
    public class Language : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised once per public property name by allPropertyChanged, never for a single text
        /// alone.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Has no setter, so WriteLanguageFiles skips it even though it is a string, while
        /// allPropertyChanged still raises a notification for it.
        /// </summary>
        public string VersionInfo {  get { return C.VersionInfo; } }


        /// <summary>
        /// Assigned both by the Instance getter and by every constructor call, so it refers to
        /// whichever Language was constructed last.
        /// </summary>
        static Language _instance = null;

        /// <summary>
        /// Creates the singleton lazily on first access. The constructor already registers its own
        /// CurrentLanguageChanged handler, so after this getter also registers one, a language
        /// switch runs Load through both registrations.
        /// </summary>
        public static Language Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Language();
                    G.CurrentLanguageChanged += (sender, args) =>
                    {
                        _instance.Load();
                    };
                }
                return _instance;
            }
            private set { _instance = value; }
        }
        /// <summary>
        /// Passes G.Language through unchanged; it is not a string, so WriteLanguageFiles skips it.
        /// </summary>
        public LanguageInfo LanguageInfo
        {
            get { return G.Language; }
        }
        public bool IsEnglish()
        {
            // Matches only when the culture name is exactly "en" after lowercasing: "EN" gives
            // true, but "en-US" gives "en-us" and returns false. A null culture name also yields
            // false.
            return !string.IsNullOrEmpty(GetLanguageShortLettersLowercase()) && GetLanguageShortLettersLowercase() == "en";
        }
        public bool IsGerman()
        {
            return !string.IsNullOrEmpty(GetLanguageShortLettersLowercase()) && GetLanguageShortLettersLowercase() == "de";
        }
        /// <summary>
        /// Goes through Instance, so the first call creates the singleton and its event
        /// registrations as a side effect.
        /// </summary>
        public static bool IsGermanStatic()
        {
            return !string.IsNullOrEmpty(Instance.GetLanguageShortLettersLowercase()) && Instance.GetLanguageShortLettersLowercase() == "de";
        }
        public string GetLanguageShortLettersLowercase()
        {
            // Returns null when no language is set or the language has no culture name; callers
            // treat that as no match, and the settings getters below build a name with an empty
            // suffix.
            return G.Language?.LanguageCultureName?.ToLower();
        }
        /// <summary>
        /// Load runs before _instance is assigned, so code reached from Load that reads Instance
        /// during the first construction would start a second construction.
        /// </summary>
        public Language()
        {
            Load();
            _instance = this;
            // Keeps this instance in step with language switches by reloading its texts and
            // raising change notifications for bound views.
            G.CurrentLanguageChanged += (sender, args) =>
            {
                Load();
                allPropertyChanged();
            };
        }
        /// <summary>
        /// Does nothing when no handler is subscribed, such as during the first Load call from the
        /// constructor.
        /// </summary>
        void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        /// <summary>
        /// An instance field initializer runs before the constructor body, so this list exists when
        /// the constructor calls Load. It holds every public instance property name, including the
        /// read-only and non-string ones such as HasManual and LanguageId. That way HasManual is
        /// re-evaluated by bindings after a switch.
        /// </summary>
        string[] m_properties = typeof(Language).GetProperties(BindingFlags.Instance | BindingFlags.Public).Select(item=> item.Name).ToArray();
        void allPropertyChanged()
        {
            foreach (var pr in m_properties)
            {
                NotifyPropertyChanged(pr);
            }
        }

        /// <summary>
        /// The empty string is the third argument to FillInstance. The notification loop afterwards
        /// makes bound views pick up the new values.
        /// </summary>
        public void Load()
        {
            LanguageFactory.FillInstance(typeof(Language), this, "");
            allPropertyChanged();
        }
        /// <summary>
        ///  Write language-*.lang-Files. Writes the Text-attribute-Value to the corresponding *.lang-File
        ///  e.g.    [German("Ueberschrift")]
        ///          [DefaultValue("Heading")]
        ///          public string Heading { get; set; }
        /// from ENGLISH.lang: "Heading":    "CLOUD-TEST-EN"  
        /// from GERMAN.lang:  "Heading":    "CLOUD-TEST-DE"  
        /// default.lang:  "Heading":    "Heading"  
        /// </summary>
        public void WriteLanguageFiles(bool fromApplication = false)
        {
            // Any failure is logged and rethrown, so the final notification step is skipped;
            // properties keep the values set before the failure.
            try
            {
                // Both maps are keyed by property name. English collects DefaultValue texts for
                // default.lang, and German collects German attribute texts for de.lang.
                Dictionary<string, string> English = new Dictionary<string, string>();
                Dictionary<string, string> German = new Dictionary<string, string>();
                foreach (var pr in m_properties)
                {
                    // Only writable string properties count: LanguageInfo and HasManual fail the
                    // type test, while VersionInfo and LanguageId are strings without a setter and
                    // fail the next test.
                    if (typeof(Language).GetProperty(pr).PropertyType != typeof(string))
                        continue;
                    if (!typeof(Language).GetProperty(pr).CanWrite)
                        continue;
                    // Overwrites the property with the current language's entry of the same name,
                    // so after this method the instance shows G.Language's texts rather than
                    // whatever Load produced.
                    typeof(Language).GetProperty(pr).SetValue(this, G.Language.GetEntry(pr), null);
                    // When the call is not marked as coming from the application, the language
                    // manager is set up with a roaming-AppData settings keeper named after
                    // G.S.AppName and asked for its supported languages. This runs inside the
                    // loop, once for every property that passed the filters.
                    if (!fromApplication)
                    {
                        LanguageManager.InitializeLanguageManager(new AbSettingsKeeper.SettingsKeeper(AbSettingsKeeper.Managers.ManagerType.AppDataRoaming, G.S.AppName, true));
                        LanguageManager.Instance.GetSupportedLanguages();
                    }
                    // Reads back the value just set, so text is whatever GetEntry returned,
                    // possibly null or empty.
                    var text = (string)typeof(Language).GetProperty(pr).GetValue(this, null);

                    // Most of the time you have to set the default value upfront
                    var defValue = typeof(Language).GetProperty(pr).GetCustomAttributes(typeof(DefaultValueAttribute), false);
                    // Both attribute lookups are by type, so the order in which DefaultValue and
                    // German are written above a property makes no difference.
                    var germanValue = typeof(Language).GetProperty(pr).GetCustomAttributes(typeof(GermanAttribute), false);

                    // Stays null for a property without exactly one DefaultValue, and that
                    // property then gets no default.lang entry.
                    string defaultValueString = null;

                    if (defValue.Length == 1) // this means there is only one attribute assigned to this prop
                    {
                        defaultValueString = (string)((DefaultValueAttribute)defValue[0]).Value; // e.g. "Cloud-Test"
                        if (string.IsNullOrEmpty(text)) // if Language File does not contain this property (e.g. because it was added later), set it to the DefaultValue
                        {
                            // The log line names the default text that is about to be used.
                            G.log($"PROPERTY {defaultValueString} NOT SET! Replacing with DefaultValue ");
                            typeof(Language).GetProperty(pr).SetValue(this, defaultValueString, null);
                        }
                        // default.lang always receives the attribute text, not the text loaded
                        // from the current language. Example: Weekday_Short_Monday gives "Mon". A
                        // DefaultValue that is not a string makes the cast above throw.
                        English.Add(pr, defaultValueString);
                    }
                    // Independent of the DefaultValue branch, so a property with only a German
                    // attribute still reaches de.lang and one with only a DefaultValue reaches
                    // only default.lang.
                    if (germanValue.Length == 1)
                    {
                        German.Add(pr, ((GermanAttribute)germanValue[0]).Value);
                    }
                }
                // Files are written once, after all properties are collected; an exception while
                // writing is caught below and rethrown like one from the loop.
                writeAttributeValuesToLangFiles(English, German);

               
            }
            catch (Exception e)
            {
                // Only the message is logged before rethrowing; throw keeps the original stack
                // trace for the caller.
                G.log(e.Message);
                throw;
            }
            // Reached only on success, so bindings refresh to the texts set by the loop.
            allPropertyChanged();
        }

        /// <summary>
        /// Merges each map into its language file. An empty map or a missing source file skips that
        /// language without any error, and the two languages are handled independently.
        /// </summary>
        private void writeAttributeValuesToLangFiles(Dictionary<string, string> EnglishAttributeEntries, Dictionary<string, string> GermanAttributeEntries)
        {
            // The source file is looked up in the lang folder under the process's current
            // directory, so the result depends on the working directory the program was started
            // in.
            string path = Directory.GetCurrentDirectory() + @"\lang\default.lang";
            if (EnglishAttributeEntries.Count > 0 && File.Exists(path))
            {
                // The whole file is loaded, so entries whose keys are not in the map are written
                // back unchanged.
                LanguageInfo defaultLang = AbFlexTrans.AbFlexTrans.LoadFromFile(path);
                foreach (var entry in EnglishAttributeEntries)
                {
                    // Keys ending in "immutable" or "nochange" (any case) keep the text already in
                    // the file and are only set when it has none. All other keys are overwritten
                    // with the attribute text.
                    if (entry.Key.ToLower().EndsWith("immutable") || entry.Key.ToLower().EndsWith("nochange"))
                    {
                        // GetEntry is used for the existing value; null or empty counts as "no
                        // text yet" and is filled from the attribute.
                        var val = defaultLang.GetEntry(entry.Key);
                        if (string.IsNullOrEmpty(val))
                        {
                            defaultLang.Entries[entry.Key] = entry.Value;
                        }
                    }
                    else
                    {
                        // Example: Weekday_Short_Monday ends in neither suffix, so whatever the
                        // file held is replaced by "Mon".
                        defaultLang.Entries[entry.Key] = entry.Value;
                    }
                }
                // The merged result is written to default.lang two directory levels above the
                // current directory, not back to the lang folder it was read from.
                AbFlexTrans.AbFlexTrans.WriteToFile(defaultLang, @"../../default.lang");
            }
            {
                // Same merge as for default.lang, using the German attribute texts and the de.lang
                // file.
                string pathGerman = Directory.GetCurrentDirectory() + @"\lang\de.lang";
                if (GermanAttributeEntries.Count > 0 && File.Exists(pathGerman))
                {
                    LanguageInfo germanLang = AbFlexTrans.AbFlexTrans.LoadFromFile(pathGerman);
                    foreach (var entry in GermanAttributeEntries)
                    {
                        if (entry.Key.ToLower().EndsWith("immutable") || entry.Key.ToLower().EndsWith("nochange"))
                        {
                            var val = germanLang.GetEntry(entry.Key);
                            if (string.IsNullOrEmpty(val))
                            {
                                germanLang.Entries[entry.Key] = entry.Value;
                            }
                        }
                        else
                        {
                            germanLang.Entries[entry.Key] = entry.Value;
                        }
                    }
                    // Like the default file, the merged German file goes two levels above the
                    // current directory.
                    AbFlexTrans.AbFlexTrans.WriteToFile(germanLang, @"../../de.lang");
                }
            }
        }
        /// <summary>
        /// Runs before the first instance or static member of Language is used, so the converter
        /// already knows which type to use for lookups before any view binds to a text.
        /// </summary>
        static Language()
        {
            StringToLocalizedStringFormatConverter.DefaultLanguageTypeToApplyToConversions = typeof(Language);
        }
        /// <summary>
        /// Each string property from here on pairs a German text with a DefaultValue English text.
        /// Load and WriteLanguageFiles replace the values at run time, and WriteLanguageFiles
        /// copies the attribute texts into the .lang files under the property's name.
        /// </summary>
        [German("Mo")]
        [DefaultValue("Mon")]
        public string Weekday_Short_Monday { get; set; }

        [German("Di")]
        [DefaultValue("Tue")]
        public string Weekday_Short_Tuesday { get; set; }

        [DefaultValue("Wed")]
        [German("Mi")]
        public string Weekday_Short_Wednesday { get; set; }

        [German("Do")]
        [DefaultValue("Thu")]
        public string Weekday_Short_Thursday { get; set; }

        [DefaultValue("Fri")]
        [German("Fr")]
        public string Weekday_Short_Friday { get; set; }
        [German("Sa")]
        [DefaultValue("Sat")]
        public string Weekday_Short_Saturday { get; set; }

        [DefaultValue("Sun")]
        [German("So")]
        public string Weekday_Short_Sunday { get; set; }

        #region controls
        [German("Intervall")]
        [DefaultValue("Interval")]
        public string Interval { get; set; }

        [DefaultValue("Unnamed Alarm")]
        [German("Unbenannter Wecker")]
        public string UnnamedAlarm { get; set; }
        [DefaultValue("Unnamed Countdown")]
        [German("Unben. Countdown")]    //  can't exceed 15 characters, because it has limited space
        public string UnnamedCountdown { get; set; }

        [DefaultValue("Text for Notification")]
        [German("Text für Benachrichtigung")]
        public string PopupNotification { get; set; }
        [German("Ton Benachrichtigung")]
        [DefaultValue("Sound Notification")]
        public string SoundNotification { get; set; }
        [DefaultValue("Launch File/Program")]
        [German("Datei/Programm starten")]
        public string FileExecutionNotification { get; set; }
        [German("Website aufrufen")]
        [DefaultValue("Open Website")]
        public string UrlExecutionNotification { get; set; }
        [DefaultValue("Shutdown Computer")]
        [German("Computer herunterfahren")]
        public string ShutdownComputer { get; set; }
        [DefaultValue("Wakeup displays")]
        [German("Monitore aktivieren")]
        public string WakeupMonitor { get; set; }
        #endregion

        [German("Neuer Wecker/Countdown")]
        [DefaultValue("New Alarm/Countdown")]
        public string NewAlarm { get; set; }
        
        [German("Countdowns")]
        [DefaultValue("Countdowns")]
        public string Countdowns { get; set; }
        
        [German("Wecker")]
        [DefaultValue("Alarms")]
        public string Alarms { get; set; }
        
        [DefaultValue("Alarm")]
        [German("Wecker")]
        public string Alarm { get; set; }
        
        [German("Countdown")]
        [DefaultValue("Countdown")]
        public string Countdown { get; set; }
        
        [DefaultValue("Countdown-Templates")]
        [German("Countdown-Vorlagen")]
        public string PredefinedCountdownsList { get; set; }


        [German("Tag ändern")]
        [DefaultValue("Change Date")]
        public string ChangeAlarmDateTooltip { get; set; }
        [German("Wechsel zwischen Alarm/Countdown")]
        [DefaultValue("Toggle Alarm/Countdown")]
        public string AlarmTypeTooltip { get; set; }
        [German("Wecker Einstellungen")]
        [DefaultValue("Alarm Settings")]
        public string TimerSettingsTooltip { get; set; }
        [German("Zeitplan")]
        [DefaultValue("Schedule")]
        public string TimerScheduleTooltip { get; set; }

        [DefaultValue("Close TelmeRel")]
        [German("TelmeRel schließen")]
        public string CloseWindowTooltip { get; set; }

        [DefaultValue("Close Alarms")]              // close balloon
        [German("Alarme schließen")]
        public string CloseBallonTooltip { get; set; }

        [DefaultValue("Minimize TelmeRel")]
        [German("TelmeRel minimieren")]
        public string MinimizeWindowTooltip { get; set; }

        [German("TelmeRel Einstellungen")]
        [DefaultValue("TelmeRel Settings")]
        public string SettingsTooltip { get; set; }
        [German("Bedienungsanleitung anzeigen")]
        [DefaultValue("Open Manual")]
        public string ManualTooltip { get; set; }

        [DefaultValue("Start Alarm")]
        [German("Start Wecker")]
        public string StartAlarmTooltip { get; set; }
        [German("Start Countdown")]
        [DefaultValue("Start Countdown")]
        public string StartCountdownTooltip { get; set; }
        [DefaultValue("Stop Alarm")]
        [German("Stopp Wecker")]
        public string StopAlarmTooltip { get; set; }
        [DefaultValue("Stop Countdown")]
        [German("Stopp Countdown")]
        public string StopCountdownTooltip { get; set; }

        [DefaultValue("Delete Countdown-Template")]
        [German("Lösche Countdown-Vorlage")]
        public string DeleteTemplateTooltip { get; set; }
        [DefaultValue("Set Countdown Time")]
        [German("Countdown Zeit setzten")]
        public string CountdownTimeTooltip { get; set; }
        [German("Wecker Zeit setzen")]
        [DefaultValue("Set Alarm Time")]
        public string AlarmTimeTooltip { get; set; }

        [German("Text für die Benachrichtigung setzen")]
        [DefaultValue("Set Text for Notification")]
        public string TextNotificationTooltip { get; set; }
        [DefaultValue("Set Sound for Notification")]
        [German("Ton für die Benachrichtigung setzen")]
        public string SoundNotificationTooltip { get; set; }
        [DefaultValue("Set program/file for execution")]
        [German("Programm/Datei für die Ausführung setzen")]
        public string FileNotificationTooltip { get; set; }
        /// <summary>
        /// The escaped \n in these attribute texts becomes a real line break, both in the property
        /// value and in the .lang file written from it.
        /// </summary>
        [German("Url für Aufruf setzen\nBeispiel: http://vendor-de.example")]
        [DefaultValue("Set Url to launch\nExample: http://vendor.example")]
        public string UrlNotificationTooltip { get; set; }
        [German("Computer nach Benachrichtigung herunterfahren")]
        [DefaultValue("Shutdown Computer after Notification")]
        public string ShutdownNotificationTooltip { get; set; }
        [DefaultValue("Wakeup displays on Notification")]
        [German("Monitore bei Benachrichtigung aktivieren")]
        public string WakeupMonitorNotificationTooltip { get; set; }

        [DefaultValue("Daily")]
        [German("Täglich")]
        public string ScheduleDaily { get; set; }

        [DefaultValue("Weekly")]
        [German("Wöchentl.")]
        public string ScheduleWeekly { get; set; }
        [German("Anmeldung")]
        [DefaultValue("Log-In")]
        public string ScheduleLogin { get; set; }

        [German("Alarm!")]
        [DefaultValue("Alarm!")]
        public string DefaultAlarmText { get; set; }
        [DefaultValue("Countdown due!")]
        [German("Countdown abgelaufen!")]
        public string DefaultCountdownText { get; set; }
        [DefaultValue("Invalid Url")]
        [German("Ungültige Url")]
        public string InvalidUrlText { get; set; }
        /// <summary>
        /// Written as two lines of text; the break comes from the \n inside the attribute text.
        /// </summary>
        [German("TelmeRel wurde minimiert.\nUm es wieder an zu zeigen, klicken sie bitte auf das Programm-Symbol.")]
        [DefaultValue("TelmeRel was minimized.\nClick on the application symbol to show.")]
        public string MinimizedHint { get; set; }


        [German("TelmeRel wird geschlossen.\nKeine Angst: Ihre aktiven Alarme bleiben erhalten und TelmeRel wird automatisch starten, um Sie zu erinnern.")]
        [DefaultValue("TelmeRel will be closed.\nDon't worry: Your active Alarms will be saved and TelmeRel will start automatically to remind you.")]
        public string CloseHint { get; set; }

        // Some predefined Countdowns
        [DefaultValue("Tea")]
        [German("Tee")]
        public string predefinedTea { get; set; }

        [DefaultValue("Pizza")]
        [German("Pizza")]
        public string predefinedPizza { get; set; }

        [German("Email und Internet")]
        [DefaultValue("Email and Internet")]
        public string email { get; set; }



        #region bottom_toolbar
        [German("Bewerten Sie jetzt TelmeRel")]
        [DefaultValue("Rate now the TelmeRel")]
        public string RateString { get; set; }
        #endregion
        
        
        /// <summary>
        /// Both attributes hold the property's own name, so default.lang and de.lang receive
        /// "BugPopupText" as text unless the loaded language supplies another.
        /// </summary>
        [DefaultValue("BugPopupText")]
        [German("BugPopupText")]
        public string BugPopupText { get; set; }
        [DefaultValue("The error report was successfully submitted. We'll try to fix it as soon as possible.")]
        [German("Der Fehlerbericht ist angekommen. Wir versuchen die Ursache so schnell wie möglich zu beheben!")]
        public string ThanksForReportingBug { get; set; }


        [German("Diese Version ignorieren")]
        [DefaultValue("Ignore this version")]
        public string IgnoreVersion { get; set; }

        [German("Fehlerbericht senden")]
        [DefaultValue("Send bug report")]
        public string SendBugReport { get; set; }
        [DefaultValue("Close")]
        [German("Schließen")]
        public string Close { get; set; }
        [German("Noch einmal versuchen")]
        [DefaultValue("Try again")]
        public string TryAgain { get; set; }

        

        [DefaultValue("Free Update available!")]
        [German("Kostenloses Update verfügbar!")]
        public string UpdateAvailable { get; set; }

        /// <summary>
        /// Placeholder {0} appears twice, so a single format argument fills both places; the German
        /// text keeps the same placeholder.
        /// </summary>
        [DefaultValue("The application {0} is running. Do you want to terminate it and open {0} again?")]
        [German("Die Anwendung {0} läuft noch. Wollen Sie diese beenden und {0} erneut öffnen?")]
        public string IsRunning { get; set; }

        [German("Die 30 Tage der Testversion sind abgelaufen. Bitte kaufen Sie das Programm, wenn Sie es weiter verwenden wollen.")]
        [DefaultValue("Sorry, the 30 days test period is up. Please buy the full version if you would like to continue using it.")]
        public string Sorry30daysUp { get; set; }

        [DefaultValue("Generate .lang files")]
        [German(".lang Dateien generieren")]
        public string GenerateLanguageFiles { get; set; }

        [DefaultValue("copy .lang changes to Language.cs")]
        [German(".lang Datei-Änderungen in Language.cs kopieren")]
        public string LanguageToLang { get; set; }

        [DefaultValue("Manual")]
        [German("Handbuch")]
        public string Manual { get; set; }

        [DefaultValue("Settings")]
        [German("Einstellungen")]
        public string MainWindow_Settings { get; set; }

        [DefaultValue("Close")]
        [German("Schließen")]
        public string MainWindow_Close { get; set; }

        [German("Weiter")]
        [DefaultValue("Next")]
        public string Next { get; set; }

        [DefaultValue("Settings")]
        [German("Einstellungen")]
        public string SettingsView_Title { get; set; }

        [DefaultValue("TelmeRel")]
        [German("TelmeRel")]
        public string MainWindow_Title { get; set; }

        [German("Sprache")]
        [DefaultValue("Language")]
        public string SettingsView_Language { get; set; }

        [DefaultValue("Search for update")]
        [German("Jetzt nach Updates suchen")]
        public string SettingsView_CheckForUpdates { get; set; }

        [German("Automatisch Updates suchen")]
        [DefaultValue("Automatically find updates")]
        public string SettingsView_AutomaticallyLookForUpdates { get; set; }

        [DefaultValue("Please donate!")]
        [German("Bitte Spenden Sie!")]
        public string Buy_Title { get; set; }

        [DefaultValue("TelmeRel is for free, with permanent use a small tip is expected.\n\nYou will support us in further development of the software and get \"TelmeRel Plus\" as a small honoration. This version comes without this dialog and the ability to schedule repeated alarms.")]
        [German("TelmeRel ist kostenfrei, es wird bei dauerhafter Nutzung allerdings ein kleines Trinkgeld erwartet.\n\nSie helfen uns damit die Software weiter zu entwickeln und erhalten zudem als kleines Dankeschön \"TelmeRel Plus\" - eine Version ohne diesen Dialog und mit der Möglichkeit wiederkehrende Wecktermine einzurichten.")]
        public string Buy_InfoText { get; set; }

        [German("Hiermit können Sie wiederkehrende Wecker einrichten (z.B. jeden Dienstag um 10 Uhr).\nDiese Funktion ist allerdings nur in der erweiterten Plus-Version erhältlich.")]
        [DefaultValue("Here you can schedule repeated alarms (e.g. every thursday at 10 AM).\nThis function is only available in the extended Plus-Version.")]
        public string BuyFunctionText { get; set; }

        [DefaultValue("OK")]
        [German("OK")]
        public string MsgBox_OK { get; set; }

        [DefaultValue("Yes, I will donate a small tip")]
        [German("Ja, ich gebe ein kleines Trinkgeld")]
        public string Buy_YesTitle { get; set; }

        [German("Mit einem kleinen Trinkgeld von 10,- € sichern sie die Weiterentwicklung und erhalten von uns \"TelmeRel Plus\"")]
        [DefaultValue("Donate now!")]
        public string Buy_YesText { get; set; }

        [German("Nein, ich möchte kein Trinkgeld geben")]
        [DefaultValue("No, I don't want to donate a small tip")]
        public string Buy_NoTitle { get; set; }

        [DefaultValue("Empty")]
        [German("Leer")]
        public string Empty { get; set; }

        [DefaultValue("Error")]
        [German("Fehler")]
        public string Error { get; set; }

        [DefaultValue("An unforeseen error occurred")]
        [German("Ein Fehler ist aufgetreten")]
        public string ErrorHappened { get; set; }

        [DefaultValue("Update available. Close program and install now?")]
        [German("Update verfügbar. Programm schließen und installieren?")]
        public string UpdateNowMessage { get; set; }

        /// <summary>
        /// Uses one {0} placeholder in both languages, so callers format it with one argument
        /// whatever the language.
        /// </summary>
        [DefaultValue("Update URL {0} is not reachable at the moment")]
        [German("Die Update URL {0} ist momentan nicht erreichbar.")]
        public string UpdateUrlNotReachable { get; set; }

        [German("Es wurde kein Update gefunden.")]
        [DefaultValue("No update was found.")]
        public string NoUpdateFound { get; set; }

        /// <summary>
        /// Builds a setting name from the culture name and reads it from C.S by reflection. For
        /// culture "de" the name is "BuyLink_de". A language without a matching setting makes
        /// GetProperty return null, and the NullReferenceException from GetValue is caught, giving
        /// an empty string.
        /// </summary>
        public string GetBuyLink()
        {
            try
            {
                string property = "BuyLink_" + GetLanguageShortLettersLowercase();
                return (string)typeof(Properties.Settings).GetProperty(property).GetValue(C.S, null);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Same lookup as GetBuyLink, with the setting name prefix "WebsiteLink_".
        /// </summary>
        public string GetProgramWebsiteLink()
        {
            try
            {
                string property = "WebsiteLink_" + GetLanguageShortLettersLowercase();
                return (string)typeof(Properties.Settings).GetProperty(property).GetValue(C.S, null);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Same lookup as GetBuyLink with the prefix "WebSiteCompany_"; the capital S in "Site"
        /// must match the settings property name exactly.
        /// </summary>
        public string GetCompanyWebsiteLink()
        {
            try
            {
                string property = "WebSiteCompany_" + GetLanguageShortLettersLowercase();
                return (string)typeof(Properties.Settings).GetProperty(property).GetValue(C.S, null);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Same lookup as GetBuyLink with the prefix "ManualName_"; an empty string here means no
        /// manual for the current language.
        /// </summary>
        public string GetManualName()
        {
            try
            {
                string property = "ManualName_" + GetLanguageShortLettersLowercase();
                return (string)typeof(Properties.Settings).GetProperty(property).GetValue(C.S, null);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// True only when a ManualName_ setting exists for the current culture and holds text. It
        /// is re-read whenever allPropertyChanged raises its name.
        /// </summary>
        public bool HasManual
        {
            get { return !string.IsNullOrEmpty(GetManualName()); }
        }

        /// <summary>
        /// Reads G.Language directly without a null check, so reading it requires a current
        /// language to be set.
        /// </summary>
        public String LanguageId
        {
            get { return G.Language.LanguageId; }
        }
    }
}
