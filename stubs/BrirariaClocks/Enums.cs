// Stand-in for the maker's clock device library (BrirariaClocks): the enums the project's code names.
// Names that two generations of the library spell differently for the same result share a value.
namespace BrirariaClocks
{
    public enum ProtocolType
    {
        Hdlc, Sonmat, Zk, BRIRARIA, OK, HTTP, TcpDirect, ST_PROTOCOL_TYPE_AUTO, StandardV8, StandardV9, Suprema,
        BrirariaBioUpSensBioUsb, BrirariaAxOptical, BrirariaAxZKOptical, BrirariaAxOpticalSilk,
        Protocol_FingerBiometric, Protocol_HandPunch
    }

    public enum EncryptionMode { ClearData, Xor, None }

    public enum ScanState
    {
        OK = 0, Success = 0, Scanned = 0, Enrolled = 0, SScanStateSuccess = 0,
        Match, Deleted, TimeOut, Failure, FailureToMatch, FingerAlreadyEnrolled, SensorAlreadyHasFiveTemplates,
        FingerLimitReached, Duplicated, DuplicatedEnroll, DuplicateId, FingerprintDuplicated, FingerprintMemoryFull,
        FpLimitOver, FullError, IndexDuplicated, InvalidTemplate, KahroubaOverFlowError, NoThisCmd, ScanFail, WrongId
    }

    public enum SensorEnrollMode
    {
        TwoTemplate, MultiTemplate, Silk, Save2TemplatesLow, Save2TemplatesHigh, OneTimeScanSaveTemplateaHigh,
        _100_3, EnrollOneTemplate, EnrollTwoTemplates, ModeTwoPersonTwoFinger, SSensorEnrollModeFingerprintFast
    }

    public enum EnrollOptions
    {
        NewUser, NewUserWithTwoTemplates, NewTemplateAndEmployee, SaveTemplateHigh, SaveTemplateMedium, Save1Template, ViewOnly
    }

    public enum RotateImageMode
    {
        Off = 0, No = 0, Normal = 0, ST_IMAGE_ROTATE_MODE_OFF = 0, ROTATE_ENROLL_OFF = 0,
        On = 1, Yes = 1, Mirror = 1, ST_IMAGE_ROTATE_MODE_ON = 1, ROTATE_ENROLL_ON = 1
    }

    public enum ImageFormat { HighRes = 0, High = 0, MediumRes = 1, Medium = 1, LowRes = 2, Low = 2 }

    public enum SensorType { Optical, STMicrotouchChip, ST_Vision }

    public enum HdlcResults
    {
        OK = 0, ERROR_OK = 0, Success = 0,
        Timeout, CapacityExceed, ERROR_MEMORYFULL = CapacityExceed, DeviceNotFound, IOError, InvalidArgument,
        ERROR_UNKNOWN, ERROR_NOFINGERTEMPLATE, ERROR_OP_CANCELLED
    }

    public enum HdlcFullPersonItemResults { Success = 0, SUCCESS = 0, NotImplemented, UnknownCommand }

    public enum THermType { THermWater }

    public enum NetworkModuleType { Tiboo, CoostTime }

    public enum FastMode { Off, On }

    public enum EnrollDisplacementMode { DISPLACEMENT_MODE_NORMAL, DISPLACEMENT_MODE_WIDE }

    public enum FreeScanDelayMode { DELAY_0MS, DELAY_1000MS, DELAY_2000MS }

    public enum MatchingTimeoutMode { Infinite, Seconds1, Seconds2, Seconds3, Seconds4, Seconds5, Seconds6, Seconds7, Seconds8, Seconds9, Seconds10, Seconds11, Seconds12, Seconds13, Seconds14, Seconds15, Seconds16, Seconds17, Seconds18, Seconds19, Seconds20 }

    public enum LighteningCondition { Indoor, Outdoor }

    public enum FaceIdAuthority { FaceIdAuthorityNormalUser = 0, FaceIdAuthorityAdmin = 14 }

    public enum ZkVerifyStyle
    {
        Open = 0, CardOrFingerOrPasswordOrFaceOrPalm = 1, CardOrFingerOrPasswordOrFaceOrPalmOrIris = 2, FingerOnly = 3,
        CardOnly = 4, CardOrPassword = 5, FingerOrCard = 6, FingerAndPassword = 7, CardAndFingerAndPassword = 8,
        FaceOrPalm = 9, FaceOrCard = 10, FingerOrFace = 11, FingerOrPalm = 12, FaceAndPalm = 13, FaceAndPassword = 14,
        FingerAndFace = 15, FingerAndPalm = 16, FingerAndPasswordAndFace = 17, FingerAndPasswordAndPalm = 18,
        CardAndFingerOrPasswordAndFaceOrPalm = 19, CardAndFingerAndPasswordAndFaceOrPalm = 20,
        CardAndFingerOrPasswordAndFaceOrPalmOrIris = 21
    }

    public enum DSDataConnectionStatus { Closed, ARP, Opening, Established_No_Port_Echo_Detected, Established_Port_Echo_Detected, Reset }
    public enum DSErrorStatus { NormalOperation, ErrorMode }
    public enum DSIPAddressStatus { Obtained, Unavailable }
    public enum DSOverflowState { NONE, OVERFLOW }
    public enum DSProgrammingMode { NormalOperation, SerialProgramming }
}
