/*
 * Parameterless exception type that signals the sensor is not ready.
 */
namespace BRIRARIA.FingerDataAccess.DeviceException
{
    #region Using...

    using System;

    #endregion

    public class SensorNotReadyException : Exception
    {
        public SensorNotReadyException() { }
    }
}
