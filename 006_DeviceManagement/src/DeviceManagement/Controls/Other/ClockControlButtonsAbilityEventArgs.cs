using System;

namespace DeviceManagement.Controls.Other
{
    /// <summary>
    /// New enabled state of each clock button; a null state leaves that button as it is.
    /// </summary>
    public class ClockControlButtonsAbilityEventArgs : EventArgs
    {
        public bool? DeviceSelectAllButtonState { get; set; }
        public bool? DeviceDeleteButtonState { get; set; }
        public bool? DeleteAllButtonState { get; set; }
        public bool? DeviceApplyButtonState { get; set; }
    }
}
