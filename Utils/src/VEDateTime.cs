using System;
using System.Globalization;

namespace Utils
{
    /// <summary>
    /// Turns a count of seconds since 1970-01-01 into long date and time text in dtstr.
    /// </summary>
    public class VEDateTime
    {
        public DateTime dt;
        public String dtstr;

        public VEDateTime(long tm)
        {
            CultureInfo usCulture = new CultureInfo("en-US", false);
            Calendar cal = usCulture.Calendar;

            DateTime dtref = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            
            // This class only created for system time here

            // now adjust for time zone
            ThisTimeZone ThisTZ = new ThisTimeZone();
            // Get hour & minute difference between universal time and current time zone.
            TimeSpan ts = ThisTZ.GetUtcOffset(dtref.AddSeconds((double)tm));
            // The signed offset at the given time is added. For example,
            // with a -5 hour offset and tm=3600, the result is 3600-18000 seconds from the
            // reference, which is 1969-12-31 20:00.
            long difference = ts.Ticks / TimeSpan.TicksPerSecond;

            DateTime dt = dtref.AddSeconds((double)(tm + difference));
            dtstr = dt.ToLongDateString() + "  " + dt.ToLongTimeString();
        }
    }

    /// <summary>
    /// Passes every member through to TimeZone.CurrentTimeZone, and records the most recent offset
    /// in SpanTZ.
    /// </summary>
    public class ThisTimeZone : System.TimeZone
    {
        private TimeZone curTZ;
        public TimeSpan SpanTZ;

        public ThisTimeZone()
        {
            curTZ = TimeZone.CurrentTimeZone;
        }

        public override TimeSpan GetUtcOffset(DateTime ForThisDate)
        {
            SpanTZ = curTZ.GetUtcOffset(ForThisDate);
            return SpanTZ;
        }

        public override string DaylightName
        {
            get { return curTZ.DaylightName; }
        }

        public override string StandardName
        {
            get { return curTZ.StandardName; }
        }

        public override System.Globalization.DaylightTime GetDaylightChanges(int year)
        {
            return curTZ.GetDaylightChanges(year);
        }

    }
}
