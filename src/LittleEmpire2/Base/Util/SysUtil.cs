using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace LittleEmpire2.Base.Util
{
    /// <summary>
    /// Helpers shared by the whole client: message name hashes, ids, time and list formatting, and
    /// the account input checks.
    /// </summary>
    public static class SysUtil
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        static long lastId = 0;

        /// <summary>
        /// The same name always gives the same hash, so a GUI message reaches the handlers that
        /// were registered under its name.
        /// </summary>
        public static int StringToHash(string str)
        {
            if (str == null) return 0;
            unchecked
            {
                int hash = (int)2166136261;
                for (int i = 0; i < str.Length; i++)
                {
                    hash = (hash ^ str[i]) * 16777619;
                }
                return hash;
            }
        }

        /// <summary>
        /// A new client-side id on every call, never repeated while the program runs.
        /// </summary>
        public static long GenId()
        {
            return System.Threading.Interlocked.Increment(ref lastId);
        }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public static long currentTimeMillis()
        {
            return (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
        }

        /// <summary>
        /// Server times are seconds since 1970-01-01 UTC; the result is in local time.
        /// </summary>
        public static DateTime ServerLongToDateTime(long seconds)
        {
            return Epoch.AddSeconds(seconds).ToLocalTime();
        }

        /// <summary>
        /// Whole seconds passed since the given time.
        /// </summary>
        public static int GetPassedSeconds(DateTime since)
        {
            return (int)(DateTime.Now - since).TotalSeconds;
        }

        /// <summary>
        /// "hh:mm:ss" of whole seconds (callers pass counts and float spans); a negative count
        /// shows as "00:00:00".
        /// </summary>
        public static string SecToStr(double totalSeconds)
        {
            long seconds = totalSeconds < 0 ? 0 : (long)totalSeconds;
            long h = seconds / 3600;
            long m = (seconds % 3600) / 60;
            long s = seconds % 60;
            return string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s);
        }

        /// <summary>
        /// Like SecToStr, but days are shown in front when there is at least one ("1d 02:00:00").
        /// </summary>
        public static string ParseSecondsToTime(long seconds)
        {
            if (seconds < 0) seconds = 0;
            long d = seconds / 86400;
            string time = SecToStr(seconds % 86400);
            return d > 0 ? d + "d " + time : time;
        }

        public static string ToStandardDateTimeString(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Today's messages show only the time, older ones the date as well.
        /// </summary>
        public static string ToChatDateTimeString(DateTime time)
        {
            if (time.Date == DateTime.Now.Date)
            {
                return time.ToString("HH:mm");
            }
            return time.ToString("yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// Comma-separated, the form StringToIntList reads back.
        /// </summary>
        public static string IntListToString(IList<int> list)
        {
            return JoinList(list);
        }

        public static string LongListToString(IList<long> list)
        {
            return JoinList(list);
        }

        public static List<int> StringToIntList(string str)
        {
            List<int> list = new List<int>();
            if (string.IsNullOrEmpty(str)) return list;
            foreach (string part in str.Split(','))
            {
                if (part.Length > 0) list.Add(int.Parse(part));
            }
            return list;
        }

        public static List<long> StringToLongList(string str)
        {
            List<long> list = new List<long>();
            if (string.IsNullOrEmpty(str)) return list;
            foreach (string part in str.Split(','))
            {
                if (part.Length > 0) list.Add(long.Parse(part));
            }
            return list;
        }

        /// <summary>
        /// Same values in the same order; two nulls count as the same.
        /// </summary>
        public static bool IsIntListTheSame(IList<int> a, IList<int> b)
        {
            if (a == null || b == null) return a == b;
            if (a.Count != b.Count) return false;
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] != b[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// An email address, which is what accounts are named by.
        /// </summary>
        public static bool isValidAccount(string account)
        {
            return isValidEmail(account);
        }

        public static bool isValidEmail(string email)
        {
            if (string.IsNullOrEmpty(email)) return false;
            return Regex.IsMatch(email, @"^[\w\.\-\+]+@[\w\-]+(\.[\w\-]+)+$");
        }

        /// <summary>
        /// 6 characters or more, as registration asks of a new password.
        /// </summary>
        public static bool isValidPassword(string password)
        {
            return !string.IsNullOrEmpty(password) && password.Length >= 6;
        }

        static string JoinList<T>(IList<T> list)
        {
            if (list == null) return string.Empty;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                sb.Append(list[i]);
            }
            return sb.ToString();
        }
    }
}
