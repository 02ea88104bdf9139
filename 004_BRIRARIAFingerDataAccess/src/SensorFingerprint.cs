using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BrirariaClocks;

namespace BRIRARIA.FingerDataAccess
{
    /// <summary>
    /// A fingerprint as read from or sent to a clock's sensor, with the person it belongs to and the
    /// clock's last answer for it.
    /// </summary>
    public class SensorFingerprint
    {
        public SensorFingerprint()
        {
        }

        /// <summary>Takes the stored fingerprint's template, image, finger, card and person.</summary>
        public SensorFingerprint(FingerPrint fingerPrint)
        {
            Template = fingerPrint.Template;
            Image = fingerPrint.Image;
            FingerNo = fingerPrint.FingerNo;
            FingerIndex = fingerPrint.FingerIndex;
            Quality = fingerPrint.Quality;
            CardNum = fingerPrint.CardNum;
            FingerprintType = fingerPrint.FingerprintType1;
            Person = fingerPrint.PersonRef;
            PersonID = fingerPrint.Person ?? 0;
        }

        public long PersonID { get; set; }
        public long SensorUserID { get; set; }
        public int? FingerIndex { get; set; }
        public int FingerNo { get; set; }
        public Person Person { get; set; }
        public FingerprintType FingerprintType { get; set; }
        public byte[] Template { get; set; }
        public byte[] Image { get; set; }
        public int? Quality { get; set; }
        public string CardNum { get; set; }
        public string ErrorMsg { get; set; }
        public ScanState LastScanErrorState { get; set; }
    }
}
