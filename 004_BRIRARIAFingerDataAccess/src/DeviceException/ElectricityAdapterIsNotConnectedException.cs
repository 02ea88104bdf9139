/*
 * Exception whose Message is overridden to return one fixed text, whatever the base class holds.
 */
namespace BRIRARIA.FingerDataAccess.DeviceException
{
    #region Using...

    using System;

    #endregion

    public class ElectricityAdapterIsNotConnectedException : Exception
    {
        public override string Message
        {
            get { return "لطفا دستگاه را به برق متصل کنید"; }
        }
    }
}
