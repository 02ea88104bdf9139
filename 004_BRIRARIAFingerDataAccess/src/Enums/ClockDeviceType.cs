/*
 * Enumerations that the model classes use to describe clock models, detection kinds, sensors,
 * template kinds, fingerprint quality, how records are dumped, how a person is identified and how
 * a clock is connected. Almost every member has an explicit number, so the order of members
 * carries no meaning. When one of these values is stored or sent as an integer, only the number
 * identifies the member.
 */
namespace BRIRARIA.FingerDataAccess.Enums
{
    /// <summary>
    /// Clock model. ClockDevice.Model, FacePrint.DeviceModel, FingerPrint.DeviceModel and
    /// InTransferingFormatTemplate.DeviceModel hold one of these values.
    /// </summary>
    public enum ClockDeviceType
    {
        ST_PRO = 0,
        ST_Vision = 1,
        ST_PROR2 = 2,
        ST_Shine = 3,
        Face_710_FirstSeries = 4,
        Face_710_SecondSeries = 5,
        Face_110 = 6,
        Face_120 = 7,
        Face_160 = 8,
        /// <summary>
        /// None is 9, not 0, so a default or unset ClockDeviceType reads as ST_PRO.
        /// </summary>
        None = 9,
        NetworkModuleOnClock = 10,
        NetworkModuleOnDevice = 11,
        NetworkModuleOnPc = 12,
        NetworkModuleOnSensor = 13,
        Face = 14,
        FingFace = 15,
        FaceZk = 16,
        ZKface = 17,
        FaceT5 = 18,
        FaceTe9 = 19,
        ZK = 20,
        ZK_ENCO = 21,
        Buyobar_2016 = 22,
        Muprox = 23,
        StClockZ = 24,
        StPlus = 25,
        StProW = 26,
        PocketClock = 27
    }

    /// <summary>
    /// Detection kind stored in ClockDevice.DetectionType.
    /// </summary>
    public enum DetectionType
    {
        /// <summary>
        /// فقط اثر انگشت
        /// </summary>
        FingerPrint = 0,
        /// <summary>
        /// فقط تصویر چهره
        /// </summary>
        FacePrint = 1,
        /// <summary>
        /// اثر انگشت و تصویر چهره
        /// </summary>
        FingerPrintAndFacePrint = 2,
        Access = 3,
        Time = 4,
        SmartCardOnly = 5
    }
    /// <summary>
    /// نوع سنسور
    /// </summary>
    public enum SensorType
    {
        Suprema = 0,
        Bio = 1,
        ZK = 2,
        /// <summary>
        /// None is 3, so a default SensorType reads as Suprema rather than None.
        /// </summary>
        None = 3,
        Fingerprint = 4,
        Iris = 5,
        Opthalmic = 6,
        OpticalUMiTouch = 7,
        FaceDevice = 8,
        MuproxDevice = 9,
        Palm = 10
    }
    /// <summary>
    /// Kind of template that InTransferingFormatTemplate.TemplateType carries. TemplateTypeToShow
    /// shows Palm with the same text as PersonalInfo.
    /// </summary>
    public enum TemplateType
    {
        Finger = 0,
        Face = 1,
        PersonalInfo = 2,
        Palm = 3
    }
    /// <summary>
    /// Lower numbers mean better quality, so a default FingerprintQuality is High.
    /// </summary>
    public enum FingerprintQuality
    {
        High = 0,
        Medium = 1,
        Low = 2,
        NoPicture = 3
    }
    /// <summary>
    /// تخلیه سوابق بر اساس
    /// </summary>
    public enum DumpingBasedOn
    {
        /// <summary>
        /// کد پرسنلی
        /// </summary>
        PersonalCode = 0,
        /// <summary>
        /// شماره کارت
        /// </summary>
        CardNumber = 1,
    }
    /// <summary>
    /// نوع تشخیص
    /// </summary>
    public enum IdentificationMode
    {
        /// <summary>
        /// None is 30, so a default IdentificationMode reads as FingerPrintOnly (0), not None.
        /// </summary>
        None = 30,
        FingerPrintOnly = 0,
        FaceOnly = 1,
        CardOnly = 2,
        Password = 3,
        PIN = 4,
        UserId = 5,
        Photo = 27,
        FingerPrintAndFace = 6,
        FingerPrintAndCard = 7,
        FingerPrintAndPassword = 8,
        FingerPrintAndUserId = 9,
        FaceAndCard = 10,
        FaceAndPassword = 11,
        /// <summary>
        /// This member has no explicit value, so it takes the previous member's value plus one,
        /// giving 12. A new member placed after it without a number would get 13.
        /// </summary>
        CardAndPassword,
        FaceAndUserId = 26,
        CardAndPhoto = 28,
        FingerPrintOrCard = 14,
        CardOrPassword = 15,
        FingerPrintOrPassword = 16,
        FaceOrCard = 29,
        FingerPrintAndFaceAndCard = 17,
        FingerPrintAndFaceAndPassword = 18,
        FingerPrintAndPasswordAndCard = 19,
        FingerPrintAndPasswordAndUserId = 21,
        FaceAndPasswordAndCard = 32,
        FingerPrintOrPasswordOrCard = 22,
        FaceOrCardOrPassword = 31,
        FingerPrintOrFaceOrCardOrPassword = 23,
        FingerPrintAndCarNumberOrUserId = 24,
        FingerPrintAndCardOrPassword = 25,
        FingerPrintOrFace = 33,
        FingerPrintOrPalm = 34,
        FingerPrintAndPalm = 35,
        FingerPrintAndPasswordAndPalm = 36,
        FaceAndPalm = 37,
        CardAndFingerPrintOrPasswordAndFaceOrPalm = 38,
        CardAndFingerPrintAndPasswordAndFaceOrPalm = 39,
        CardAndFingerPrintOrIrisOrPasswordAndFaceOrPalm = 40,
        CardOrFingerPrintOrFaceOrPalmOrIrisOrPassword = 41,
        Number_Or_FP = 42,
        Palm = 43
    }
    /// <summary>
    /// These members have no explicit numbers, so they are IP 0, Serial 1, Modem 2 and RS485 3.
    /// Inserting a member shifts the numbers of every member after it.
    /// </summary>
    public enum ConnectionType
    {
        IP,
        Serial,
        Modem,
        RS485
    }
}
