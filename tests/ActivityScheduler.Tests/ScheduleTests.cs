/*
 * Covers the schedule manager and its configuration: calendars and their colours, saving and
 * reloading through Fixture.Restart, holidays, activity ordering, the update check's patch choice
 * and the month grid. Each schedule test starts from Fixture.NewSchedule, so its only calendar at
 * first is Default.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Activity_Scheduler;
using Activity_Scheduler.Core;
using Activity_Scheduler.Logic.Recurrence;
using Activity_Scheduler.Updates;
using Xunit;

namespace ActivityScheduler.Tests
{
	public class ScheduleTests : Fixture
	{
		[Fact]
		public void CalendarsAreAddedDeletedReorderedAndColoured()
		{
			ScheduleManager schedule = Fixture.NewSchedule();
			schedule.AddCalendar("Work");
			schedule.AddCalendar("Sports");
			schedule.DeleteCalendar("Default");
			schedule.SetCalendarsOrder(new List<string> { "Sports", "Work" });
			ApplicationConfiguration.Instance.SetCalendarColor("Sports", Color.Red);
			ApplicationConfiguration.Instance.SetCalendarColor("Work", Color.Blue);
			// Setting Sports a second time replaces its colour rather than adding an entry.
			ApplicationConfiguration.Instance.SetCalendarColor("Sports", Color.Green);
			schedule.Save();

			// Restart drops this process's lock file and reads the saved schedule back.
			Assert.Equal(new[] { "Sports", "Work" }, Fixture.Restart().Calendars);
			ApplicationConfiguration.SerializableConfiguration saved;
			using (FileStream stream = File.OpenRead(Fixture.DataFile("configuration.xml")))
				saved = (ApplicationConfiguration.SerializableConfiguration) new XmlSerializer(typeof(ApplicationConfiguration.SerializableConfiguration)).Deserialize(stream);
			// Colours are saved as flat pairs of name and ARGB string; Sports keeps its first
			// place after being recoloured.
			Assert.Equal(new[] { "Sports", Color.Green.ToArgb().ToString(), "Work", Color.Blue.ToArgb().ToString() }, saved.CalendarColors);
			Assert.Equal(Color.Green.ToArgb(), ApplicationConfiguration.Instance.GetCalendarColor("Sports").ToArgb());
			// A calendar with no colour set gets NoColor.
			Assert.Equal(ApplicationConfiguration.Instance.NoColor, ApplicationConfiguration.Instance.GetCalendarColor("Unknown"));
		}

		[Fact]
		public void CalendarsAddedAndDeletedInTheDialogKeepToTheSavedOrder()
		{
			ScheduleManager schedule = Fixture.NewSchedule();
			schedule.AddCalendar("Home");
			// Each Answer is queued right before the click that raises a message box, since it
			// acts on the next one that opens.
			Fixture.WhenOpen<CalendarDefinitionForm>(form => {
				Fixture.Find<TextBox>(form, "newCalendarTextBox").Text = "Work";
				Fixture.Answer(DialogResult.Yes);
				Fixture.Find<Button>(form, "addButton").PerformClick();
				Fixture.Find<ComboBox>(form, "deleteCalendarComboBox").SelectedItem = "Home";
				Fixture.Answer(DialogResult.Yes);
				Fixture.Find<Button>(form, "deleteButton").PerformClick();
				Fixture.Answer(DialogResult.Yes);
				Fixture.Find<Button>(form, "saveOrderButton").PerformClick();
				form.Close();
			});
			// Constructing the form opens it; the queued handler works it and closes it.
			new CalendarDefinitionForm();
			// Home is gone and Work follows Default.
			Assert.Equal(new[] { "Default", "Work" }, schedule.Calendars);
		}

		[Fact]
		public void AppKeyIsNullWhereNeitherRegistryViewHoldsIt()
		{
			Assert.Null(ApplicationConfiguration.Instance.GetAppKey(false));
		}

		[Fact]
		public void ScheduleIsSavedAndReadBack()
		{
			ScheduleManager schedule = Fixture.NewSchedule();
			schedule.AddCalendar("Work");
			DailyRecurrenceRelation everyOtherDay = new DailyRecurrenceRelation();
			everyOtherDay.NumDays = 2;
			everyOtherDay.StartDate = new DateTime(2026, 3, 2);
			Activity activity = Fixture.AddActivity("Run", new DateTime(2026, 3, 2), everyOtherDay);
			activity.Calendar = "Work";
			activity.Image = "Sun-2.png";
			activity.Details = "Park";
			Assert.True(schedule.OutOfDate);
			schedule.Save();
			Assert.False(schedule.OutOfDate);

			// Every other day from the 2nd: the 6th is 4 days on and holds the run, the 5th is 3
			// days on and is empty.
			Activity read = Fixture.Restart().FindActivities(new DateTime(2026, 3, 6))[0];
			Assert.Equal(new object[] { "Run", "Work", "Sun-2.png", "Park" }, new object[] { read.Title, read.Calendar, read.Image, read.Details });
			Assert.Empty(ScheduleManager.Instance.FindActivities(new DateTime(2026, 3, 5)));
			// Loading leaves the schedule marked as saved.
			Assert.False(ScheduleManager.Instance.OutOfDate);
		}

		[Fact]
		public void HolidaysAreFoundOnTheirDaysAndNotSaved()
		{
			ScheduleManager schedule = Fixture.NewSchedule();
			Activity lunch = Fixture.AddActivity("Lunch", new DateTime(2026, 11, 26), null);

			// Holidays come ahead of the day's own activities; the 26th is the fourth Thursday of
			// that November.
			Assert.Equal(new[] { "Thanksgiving", "Lunch" }, schedule.FindActivities(new DateTime(2026, 11, 26)).ConvertAll(a => a.Title));
			Assert.Equal("Memorial Day", schedule.FindActivities(new DateTime(2026, 5, 25))[0].Title);
			Assert.Empty(schedule.FindActivities(new DateTime(2026, 11, 19)));
			schedule.Save();
			// One Thanksgiving after the reload, not two.
			Assert.Single(Fixture.Restart().FindActivities(new DateTime(2026, 11, 26)).FindAll(a => a.Title == "Thanksgiving"));
		}

		[Fact]
		public void ActivitiesComeInTheOrderOfTheirCalendarsAndGoWithThem()
		{
			ScheduleManager schedule = Fixture.NewSchedule();
			schedule.AddCalendar("Work");
			DateTime day = new DateTime(2026, 4, 1);
			Fixture.AddActivity("Meeting", day, null).Calendar = "Work";
			Fixture.AddActivity("Dentist", day, null);
			// On one day the order follows calendar order, Default before Work, not the order of
			// adding.
			Assert.Equal(new[] { "Dentist", "Meeting" }, schedule.FindActivities(day).ConvertAll(a => a.Title));

			schedule.SetCalendarsOrder(new List<string> { "Work", "Default" });
			Assert.Equal(new[] { "Meeting", "Dentist" }, schedule.FindActivities(day).ConvertAll(a => a.Title));

			// Deleting a calendar takes its activities with it; after the last one is deleted, a
			// Default calendar is still listed and Dentist still shows.
			schedule.DeleteCalendar("Work");
			schedule.DeleteCalendar("Default");
			Assert.Equal(new[] { "Default" }, schedule.Calendars);
			Assert.Equal(new[] { "Dentist" }, schedule.FindActivities(day).ConvertAll(a => a.Title));
		}

		[Fact]
		public void UpdateIsOfferedOnlyFromTheAskedUrlWithAPatch()
		{
			string url = ApplicationConfiguration.Instance.UpdateUrl;
			XmlSerializer serializer = new XmlSerializer(typeof(XmlStatus));
			Func<string, XmlStatus> parse = xml => (XmlStatus) serializer.Deserialize(new StringReader(xml));
			string patch = "<Patch Name=\"p.exe\" Url=\"http://www.planner-vendor.example/p.exe\"/>";

			// A patch URL comes back only when the status names the asked URL as its originator
			// and carries a patch; a different originator or a missing patch gives null.
			Assert.Equal("http://www.planner-vendor.example/p.exe",
				UpdateManager.GetPatchUrl(parse("<UpdateStatus><Originator>" + url + "</Originator>" + patch + "</UpdateStatus>"), url));
			Assert.Null(UpdateManager.GetPatchUrl(parse("<UpdateStatus><Originator>http://elsewhere.example/u.xml</Originator>" + patch + "</UpdateStatus>"), url));
			Assert.Null(UpdateManager.GetPatchUrl(parse("<UpdateStatus><Originator>" + url + "</Originator></UpdateStatus>"), url));
		}

		[Fact]
		public void CalendarGridRunsFromTheSundayBeforeTheFirstToTheLastWeek()
		{
			Activity_Scheduler.Calendar february = new Activity_Scheduler.Calendar(new DateTime(2015, 2, 10));
			// Week rows start at 1, so NumRows is the week count plus one: a 28-day month starting
			// on a Sunday spans 4 weeks, giving 5.
			Assert.Equal(5, february.NumRows);
			Assert.Equal(new DateTime(2015, 2, 1), february.GetDate(0, 1));
			Assert.Equal(new DateTime(2015, 2, 28), february.GetDate(6, 4));

			Activity_Scheduler.Calendar may = new Activity_Scheduler.Calendar(new DateTime(2026, 5, 1));
			// A month starting on a Friday begins its grid on the Sunday before, and a 31st
			// falling on a Sunday needs a sixth week, giving 7.
			Assert.Equal(7, may.NumRows);
			Assert.Equal(new DateTime(2026, 4, 26), may.GetDate(0, 1));
			Assert.Equal(new DateTime(2026, 5, 31), may.GetDate(0, 6));
			Assert.Equal("Sunday", may.GetDayOfWeek(0));
		}
	}
}
