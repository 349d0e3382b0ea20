/*
 * One activity shows one of three screens, picked by the MyData extra: a month calendar with a
 * legend, a list of predicted periods or a list of past periods. List mode reads rows from
 * MySqliteCipher into _PredictPeriodList or _PeriodList in the order it shows them. A long press
 * therefore maps its position straight to a record, deletes it and rebuilds the list. Calendar
 * mode keeps dtShownMonth on the first day of a month, and the previous and next buttons move it
 * and call ShowMonth, which queries the grid items and legend again.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;

namespace PCycle
{
    [Activity(Label = "Predictions")]
    public class PredictionsNewActivity : Activity
    {
        TextView lblTitle, lblMonthTitle, lblLegend;
        ListView listItems;
        GridView calendarGrid;
        Button btnPrevMonth, btnNextMonth;
        MySqliteCipher _MySqliteCipher;
        /// <summary>
        /// This is set once in OnCreate and read again by ShowList and the long-press handler. Any
        /// value other than "1" or "3", including null when the extra is missing, gives the
        /// past-periods list.
        /// </summary>
        string strMyData;
        DateTime dtShownMonth;

        /// <summary>
        /// This is replaced on each ShowList call, and element i is the record behind row i of the
        /// list.
        /// </summary>
        List<TBL_Predict_Cycle> _PredictPeriodList = new List<TBL_Predict_Cycle>();
        List<TBL_Calculate_Cycle> _PeriodList = new List<TBL_Calculate_Cycle>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _MySqliteCipher = new MySqliteCipher();
            // "1" predictions, "2" past periods, "3" calendar.
            strMyData = Intent.GetStringExtra("MyData");
            if (strMyData == "3")
            {
                SetContentView(Resource.Layout.CalendarView);
                btnPrevMonth = FindViewById<Button>(Resource.Id.btnPrevMonth);
                btnNextMonth = FindViewById<Button>(Resource.Id.btnNextMonth);
                lblMonthTitle = FindViewById<TextView>(Resource.Id.lblMonthTitle);
                calendarGrid = FindViewById<GridView>(Resource.Id.calendarGrid);
                lblLegend = FindViewById<TextView>(Resource.Id.lblLegend);
                btnPrevMonth.Click += btnPrevMonth_Click;
                btnNextMonth.Click += btnNextMonth_Click;
                // Starting on day 1 keeps every AddMonths step on day 1, which ShowMonth relies on
                // to find the month's last day.
                dtShownMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                ShowMonth(false);
            }
            else
            {
                SetContentView(Resource.Layout.PredictionsNew);
                lblTitle = FindViewById<TextView>(Resource.Id.lblTitle);
                listItems = FindViewById<ListView>(Resource.Id.listItems);
                // Only list mode has a long-press handler, because calendar mode never binds
                // listItems.
                listItems.ItemLongClick += listItems_ItemLongClick;
                ShowList();
            }
        }

        private void ShowList()
        {
            List<string> rows = new List<string>();
            if (strMyData == "1")
            {
                lblTitle.Text = "Predicted periods";
                _PredictPeriodList = _MySqliteCipher.GetPeriodDataPre();
                foreach (TBL_Predict_Cycle predict in _PredictPeriodList)
                {
                    string row = Span(predict.dtStartDate, predict.dtEndDate);
                    // Each fertility record linked to the prediction by nID adds its own clause,
                    // and a prediction with none shows its dates alone.
                    foreach (TBL_PredictFertilityOvuCycle fert in _MySqliteCipher.GetFertPrebynID(predict.nID))
                    {
                        row += ", fertile " + FertileWindow(fert);
                    }
                    rows.Add(row);
                }
            }
            else
            {
                lblTitle.Text = "Past periods";
                _PeriodList = _MySqliteCipher.GetPeriodData();
                foreach (TBL_Calculate_Cycle period in _PeriodList)
                {
                    rows.Add(Span(period.dtStartDate, period.dtEndDate) + ", cycle " + period.nCycleLength + " days");
                }
            }
            listItems.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, rows);
        }

        private void listItems_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            if (strMyData == "1")
            {
                // The index is valid because the list was filled in the same order as the rows;
                // ShowList then reads the database again and replaces both.
                _MySqliteCipher.DeleteListItemPredictCycle(_PredictPeriodList[e.Position].nID);
            }
            else
            {
                _MySqliteCipher.DeleteListItemCalCycle(_PeriodList[e.Position].nID);
            }
            ShowList();
        }

        private void ShowMonth(bool ynPrevBtnClick)
        {
            // This is the last day of the shown month: from 1 February 2024, one month on is 1
            // March, and one day back gives 29 February.
            DateTime dtMonthEnd = dtShownMonth.AddMonths(1).AddDays(-1);
            lblMonthTitle.Text = dtShownMonth.ToString("MMMM yyyy");
            List<TBL_Predict_Cycle> items = _MySqliteCipher.GetCalendarDataPerMonth(dtShownMonth, dtMonthEnd);
            // The previous button hands the adapter a zero-based month, the other calls a one-based one.
            int month = ynPrevBtnClick ? dtShownMonth.Month - 1 : dtShownMonth.Month;
            calendarGrid.Adapter = new GridCellAdapter(this, Resource.Layout.screen_gridcell, month, dtShownMonth.Year, ynPrevBtnClick, false, items);

            List<string> legend = new List<string>();
            // Lines appear grouped as predicted periods, then fertile windows, then logged
            // periods, and with none the legend text is empty.
            foreach (TBL_Predict_Cycle predict in _MySqliteCipher.GetPeriodDataPreLegend(dtShownMonth))
            {
                legend.Add("Predicted period " + Span(predict.dtStartDate, predict.dtEndDate));
            }
            foreach (TBL_PredictFertilityOvuCycle fert in _MySqliteCipher.GetFertOvdByCalendarDate(dtShownMonth))
            {
                legend.Add("Fertile " + FertileWindow(fert));
            }
            foreach (TBL_Calculate_Cycle period in _MySqliteCipher.GetPeriodDatesByCalendarDate(dtShownMonth))
            {
                legend.Add("Logged period " + Span(period.dtStartDate, period.dtEndDate));
            }
            lblLegend.Text = string.Join("\n", legend);
        }

        private static string Span(DateTime dtStart, DateTime dtEnd)
        {
            // ToShortDateString follows the current culture's short date pattern.
            return dtStart.ToShortDateString() + " - " + dtEnd.ToShortDateString();
        }

        private static string FertileWindow(TBL_PredictFertilityOvuCycle fert)
        {
            return Span(fert.dtStartFertDate, fert.dtEndFertDate) + ", ovulation " + fert.dtOvulationDate.ToShortDateString();
        }

        private void btnPrevMonth_Click(object sender, EventArgs e)
        {
            // From January this goes to December of the year before.
            dtShownMonth = dtShownMonth.AddMonths(-1);
            ShowMonth(true);
        }

        private void btnNextMonth_Click(object sender, EventArgs e)
        {
            dtShownMonth = dtShownMonth.AddMonths(1);
            ShowMonth(false);
        }
    }
}
