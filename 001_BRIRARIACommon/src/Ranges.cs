using System;

namespace BRIRARIA.Common
{
    /// <summary>
    /// A period between two moments; either end may be empty.
    /// </summary>
    [Serializable]
    public class DateTimeRange
    {
        public DateTime? BeginDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
    }

    /// <summary>
    /// A period between two times of day.
    /// </summary>
    [Serializable]
    public class TimeRange
    {
        public DateTime BeginTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    /// <summary>
    /// A department shown in BrirariaTreeEditor.
    /// </summary>
    [Serializable]
    public class DepartmentNode
    {
        public string Name { get; set; } = "";

        public override string ToString()
        {
            return Name;
        }
    }
}
