using System;

namespace DeviceManagement.Controls.Other
{
    /// <summary>
    /// Carries the number of steps a clock's progress bar is set up for.
    /// </summary>
    public class ProgressBarEventArgs : EventArgs
    {
        public int TotalCount { get; set; }
    }
}
