/*
 * Backs the alarm balloon with the alarms queued in AlarmNotifier and hides its main button. The
 * balloon plays at most one sound: SoundFile takes the newest queued alarm that has a sound path,
 * or null. The monitor is woken if any queued alarm asks for it.
 */
using System.Collections.ObjectModel;
using TelmeRel.Logic;
using TelmeRel.NotifyIcon;
using PritaNix.Controls.NotifyIcon;

namespace TelmeRel.Model
{
    public class AlarmBalloonModel : BalloonModel
    {
        public AlarmBalloonModel()
        {
            IsMainButtonVisible = false;
        }

        public ObservableCollection<Alarm> AlarmList
        {
            get
            {
                return AlarmNotifier.Instance.AlarmList;
            }
        }


        public string SoundFile
        {
            get
            {
                // Scans from the end of the queue. For example, with A (sound x) added before B
                // (sound y), the result is y.
                for (int index = AlarmList.Count - 1; index >= 0; index--)
                {
                    Alarm alarm = AlarmList[index];
                    if (alarm.ShouldNotifyBySound)
                    {
                        return alarm.SoundFilePath;
                    }
                }
                return null;
            }
        }

        public bool ShouldWakeupMonitor
        {
            get
            {
                for (int index = AlarmList.Count - 1; index >= 0; index--)
                {
                    Alarm alarm = AlarmList[index];
                    if (alarm.ShouldWakeupMonitor)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
