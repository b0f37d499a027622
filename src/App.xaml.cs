/*
 * Starts the tray program: it picks the text language from the UI culture, puts an icon in the
 * tray and wraps it in the notifier kept in C.N, loads the saved alarms and runs each one whose
 * AlarmId came as a command-line argument. A one-second DispatcherTimer then polls the running
 * alarms in Alarms and Countdowns and runs the unscheduled ones once due, while scheduled ones
 * wait for their Windows task to start the program again. The repository is written back on exit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using AbFlexTrans;
using AbSettings;
using AbSettingsKeeper;
using AbSettingsKeeper.Managers;
using H.NotifyIcon;
using PritaNix.Controls.NotifyIcon;
using TelmeRel.Logic;
using TelmeRel.Model;

namespace TelmeRel
{
    public partial class App : Application
    {
        /// <summary>
        /// A scheduled task starts the program with the alarm's AlarmId as argument; that alarm is
        /// executed at once.
        /// </summary>
        protected override void OnStartup( StartupEventArgs e )
        {
            base.OnStartup( e );

            LanguageManager.InitializeLanguageManager( new SettingsKeeper( ManagerType.AppDataRoaming, G.S.AppName, true ) );
            List<LanguageInfo> languages = LanguageManager.Instance.GetSupportedLanguages();
            string culture = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // A UI culture of de-DE gives de. A culture with no lang file, such as fr, falls back
            // to en, and First throws if no en file is found either.
            G.Language = languages.FirstOrDefault( info => info.LanguageCultureName == culture )
                         ?? languages.First( info => info.LanguageCultureName == "en" );

            var taskbarIcon = new TaskbarIcon
            {
                IconSource = new BitmapImage( new Uri( "pack://application:,,,/Images/TelmeRel.png" ) ),
                ToolTipText = G.S.AppName
            };
            taskbarIcon.ForceCreate( false );
            // C.N is set before the argument alarms below are executed, so anything those runs
            // reach through C.N already exists.
            C.N = new TaskbarNotifier( taskbarIcon );

            AlarmRepository repository = AlarmRepository.Instance();
            repository.Load();
            // ToList copies the matches first, so execute may change Alarms or Countdowns without
            // breaking the enumeration.
            foreach (Alarm alarm in repository.Alarms.Concat( repository.Countdowns ).Where( item => e.Args.Contains( item.AlarmId ) ).ToList())
            {
                alarm.execute();
            }

            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds( 1 ) };
            timer.Tick += Timer_Tick;
            timer.Start();

            MainWindow = new MainWindow { DataContext = new MainWindowViewModel() };
            MainWindow.Show();
        }

        /// <summary>
        /// Refreshes the time left of each running alarm and executes those without a schedule
        /// that are due; scheduled ones are started by their task.
        /// </summary>
        private void Timer_Tick( object sender, EventArgs e )
        {
            AlarmRepository repository = AlarmRepository.Instance();
            // Copied for the same reason as at start-up.
            foreach (Alarm alarm in repository.Alarms.Concat( repository.Countdowns ).Where( item => item.IsRunning ).ToList())
            {
                // This reads the value and writes the same value back, so only what the setter
                // does besides storing it matters here.
                alarm.DurationToNow = alarm.DurationToNow;

                // This is checked once per tick, so an alarm due at 12:00:00.3 fires on the first
                // tick after that, up to about a second late.
                if (!alarm.HasSchedule && alarm.NextAlarmRun <= DateTime.Now)
                {
                    alarm.execute();
                }
            }
        }

        protected override void OnExit( ExitEventArgs e )
        {
            AlarmRepository.Instance().Save();
            base.OnExit( e );
        }
    }
}
