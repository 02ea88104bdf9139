/*
 * Formats the date taken when the object was made as a Persian-calendar year, month and day,
 * zero-padded to four, two and two digits.
 */
using System;
using System.Globalization;

namespace DeviceManagement.UserAndPermission.Utility
{
    /// <summary>
    /// Today's date in the Persian calendar.
    /// </summary>
    public class CL_FarsiDate
    {
        /// <summary>
        /// Read once, so an instance kept past midnight still reports the earlier day.
        /// </summary>
        private readonly DateTime _date = DateTime.Now;

        public override string ToString()
        {
            var calendar = new PersianCalendar();
            return string.Format("{0:0000}/{1:00}/{2:00}", calendar.GetYear(_date), calendar.GetMonth(_date), calendar.GetDayOfMonth(_date));
        }
    }
}
