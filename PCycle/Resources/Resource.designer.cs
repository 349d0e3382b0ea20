// The app's resource ids, as aapt generates them from Resources/.
namespace PCycle
{
    public partial class Resource
    {
        public partial class Animation
        {
            public const int fadein = 0x7f040000;
        }

        public partial class Drawable
        {
            public const int IconFinal1 = 0x7f020000;
        }

        public partial class Id
        {
            public const int mainParentLayout = 0x7f080000;
            public const int adView = 0x7f080001;
            public const int mainPulsator = 0x7f080002;
            public const int imageViewMain = 0x7f080003;
            public const int LinearLayoutMain = 0x7f080004;
            public const int LinearLayoutMainTop1 = 0x7f080005;
            public const int LinearLayoutMainTop2 = 0x7f080006;
            public const int lblDateText = 0x7f080007;
            public const int lblDaysText = 0x7f080008;
            public const int lblDays = 0x7f080009;
            public const int LinearLayoutButtonRow1 = 0x7f08000a;
            public const int LinearLayoutButtonRow2 = 0x7f08000b;
            public const int btnAddLog = 0x7f08000c;
            public const int btnCalendarView = 0x7f08000d;
            public const int btnPeriodPrediction = 0x7f08000e;
            public const int btnPastPeriod = 0x7f08000f;
            public const int txtToolBarTitle = 0x7f080010;
            public const int txtStartDate = 0x7f080011;
            public const int txtEndDate = 0x7f080012;
            public const int txtCycleLength = 0x7f080013;
            public const int btnSave = 0x7f080014;
            public const int lblTitle = 0x7f080015;
            public const int listItems = 0x7f080016;
            public const int btnPrevMonth = 0x7f080017;
            public const int lblMonthTitle = 0x7f080018;
            public const int btnNextMonth = 0x7f080019;
            public const int calendarGrid = 0x7f08001a;
            public const int lblLegend = 0x7f08001b;
            public const int gridLayout = 0x7f08001c;
            public const int gridcellDate = 0x7f08001d;
            public const int gridcellFullDate = 0x7f08001e;
        }

        public partial class Layout
        {
            public const int Main = 0x7f030000;
            public const int custom_action_bar = 0x7f030001;
            public const int AddLog = 0x7f030002;
            public const int PredictionsNew = 0x7f030003;
            public const int CalendarView = 0x7f030004;
            public const int screen_gridcell = 0x7f030005;
        }
    }
}
