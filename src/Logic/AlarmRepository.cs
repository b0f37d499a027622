using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using BelbeTia;

namespace TelmeRel.Logic
{
    /// <summary>
    /// Holds the running alarms, the running countdowns and the countdown templates, keeps a
    /// Windows task for each scheduled alarm and stores the lists in the roaming AppData folder.
    /// </summary>
    public class AlarmRepository : ViewModelBase
    {
        private static AlarmRepository _instance;

        private AlarmRepository()
        {
            PredefinedCountdowns.CollectionChanged += ( sender, args ) => InvokePropertyChanged( "HasPredefinedCountdowns" );
        }

        /// <summary>
        /// Reads nothing: Alarm's constructor calls it, so loading here would recurse. Load is
        /// called once at start-up.
        /// </summary>
        public static AlarmRepository Instance()
        {
            return _instance ?? (_instance = new AlarmRepository());
        }

        public ObservableCollection<Alarm> Alarms { get; } = new ObservableCollection<Alarm>();

        public ObservableCollection<Alarm> Countdowns { get; } = new ObservableCollection<Alarm>();

        public ObservableCollection<Alarm> PredefinedCountdowns { get; } = new ObservableCollection<Alarm>();

        [JsonIgnore]
        public bool HasPredefinedCountdowns => PredefinedCountdowns.Count > 0;

        private static string FilePath => Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), G.S.AppName, "Alarms.json" );



        /// <summary>
        /// Puts the alarm into the list of its type, once; an alarm whose type changed moves.
        /// </summary>
        public void AddNewAlarm( Alarm alarm )
        {
            ObservableCollection<Alarm> list = alarm.IsAlarm ? Alarms : Countdowns;
            if (!list.Contains( alarm ))
            {
                (alarm.IsAlarm ? Countdowns : Alarms).Remove( alarm );
                list.Add( alarm );
            }

            if (alarm.HasSchedule)
            {
                rescheduleAlarm( alarm );
            }
        }

        public void AddPredefinedAlarm( Alarm alarm )
        {
            if (!PredefinedCountdowns.Contains( alarm ))
            {
                PredefinedCountdowns.Add( alarm );
            }
        }

        public void Remove( Alarm alarm )
        {
            Alarms.Remove( alarm );
            Countdowns.Remove( alarm );
            PredefinedCountdowns.Remove( alarm );

            if (alarm.HasSchedule)
            {
                TaskService.Instance.RootFolder.DeleteTask( "Alarm-" + alarm.AlarmId, false );
            }
        }



        /// <summary>
        /// Acts only for an alarm in Alarms or Countdowns: Alarm's constructor and the deserializer
        /// call it for alarms that are in no list. The alarm's task is made anew; its action starts
        /// this program with the AlarmId as argument.
        /// </summary>
        public void rescheduleAlarm( Alarm alarm )
        {
            if (!Alarms.Contains( alarm ) && !Countdowns.Contains( alarm ))
            {
                return;
            }

            string taskName = "Alarm-" + alarm.AlarmId;
            TaskService.Instance.RootFolder.DeleteTask( taskName, false );

            if (alarm.HasSchedule)
            {
                TaskDefinition definition = TaskService.Instance.NewTask();
                switch (alarm.Schedule.ScheduleType)
                {
                    case ScheduleType.Daily:
                        definition.Triggers.Add( new DailyTrigger { StartBoundary = alarm.AlarmDateTime } );
                        break;

                    case ScheduleType.Weekly:
                        definition.Triggers.Add( new WeeklyTrigger( alarm.Schedule.DaysOfWeek.Days ) { StartBoundary = alarm.AlarmDateTime } );
                        break;

                    case ScheduleType.Login:
                        definition.Triggers.Add( new LogonTrigger() );
                        break;
                }

                definition.Actions.Add( new ExecAction( Assembly.GetEntryAssembly().Location, alarm.AlarmId ) );
                TaskService.Instance.RootFolder.RegisterTaskDefinition( taskName, definition );
            }

            Save();
        }



        public void Save()
        {
            Directory.CreateDirectory( Path.GetDirectoryName( FilePath ) );
            File.WriteAllText( FilePath, JsonConvert.SerializeObject( this, Formatting.Indented ) );
        }

        /// <summary>
        /// Adds the saved alarms to the lists. Without saved templates, the tea and pizza
        /// countdowns are offered.
        /// </summary>
        public void Load()
        {
            if (File.Exists( FilePath ))
            {
                JsonConvert.PopulateObject( File.ReadAllText( FilePath ), this );
            }

            if (!HasPredefinedCountdowns)
            {
                AddPredefinedAlarm( new Alarm( Language.Instance.predefinedTea, new TimeSpan( 0, 4, 0 ) ) );
                AddPredefinedAlarm( new Alarm( Language.Instance.predefinedPizza, new TimeSpan( 0, 12, 0 ) ) );
            }
        }
    }
}
