/*
 * Checks recurrence from two sides: one test drives the main window through the activity and
 * recurrence dialogs and then asks the schedule which days hold the activity, while the others
 * build each kind of relation directly and probe HappensOn just inside and outside its rule.
 */
using System;
using System.Windows.Forms;
using Activity_Scheduler;
using Activity_Scheduler.Logic.Recurrence;
using Activity_Scheduler.UI;
using Xunit;

namespace ActivityScheduler.Tests
{
	public class ActivityTests : Fixture
	{
		[Fact]
		public void ActivityAddedFromTheMainWindowRecursAsItsRelationSays()
		{
			ScheduleManager schedule = Fixture.NewSchedule();
			ActivitySchedulerForm window = new ActivitySchedulerForm();
			window.Show();
			string description = null;
			// WhenOpen only queues a timer, so each handler is set up before the click that opens
			// its modal dialog, and it runs inside that dialog's message loop.
			Fixture.WhenOpen<ActivityForm>(form => {
				Fixture.Find<TextBox>(form, "titleTextBox").Text = "Swim";
				Fixture.Find<DateTimePicker>(form, "dateTimePicker").Value = new DateTime(2026, 12, 1);
				Fixture.WhenOpen<RecurrenceEditorForm>(dialog => {
					Fixture.Find<RadioButton>(dialog, "dailyRadioButton").Checked = true;
					Fixture.Find<NumericUpDown>(dialog, "numDaysUpDown").Value = 3;
					Fixture.Find<RadioButton>(dialog, "endByRadioButton").Checked = true;
					Fixture.Find<DateTimePicker>(dialog, "endDateTimePicker").Value = new DateTime(2026, 12, 10);
					Fixture.Find<Button>(dialog, "okButton").PerformClick();
				});
				Fixture.Find<Button>(form, "recurrenceButton").PerformClick();
				// Read after the recurrence dialog has closed, while the activity dialog is still
				// open.
				description = Fixture.Find<Label>(form, "recurrenceLabel").Text;
				Fixture.Find<Button>(form, "okButton").PerformClick();
			});
			Fixture.Find<Button>(window, "addButton").PerformClick();
			window.Dispose();
			Assert.Equal("Every 3 days", description);

			// From the 1st, every 3 days until the 10th gives the 1st, 4th, 7th and 10th; the
			// month test excludes the same day numbers in the month before, so the scan checks
			// both ends of the range.
			for (DateTime day = new DateTime(2026, 11, 25); day < new DateTime(2026, 12, 20); day = day.AddDays(1)) {
				bool expected = day.Day == 1 || day.Day == 4 || day.Day == 7 || day.Day == 10;
				Assert.Equal(expected && day.Month == 12, schedule.FindActivities(day).Exists(a => a.Title == "Swim"));
			}
			Assert.True(schedule.OutOfDate);
		}

		[Fact]
		public void RecurrenceEditorWorksOnACopy()
		{
			Fixture.NewSchedule();
			DailyRecurrenceRelation relation = new DailyRecurrenceRelation();
			relation.StartDate = new DateTime(2026, 5, 4);
			RecurrenceEditorForm dialog = new RecurrenceEditorForm(relation, relation.StartDate);
			Fixture.Find<NumericUpDown>(dialog, "numDaysUpDown").Value = 5;

			// The dialog returns an edited copy: the original keeps its every-day default, the
			// start date carries over and no end date is set.
			RecurrenceRelation edited = dialog.GetRecurrenceRelation();
			Assert.Equal("Every 5 days", edited.ToString());
			Assert.Equal("Every day", relation.ToString());
			Assert.Equal(new DateTime(2026, 5, 4), edited.StartDate);
			Assert.False(edited.UsesEndDate());
			dialog.Dispose();
		}

		[Fact]
		public void SpellingCountsTheWordsTheDictionaryLacksAndKeepsTheLines()
		{
			SpellChecker.SpellCheckResult result = SpellChecker.Check("Teh cat sat\nOn teh mat");
			Assert.Equal(2, result.errorCount);
			Assert.Equal("Teh cat sat\r\nOn teh mat", result.correctedText);
			Assert.Equal(0, SpellChecker.Check("The cat's hat").errorCount);
		}

		[Fact]
		public void DailyRepeatsEveryNDaysWithinItsRange()
		{
			DailyRecurrenceRelation relation = new DailyRecurrenceRelation();
			relation.NumDays = 3;
			DateTime start = new DateTime(2026, 1, 30);
			relation.StartDate = start;
			relation.UseEndDate(new DateTime(2026, 2, 5));
			// Counting from the 30th of a 31-day month, steps of 3 land on the 2nd, 5th and 8th of
			// the next; the step before the start, the one past the end date and the off-step 3rd
			// all fail.
			Assert.False(relation.HappensOn(start, new DateTime(2026, 1, 27)));
			Assert.True(relation.HappensOn(start, new DateTime(2026, 2, 2)));
			Assert.False(relation.HappensOn(start, new DateTime(2026, 2, 3)));
			Assert.True(relation.HappensOn(start, new DateTime(2026, 2, 5)));
			Assert.False(relation.HappensOn(start, new DateTime(2026, 2, 8)));
		}

