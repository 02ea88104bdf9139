using System;
using System.Collections.Concurrent;
using System.Drawing.Imaging;
using BrirariaClocks;
using DeviceManagement.Controls.Other;
using DeviceManagement.Controls.Messages;
using Suprema;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess;
using System.Windows.Forms;

namespace DeviceManagement.Controls.Clocks
{
    /// <summary>
    /// Exposes only the clock properties and progress events; its device properties are plain
    /// settable values.
    /// </summary>
    public class StShineClock : IClock
    {
        public DeviceType DeviceType { get; }
        public bool Connected { get; }
        public ClockStates ClockState { get; set; }
        public ClockStates ClockStates { get; set; }
        public int TotalCapacity { get; set; }
        public int AvailableCapacity { get; set; }
        public int FreeCapacity { get; set; }
        public int EnrolledFingerPrintCount { get; set; }
        public string FirmWareVersion { get; set; }
        public string Model { get; set; }
        public int ClockSensorAvailableCount { get; set; }
        public SensorType ClockSensorType { get; set; }
        public RotateImageMode RotateTemplateMode { get; set; }
        public SensorEnrollMode SensorEnrollMode { get; set; }

        public EventHandler<ProgressBarEventArgs> ProgressBarChangEventHandler { get; set; }

        /// <summary>
        /// The progress handlers are assigned by the owner of the clock, not subscribed as events,
        /// so setting one replaces the previous handler.
        /// </summary>
        public EventHandler<ProgressBarEventArgs> SetProgressBarEventHandler { get; set; }
        public EventHandler IncreaseProgressBarEventHandler { get; set; }
        public EventHandler EndProgressBarEventHandler { get; set; }
        public EventHandler<ClockControlButtonsAbilityEventArgs> ClockControlButtonsAbilityEventHandler { get; set; }

        /// <summary>
        /// Raised with a null sender. When no handler has been assigned, nothing happens.
        /// </summary>
        void SetProgressBar(int totalCount)
        {
            ProgressBarEventArgs args = new ProgressBarEventArgs();
            args.TotalCount = totalCount;
            SetProgressBarEventHandler?.Invoke(null, args);
        }
        void IncreaseProgressBar()
        {
            IncreaseProgressBarEventHandler?.Invoke(null, EventArgs.Empty);
        }
        void ProgressBarEnd()
        {
            EndProgressBarEventHandler?.Invoke(null, EventArgs.Empty);
        }
    }
}
