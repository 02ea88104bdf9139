using System;
using System.Globalization;
using System.Windows.Forms;

namespace BRIRARIA.Common
{
    /// <summary>
    /// Date text in the Persian (solar hijri) calendar, or in the Gregorian one, as yyyy/MM/dd.
    /// Dates before the Persian calendar's first day are shown as empty text.
    /// </summary>
    public static class BRIRARIADateTime
    {
        private static readonly PersianCalendar _persian = new PersianCalendar();
        private static readonly string[] _dayNames = { "یکشنبه", "دوشنبه", "سه شنبه", "چهارشنبه", "پنجشنبه", "جمعه", "شنبه" };

        // Defaults shared by the date editors.
        public static bool AutoCorrect { get; set; }
        public static bool IncludeCentury { get; set; }
        public static bool IncludeYear { get; set; } = true;

        /// <summary>
        /// The Persian date as yyyy/MM/dd (" / " between the parts with showSpace), led by the day of
        /// the week and followed by the time (HH:mm, or HH:mm:ss without showHHmm) when asked.
        /// </summary>
        public static string DateToString(DateTime date, bool showDayOfWeak, bool showTime, bool showSpace, bool showHHmm)
        {
            string result = FormatDate(date, true, true, false, true);
            if (showSpace)
                result = result.Replace("/", " / ");
            if (showDayOfWeak)
                result = _dayNames[(int)date.DayOfWeek] + " " + result;
            if (showTime)
                result += " " + date.ToString(showHHmm ? "HH:mm" : "HH:mm:ss", CultureInfo.InvariantCulture);
            return result;
        }

        /// <summary>
        /// yyyy/MM/dd with the century, yy/MM/dd with the year only, MM/dd without the year.
        /// </summary>
        public static string FormatDate(DateTime date, bool includeCentury, bool includeYear, bool autoCorrect, bool isPersianCalendar)
        {
            Calendar calendar = isPersianCalendar ? (Calendar)_persian : CultureInfo.InvariantCulture.Calendar;
            if (date < calendar.MinSupportedDateTime)
                return "";
            string result = calendar.GetMonth(date).ToString("00") + "/" + calendar.GetDayOfMonth(date).ToString("00");
            int year = calendar.GetYear(date);
            if (includeCentury)
                return year.ToString("0000") + "/" + result;
            if (includeYear)
                return (year % 100).ToString("00") + "/" + result;
            return result;
        }

        /// <summary>
        /// Reads text written as FormatDate writes it; a missing century or year is taken from today.
        /// Empty text gives null. With autoCorrect an out-of-range month or day is brought into range;
        /// otherwise a bad date gives null, after a message and/or an exception when asked.
        /// </summary>
        public static DateTime? StringToDate(string text, bool includeCentury, bool includeYear, bool autoCorrect, bool isPersianCalendar, bool raiseException, bool showErrorMessage)
        {
            Calendar calendar = isPersianCalendar ? (Calendar)_persian : CultureInfo.InvariantCulture.Calendar;
            string[] parts = (text ?? "").Split('/');
            int thisYear = calendar.GetYear(DateTime.Now);
            if (parts.Length == 0 || (text ?? "").Replace("/", "").Trim() == "")
                return null;
            try
            {
                int index = 0, year = thisYear;
                if (includeCentury || includeYear)
                {
                    year = int.Parse(parts[index++].Trim());
                    if (!includeCentury)
                        year += thisYear / 100 * 100;
                }
                int month = int.Parse(parts[index++].Trim());
                int day = int.Parse(parts[index].Trim());
                if (autoCorrect)
                {
                    month = Math.Min(Math.Max(month, 1), 12);
                    day = Math.Min(Math.Max(day, 1), calendar.GetDaysInMonth(year, month));
                }
                return calendar.ToDateTime(year, month, day, 0, 0, 0, 0);
            }
            catch (Exception exp)
            {
                if (showErrorMessage)
                    MessageBox.Show("Invalid Date");
                if (raiseException)
                    throw new FormatException("Invalid Date: " + text, exp);
                return null;
            }
        }
    }
}