		[Fact]
		public void WeeklyRepeatsOnItsDaysEveryNWeeksCountedFromSunday()
		{
			WeeklyRecurrenceRelation relation = new WeeklyRecurrenceRelation(DayOfWeek.Thursday);
			relation.SetDay(DayOfWeek.Monday, true);
			relation.NumWeeks = 2;
			DateTime start = new DateTime(2026, 12, 2);
			relation.StartDate = start;
			Assert.Equal("Every other week on Monday, Thursday", relation.ToString());
			// The start is a Wednesday, so its week begins the Sunday before: that week's Monday
			// precedes the start and fails, its Thursday counts, the next week is skipped, and
			// both days of the week after count.
			Assert.False(relation.HappensOn(start, new DateTime(2026, 11, 30)));
			Assert.True(relation.HappensOn(start, new DateTime(2026, 12, 3)));
			Assert.False(relation.HappensOn(start, new DateTime(2026, 12, 4)));
			Assert.False(relation.HappensOn(start, new DateTime(2026, 12, 7)));
			Assert.True(relation.HappensOn(start, new DateTime(2026, 12, 14)));
			Assert.True(relation.HappensOn(start, new DateTime(2026, 12, 17)));

			// Clearing Monday on the clone leaves the original's Monday set, so the day set is not
			// shared.
			WeeklyRecurrenceRelation copy = (WeeklyRecurrenceRelation) relation.Clone();
			copy.SetDay(DayOfWeek.Monday, false);
			Assert.True(relation.HappensOnDay(DayOfWeek.Monday));
		}

		[Fact]
		public void MonthlyCountsItsMonthsFromTheStartMonth()
		{
			MonthlyRecurrenceRelation relation = new MonthlyRecurrenceRelation(20);
			relation.NumMonths = 2;
			DateTime start = new DateTime(2026, 12, 13);
			relation.StartDate = start;
			// Months count from the start's month as month 0: the next month is skipped, the one
			// after counts, and the start's own day number is no match.
			Assert.True(relation.HappensOn(start, new DateTime(2026, 12, 20)));
			Assert.False(relation.HappensOn(start, new DateTime(2027, 1, 20)));
			Assert.True(relation.HappensOn(start, new DateTime(2027, 2, 20)));
			Assert.False(relation.HappensOn(start, new DateTime(2027, 2, 13)));
		}

		[Fact]
		public void WeekBasedMonthlyFindsTheNthOrLastWeekdayEveryNMonths()
		{
			WeekBasedMonthlyRecurrenceRelation last = new WeekBasedMonthlyRecurrenceRelation(-1, DayOfWeek.Friday);
			last.NumMonths = 2;
			DateTime start = new DateTime(2026, 1, 1);
			last.StartDate = start;
			Assert.Equal("The last Friday of every other month", last.ToString());
			// The month begins on a Thursday, so its last Friday is the 30th; the second month is
			// skipped, and in the third only the last Friday, the 27th, counts, not the 20th.
			Assert.True(last.HappensOn(start, new DateTime(2026, 1, 30)));
			Assert.False(last.HappensOn(start, new DateTime(2026, 2, 27)));
			Assert.True(last.HappensOn(start, new DateTime(2026, 3, 27)));
			Assert.False(last.HappensOn(start, new DateTime(2026, 3, 20)));

			WeekBasedMonthlyRecurrenceRelation second = new WeekBasedMonthlyRecurrenceRelation(2, DayOfWeek.Tuesday);
			second.StartDate = start;
			Assert.Equal("The 2nd Tuesday of every month", second.ToString());
			// In a month starting on a Sunday the 2nd Tuesday is the 10th, not the 3rd.
			Assert.True(second.HappensOn(start, new DateTime(2026, 3, 10)));
			Assert.False(second.HappensOn(start, new DateTime(2026, 3, 3)));
		}

		[Fact]
		public void YearlyHappensOnItsMonthAndDayFromItsStart()
		{
			YearlyRecurrenceRelation relation = new YearlyRecurrenceRelation(3, 15);
			DateTime start = new DateTime(2026, 6, 1);
			relation.StartDate = start;
			Assert.Equal("Every year on Mar 15", relation.ToString());
			// A start after the yearly date pushes the first hit into the following year.
			Assert.False(relation.HappensOn(start, new DateTime(2026, 3, 15)));
			Assert.True(relation.HappensOn(start, new DateTime(2027, 3, 15)));
			Assert.False(relation.HappensOn(start, new DateTime(2027, 3, 16)));
		}
	}
}
