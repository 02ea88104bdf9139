/*
 * Exception for user-related device errors, with an optional message text.
 */
using System;

namespace BRIRARIA.FingerDataAccess.DeviceException
{
    public class DeviceUserException : Exception
    {
        public DeviceUserException() { }
        public DeviceUserException(string errorText) : base(errorText) { }
    }
}
