/*
 * Gives the main window the repository's running alarms, countdowns and predefined countdowns,
 * plus an ActiveAlarm that is being edited. Setting ActiveAlarm fills SelectedAlarm or
 * SelectedCountdown according to the alarm's running state and type, and clears the other. Only
 * the repository's HasPredefinedCountdowns change is relayed, so bindings on this model refresh.
 * Schedules are created and removed through the Alarm's Schedule setter, which reschedules the
 * alarm in the repository.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using TelmeRel.Logic;
using BelbeTia;

namespace TelmeRel.Model
{
    public class MainWindowViewModel : ViewModelBase
    {
        private Alarm _activeAlarm;
        private AlarmRepository _alarmRepository;
        private Alarm _selectedAlarm;
        private Alarm _selectedCountdown;

        #region Properties

        public Alarm ActiveAlarm
        {
            get { return _activeAlarm; }
            set
            {
                _activeAlarm = value;
                
                InvokePropertyChanged( "ActiveAlarm" );

                // value must not be null, because IsRunning is read right away. A new alarm that
                // is not running clears both selections.
                if (value.IsRunning && value.IsAlarm)
                {
                    SelectedAlarm = value;
                }
                else
                {
                    SelectedAlarm = null;
                }

                if (value.IsRunning && value.IsCountdown)
                {
                    SelectedCountdown = value;
                }
                else
                {
                    SelectedCountdown = null;
                }
            }
        }
        #endregion





        public MainWindowViewModel()
        {
            _alarmRepository = AlarmRepository.Instance();
            // The subscription is made before ActiveAlarm is set below. The handler only logs and
            // forwards repository changes.
            _alarmRepository.PropertyChanged += AlarmRepositoryOnPropertyChanged;
            
            ActiveAlarm = new Alarm();
        }



        private void AlarmRepositoryOnPropertyChanged( object sender, PropertyChangedEventArgs propertyChangedEventArgs )
        {
            G.log("Property: " + propertyChangedEventArgs.PropertyName);
            switch (propertyChangedEventArgs.PropertyName)
            {
                
                case "HasPredefinedCountdowns":
                    // Other property names from the repository are logged but not forwarded.
                    InvokePropertyChanged("HasPredefinedCountdowns");
                    break;
            }
            
        }



        public ObservableCollection<Alarm> ActiveAlarmList
        {
            get
            {
                return _alarmRepository.Alarms;
            }
        }

        public ObservableCollection<Alarm> ActiveCountdownList
        {
            get
            {
                return _alarmRepository.Countdowns;
            }
        }

        public ObservableCollection<Alarm> PredefinedCountdownList
        {
            get
            {
                return _alarmRepository.PredefinedCountdowns;
            }
        }


        public bool HasPredefinedCountdowns
        {
            get
            {
                return _alarmRepository.HasPredefinedCountdowns;
            }
        }


        public void removeAlarmSchedule()
        {
            // Setting Schedule to null also tells the repository to reschedule the alarm.
            if( _activeAlarm != null )
                _activeAlarm.Schedule = null;
        }

        public void createAlarmSchedule()
        {
            // An existing schedule is kept, so calling this twice does not replace the user's
            // settings.
            if ((_activeAlarm != null) && (!_activeAlarm.HasSchedule))
            {
                _activeAlarm.Schedule = new AlarmSchedule();
            }
        }


        public Alarm SelectedAlarm
        {
            get { return _selectedAlarm; }
            set
            {
                G.log( "Selected Alarm: " + value );
                _selectedAlarm = value;
                InvokePropertyChanged( "SelectedAlarm" );
            }
        }

        public Alarm SelectedCountdown
        {
            get { return _selectedCountdown; }
            set
            {
                G.log("Selected Countdown: " + value);
                _selectedCountdown = value;
                InvokePropertyChanged("SelectedCountdown");
            }
        }



        public bool IsLicenceFull
        {
            get
            {
                // True only for the unregistered standard level and the trial level. Every other
                // license level gives false.
                return G.LicenseType == LicenseLevel.License_Standard_UnRegistered ||
                       G.LicenseType == LicenseLevel.License_Trial;
            }
        }
    }
}
