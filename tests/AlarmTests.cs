/*
 * xUnit tests drive Alarm, AlarmRepository and MainWindowViewModel through the shared repository
 * singleton. They check which list a started alarm lands in and when it is due, how templates and
 * their clones behave, and that a weekly schedule needs a weekday before it runs. They also check
 * how ActiveAlarm sets the list selections and how the Url is validated. Tests delete the running
 * alarms they create, so the singleton carries none of them into the next test.
 */
using System;
using System.Collections.Generic;
using TelmeRel.Logic;
using TelmeRel.Model;
using Xunit;

// The tests share the alarm repository and the current language, as the program does.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace TelmeRel.Tests
{
    public class AlarmTests
    {
        /// <summary>
        /// This is the same instance that Alarm's constructor reaches; nothing here calls Load.
        /// </summary>
        private readonly AlarmRepository _repository = AlarmRepository.Instance();

        /// <summary>
        /// Setting a time an hour ahead makes the alarm an IsAlarm that is not yet due.
        /// </summary>
        private static Alarm NewAlarmInAnHour()
        {
            return new Alarm { AlarmTime = DateTime.Now.AddHours( 1 ) };
        }

        [Fact]
        public void StartedCountdownRunsInCountdownsDueItsTimeFromNow()
        {
            var countdown = new Alarm { CountdownTime = TimeSpan.FromMinutes( 5 ) };
            countdown.startAlarm();

            Assert.Contains( countdown, _repository.Countdowns );
            Assert.DoesNotContain( countdown, _repository.Alarms );
            Assert.True( countdown.IsRunning );
            Assert.True( countdown.IsCountdown );
            // Five minutes is 300 s, and the check runs just after start, so the remaining time
            // lies at or a little under 300; the range allows two seconds.
            Assert.InRange( (countdown.NextAlarmRun - DateTime.Now).TotalSeconds, 298, 300 );
            countdown.delete();
        }

        [Fact]
        public void AlarmAtDateAndTimeRunsInAlarmsUntilDeleted()
        {
            Alarm alarm = NewAlarmInAnHour();
            alarm.startAlarm();

            Assert.True( alarm.IsAlarm );
            Assert.Contains( alarm, _repository.Alarms );
            Assert.DoesNotContain( alarm, _repository.Countdowns );

            alarm.delete();
            Assert.DoesNotContain( alarm, _repository.Alarms );
        }

        [Fact]
        public void TemplateIsKeptAndItsCloneStartsAsCountdown()
        {
            var model = new MainWindowViewModel();
            var raised = new List<string>();
            model.PropertyChanged += ( sender, args ) => raised.Add( args.PropertyName );

            // This constructor makes a template, so starting it keeps it among the predefined
            // countdowns and out of the running list.
            var template = new Alarm( "Tea", TimeSpan.FromMinutes( 4 ) );
            template.startAlarm();

            Assert.Contains( template, model.PredefinedCountdownList );
            Assert.DoesNotContain( template, model.ActiveCountdownList );
            Assert.True( model.HasPredefinedCountdowns );
            // The view model must pass on the change of HasPredefinedCountdowns so that bindings
            // to it update.
            Assert.Contains( "HasPredefinedCountdowns", raised );

            Alarm started = template.Clone();
            started.Predefined = false;
            started.startAlarm();

            Assert.Contains( started, model.ActiveCountdownList );
            Assert.Equal( "Tea", started.AlarmName );
            // Four minutes is 240 s, so the clone counts down the template's time and not a fresh
            // default.
            Assert.InRange( (started.NextAlarmRun - DateTime.Now).TotalSeconds, 238, 240 );
            started.delete();
            template.delete();
            // Remove clears the alarm from all three lists, templates included.
            Assert.DoesNotContain( template, model.PredefinedCountdownList );
        }

        [Fact]
        public void WeeklyScheduleStartsOnlyWithAWeekday()
        {
            Alarm alarm = NewAlarmInAnHour();
            alarm.Schedule = new AlarmSchedule { ScheduleType = ScheduleType.Weekly };
            alarm.startAlarm();

            // A weekly schedule with no day set is not started and not listed.
            Assert.False( alarm.IsRunning );
            Assert.DoesNotContain( alarm, _repository.Alarms );

            var raised = new List<string>();
            alarm.PropertyChanged += ( sender, args ) => raised.Add( args.PropertyName );
            // Setting a day raises a notice on DaysOfWeek, which AlarmSchedule passes on as
            // DaysOfWeek; the alarm must then report Schedule.
            alarm.Schedule.DaysOfWeek.Monday = true;

            Assert.True( alarm.Schedule.DaysOfWeek.HasWeekDaySet );
            Assert.Contains( "Schedule", raised );
        }

        [Fact]
        public void ActiveAlarmSelectsRunningAlarmsInTheirLists()
        {
            var model = new MainWindowViewModel();
            var countdown = new Alarm();
            countdown.startAlarm();
            Alarm alarm = NewAlarmInAnHour();
            alarm.startAlarm();

            // A countdown is selected in the countdown list, and the alarm list's selection is
            // cleared.
            model.ActiveAlarm = countdown;
            Assert.Same( countdown, model.SelectedCountdown );
            Assert.Null( model.SelectedAlarm );

            model.ActiveAlarm = alarm;
            Assert.Same( alarm, model.SelectedAlarm );
            Assert.Null( model.SelectedCountdown );

            // An alarm in no list leaves no selection.
            model.ActiveAlarm = NewAlarmInAnHour();
            Assert.Null( model.SelectedAlarm );
            countdown.delete();
            alarm.delete();
        }

        [Fact]
        public void UrlIsValidatedOnlyWhenGiven()
        {
            var alarm = new Alarm();
            // The string indexer gives a property's error text, or null when valid; an unset Url
            // has no error.
            Assert.Null( alarm[ "Url" ] );

            alarm.Url = "not a url";
            // The error text comes from the current language.
            Assert.Equal( Language.Instance.InvalidUrlText, alarm[ "Url" ] );

            alarm.Url = "https://vendor.example/tea";
            Assert.Null( alarm[ "Url" ] );
        }

        [Fact]
        public void CloneKeepsTheUrl()
        {
            var template = new Alarm( "Pizza", TimeSpan.FromMinutes( 12 ) ) { Url = "https://vendor.example/pizza" };

            // Clone must keep the Url, or a started template would lose its link.
            Assert.Equal( "https://vendor.example/pizza", template.Clone().Url );
        }
    }
}
