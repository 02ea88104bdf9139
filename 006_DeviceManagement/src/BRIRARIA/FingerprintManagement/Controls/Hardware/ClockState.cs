/*
 * Declares three named states, Connected, Disconnected and Busy, numbered 0 to 2.
 */
namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public enum ClockState
    {
        Connected,
        Disconnected,
        Busy
    }
}
