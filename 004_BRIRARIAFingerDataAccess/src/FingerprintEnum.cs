/*
 * Enumerations that choose how a device connects, which fingerprint reader family it belongs to,
 * and which clock device model it is.
 */
namespace BRIRARIA.FingerDataAccess
{
    /// <summary>
    /// نوع کانکشن دستگاه
    /// </summary>
    public enum ConnectionType
    {
        IP,
        Serial,
        Modem
    }

    public enum FingerprintType
    {
        Suprema,
        Bio,
        ZK,
        SilkId
    }

    public enum ClockDeviceType
    {
        ST_PRO,
        ST_Vision,
        ST_PROR2,
        ST_Shine
    }
}
