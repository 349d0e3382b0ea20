/*
 * Builds the app's home screen: it sizes its layouts from the screen's pixel dimensions, replaces
 * the action bar title with a custom view, starts a pulse animation and a fade-in, loads a banner
 * ad, and wires four buttons that open the other screens. The central label shows the whole number
 * of days between now and the first predicted start date from the encrypted database helper.
 * OnCreate computes this once, and OnResume computes it again each time the screen comes back to
 * the foreground, so the count follows changes made on other screens. Three of the buttons open
 * the same predictions activity and differ only by a "MyData" extra. A static helper copies the
 * database file to external storage in 2048-byte chunks.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using PL.Bclogic.Pulsator4droid.Library;
using Android.Content.PM;
using Android.Views;
using Android.Provider;
using System.Security.Cryptography;
using Android.Runtime;
using Android.Gms.Ads;
using Android.Support.V4.App;
using Android.Util;
using System.Collections.Generic;
using System;
using System.IO;
using Environment = System.Environment;
using Android.Views.Animations;

namespace PCycle
{
    /// <summary>
    /// MainLauncher makes this the screen the launcher starts, and the portrait lock means the
    /// pixel sizes computed in OnCreate always come from the portrait orientation.
    /// </summary>
    [Activity(Label = "My Period Cycle Tracker", MainLauncher = true, Icon = "@drawable/IconFinal1",ScreenOrientation=ScreenOrientation.Portrait)]
    public class MainActivity : Activity
    {
        Button btnCalendarView, btnAddLogView, btnPredictions, btnPeriodHistory, btnHome;
        LinearLayout parentLayout;
        Typeface myFontTitle;

        TextView txtToolBarTitle;
        LinearLayout LinearLayMain;
        LinearLayout.LayoutParams LinearLayMainViewParams;
        LinearLayout LinearLayBtnRow1, LinearLayBtnRow2;
        LinearLayout.LayoutParams LinearLayBtnRowsParams;
        LinearLayout linearLayMainTop1;
        LinearLayout.LayoutParams linearLayMainTop1ViewParams;
        LinearLayout linearLayMainTop2;
        LinearLayout.LayoutParams linearLayMainTop2ViewParams;
        LinearLayout.LayoutParams btnsViewParams;
        private PulsatorLayout _mainPulsator;
        private TextView lblDateTimeInfo;
        private TextView lblDaysInfoText;
        private TextView lblDaysInfo;
        private ImageView imageViewMain;
        MySqliteCipher _MySqliteCipher;
        int count = 1;

        /// <summary>
        /// Filled by the database helper in OnCreate and OnResume; only its first element's
        /// dtStartDate is read, to compute the day count.
        /// </summary>
        List<TBL_Predict_Cycle> _PredictPeriodList = new List<TBL_Predict_Cycle>();
        List<TBL_Predict_Cycle> _PredictPeriodListOrder = new List<TBL_Predict_Cycle>();
        List<TBL_PredictFertilityOvuCycle> _FertnOvuList = new List<TBL_PredictFertilityOvuCycle>();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Main);
            MobileAds.Initialize(Application.ApplicationContext, "ca-app-pub-0000000000000000~0000000000");
            var adView = FindViewById<AdView>(Resource.Id.adView);
            var adRequest = new AdRequest.Builder().Build();
            adView.LoadAd(adRequest);
            DisplayMetrics displayMetrics = Resources.DisplayMetrics;
            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);         
            int screenHeight = Resources.DisplayMetrics.HeightPixels;
            int screenWidth = Resources.DisplayMetrics.WidthPixels;
            int actionbarheight = 100;
            int actualHeight = screenHeight - actionbarheight;
             parentLayout = FindViewById<LinearLayout>(Resource.Id.mainParentLayout);
            myFontTitle = Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, "CoffeeWithSugar.ttf");
            // Integer division runs before the multiplication, so this is half the height rounded
            // down to an even number: a height of 1919 gives 479 * 2 = 958, not 959.
            int LinearMainWt = screenHeight/4*2;
            int LinearMainBtnRowWt = screenHeight - LinearMainWt;
            var actionBar = this.ActionBar;
            actionBar.SetDisplayShowHomeEnabled(false);
            actionBar.SetDisplayHomeAsUpEnabled(false);
            actionBar.SetDisplayShowTitleEnabled(false);
            actionBar.SetDisplayShowCustomEnabled(true);
            LayoutInflater mInflater = LayoutInflater.From(this);
            // Inflated with no root; its layout parameters are supplied when it is set as the
            // custom view below.
            View mCustomView = mInflater.Inflate(Resource.Layout.custom_action_bar, null);
            ActionBar.LayoutParams layout = new ActionBar.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            txtToolBarTitle = (TextView)mCustomView.FindViewById(Resource.Id.txtToolBarTitle);
            txtToolBarTitle.Text = "My Period Cycle Tracker";
            actionBar.SetCustomView(mCustomView, layout);
            // The custom view only has a parent after SetCustomView, so this cast must follow that
            // call. Zeroing the toolbar's content insets lets the custom title span the full width
            // instead of starting after the default left inset.
            Android.Widget.Toolbar parent = (Android.Widget.Toolbar)mCustomView.Parent;
            parent.SetContentInsetsAbsolute(0, 0);
            _mainPulsator = FindViewById<PulsatorLayout>(Resource.Id.mainPulsator);
            // Four pulse rings over a 6000 ms cycle with linear timing; nothing pulses until Start
            // is called.
            _mainPulsator.Count = 4;
            _mainPulsator.Duration = 6000;
            _mainPulsator.Color = (int)Android.Graphics.Color.ParseColor("#0f963e");
            _mainPulsator.Interpolator = Android.Resource.Animation.LinearInterpolator;
            _mainPulsator.Start();
            imageViewMain = FindViewById<ImageView>(Resource.Id.imageViewMain);
            Animation myFadeInAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.fadein);
            imageViewMain.StartAnimation(myFadeInAnimation);
            LinearLayMain = FindViewById<LinearLayout>(Resource.Id.LinearLayoutMain);
            linearLayMainTop1 = FindViewById<LinearLayout>(Resource.Id.LinearLayoutMainTop1);
            linearLayMainTop2 = FindViewById<LinearLayout>(Resource.Id.LinearLayoutMainTop2);
            // The outer layout is pinned to the full screen height, and both top sections share
            // one parameters object, so each gets the same half-height value computed above.
            LinearLayMainViewParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, screenHeight);
            linearLayMainTop1ViewParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, LinearMainWt);
            LinearLayMain.LayoutParameters = LinearLayMainViewParams;
            linearLayMainTop1.LayoutParameters = linearLayMainTop1ViewParams;
            linearLayMainTop2.LayoutParameters = linearLayMainTop1ViewParams;
            lblDateTimeInfo = FindViewById<TextView>(Resource.Id.lblDateText);
            // BringToFront raises each label to the top of its parent's drawing order, keeping the
            // text visible over sibling views such as the pulse animation or image.
            lblDateTimeInfo.BringToFront();
            lblDaysInfoText = FindViewById<TextView>(Resource.Id.lblDaysText);
            lblDaysInfoText.BringToFront();
            lblDaysInfo = FindViewById<TextView>(Resource.Id.lblDays);
            lblDaysInfo.BringToFront();
            LinearLayBtnRow1 = FindViewById<LinearLayout>(Resource.Id.LinearLayoutButtonRow1);
            LinearLayBtnRow2 = FindViewById<LinearLayout>(Resource.Id.LinearLayoutButtonRow2);
            // Each button row is as wide as the screen and an eighth of its height: a 1920-pixel
            // screen gives 960 / 4 = 240 pixels per row.
            LinearLayBtnRowsParams= new LinearLayout.LayoutParams(screenWidth, LinearMainWt/4);
            LinearLayBtnRow1.LayoutParameters= LinearLayBtnRowsParams;
            LinearLayBtnRow2.LayoutParameters = LinearLayBtnRowsParams;
            btnAddLogView = FindViewById<Button>(Resource.Id.btnAddLog);
            btnCalendarView = FindViewById<Button>(Resource.Id.btnCalendarView);
            btnPredictions = FindViewById<Button>(Resource.Id.btnPeriodPrediction);
            btnPeriodHistory = FindViewById<Button>(Resource.Id.btnPastPeriod);
            // Each button takes half the screen width, and MatchParent fills the row height;
            // the 3-pixel side margins push the pair slightly past the row width.
            btnsViewParams = new LinearLayout.LayoutParams(screenWidth/2, ViewGroup.LayoutParams.MatchParent);
            btnsViewParams.SetMargins(3, 2, 3, 2);
            btnAddLogView.LayoutParameters = btnsViewParams;
            btnCalendarView.LayoutParameters = btnsViewParams;
            btnPredictions.LayoutParameters = btnsViewParams;
            btnPeriodHistory.LayoutParameters = btnsViewParams;
            btnAddLogView.SetTextColor(Android.Graphics.Color.White);
            btnAddLogView.TextAlignment = TextAlignment.Center;
            btnCalendarView.SetTextColor(Android.Graphics.Color.White);
            btnCalendarView.TextAlignment = TextAlignment.Center;
            btnPredictions.SetTextColor(Android.Graphics.Color.White);
            btnPredictions.TextAlignment = TextAlignment.Center;
            btnPeriodHistory.SetTextColor(Android.Graphics.Color.White);
            btnPeriodHistory.TextAlignment = TextAlignment.Center;
            btnAddLogView.Click += btnAddLogView_Click;
            btnCalendarView.Click += btnCalendarView_Click;
            btnPredictions.Click += btnPredictions_Click;
            btnPeriodHistory.Click += btnPastPeriod_Click;
            _MySqliteCipher = new MySqliteCipher();
            // Shows the locale's short date followed by the weekday name.
            lblDateTimeInfo.Text = DateTime.Now.ToShortDateString() + " " + DateTime.Now.DayOfWeek;
            lblDaysInfoText.Text = "days to next period";
            // CheckDatabase reports its result as a string; any value other than "Exists" leaves
            // the counter at 0 without querying.
            if (_MySqliteCipher.CheckDatabase().Equals("Exists"))
            {
                lblDaysInfo.Text = "0";
                _PredictPeriodList = new List<TBL_Predict_Cycle>();
                // The query takes the current time; if it returns an empty list the label keeps
                // the 0 set just above.
                _PredictPeriodList = _MySqliteCipher.GetPeriodDataPreMain(DateTime.Now);
                if (_PredictPeriodList.Count > 0)
                {
                    Double diffDay = 0;
                    diffDay = ((_PredictPeriodList[0].dtStartDate - DateTime.Now).TotalDays);
                    // The difference is taken in whichever direction is non-negative, so a start
                    // date already in the past also shows a positive count, of days since it.
                    DateTime startDate = DateTime.Now; DateTime endDate = _PredictPeriodList[0].dtStartDate; TimeSpan diff;
                    if (startDate > endDate)
                    {
                        diff = startDate - endDate;
                    }
                    else
                    {
                        diff = endDate - startDate;
                    }
                    // Days drops the fractional part: from 10:00 on the 3rd to midnight on the
                    // 10th is 6 days 14 hours, so the label shows 6.
                    int diffoDays = diff.Days;
                    this.lblDaysInfo.Text = diffoDays.ToString();
                }
            }
            else {
                lblDaysInfo.Text = "0";
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
        }
        protected override void OnResume()
        {
            base.OnResume();
            // Repeats the OnCreate calculation, since Android calls OnResume after OnCreate at
            // launch and again whenever the user returns from another screen; the label therefore
            // reflects entries added elsewhere.
            lblDateTimeInfo.Text = DateTime.Now.ToShortDateString() + " " + DateTime.Now.DayOfWeek;
            lblDaysInfoText.Text = "days to next period";
            if (_MySqliteCipher.CheckDatabase().Equals("Exists"))
            {
                lblDaysInfo.Text = "0";
                _PredictPeriodList = new List<TBL_Predict_Cycle>();
                _PredictPeriodList = _MySqliteCipher.GetPeriodDataPreMain(DateTime.Now);
                if (_PredictPeriodList.Count > 0)
                {
                    Double diffDay = 0;
                    diffDay = ((_PredictPeriodList[0].dtStartDate - DateTime.Now).TotalDays);
                    DateTime startDate = DateTime.Now; DateTime endDate = _PredictPeriodList[0].dtStartDate; TimeSpan diff;
                    if (startDate > endDate)
                    {
                        diff = startDate - endDate;
                    }
                    else
                    {
                        diff = endDate - startDate;
                    }
                    int diffoDays = diff.Days;
                    this.lblDaysInfo.Text = diffoDays.ToString();
                }
            }
            else {
                lblDaysInfo.Text = "0";
            }  
        }

        /// <summary>
        /// The receiving activity reads the "MyData" string to decide which view to present; this
        /// button sends "3", the predictions button "1" and the past-period button "2".
        /// </summary>
        private void btnCalendarView_Click(object sender, EventArgs e)
        {
            Intent CalendarScreenIntent = new Intent(this, typeof(PredictionsNewActivity));
            CalendarScreenIntent.PutExtra("MyData", "3");
            StartActivity(CalendarScreenIntent);
        }

        private void btnAddLogView_Click(object sender, EventArgs e)
        {
            // The add-log screen is started without extras.
            Intent AddLogScreenIntent = new Intent(this, typeof(AddLogActivity));
            
            StartActivity(AddLogScreenIntent);
        }

        private void btnPredictions_Click(object sender, EventArgs e)
        {
            Intent PredictionScreenIntent = new Intent(this, typeof(PredictionsNewActivity));
            PredictionScreenIntent.PutExtra("MyData", "1");
            StartActivity(PredictionScreenIntent);
        }

        private void btnPastPeriod_Click(object sender, EventArgs e)
        {
            Intent PastPeriodIntent = new Intent(this, typeof(PredictionsNewActivity));
            PastPeriodIntent.PutExtra("MyData", "2");
            StartActivity(PastPeriodIntent);
        }

        /// <summary>
        /// Truncates toward zero: 300 pixels at a density of 2.625 gives 114.28, returned as 114.
        /// </summary>
        private int ConvertPixelsToDp(float pixelValue)
        {
            var dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
            return dp;
        }

        public override void OnBackPressed()
        {
            // Finishing closes this activity directly when back is pressed.
            this.Finish();
        }
        /// <summary>
        /// Asks for external storage read and write access at runtime; request code 1 is the value
        /// a permission result callback receives to identify this request.
        /// </summary>
        void RequestPermission()
        {
            Console.WriteLine(" Requesting permission to write.");
            string[] PermissionsWrite = {
              Android.Manifest.Permission.WriteExternalStorage,Android.Manifest.Permission.ReadExternalStorage};
            ActivityCompat.RequestPermissions(this, PermissionsWrite, 1);
        }
        /// <summary>
        /// Returns "Database Copied" on success or the exception message on failure, and shows a
        /// toast in both cases.
        /// </summary>
        public static string CopyDatabaseToSDCard()
        {
            MySqliteCipher _MySqliteCipher = new MySqliteCipher();
            string returnString = "PCycle.db";
            string sqlFileName = "PCycle.db";
            string fileName = "PCycle.db";
            // The source file is PCycle.db under the MyDocuments special folder, which
            // Xamarin.Android maps to the app's private files directory.
            string databasePath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string fullSqliteFileNamePath = System.IO.Path.Combine(databasePath, sqlFileName);
            string folder = "/mnt/sdcard/DravaRa/";
            // The target folder is created before the try block, so an exception from creating it
            // reaches the caller rather than the catch below.
            if (!System.IO.Directory.Exists(folder))
                System.IO.Directory.CreateDirectory(folder);
            try
            {
                // FileMode.Open throws if the database file does not exist; the catch then toasts
                // and returns that message.
                using (var sourceStream = new BinaryReader(new FileStream(fullSqliteFileNamePath, FileMode.Open)))
                {
                      // FileMode.Create replaces any earlier copy, so a second export overwrites
                      // the first rather than appending.
                      using (BinaryWriter binaryWriter = new BinaryWriter(new FileStream(System.IO.Path.Combine(folder, fileName), FileMode.Create)))
                    {
                        byte[] buffer = new byte[2048];
                        int length = 0;
                        // Read returns up to 2048 bytes and 0 at end of file: a 5000-byte file is
                        // written as 2048, 2048 and 904 bytes before the loop stops.
                        while ((length = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            binaryWriter.Write(buffer, 0, length);
                            Console.WriteLine("Database Copied");
                            // The status changes only once a chunk has been written, so an empty
                            // source file leaves the initial "PCycle.db" value and no success
                            // toast appears.
                            returnString = "Database Copied";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(Android.App.Application.Context, ex.Message, ToastLength.Long).Show(); 
                returnString = ex.Message;
            }
            // Only the success string triggers this toast; failures were already shown by the
            // toast in the catch block.
            if (returnString != null && returnString.Equals("Database Copied"))
            {
                Toast.MakeText(Android.App.Application.Context, "Database Copied", ToastLength.Short).Show(); 
            }
            return returnString;
        }
    }
}
