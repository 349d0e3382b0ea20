/*
 * Builds a 42-cell month grid for an Android calendar view and renders each cell as a day number
 * coloured by its role, with a red background on days inside any predicted cycle range. The
 * constructor stores the layout, the month, the year and the predicted records, then calls
 * printMonth once. printMonth fills itemsList with strings of the form "day-COLOUR-Month-year":
 * grey cells for the previous month's tail, white or blue cells for the shown month, and grey
 * cells for the next month's head. GetView splits each string back into a date to set the texts,
 * the colours and the period background. The click handler reads back the full date that GetView
 * wrote into the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Util;

namespace PCycle
{
    [Activity(Label = "GridCellAdapter")]
    public class GridCellAdapter : BaseAdapter
    {
        private Context mContext;

        private List<Java.Util.Date> monthlyDates;
        /// <summary>
        /// One entry per grid cell, in display order, each shaped "day-COLOUR-Month-year" with
        /// COLOUR being GREY, BLUE or WHITE; GetView and gridcell_onClick depend on this format.
        /// </summary>
        private List<string> itemsList;
        string[] weekdays = new string[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
        string[] months = { "January", "February", "March", "April", "May", "June", "July",
                            "August", "September", "October", "November", "December" };
        /// <summary>
        /// Non-leap month lengths indexed from 0 = January; printMonth adds the leap day itself.
        /// </summary>
        int[] daysOfMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        /// <summary>
        /// Number of grey cells before day 1, equal to the weekday of the 1st with Sunday = 0.
        /// </summary>
        int leadingSpaces;

        /// <summary>
        /// Predicted records whose dtStartDate to dtEndDate ranges GetView tests each cell against.
        /// </summary>
        private List<TBL_Predict_Cycle> _listDataPassed;

        private Activity context;
        /// <summary>
        /// Layout resource inflated once for each new grid cell in GetView.
        /// </summary>
        private int mRowLayout;

        
        private const string tag = "GridCellAdapter";
        private int month, year;
        private int daysInMonth, prevMonthDays;
        private int currentDayOfMonth;
        private TextView gridcellDate;
        private TextView gridcellFullDate;
        private LinearLayout gridLayout;
        
        private Java.Util.Date currentDate;
        bool ynPrevBtn;
        bool ynYesUpdated;

        public GridCellAdapter(Activity context, int rowLayout,
                               int month, int year, bool ynPrevBtnClick, bool ynUpdated, List<TBL_Predict_Cycle> items)
            :base()
        {
            this.context = context;
            mRowLayout = rowLayout;
            
            if (items != null)
            {
                _listDataPassed = null;
                _listDataPassed = items;
            }

            itemsList = new List<string>();
            this.month = month;
            this.year = year;
            ynPrevBtn = ynPrevBtnClick;
            ynYesUpdated = ynUpdated;

            var c = Java.Util.Calendar.Instance;

            //Find Today's Date
            currentDayOfMonth = DateTime.Now.Day;

            currentDate = new Java.Util.Date();

            // Java's Date(year, month, day) takes years since 1900 and a zero-based month, hence
            // the offsets.
            currentDate = new Java.Util.Date(DateTime.Now.Year - 1900, DateTime.Now.Month - 1, DateTime.Now.Date.Day);

            //Print Month
            printMonth(month, year, ynPrevBtn);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return itemsList[position];
        }

        public override int Count
        {
            get
            {
                return itemsList.Count;
            }
        }

        public int CountListDataPassed
        {
            get
            {
                // Counts the predicted records handed to the constructor.
                return _listDataPassed.Count;
            }
        }

        public Java.Lang.Object GetItemListDataPassed(int position)
        {
            return null;
        }

        public long GetItemIdListDataPassed(int position)
        {
            // Returns the record's own nID rather than its position.
            return _listDataPassed[position].nID;
        }

        /// <summary>
        /// Called once, from the constructor, on an itemsList that starts empty. Its output always
        /// has exactly 42 entries, because at most 6 leading cells plus at most 31 days leaves at
        /// least 5 trailing cells to fill.
        /// </summary>
        private void printMonth(int mm, int yy, bool ynPrev)
        {
            var c = Java.Util.Calendar.Instance;

            leadingSpaces = 0;
            int daysInPrevMonth = 0;
            int indexPrev = 0;
            int yyOrgPrev = 0;
            int yyOrgNext = 0;
            int monthCmp = 0;
            
            // Built from the unadjusted mm and used only for the leap-year test below.
            GregorianCalendar cal = new GregorianCalendar(yy, mm, currentDayOfMonth);

            // From here mm is a zero-based index into daysOfMonth and months (0 = January). A
            // one-based month drops by one; after a previous-button click it is zero-based already.
            if (mm == 1 && !ynPrevBtn)
            {
                mm = 0;
            }
            else if (mm > 0)
            {
                if (!ynPrevBtn)
                {
                    mm--;
                }
            }

            daysInMonth = daysOfMonth[mm];

            // Picks the previous month's index and length, the next month's index (monthCmp) and
            // the years of both. For example, December (11) takes November of yy before it and
            // January of yy + 1 after it.
            switch (mm)
            {
                case 11:
                    indexPrev = 10;
                    daysInPrevMonth = daysOfMonth[indexPrev];
                    monthCmp = 0;
                    yyOrgPrev = yy;
                    yyOrgNext = yy + 1;
                    break;

                case 0:
                    indexPrev = 11;
                    yyOrgPrev = yy - 1;
                    yyOrgNext = yy;
                    daysInPrevMonth = daysOfMonth[indexPrev];
                    monthCmp = 1;
                    break;

                default:
                    if (mm == 1)
                    {
                        indexPrev = 0;
                        daysInPrevMonth = daysOfMonth[indexPrev];
                        
                    }
                    else
                    {
                        indexPrev = mm - 1;
                        daysInPrevMonth = daysOfMonth[indexPrev];
                    }

                    monthCmp = mm + 1;
                    yyOrgNext = yy;
                    yyOrgPrev = yy;
                    break;
            }


            int monthCheck = 0;

            if (mm == 0)
            {
                monthCheck = 1;
            }

            if (monthCheck == DateTime.Now.Month)
            {
                if (year == DateTime.Now.Year)
                {
                    // DayOfWeek of the 1st counts from Sunday = 0: the number of leading cells.
                    leadingSpaces = (int)new DateTime(year, 1, 1).DayOfWeek;
                }
                else
                {
                    DateTime dt = new DateTime();

                    // Builds "M/1/yyyy", which the invariant culture reads month first. For
                    // example, March 2025 gives "3/1/2025", a Saturday, so there are 6 leading
                    // cells.
                    string strChangeDate = (mm + 1) + "/" + 1 + "/" + year;
                    dt = Convert.ToDateTime(strChangeDate, System.Globalization.CultureInfo.InvariantCulture);

                    leadingSpaces = (int)dt.DayOfWeek - 1;
                    // The -1 and ++ cancel out, so leadingSpaces equals the weekday of the 1st,
                    // with Sunday = 0. That is the number of leading cells from the previous
                    // month. For example, a 1st on Wednesday gives 3.
                    leadingSpaces++;
                }

            }
            else
            {
                string strChangeDate = (mm + 1) + "/" + 1 + "/" + year;
                DateTime dt = new DateTime();

                dt = Convert.ToDateTime(strChangeDate, System.Globalization.CultureInfo.InvariantCulture);

                leadingSpaces = (int)dt.DayOfWeek - 1;
                leadingSpaces++;
                
            }
            

            //Leap Year Feature
            if (cal.IsLeapYear(cal.Get(CalendarField.Year)))
            {
                if (mm == 1)
                {
                    daysInMonth++;
                }
                // March's leading cells end on 29 February.
                if (mm == 2)
                {
                    daysInPrevMonth++;
                }
            }

            //Print Dates
            for (int i = 0; i < leadingSpaces; i++)
            {
                // Leading cells count up to the last day of the previous month. For example,
                // January 2025 starts on a Wednesday, so leadingSpaces is 3 and the cells are 29,
                // 30 and 31 December 2024.
                itemsList.Add(((daysInPrevMonth - leadingSpaces) + 1 + i) + "-GREY-" + months[indexPrev] + "-" + yyOrgPrev);
            }

            // Days 1 to daysInMonth of the shown month, using mm as its name index and yy as its
            // year.
            for (int i = 1; i <= daysInMonth; i++)
            {
                // Today is marked BLUE, in its own month and year only.
                if (i == DateTime.Now.Day && mm + 1 == DateTime.Now.Month && yy == DateTime.Now.Year)
                {
                    itemsList.Add(i + "-BLUE-" + months[mm] + "-" + yy);
                }
                else
                {
                    itemsList.Add(i + "-WHITE-" + months[mm] + "-" + yy);
                }
            }

            // 42 cells fill six rows of seven. Continuing January 2025, 3 + 31 = 34, so 8 cells
            // remain.
            int CntAbsence = 42 - itemsList.Count;

            if (CntAbsence > 0)
            {
                for (int j = 0; j < CntAbsence; j++)
                {
                    // Trailing cells number from 1 in the next month, for example 1 to 8 February
                    // 2025.
                    itemsList.Add((j + 1) + "-GREY-" + months[monthCmp] + "-" + yyOrgNext);


                    // Each pass also splits entry j, counted from the start of the list, and turns
                    // its month name into a number so that it can be parsed with the invariant
                    // culture.
                    string[] splitDay = itemsList[j].Split('-');

                    var valDay = splitDay[0];
                    var valMonth = splitDay[2];
                    var valYear = splitDay[3];

                    int iMonth = 0;

                    if (valMonth.Contains("January"))
                    {
                        iMonth = 1;
                    }
                    else if (valMonth.Contains("February"))
                    {
                        iMonth = 2;
                    }
                    else if (valMonth.Contains("March"))
                    {
                        iMonth = 3;
                    }
                    else if (valMonth.Contains("April"))
                    {
                        iMonth = 4;
                    }
                    else if (valMonth.Contains("May"))
                    {
                        iMonth = 5;
                    }
                    else if (valMonth.Contains("June"))
                    {
                        iMonth = 6;
                    }
                    else if (valMonth.Contains("July"))
                    {
                        iMonth = 7;
                    }
                    else if (valMonth.Contains("August"))
                    {
                        iMonth = 8;
                    }
                    else if (valMonth.Contains("September"))
                    {
                        iMonth = 9;
                    }
                    else if (valMonth.Contains("October"))
                    {
                        iMonth = 10;
                    }
                    else if (valMonth.Contains("November"))
                    {
                        iMonth = 11;
                    }
                    else if (valMonth.Contains("December"))
                    {
                        iMonth = 12;
                    }

                    string strChangeDate = iMonth + "/" + valDay + "/" + valYear;
                    string strShortDate = Convert.ToDateTime(strChangeDate, System.Globalization.CultureInfo.InvariantCulture).ToShortDateString();
                }
            }

        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            if (row == null)
            {
                // Inflates a row only when no recycled view is supplied.
                row = LayoutInflater.From(context).Inflate(mRowLayout, null);
                // The handler is attached only at inflation, so a recycled row keeps its single
                // handler.
                row.Click += gridcell_onClick;
            }
            // These fields are overwritten on every call and hold only the row being bound.
            gridLayout = row.FindViewById<LinearLayout>(Resource.Id.gridLayout);
            gridcellDate = row.FindViewById<TextView>(Resource.Id.gridcellDate);
            gridcellFullDate = row.FindViewById<TextView>(Resource.Id.gridcellFullDate);

            // The cell reads "day-COLOUR-Month-year".
            string[] day_color = itemsList[position].Split('-');
            // Rebuilds the cell's date from the day, the month name and the year. For example,
            // "29-GREY-December-2024" parses as "29 December 2024".
            DateTime dtCell = DateTime.ParseExact(day_color[0] + " " + day_color[2] + " " + day_color[3], "d MMMM yyyy", System.Globalization.CultureInfo.InvariantCulture);
            gridcellDate.Text = day_color[0];
            // Stores the full date in the row so that gridcell_onClick can read it back.
            gridcellFullDate.Text = dtCell.ToShortDateString();
            if (day_color[1] == "GREY")
            {
                gridcellDate.SetTextColor(Android.Graphics.Color.LightGray);
            }
            else if (day_color[1] == "BLUE")
            {
                gridcellDate.SetTextColor(Android.Graphics.Color.Blue);
            }
            else
            {
                gridcellDate.SetTextColor(Android.Graphics.Color.White);
            }

            // Days inside a predicted period are marked.
            if (_listDataPassed != null && _listDataPassed.Any(p => dtCell >= p.dtStartDate.Date && dtCell <= p.dtEndDate.Date))
            {
                // Marks the cell when its date falls within any record's start and end dates,
                // inclusive, compared by date only.
                gridLayout.SetBackgroundColor(Android.Graphics.Color.Red);
            }
            return row;
        }


        public void gridcell_onClick(object sender, EventArgs e)
        {
            // Reads the short date that GetView last wrote into the clicked row and shows it as a
            // brief toast.
            string date_month_year = ((View)sender).FindViewById<TextView>(Resource.Id.gridcellFullDate).Text;
            Toast.MakeText(context, date_month_year, ToastLength.Short).Show();
        }

    }
}
