/*
 * An Alarm is one timer entry of either the Countdown or the Alarm type, and a view model that
 * logs every property change. Setting the date or the time rebuilds AlarmDateTime and makes the
 * entry an Alarm. Setting CountdownTime, or the Countdown type, drops any Schedule. startAlarm
 * turns a countdown into an absolute fire time and hands the alarm to AlarmRepository. execute
 * runs when the alarm fires: it removes one-shot alarms and queues a balloon in AlarmNotifier,
 * then runs the file, URL and shutdown actions. For scheduled alarms, NextAlarmRun reads the run
 * time of the Task Scheduler task named "Alarm-" plus AlarmId.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using TelmeRel.NotifyIcon;
using BelbeTia;
using CalvoVan;
using Duration = System.Windows.Duration;


namespace TelmeRel.Logic
{
    /// <summary>
    /// OptOut writes every public property without JsonIgnore, including computed ones such as
    /// NextAlarmRun, whose getter may query the task service. On reading, the setters run with all
    /// their side effects: Type switching, clearing the schedule and rescheduling.
    /// </summary>
    [JsonObject( MemberSerialization.OptOut )]
    public class Alarm : ViewModelBase, IDataErrorInfo
    {
        private string _AlarmName;
        private DateTime _CreateDateTime;
        private DateTime _AlarmDate;
        private DateTime _AlarmTime;
        /// <summary>
        /// The combined fire time, built by the AlarmDate and AlarmTime setters from their date and
        /// clock parts.
        /// </summary>
        private DateTime _AlarmDateTime;
        private TimeSpan _CountdownTime;
        private bool _IsRunning;
        private bool _Predefined;
        private AlarmSchedule _Schedule;
        private bool _ShouldShutdownComputer;
        private bool _ShouldWakeupMonitor;
        private string _SoundFilePath;
        private string _FilePath;
        private string _NotificationText;
        private string _Url;
        private AlarmType _alarmType;


        public Alarm()
        {
            // AlarmDate is set before AlarmTime, so the first combined value uses midnight until
            // the AlarmTime setter adds the current clock time. Both setters switch Type to Alarm,
            // and the countdown steps below switch it back. Those steps set Schedule to null,
            // which already calls the repository's rescheduleAlarm while the object is being
            // built.
            CreateDateTime = DateTime.Now;
            AlarmDate = DateTime.Now;
            AlarmTime = DateTime.Now;
            
            CountdownTime = new TimeSpan( 0, 10, 0 );
            
            Type = AlarmType.Countdown;
            
            NotificationText = null;
            SoundFilePath = null;
            FilePath = null;

            ShouldShutdownComputer = false;
            ShouldWakeupMonitor = true;
        }




        /// <summary>
        /// Copy constructor used by Clone. CountdownTime is copied before the date and time so that
        /// Type ends as Alarm, and the final Type assignment then restores the source's kind. The
        /// Schedule is not copied: a schedule object belongs to one alarm.
        /// </summary>
        public Alarm( Alarm alarm ) : this()
        {
            AlarmName = alarm.AlarmName;

            CountdownTime = alarm.CountdownTime;
            AlarmDate = alarm.AlarmDate;
            AlarmTime = alarm.AlarmTime;

            ShouldShutdownComputer = alarm.ShouldShutdownComputer;
            ShouldWakeupMonitor = alarm.ShouldWakeupMonitor;
            FilePath = alarm.FilePath;
            SoundFilePath = alarm.SoundFilePath;
            Predefined = alarm.Predefined;
            
            NotificationText = alarm.NotificationText;
            Url = alarm.Url;

            IsRunning = false; // the clone should not be running
            Type = alarm.Type;
        }





        /// <summary>
        /// Builds a predefined countdown. The Predefined flag makes startAlarm register it through
        /// AddPredefinedAlarm instead of AddNewAlarm.
        /// </summary>
        public Alarm( string name, TimeSpan ctime ) : this()
        {
            AlarmName = name;
            CountdownTime = ctime;

            Type = AlarmType.Countdown;

            Predefined = true;
        }


        /// <summary>
        /// Compares task names without regard to case and returns the first match after logging it,
        /// or null when no task matches.
        /// </summary>
        private static Task FindTask( string taskname )
        {
            TaskCollection taskList = StaticTaskService.GetAllTasks();

            foreach (Task taskItem in taskList.Where( taskItem => String.Equals( taskItem.Name, taskname, StringComparison.OrdinalIgnoreCase ) ))
            {
                G.log( taskItem.ToString() );
                return taskItem;
            }

            return null;
        }




        [ JsonProperty]
		public DateTime CreateDateTime
        {
            get { return _CreateDateTime; }
            set
            {
                G.log( "Set CreateDateTime: " + value );
                _CreateDateTime = value;
            }
        }


		/// <summary>
		/// The id depends only on the creation time. For example, Ticks 638000000000000000 gives
		/// "ID_638000000000000000", and the scheduled task is then looked up as
		/// "Alarm-ID_638000000000000000".
		/// </summary>
		public string AlarmId => "ID_" + _CreateDateTime.Ticks;



		[ JsonProperty]
		public DateTime AlarmDate
        {
            get { return _AlarmDate; }
            set
            {
                G.log( "Set AlarmDate: " + value );
                _AlarmDate = value;
                // Keeps the clock part of AlarmTime. For example, day D combined with a time of
                // 08:30:15 gives D at 08:30:15, and milliseconds are dropped. Any date change
                // makes the entry an Alarm.
                AlarmDateTime = new DateTime(value.Year, value.Month, value.Day,
                                             AlarmTime.Hour, AlarmTime.Minute,
                                             AlarmTime.Second);
                Type = AlarmType.Alarm;

                InvokePropertyChanged( "AlarmDate" );
            }
        }



		[ JsonProperty]
		public DateTime AlarmTime
        {
            get { return _AlarmTime; }
            set
            {
                G.log( "Set AlarmTime: " + value );
                _AlarmTime = value;
                // The mirror of the AlarmDate setter: it keeps the day of AlarmDate and takes the
                // hour, minute and second from value.
                AlarmDateTime = new DateTime(AlarmDate.Year, AlarmDate.Month, AlarmDate.Day,
                                             value.Hour, value.Minute, value.Second);
                Type = AlarmType.Alarm;
                
                
                InvokePropertyChanged( "AlarmTime" );
            }
        }



		[ JsonProperty]
		public DateTime AlarmDateTime
        {
            get { return _AlarmDateTime; }
            set
            {
                G.log( "Set AlarmDateTime: " + value );
                _AlarmDateTime = value;
                InvokePropertyChanged( "AlarmDateTime" );
                // DurationToNow is derived from the fire time, so it is notified as well.
                InvokePropertyChanged( "DurationToNow" );
            }
        }



		[ JsonProperty]
		public TimeSpan CountdownTime
        {
            get { return _CountdownTime; }
            set
            {
                G.log( "Set CountdownTime: " + value );
                _CountdownTime = value;
                
                // A countdown carries no schedule. Because Schedule is set, the repository's
                // rescheduleAlarm runs on every countdown change.
                Schedule = null;
                
                Type = AlarmType.Countdown;

                InvokePropertyChanged( "CountdownTime" );
            }
        }



        /// <summary>
        /// While running, returns the time left until NextAlarmRun, clamped at zero. For example, a
        /// run at 10:00:00 checked at 10:00:05 gives -5 s, which becomes 0. When not running,
        /// returns the full CountdownTime. The TimeSpan converts implicitly to Duration.
        /// </summary>
        public Duration DurationToNow
        {
            get
            {
                if (IsRunning)
                {
                    TimeSpan duration = NextAlarmRun.Subtract(DateTime.Now);

                    return duration.Ticks < 0 ? new TimeSpan(0) : duration;
                }

                return CountdownTime;
            }
            set
            {
                // The assigned value is not stored; assigning only raises a change notification so
                // that bindings read the getter again.
                InvokePropertyChanged( "DurationToNow" );
            }
        }



		[ JsonProperty]
		[ System.ComponentModel.DefaultValue( "Unnamed" ) ]
        public string AlarmName
        {
            get { return _AlarmName; }
            set
            {
                G.log( "Set AlarmName: " + value );
                // An empty or whitespace name is stored as null, which makes HasName false.
                if (!string.IsNullOrWhiteSpace( value ))
                {
                    _AlarmName = value;
                }
                else
                {
                    _AlarmName = null;
                }


                InvokePropertyChanged( "AlarmName" );
                InvokePropertyChanged( "HasName" );
            }
        }

        
		[ JsonProperty]
		public bool ShouldShutdownComputer
        {
            get { return _ShouldShutdownComputer; }
            set
            {
                G.log( "Set ShouldShutdownComputer: " + value );
                _ShouldShutdownComputer = value;

                InvokePropertyChanged( "ShouldShutdownComputer" );
            }
        }



		[ JsonProperty]
		public string SoundFilePath
        {
            get { return _SoundFilePath; }
            set
            {
                G.log( "Set SoundFilePath: " + value );
                _SoundFilePath = value;

                InvokePropertyChanged( "SoundFilePath" );
                InvokePropertyChanged( "ShouldNotifyBySound" );
            }
        }


		[ JsonProperty]
		public string Url
        {
            get { return _Url; }
            set
            {
                G.log( "Set Url: " + value );
                _Url = value;

                InvokePropertyChanged( "Url" );
                InvokePropertyChanged( "ShouldOpenUrl" );
            }
        }



		[ JsonProperty]
		public string NotificationText
        {
            get { return _NotificationText; }
            set
            {
                G.log( "Set NotificationText: " + value );
                _NotificationText = value;

                InvokePropertyChanged( "NotificationText" );
                InvokePropertyChanged( "ShouldNotifyByText" );
            }
        }

        
		[ JsonProperty]
		public string FilePath
        {
            get { return _FilePath; }
            set
            {
                G.log( "Set FilePath: " + value );
                _FilePath = value;
                
            	InvokePropertyChanged( "FilePath" );
            	InvokePropertyChanged( "ShouldExecuteFile" );
            }
        }





		[ JsonProperty]
		public bool IsRunning
        {
            get { return _IsRunning; }
            set
            {
                G.log( "Set IsRunning: " + value );
                _IsRunning = value;

                InvokePropertyChanged( "IsRunning" );
                // IsNotRunning is derived from the same field, so both notifications are raised.
                InvokePropertyChanged( "IsNotRunning" );
            }
        }

        public bool IsNotRunning => !_IsRunning;


		[ JsonProperty]
		public bool Predefined
        {
            get { return _Predefined; }
            set
            {
                G.log( "Set Predefined: " + value );
                _Predefined = value;

                InvokePropertyChanged( "Predefined" );
                // NotPredefined mirrors the Predefined flag and is notified together with it.
                InvokePropertyChanged( "NotPredefined" );
            }
        }

        public bool NotPredefined => !_Predefined;


        #region Methods
        public void notifyBalloon()
        {
            // Queues the alarm in the shared notifier, which shows the balloon on the UI thread.
            AlarmNotifier.Instance.Add(this);
        }


        public void executeFile()
        {
            try
            {
                // Only Win32Exception, such as a missing file, is caught and logged.
                // ShouldExecuteFile guards against a null path before this call.
                Process.Start(FilePath);
            }
            catch (System.ComponentModel.Win32Exception exp)
            {
                G.log(exp.Message);
            }

        }


        private void CallComputerShutdown()
        {
            // Starts the system shutdown command with a zero-second delay.
            Process.Start( "shutdown", "/s /t 0" );
        }


        static string generateName()
        {
            return Language.Instance.UnnamedAlarm;
        }
        #endregion

        #region Properties
        /// <summary>
        /// True only when the name setter kept a non-blank value.
        /// </summary>
        public bool HasName => !(_AlarmName == null);

        public Alarm Clone()
        {
            return new Alarm(this);
        }
        #endregion



        public bool HasSchedule
        {
            get
            {
                return Schedule != null;
            }
            set
            {
                // Setting true creates an empty schedule only when none exists, so the current
                // schedule is kept. Setting false removes it.
                if (value && Schedule == null)
                {
                    Schedule = new AlarmSchedule();
                }

                if (!value)
                {
                    Schedule = null;
                }
            }
        }



        [ JsonProperty]
		public AlarmSchedule Schedule
        {
            get
            {
                return _Schedule;
            }
            set
            {
                G.log( "Set Schedule: " + value );
                _Schedule = value;

                if (_Schedule != null)
                {
                    // Edits made inside the schedule object are relayed to ScheduleChanged, which
                    // reschedules the alarm.
                    _Schedule.PropertyChanged += ScheduleChanged;
                }

                // Runs even when the schedule is set to null, so the repository can update or drop
                // the scheduled task.
                AlarmRepository.Instance().rescheduleAlarm(this);
                InvokePropertyChanged( "Schedule" );
                InvokePropertyChanged( "HasSchedule" );
            }
        }



        /// <summary>
        /// Any property change inside the schedule reschedules the alarm and refreshes the bindings
        /// on Schedule.
        /// </summary>
        void ScheduleChanged( object sender, PropertyChangedEventArgs e )
        {
            AlarmRepository.Instance().rescheduleAlarm( this );
            InvokePropertyChanged( "Schedule" );
            InvokePropertyChanged( "HasSchedule" );
        }


        
        public void startAlarm()
        {
            // Calculate DateTime from Countdown
            if (IsCountdown)
            {
                // For example, a 10-minute countdown started at 23:55:00 fires at 00:05:00 on the
                // next day. AlarmDate takes that day at midnight first, and AlarmTime then sets
                // the clock part.
                var now = DateTime.Now.Add(_CountdownTime);
                AlarmDate = new DateTime( now.Year, now.Month, now.Day );
                AlarmTime = new DateTime( now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second );
                // The date and time setters switched Type to Alarm. This line restores Countdown,
                // which also clears any schedule.
                Type = AlarmType.Countdown;
            }



            // User alarms, and predefined entries that are of the Alarm type, go to AddNewAlarm.
            // Only predefined countdowns go to AddPredefinedAlarm.
            if (NotPredefined || IsAlarm)
            {
                // A weekly schedule with no weekday selected never starts. IsRunning stays false,
                // and the alarm is not handed to the repository.
                if (Schedule == null || Schedule.ScheduleType != ScheduleType.Weekly || Schedule.DaysOfWeek.HasWeekDaySet)
                {
                    IsRunning = true;
                    AlarmRepository.Instance().AddNewAlarm(this);
                }
            }
            else
            {
                IsRunning = true;
                AlarmRepository.Instance().AddPredefinedAlarm(this);
            } 
        }



        static DateTime ChangeTime( DateTime dateTime, int hours, int minutes, int seconds )
        {
            return new DateTime( dateTime.Year, dateTime.Month, dateTime.Day, hours, minutes, seconds, 0,
                                 dateTime.Kind );
        }		



        public void execute()
        {
            // Schedule
            if (NextAlarmRun.Subtract(DateTime.Now).Ticks <= 0 && (!HasSchedule || !Schedule.IsLoginScheduled))
            {
                delete();
            }
            else
            {
                InvokePropertyChanged( "NextAlarmRun" );
            }




            G.log(@"Executing Alarm "+AlarmId);

            // The actions below still run after delete: the balloon is queued first, then the file
            // runs and the URL opens.
            notifyBalloon();

            if (ShouldExecuteFile)
            {
                executeFile();
            }

            if (ShouldOpenUrl)
            {
                openUrl();

            }

            if (ShouldShutdownComputer)
            {
                // Runs after every other action because it shuts the machine down immediately.
                CallComputerShutdown(); // should be the last shutdown operation
            }
        }

        private void openUrl()
        {
            // A URL that is not well formed is skipped silently. Relative URLs also pass this
            // check.
            if (Uri.IsWellFormedUriString(Url, UriKind.RelativeOrAbsolute))
            {
                try
                {
                    Process.Start(Url);
                }
                catch (System.ComponentModel.Win32Exception exp)
                {
                    G.log(exp.Message);
                }
            }
        }


        public void delete()
        {
            G.log("Deletion called");
            // call repository Remove


            AlarmRepository.Instance().Remove(this);
        }


        [ JsonProperty]
		public AlarmType Type
        {
            get
            {
                return _alarmType;
            }
            set
            {
                _alarmType = value;
                // Making the entry a countdown discards its schedule, which triggers rescheduling
                // through the Schedule setter.
                if (_alarmType == AlarmType.Countdown)
                {
                    Schedule = null;
                }

                InvokePropertyChanged( "Type" );
                InvokePropertyChanged( "IsAlarm" );
                InvokePropertyChanged( "IsCountdown" );
            }
        }


        public bool IsAlarm
        {
            get
            {
                return Type == AlarmType.Alarm;
            }
            set
            {
                // False means Countdown, since these two types are the only choices these setters
                // make. IsCountdown below works the same way in reverse.
                if (value)
                {
                    Type = AlarmType.Alarm;
                }
                else
                {
                    Type = AlarmType.Countdown;
                }
            }
        }
        public bool IsCountdown
        {
            get
            {
                return Type == AlarmType.Countdown;
            }
            set
            {
                if (value)
                {
                    Type = AlarmType.Countdown;
                }
                else
                {
                    Type = AlarmType.Alarm;
                }
            }
        }
        public bool ShouldNotifyBySound
        {
            get
            {
                // Only null counts as no sound, so an empty path still counts as a sound setting.
                // Setting this property to true has no effect; only false clears the path.
                return SoundFilePath != null;
            }
            set
            {
                if (!value)
                {
                    SoundFilePath = null;
                }
            }
        }



		public bool ShouldWakeupMonitor
        {
            get { return _ShouldWakeupMonitor; }
            set
            {
                G.log( "Set ShouldWakeupMonitor: " + value );
                _ShouldWakeupMonitor = value;

                InvokePropertyChanged( "ShouldWakeupMonitor" );
            }
        }


        public bool ShouldExecuteFile
        {
            get
            {
                return FilePath != null;
            }
            set
            {
                if (!value)
                {
                    FilePath = null;
                }
            }
        }

        public bool ShouldOpenUrl
        {
            get
            {
                // A blank or whitespace URL counts as no URL. Setting this property to false
                // clears it.
                return !string.IsNullOrWhiteSpace( Url );
            }
            set
            {
                if (!value)
                {
                    Url = null;
                }
            }
        }



        public bool ShouldNotifyByText
        {
            get
            {
                return !string.IsNullOrWhiteSpace( NotificationText );
            }
            set
            {
                if (!value)
                {
                    NotificationText = null;
                }
            }
        }




        public DateTime NextAlarmRun
        {
            get
            {
                // Unscheduled alarms fire at AlarmDateTime. Scheduled alarms use the task's
                // NextRunTime, and fall back to AlarmDateTime when no matching task is found.
                if (!HasSchedule)
                {
                    return AlarmDateTime;
                }
                else
                {
                    Task alarm = FindTask( "Alarm-" + AlarmId );
                    if (alarm == null)
                    {
                        return AlarmDateTime;
                    }
                    else
                    {
                        return alarm.NextRunTime;
                    }


                }
            }
        }





        #region Validation








        /// <summary>
        /// The IDataErrorInfo indexer: WPF asks for each bound property name, and null means the
        /// value is valid.
        /// </summary>
        public string this[ string columnName ] => Validate( columnName );

        public string Error { get; private set; }


        private string Validate( string propertyName )
        {
            // Return null or an error message for the property and validated value

            string errorMessage = null;

            switch (propertyName)
            {
                case "Url":
                    {
                        // A null or empty Url means no website is intended and is no error.
                        if (!string.IsNullOrEmpty( Url ) && !Uri.IsWellFormedUriString( Url, UriKind.Absolute ))
                        {
                            // Only Url is checked, and it must be an absolute URI. Every other
                            // property name yields null.
                            errorMessage = Language.Instance.InvalidUrlText;
                        }

                    }
                    break;



                default:
                    break;
            }




            return errorMessage;

        }
        #endregion


    }
}
