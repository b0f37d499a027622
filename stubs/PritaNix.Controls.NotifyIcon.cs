// Stand-in for the maker's PritaNix.Controls.NotifyIcon: the balloon model and the notifier
// around an H.NotifyIcon TaskbarIcon that TelmeRel keeps in C.N.
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using BelbeTia;
using H.NotifyIcon;

namespace PritaNix.Controls.NotifyIcon
{
    public class BalloonModel : ViewModelBase
    {
        public bool IsMainButtonVisible { get; set; }

        public ICommand CloseCommand { get; set; }
    }


    /// <summary>
    /// Shows custom balloons on a tray icon and tells which one is on screen.
    /// </summary>
    public class TaskbarNotifier
    {
        private readonly TaskbarIcon _taskbarIcon;
        private Tuple<UIElement, int> _shown;

        public TaskbarNotifier( TaskbarIcon taskbarIcon )
        {
            _taskbarIcon = taskbarIcon;
        }

        /// <summary>
        /// The balloon on screen and its timeout, or null when no balloon is open.
        /// </summary>
        public Tuple<UIElement, int> ActualTupleShown
        {
            get { return _taskbarIcon.CustomBalloon != null && _taskbarIcon.CustomBalloon.IsOpen ? _shown : null; }
        }

        /// <summary>
        /// A timeout of 0 keeps the balloon open until it is closed. Without replaceShown a balloon
        /// that is already open stays and the new one is not shown.
        /// </summary>
        public void Balloon( UIElement balloon, int timeout, PopupAnimation animation, bool replaceShown )
        {
            if (!replaceShown && ActualTupleShown != null)
            {
                return;
            }

            _taskbarIcon.ShowCustomBalloon( balloon, animation, timeout > 0 ? timeout : (int?)null );
            _shown = Tuple.Create( balloon, timeout );
        }

        public void CloseBalloon()
        {
            _taskbarIcon.CloseBalloon();
        }
    }
}
