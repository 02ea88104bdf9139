/*
 * Declares a three-value connection state for clocks and a load necessity ranked from Must down to
 * WishPriorityLow.
 */
using DeviceManagement.Controls.Clocks;
using DeviceManagement.Controls.Other;
using BRIRARIA.FingerDataAccess.Models;
using System.Windows.Forms;

namespace DeviceManagement.Controls.Hardware
{
    public enum ClockState { Connected = 0, Disconnected = 1, Busy = 2 }
    public enum LoadNecessity { Must = 0, WishPriorityHigh = 1, WishPriorityNormal = 2, WishPriorityLow = 3 }
}
