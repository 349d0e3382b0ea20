/*
 * Checks the month grid that GridCellAdapter builds: each cell's date, day number, text colour and
 * whether a background marks it as a predicted day. It reads cells from a bare adapter, and in the
 * last test from the running calendar screen's grid, which it also taps and pages through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using PCycle;
using Xunit;

namespace Tests
{
    public class CalendarTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with no screens and no
        /// database.
        /// </summary>
        public CalendarTests() => Phone.Reset();

        record Cell(DateTime Date, string Day, string Colour, bool Marked);

        /// <summary>
        /// Asks the adapter for each cell with no reused view; a cell counts as marked when any
        /// background colour was set on it.
        /// </summary>
        static List<Cell> Cells(BaseAdapter adapter) => Enumerable.Range(0, adapter.Count).Select(i =>
        {
            View view = adapter.GetView(i, null, null);
            var day = view.FindViewById<TextView>(Resource.Id.gridcellDate);
            DateTime date = DateTime.Parse(view.FindViewById<TextView>(Resource.Id.gridcellFullDate).Text, System.Globalization.CultureInfo.CurrentCulture);
            return new Cell(date, day.Text, new Color(day.CurrentTextColor).ToString(), view.BackgroundColor != null);
        }).ToList();

        /// <summary>
        /// With ynPrevBtnClick the adapter gets month - 1 and is still expected to show month:
        /// (2027, 1, true) passes 0, and AssertMonth checks January 2027.
        /// </summary>
        static List<Cell> Month(int year, int month, bool ynPrevBtnClick, List<TBL_Predict_Cycle> items = null) =>
            Cells(new GridCellAdapter(new MainActivity(), Resource.Layout.screen_gridcell, ynPrevBtnClick ? month - 1 : month, year, ynPrevBtnClick, false, items));

        /// <summary>42 days from the Sunday on or before the 1st, the month's own days white or blue.</summary>
        static void AssertMonth(List<Cell> cells, int year, int month)
        {
            var first = new DateTime(year, month, 1);
            Assert.Equal(42, cells.Count);
            for (int i = 0; i < 42; i++)
            {
                // For February 2027, whose 1st is a Monday, cell 0 is Sunday 31 January and cell
                // 41 is 13 March.
                DateTime expected = first.AddDays(i - (int)first.DayOfWeek);
                Assert.Equal(expected, cells[i].Date);
                Assert.Equal(expected.Day.ToString(), cells[i].Day);
                Assert.Equal(expected.Month != month ? "LightGray" : expected == DateTime.Today ? "Blue" : "White", cells[i].Colour);
            }
        }

        /// <summary>
        /// The cases cross a year end both ways and include a leap February.
        /// </summary>
        [Theory]
        [InlineData(2027, 2, false)]
        [InlineData(2028, 3, false)]
        [InlineData(2028, 2, true)]
        [InlineData(2027, 1, true)]
        [InlineData(2026, 12, false)]
        public void Grid_HasTheMonthAndItsNeighbours(int year, int month, bool ynPrevBtnClick) =>
            AssertMonth(Month(year, month, ynPrevBtnClick), year, month);

        [Fact]
        public void Grid_MarksTodayOnlyInItsOwnMonth()
        {
            var today = DateTime.Today;
            Assert.Equal(today, Month(today.Year, today.Month, false).Single(c => c.Colour == "Blue").Date);
            var next = today.AddMonths(1);
            Assert.DoesNotContain(Month(next.Year, next.Month, false), c => c.Colour == "Blue");
        }

        [Fact]
        public void Grid_MarksPredictedDays_AcrossTheMonthsEdges()
        {
            // A log of 3 to 7 December with a 28-day cycle predicts periods from 31 December and
            // from 28 January. The January grid runs from 27 December to 6 February, so both
            // five-day spans are marked, reaching into both neighbouring months.
            var data = new MySqliteCipher();
            data.CheckDatabase();
            data.AddcycleInfo(new TBL_Calculate_Cycle { dtStartDate = new DateTime(2026, 12, 3), dtEndDate = new DateTime(2026, 12, 7), nCycleLength = 28 });
            var items = data.GetCalendarDataPerMonth(new DateTime(2027, 1, 1), new DateTime(2027, 1, 31));
            var marked = Month(2027, 1, false, items).Where(c => c.Marked).Select(c => c.Date);
            var expected = Enumerable.Range(0, 5).Select(i => new DateTime(2026, 12, 31).AddDays(i))
                .Concat(Enumerable.Range(0, 5).Select(i => new DateTime(2027, 1, 28).AddDays(i)));
            Assert.Equal(expected, marked);
        }

        [Fact]
        public void Screen_ShowsTheLegend_MovesMonthByMonth_AndATapShowsTheDate()
        {
            var monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Phone.StartApp();
            Phone.LogPeriod(monthStart.ToString("yyyy-MM-dd"), monthStart.AddDays(4).ToString("yyyy-MM-dd"), "28");
            Phone.Tap(Resource.Id.btnCalendarView);
            string legend = Phone.Text(Resource.Id.lblLegend);
            string D(int days) => monthStart.AddDays(days).ToShortDateString();
            // With a 28-day cycle, ovulation falls 14 days after the start, and the fertile window
            // runs from 3 days before it to 1 day after.
            Assert.Contains("Predicted period " + D(0) + " - " + D(4), legend);
            Assert.Contains("Fertile " + D(11) + " - " + D(15) + ", ovulation " + D(14), legend);
            Assert.Contains("Logged period " + D(0) + " - " + D(4), legend);

            var grid = Phone.View<GridView>(Resource.Id.calendarGrid);
            // Tapping cell 10 prints a toast with that cell's date, captured from standard output.
            Assert.Contains("Toast: " + Cells(grid.Adapter)[10].Date.ToShortDateString(), Phone.Output(() => grid.PerformItemClick(10)));

            for (int step = 1; step <= 40; step++)
            {
                // Steps 1 to 14 go forward to 14 months ahead. Steps 15 to 40 then go back one
                // month each, to 12 months before the start (step 40: 28 - 40 = -12).
                int offset = step <= 14 ? step : 28 - step;
                Phone.Tap(step <= 14 ? Resource.Id.btnNextMonth : Resource.Id.btnPrevMonth);
                DateTime shown = monthStart.AddMonths(offset);
                Assert.Equal(shown.ToString("MMMM yyyy"), Phone.Text(Resource.Id.lblMonthTitle));
                AssertMonth(Cells(Phone.View<GridView>(Resource.Id.calendarGrid).Adapter), shown.Year, shown.Month);
            }
        }
    }
}
