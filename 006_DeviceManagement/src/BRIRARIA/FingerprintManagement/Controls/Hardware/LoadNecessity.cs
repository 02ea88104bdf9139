/*
 * Declares four levels numbered 0 to 3, from Must down to WishPriorityLow.
 */
namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public enum LoadNecessity
    {
        Must,
        WishPriorityHigh,
        WishPriorityNormal,
        WishPriorityLow
    }
}
