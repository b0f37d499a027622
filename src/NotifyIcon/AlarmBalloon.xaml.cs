/*
 * Balloon control shown when alarms fire. The parameterless constructor builds an
 * AlarmBalloonModel over AlarmNotifier's queue and gives it a close command. It then plays the
 * chosen sound in a loop and wakes the monitor when a queued alarm asks for it. The close command
 * stops the sound, empties the notifier's queue and closes the balloon on its parent taskbar icon.
 * The second constructor only binds the given model and does none of the sound or wake work.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Controls;
using TelmeRel.Model;
using H.NotifyIcon;
using System.Windows;
using System.Windows.Input;
using PritaNix.Controls.NotifyIcon;

namespace TelmeRel.NotifyIcon
{
    /// <summary>
    /// Interaction logic for AlarmBalloon.xaml
    /// </summary>
    public partial class AlarmBalloon : UserControl
    {
        #region Monitor off Close
        const int SC_MONITORPOWER = 0xF170;
        const uint WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// Passed as lParam with SC_MONITORPOWER, -1 asks the display to turn on.
        /// </summary>
        const int MONITOR_ON = -1;
        const int MOUSEEVENTF_MOVE = 0x0001;

        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        static extern void mouse_event(int dwFlags, int dx, int dy, int dwData, UIntPtr dwExtraInfo);
        #endregion


        public AlarmBalloon()
        {
            InitializeComponent();

            var model = new AlarmBalloonModel();
            model.CloseCommand = new CloseButtonCommand(this);
            DataContext = model;

            string soundFile = model.SoundFile;
            if (soundFile != null)
            {
                try
                {
                    // Manual mode lets code call Play and Stop. MediaEnded restarts the track, so
                    // the sound repeats until the close command stops it.
                    AudioPlayer.LoadedBehavior = MediaState.Manual;
                    AudioPlayer.MediaEnded += player_MediaEnded;
                    AudioPlayer.Source = new Uri(soundFile, UriKind.Absolute);
                    G.log("Sound Notification started...");
                    AudioPlayer.Play();
                }
                catch (Exception ex)
                {
                    // A bad path, for example one that cannot form an absolute Uri, is only
                    // logged, and the balloon is still shown without sound.
                    G.log(ex.Message);
                }
            }



            if (model.ShouldWakeupMonitor)
            {
                Wake();
            }
        }
        void player_MediaEnded(object sender, RoutedEventArgs e)

        {
            // Rewinding to zero before Play makes the track start again from the beginning.
            AudioPlayer.Stop();

            AudioPlayer.Position = TimeSpan.Zero;

            AudioPlayer.Play();

        }





        private class CloseButtonCommand : ICommand
        {
            private readonly AlarmBalloon _balloon;
            public CloseButtonCommand(AlarmBalloon balloon)
            {
                _balloon = balloon;
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged;

            public void Execute(object parameter)
            {
                // Audio is stopped only when media with an audio track is loaded.
                if (_balloon.AudioPlayer.HasAudio)
                {
                    _balloon.AudioPlayer.Stop();
                }
                // Clearing the shared queue means the next Add starts a balloon with a fresh alarm
                // list.
                AlarmNotifier.Instance.RemoveAllAlarms();
                // Finds the TaskbarIcon that hosts this balloon and closes its balloon.
                TaskbarIcon taskbarIcon = TaskbarIcon.GetParentTaskbarIcon(_balloon);
                taskbarIcon.CloseBalloon();
            }
        }




        public AlarmBalloon( BalloonModel balloonModel )
        {
            InitializeComponent();
            DataContext = balloonModel;
        }





        private void Wake()
        {
            IntPtr windowHandle = Process.GetCurrentProcess().MainWindowHandle;
            G.log("Found window: "+windowHandle);
            // The monitor-on command goes to this process's main window.
            SendMessage(windowHandle, WM_SYSCOMMAND, (IntPtr)SC_MONITORPOWER, (IntPtr)MONITOR_ON);
            // A one-pixel move down and back, 40 ms apart, counts as user input. It keeps the
            // display awake and leaves the cursor where it was.
            mouse_event(MOUSEEVENTF_MOVE, 0, 1, 0, UIntPtr.Zero);
            Thread.Sleep(40);
            mouse_event(MOUSEEVENTF_MOVE, 0, -1, 0, UIntPtr.Zero);


        }
    }
}
