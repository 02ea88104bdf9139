/*
 * Plain result-row class with text fields for status, login, host, blocking, database and command,
 * and with integer ids.
 */
namespace BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel
{
    public class who_Result
    {
        public string Status { get; set; }
        public string Loginame { get; set; }
        public string HostName { get; set; }
        public string Blk { get; set; }
        public string DbName { get; set; }
        public int Request_id { get; set; }
        public string Cmd { get; set; }
        public int Spid { get; set; }
        public int Ecid { get; set; }
    }
}
