/*
 * Reads the start date, end date and cycle length typed on the Add Log screen and checks them in
 * turn when Save is tapped: all three filled, both dates parse, end not before start, length a
 * positive whole number. The first failing check shows its toast and leaves the screen open. Input
 * that passes becomes one TBL_Calculate_Cycle record, which goes to MySqliteCipher.AddcycleInfo,
 * and the screen then closes whatever that returns.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace PCycle
{
    [Activity(Label = "Add Log")]
    public class AddLogActivity : Activity
    {
        EditText txtStartDate, txtEndDate, txtCycleLength;
        Button btnSave;
        MySqliteCipher _MySqliteCipher;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AddLog);
            txtStartDate = FindViewById<EditText>(Resource.Id.txtStartDate);
            txtEndDate = FindViewById<EditText>(Resource.Id.txtEndDate);
            txtCycleLength = FindViewById<EditText>(Resource.Id.txtCycleLength);
            btnSave = FindViewById<Button>(Resource.Id.btnSave);
            btnSave.Click += btnSave_Click;
            _MySqliteCipher = new MySqliteCipher();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            DateTime dtStart, dtEnd;
            int nCycleLength;
            // Blank fields are caught before any parsing, so an empty box gets the fill-in message
            // rather than the date-format one.
            if (string.IsNullOrWhiteSpace(txtStartDate.Text) || string.IsNullOrWhiteSpace(txtEndDate.Text) || string.IsNullOrWhiteSpace(txtCycleLength.Text))
            {
                Toast.MakeText(this, "Please fill in the start date, end date and cycle length", ToastLength.Short).Show();
            }
            else if (!DateTime.TryParse(txtStartDate.Text, out dtStart) || !DateTime.TryParse(txtEndDate.Text, out dtEnd))
            {
                Toast.MakeText(this, "Please enter the dates as dates, e.g. 2026-12-01", ToastLength.Short).Show();
            }
            else if (dtEnd < dtStart)
            {
                Toast.MakeText(this, "The end date can't be before the start date", ToastLength.Short).Show();
            }
            // CheckDBForRecords steps through the cycles by this length, so it must be above 0.
            else if (!int.TryParse(txtCycleLength.Text, out nCycleLength) || nCycleLength <= 0)
            {
                Toast.MakeText(this, "The cycle length must be a whole number of days above 0", ToastLength.Short).Show();
            }
            else
            {
                TBL_Calculate_Cycle cycleInfo = new TBL_Calculate_Cycle();
                cycleInfo.dtCreated = DateTime.Now;
                cycleInfo.dtStartDate = dtStart;
                cycleInfo.dtEndDate = dtEnd;
                // When the record is created, this holds the same end date as dtEndDate.
                cycleInfo.dtEndDateWhole = dtEnd;
                cycleInfo.nCycleLength = nCycleLength;
                // The day count includes both ends: 1 to 5 December is 4 days apart, and adding 1
                // gives 5.
                cycleInfo.nDaysTotal = (dtEnd - dtStart).Days + 1;
                // Month and year come from the start date, so a period from 30 December to 2
                // January is filed under December of the start year.
                cycleInfo.nMonth = dtStart.Month;
                cycleInfo.nYear = dtStart.Year;
                if (_MySqliteCipher.AddcycleInfo(cycleInfo))
                {
                    Toast.MakeText(this, "Period logged", ToastLength.Short).Show();
                }
                else
                {
                    Toast.MakeText(this, "The period could not be logged", ToastLength.Short).Show();
                }
                this.Finish();
            }
        }
    }
}
