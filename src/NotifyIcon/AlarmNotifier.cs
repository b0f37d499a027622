using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;
using TelmeRel.Logic;

namespace TelmeRel.NotifyIcon
{
    class AlarmNotifier
    {
        private ObservableCollection<Alarm> _alarms = new ObservableCollection<Alarm>();
        private AlarmBalloon alarmBalloon;


        // Singleton
        private AlarmNotifier() { }
        private static AlarmNotifier _instance = new AlarmNotifier();
        public static AlarmNotifier Instance
        {
            get { return _instance; }
        }



        /// <summary>
        /// The alarm is queued first, so the new balloon's model sees it. Both happen on the UI
        /// thread because Add can be called from another thread.
        /// </summary>
        public void Add(Alarm alarm)
        {
            Application.Current.Dispatcher.BeginInvoke((ThreadStart)delegate
            {
                _alarms.Add(alarm);
                alarmBalloon = new AlarmBalloon();
                C.N.Balloon(alarmBalloon, 0, PopupAnimation.Slide, true);

                // If a different balloon is still reported as shown after showing the new one,
                // CloseBalloon is called.
                if ((C.N.ActualTupleShown != null) && ( !C.N.ActualTupleShown.Item1.Equals(alarmBalloon) ))
                {
                    C.N.CloseBalloon();
                }

            });
        }



        public ObservableCollection<Alarm> AlarmList
        {
            get
            {
                return _alarms;
            }
        }



        public void RemoveAllAlarms()
        {

            _alarms.Clear();

        }
    }
}
