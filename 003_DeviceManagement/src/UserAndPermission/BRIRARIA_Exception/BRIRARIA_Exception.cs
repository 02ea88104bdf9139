/*
 * An exception type that takes a message and an operator condition, passing the message to
 * Exception.
 */
using System;
using DeviceManagement.UserAndPermission.Enums;

namespace DeviceManagement.UserAndPermission.BRIRARIA_Exception
{
    public class BRIRARIA_Exception : Exception
    {
        public BRIRARIA_Exception(string message, CL_Enums.OperatorCondition condition)
            : base(message)
        {
        }
    }
}
