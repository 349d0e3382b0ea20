// Stand-in for the Java side of the material-calendarview library: its classes as they live in
// the Java VM, reached from C# only through JNIEnv by their Java names.
using Android.Runtime;

namespace Com.Prolificinteractive.Materialcalendarview
{
    [Register("com/prolificinteractive/materialcalendarview/CalendarPagerAdapter")]
    public abstract class CalendarPagerAdapter
    {
        [Register("isInstanceOfView", "(Ljava/lang/Object;)Z", "")]
        protected abstract bool IsInstanceOfView(object obj);
    }

    /// <summary>The month pager: its views are month views.</summary>
    [Register("com/prolificinteractive/materialcalendarview/MonthPagerAdapter")]
    public class MonthPagerAdapter : CalendarPagerAdapter
    {
        protected override bool IsInstanceOfView(object obj) => obj is MonthView;
    }

    [Register("com/prolificinteractive/materialcalendarview/MonthView")]
    public class MonthView { }
}
