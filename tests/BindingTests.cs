/*
 * Checks that a C# wrapper over a Java MonthPagerAdapter answers IsInstanceOfView by the Java
 * object's class: true for a Java MonthView, false for a Java string.
 */
using System;
using System.Reflection;
using Android.Runtime;
using MaterialCalendarLibrary;
using Xunit;

namespace Tests
{
    public class BindingTests
    {
        /// <summary>
        /// Builds a Java object of the library's class through its no-argument constructor and
        /// returns a local JNI reference.
        /// </summary>
        static IntPtr NewJavaObject(string className)
        {
            IntPtr javaClass = JNIEnv.FindClass("com/prolificinteractive/materialcalendarview/" + className);
            return JNIEnv.NewObject(javaClass, JNIEnv.GetMethodID(javaClass, "<init>", "()V"));
        }

        [Fact]
        public void Invoker_AnswersIsInstanceOfViewFromTheJavaSide()
        {
            var adapter = Java.Lang.Object.GetObject<CalendarPagerAdapter>(NewJavaObject("MonthPagerAdapter"), JniHandleOwnership.TransferLocalRef);
            var monthView = Java.Lang.Object.GetObject<Java.Lang.Object>(NewJavaObject("MonthView"), JniHandleOwnership.TransferLocalRef);
            // Reflection is needed because the method is not public.
            MethodInfo isInstanceOfView = typeof(CalendarPagerAdapter).GetMethod("IsInstanceOfView", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Equal(true, isInstanceOfView.Invoke(adapter, new object[] { monthView }));
            Assert.Equal(false, isInstanceOfView.Invoke(adapter, new object[] { (Java.Lang.Object)"another object" }));
        }
    }
}
