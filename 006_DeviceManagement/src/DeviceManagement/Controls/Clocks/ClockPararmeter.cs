/*
 * Carries a Connection and a ClockDevice together into the clock constructors.
 */
using BrirariaClocks;
using BRIRARIA.FingerDataAccess.Models;

namespace DeviceManagement.Controls.Clocks
{
    public class ClockPararmeter
    {
        public Connection Connection;
        public ClockDevice ClockDevice;

    }
}
