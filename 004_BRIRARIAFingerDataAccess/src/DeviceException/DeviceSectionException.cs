/*
 * Exception for section-related device errors, with an optional message text.
 */
namespace BRIRARIA.FingerDataAccess.DeviceException
{
    public class DeviceSectionException : System.Exception
    {
        public DeviceSectionException() { }
        public DeviceSectionException(string errorText) : base(errorText) { }
    }
}
