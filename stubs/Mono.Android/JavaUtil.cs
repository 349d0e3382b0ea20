// Stand-in for java.util's dates and calendars (Java.Util): lenient, as Java's are, so a month
// past December rolls into the next year; leap years by the Gregorian rule.
using System;

namespace Java.Util
{
    public enum CalendarField { Year = 1 }

    public class Date
    {
        readonly DateTime value;

        public Date() => value = DateTime.Now;

        /// <summary>Java's (year - 1900, zero-based month, day) form.</summary>
        public Date(int year, int month, int date) => value = new DateTime(1900 + year, 1, 1).AddMonths(month).AddDays(date - 1);
    }

    public abstract class Calendar
    {
        public static Calendar Instance => new GregorianCalendar();

        public abstract int Get(CalendarField field);
    }

    public class GregorianCalendar : Calendar
    {
        readonly DateTime value;

        public GregorianCalendar() => value = DateTime.Now;

        /// <summary>A zero-based month, as in Java.</summary>
        public GregorianCalendar(int year, int month, int dayOfMonth) =>
            value = new DateTime(year, 1, 1).AddMonths(month).AddDays(dayOfMonth - 1);

        public override int Get(CalendarField field) =>
            field == CalendarField.Year ? value.Year : throw new ArgumentException("field");

        public bool IsLeapYear(int year) => year % 4 == 0 && (year % 100 != 0 || year % 400 == 0);
    }
}
