using System;
using Android.Runtime;

namespace MaterialCalendarLibrary
{
    /// <summary>
    /// Binds the abstract Java class CalendarPagerAdapter; an object made on the Java side reaches C#
    /// through CalendarPagerAdapterInvoker.
    /// </summary>
    [Register("com/prolificinteractive/materialcalendarview/CalendarPagerAdapter", DoNotGenerateAcw = true)]
    public abstract class CalendarPagerAdapter : Java.Lang.Object
    {
        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("com/prolificinteractive/materialcalendarview/CalendarPagerAdapter"); }
        }

        protected CalendarPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override Type ThresholdType { get { return typeof(CalendarPagerAdapter); } }

        [Register("isInstanceOfView", "(Ljava/lang/Object;)Z", "GetIsInstanceOfView_Ljava_lang_Object_Handler")]
        protected abstract bool IsInstanceOfView(Java.Lang.Object p0);
    }
}
