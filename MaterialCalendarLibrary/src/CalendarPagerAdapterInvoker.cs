/*
 * Lets managed code call an existing Java CalendarPagerAdapter object through its JNI handle.
 * IsInstanceOfView looks up the Java method once, then passes its argument to the Java object and
 * returns the Java boolean result.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MaterialCalendarLibrary
{
    [Register("com/prolificinteractive/materialcalendarview/CalendarPagerAdapter", DoNotGenerateAcw = true)]
    internal class CalendarPagerAdapterInvoker : CalendarPagerAdapter
    {
        public CalendarPagerAdapterInvoker(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
        protected override System.Type ThresholdType {get{ return typeof(MaterialCalendarLibrary.CalendarPagerAdapterInvoker); }}
        static IntPtr id_isInstanceOfView_Ljava_lang_Object_;
        [Register("isInstanceOfView", "(Ljava/lang/Object;)Z", "GetIsInstanceOfView_Ljava_lang_Object_Handler")]
        protected unsafe override bool IsInstanceOfView(Java.Lang.Object p0)
        {
            // The method ID is looked up on the first call only and then cached in a static field
            // that every instance shares.
            if (id_isInstanceOfView_Ljava_lang_Object_ == IntPtr.Zero)
                id_isInstanceOfView_Ljava_lang_Object_ = JNIEnv.GetMethodID(class_ref, "isInstanceOfView", "(Ljava/lang/Object;)Z");
            try
            {
                // The Java method takes one parameter, so a one-slot stack array carries p0 as a
                // JNI value.
                JValue* __args = stackalloc JValue[1];
                __args [0] = new JValue (p0);
                bool __rm = JNIEnv.CallBooleanMethod (Handle, id_isInstanceOfView_Ljava_lang_Object_, __args);
                return __rm;
            }
            finally
            {
            }
        }
    }
}
