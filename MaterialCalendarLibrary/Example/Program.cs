// The binding library's example: a month pager adapter made on the Java side is asked, through
// its C# binding, whether a month view and another object are its views.
using System;
using System.Reflection;
using Android.Runtime;
using MaterialCalendarLibrary;

IntPtr NewJavaObject(string className)
{
    IntPtr javaClass = JNIEnv.FindClass(className);
    return JNIEnv.NewObject(javaClass, JNIEnv.GetMethodID(javaClass, "<init>", "()V"));
}

var adapter = Java.Lang.Object.GetObject<CalendarPagerAdapter>(
    NewJavaObject("com/prolificinteractive/materialcalendarview/MonthPagerAdapter"), JniHandleOwnership.TransferLocalRef);
var monthView = Java.Lang.Object.GetObject<Java.Lang.Object>(
    NewJavaObject("com/prolificinteractive/materialcalendarview/MonthView"), JniHandleOwnership.TransferLocalRef);
Java.Lang.Object other = "not a view";

// IsInstanceOfView is protected, as in the Java class: call it by reflection.
MethodInfo isInstanceOfView = typeof(CalendarPagerAdapter).GetMethod("IsInstanceOfView", BindingFlags.Instance | BindingFlags.NonPublic);
Console.WriteLine("adapter: " + adapter.GetType().Name);
Console.WriteLine("IsInstanceOfView(month view): " + isInstanceOfView.Invoke(adapter, new object[] { monthView }));
Console.WriteLine("IsInstanceOfView(other object): " + isInstanceOfView.Invoke(adapter, new object[] { other }));
