/*
 * Drives the app's screens as a user would, through Phone: the main screen's counter, the Add Log
 * form and its checks, and the lists of predicted and past periods, where a long press deletes a
 * row. Each test starts with no screens and no database, and it checks both the screens and the
 * stored data.
 */
using System;
using System.Linq;
using Android.Widget;
using PCycle;
using Xunit;

namespace Tests
{
    public class ScreenTests
    {
        public ScreenTests() => Phone.Reset();

        /// <summary>
        /// Read once when the class is first used, so all tests in a run share the same today and
        /// month start.
        /// </summary>
        static readonly DateTime today = DateTime.Today;
        static readonly DateTime monthStart = new DateTime(today.Year, today.Month, 1);
        /// <summary>
        /// The yyyy-MM-dd form typed into the Add Log date fields.
        /// </summary>
        static string Day(DateTime d) => d.ToString("yyyy-MM-dd");

        [Fact]
        public void MainScreen_ShowsDateAndZero_ThenTheCountAfterALog()
        {
            Phone.StartApp();
            Assert.Equal("My Period Cycle Tracker", Phone.Text(Resource.Id.txtToolBarTitle));
            Assert.Equal(DateTime.Now.ToShortDateString() + " " + DateTime.Now.DayOfWeek, Phone.Text(Resource.Id.lblDateText));
            Assert.Equal("days to next period", Phone.Text(Resource.Id.lblDaysText));
            Assert.Equal("0", Phone.Text(Resource.Id.lblDays));

            // The only prediction starting this month is the 1st; a 40-day cycle puts the next one
            // into a later month and, in December, into the next year.
            Phone.LogPeriod(Day(monthStart), Day(monthStart.AddDays(4)), "40");
            Assert.IsType<MainActivity>(Phone.Screen);
            // The counter then shows the days since this month's 1st: on the 10th it reads 9.
            Assert.Equal((DateTime.Now - monthStart).Days.ToString(), Phone.Text(Resource.Id.lblDays));

            // Pressing back on the main screen closes the app, leaving no screen.
            Phone.Screen.OnBackPressed();
            Assert.Null(Phone.Screen);
        }

        [Fact]
        public void AddLog_StoresEachLog_AndOnlyTheFirstBuildsPredictions()
        {
            Phone.StartApp();
            string output = Phone.LogPeriod("2026-12-01", "2026-12-05", "28");
            Assert.Contains("Toast: Period logged", output);
            var data = new MySqliteCipher();
            var log = Assert.Single(data.GetPeriodData());
            // The stored log keeps the end date, cycle length, day count (1 to 5 December
            // inclusive is 5), month and year; the year is compared as a float.
            Assert.Equal(new DateTime(2026, 12, 5), log.dtEndDateWhole);
            Assert.Equal(28, log.nCycleLength);
            Assert.Equal(5, log.nDaysTotal);
            Assert.Equal(12, log.nMonth);
            Assert.Equal(2026f, log.nYear);
            int predictions = data.GetPeriodDataPre().Count;
            Assert.True(predictions > 0);

            // A second log, spanning a year end, is stored but leaves the prediction count
            // unchanged.
            Phone.LogPeriod("2026-12-29", "2027-01-02", "30");
            Assert.Equal(2, data.GetPeriodData().Count);
            Assert.Equal(predictions, data.GetPeriodDataPre().Count);
        }

        /// <summary>
        /// One case per check: a missing cycle length, a start that is not a date, an end before
        /// the start, and a zero cycle.
        /// </summary>
        [Theory]
        [InlineData("2026-12-01", "2026-12-05", "", "fill in")]
        [InlineData("1st of May", "2026-12-05", "28", "as dates")]
        [InlineData("2026-12-05", "2026-12-01", "28", "before the start")]
        [InlineData("2026-12-01", "2026-12-05", "0", "above 0")]
        public void AddLog_WrongInput_ShowsAToastAndStoresNothing(string start, string end, string cycle, string message)
        {
            Phone.StartApp();
            string output = Phone.LogPeriod(start, end, cycle);
            // Exactly one toast line is printed, and it names the problem.
            Assert.Contains(message, output.Split('\n').Single(l => l.StartsWith("Toast: ")));
            Assert.IsType<AddLogActivity>(Phone.Screen);
            Assert.Empty(new MySqliteCipher().GetPeriodData());
        }

        [Fact]
        public void Predictions_ListsEachWithItsFertileWindow_AndAHoldDeletesOne()
        {
            Phone.StartApp();
            Phone.LogPeriod("2026-12-01", "2026-12-05", "28");
            Phone.Tap(Resource.Id.btnPeriodPrediction);
            Assert.Equal("Predicted periods", Phone.Text(Resource.Id.lblTitle));
            string[] rows = Phone.Rows(Resource.Id.listItems);
            Assert.Equal(new MySqliteCipher().GetPeriodDataPre().Count, rows.Length);
            string D(int month, int day) => new DateTime(2026, month, day).ToShortDateString();
            // The first row covers 1 to 5 December, with the fertile window on days 11 to 15 after
            // the start and ovulation on day 14.
            Assert.Equal(D(12, 1) + " - " + D(12, 5) + ", fertile " + D(12, 12) + " - " + D(12, 16) + ", ovulation " + D(12, 15), rows[0]);

            Phone.View<ListView>(Resource.Id.listItems).PerformItemLongClick(0);
            // A long press on row 0 removes only that prediction; the other rows keep their order.
            Assert.Equal(rows.Skip(1), Phone.Rows(Resource.Id.listItems));
        }

        [Fact]
        public void PastPeriods_HoldRebuildsFromTheLastLog_ThenClearsEverything()
        {
            Phone.StartApp();
            Phone.LogPeriod("2026-11-01", "2026-11-05", "28");
            Phone.LogPeriod(Day(monthStart), Day(monthStart.AddDays(3)), "30");
            Phone.Tap(Resource.Id.btnPastPeriod);
            Assert.Equal("Past periods", Phone.Text(Resource.Id.lblTitle));
            string[] rows = Phone.Rows(Resource.Id.listItems);
            Assert.Equal(2, rows.Length);
            // The log entered second, for this month, is row 0, and the November 2026 log is row
            // 1.
            Assert.StartsWith(monthStart.ToShortDateString() + " - ", rows[0]);
            Assert.StartsWith(new DateTime(2026, 11, 1).ToShortDateString() + " - ", rows[1]);

            // The older log goes: predictions are built again from the one left, once each.
            var list = Phone.View<ListView>(Resource.Id.listItems);
            list.PerformItemLongClick(1);
            var data = new MySqliteCipher();
            Assert.Single(Phone.Rows(Resource.Id.listItems));
            var predictions = data.GetPeriodDataPre();
            // Predictions now start from the remaining log and step by its 30-day cycle.
            Assert.Equal(monthStart, predictions[0].dtStartDate);
            Assert.Equal(monthStart.AddDays(30), predictions[1].dtStartDate);
            Assert.Equal(predictions.Count, data.GetFertData().Count);

            // Deleting the last log leaves no predictions or fertile windows, and the main
            // screen's counter goes back to 0.
            Phone.View<ListView>(Resource.Id.listItems).PerformItemLongClick(0);
            Assert.Empty(Phone.Rows(Resource.Id.listItems));
            Assert.Empty(data.GetPeriodDataPre());
            Assert.Empty(data.GetFertData());
            Phone.Screen.OnBackPressed();
            Assert.Equal("0", Phone.Text(Resource.Id.lblDays));
        }
    }
}
