/*
 * Pairs one template with a LoadNecessity value so they travel as a single unit. The constructor
 * sets both properties, which stay writable afterwards.
 */
using BRIRARIA.FingerDataAccess.Other;

namespace DeviceManagement.Controls.Hardware
{
    internal class FingerprintLoadTask
    {
        public InTransferingFormatTemplate Fingerprint { get; set; }
        public LoadNecessity Necessity { get; set; }

        public FingerprintLoadTask(InTransferingFormatTemplate fingerprint, LoadNecessity necessity)
        {
            Fingerprint = fingerprint;
            Necessity = necessity;
        }
    }
}
