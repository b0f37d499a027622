/*
 * Code-behind of the main window. Its click and selection handlers forward to the
 * MainWindowViewModel held in DataContext, or to the Alarm behind the clicked row. Creating,
 * starting and scheduling act on the view model's ActiveAlarm, while deleting and starting a
 * template act on a row's alarm. Closing may show the buy form first.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TelmeRel.Logic;
using TelmeRel.Model;

namespace TelmeRel
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws for a DataContext of another type; a null DataContext makes the member
        /// access after it throw.
        /// </summary>
        private MainWindowViewModel Model => (MainWindowViewModel)DataContext;

        /// <summary>
        /// The clicked element's DataContext must be an Alarm, or the cast throws.
        /// </summary>
        private static Alarm RowAlarm( object sender ) => (Alarm)((FrameworkElement)sender).DataContext;

        private void New_Click( object sender, RoutedEventArgs e )
        {
            Model.ActiveAlarm = new Alarm();
        }

        /// <summary>
        /// Setting ActiveAlarm again selects the started alarm in its list.
        /// </summary>
        private void Start_Click( object sender, RoutedEventArgs e )
        {
            Model.ActiveAlarm.startAlarm();
            Model.ActiveAlarm = Model.ActiveAlarm;
        }

        private void Schedule_Click( object sender, RoutedEventArgs e )
        {
            // IsChecked is a nullable bool, so the undetermined state also takes the branch that
            // removes the schedule.
            if (((CheckBox)sender).IsChecked == true)
            {
                Model.createAlarmSchedule();
            }
            else
            {
                Model.removeAlarmSchedule();
            }
        }

        private void List_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            var alarm = ((ListBox)sender).SelectedItem as Alarm;
            // A cleared selection, or an item that is not an Alarm, leaves ActiveAlarm as it was.
            if (alarm != null)
            {
                Model.ActiveAlarm = alarm;
            }
        }

        private void Delete_Click( object sender, RoutedEventArgs e )
        {
            RowAlarm( sender ).delete();
        }

        /// <summary>
        /// A template is started as a copy, so the template stays in its list.
        /// </summary>
        private void StartTemplate_Click( object sender, RoutedEventArgs e )
        {
            Alarm alarm = RowAlarm( sender ).Clone();
            // A started alarm with Predefined set stays in the template list, so the copy is
            // cleared first to run as a countdown.
            alarm.Predefined = false;
            alarm.startAlarm();
        }

        protected override void OnClosing( CancelEventArgs e )
        {
            if (Model.IsLicenceFull)
            {
                new BuyFormViewer().ShowDialog();
            }

            base.OnClosing( e );
        }
    }
}
