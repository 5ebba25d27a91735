/*
 * Converts millisecond timestamps and second intervals into DateTimes, absolute millisecond times
 * and localized remaining-time strings. The results are anchored on either
 * SysUtil.currentTimeMillis or the system clock.
 */
using System;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic
{
    static class TimeUtil
    {
        private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static string GetLeftTimeStringByEndTime(long end)
        {
            long now = Base.Util.SysUtil.currentTimeMillis();
            // The end time is re-based onto the local clock using its offset from
            // currentTimeMillis, so the result depends only on the difference.
            DateTime dtEnd = DateTime.Now.AddMilliseconds(end - now);
            return GetLeftTime(dtEnd, DateTime.Now);
        }

        public static string GetUniformLeftTimeStringByLocalEndTimeSince1970(long localEndTime)
        {
            //calculate left time span by dotnet-native datetime
            System.TimeSpan leftTimeSpan = Jan1st1970.AddMilliseconds(localEndTime) - System.DateTime.UtcNow;

            return string.Format(MultilanguageMgr.GetMutiText("text_1985"), (int)leftTimeSpan.TotalDays, leftTimeSpan.Hours, leftTimeSpan.Minutes, leftTimeSpan.Seconds);
        }

        public static DateTime GetDateTime(long secondInterval)
        {
            // The interval is in seconds and is converted to milliseconds.
            DateTime dtEnd = DateTime.Now.AddMilliseconds(secondInterval * 1000);
            return dtEnd;
        }

        public static long GetDateTimeL(long secondInterval)
        {
            long now = Base.Util.SysUtil.currentTimeMillis();
            return now + secondInterval * 1000;
        }

        public static string GetLeftTime(DateTime end, DateTime begin)
        {
            TimeSpan span = end - begin;
            string str = string.Empty;
            // The day-and-hour form is used only for two or more days. For example, 1 day 5 hours
            // falls through to SecToStr(104400). A span of zero or less returns an empty string.
            if (span.Days > 1)
                str = span.Days.ToString() + MultilanguageMgr.GetMutiText("text_264") + span.Hours.ToString() + MultilanguageMgr.GetMutiText("text_265");
            else if (span.TotalSeconds > 0)
                str = Base.Util.SysUtil.SecToStr((float)span.TotalSeconds);
            return str;
        }

        public static int GetLeftTimeLong(DateTime end, DateTime begin)
        {
            TimeSpan span = end - begin;
            // Fractional seconds are truncated toward zero.
            return (int)span.TotalSeconds;
        }
    }
}
