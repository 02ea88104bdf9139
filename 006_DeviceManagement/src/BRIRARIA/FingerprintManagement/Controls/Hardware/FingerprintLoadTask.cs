/*
 * Holds one SensorFingerprint with its LoadNecessity; the constructor stores both as given,
 * without null checks, and either property can be reassigned afterwards.
 */
using BRIRARIA.FingerDataAccess;

namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    class FingerprintLoadTask
    {
        public SensorFingerprint Fingerprint { get; set; }
        public LoadNecessity Necessity { get; set; }
        public FingerprintLoadTask(SensorFingerprint fingerprint, LoadNecessity necessity)
        {
            Fingerprint = fingerprint;
            Necessity = necessity;
        }
    }
}
