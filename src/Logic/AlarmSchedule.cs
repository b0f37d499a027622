using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using BelbeTia;

namespace TelmeRel.Logic
{
    /// <summary>
    /// How a scheduled alarm repeats. Alarm listens to PropertyChanged and reschedules its task,
    /// so a change of the type or of a day raises it.
    /// </summary>
    public class AlarmSchedule : ViewModelBase
    {
        private ScheduleType _ScheduleType;

        public AlarmSchedule()
        {
            DaysOfWeek.PropertyChanged += ( sender, args ) => InvokePropertyChanged( "DaysOfWeek" );
        }

        public ScheduleType ScheduleType
        {
            get { return _ScheduleType; }
            set
            {
                _ScheduleType = value;

                InvokePropertyChanged( "ScheduleType" );
                InvokePropertyChanged( "IsLoginScheduled" );
            }
        }

        public DaysOfWeek DaysOfWeek { get; } = new DaysOfWeek();

        public bool IsLoginScheduled => ScheduleType == ScheduleType.Login;
    }



    /// <summary>
    /// The weekdays of a weekly schedule, one bool each.
    /// </summary>
    public class DaysOfWeek : ViewModelBase
    {
        private DaysOfTheWeek _days;

        /// <summary>
        /// The chosen days as the Task Scheduler's flags.
        /// </summary>
        [JsonIgnore]
        public DaysOfTheWeek Days => _days;

        public bool HasWeekDaySet => _days != 0;

        public bool Monday
        {
            get { return IsSet( DaysOfTheWeek.Monday ); }
            set { Set( DaysOfTheWeek.Monday, value ); }
        }

        public bool Tuesday
        {
            get { return IsSet( DaysOfTheWeek.Tuesday ); }
            set { Set( DaysOfTheWeek.Tuesday, value ); }
        }

        public bool Wednesday
        {
            get { return IsSet( DaysOfTheWeek.Wednesday ); }
            set { Set( DaysOfTheWeek.Wednesday, value ); }
        }

        public bool Thursday
        {
            get { return IsSet( DaysOfTheWeek.Thursday ); }
            set { Set( DaysOfTheWeek.Thursday, value ); }
        }

        public bool Friday
        {
            get { return IsSet( DaysOfTheWeek.Friday ); }
            set { Set( DaysOfTheWeek.Friday, value ); }
        }

        public bool Saturday
        {
            get { return IsSet( DaysOfTheWeek.Saturday ); }
            set { Set( DaysOfTheWeek.Saturday, value ); }
        }

        public bool Sunday
        {
            get { return IsSet( DaysOfTheWeek.Sunday ); }
            set { Set( DaysOfTheWeek.Sunday, value ); }
        }

        private bool IsSet( DaysOfTheWeek day )
        {
            return (_days & day) != 0;
        }

        /// <summary>
        /// The flag's name is the name of its property.
        /// </summary>
        private void Set( DaysOfTheWeek day, bool value )
        {
            _days = value ? _days | day : _days & ~day;

            InvokePropertyChanged( day.ToString() );
            InvokePropertyChanged( "HasWeekDaySet" );
        }
    }
}
