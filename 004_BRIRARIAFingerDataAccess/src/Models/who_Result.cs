/*
 * Plain holder for one row of session information. Spid, Ecid and Request_id are numbers, and the
 * other columns, Blk included, are strings.
 */
namespace BRIRARIA.FingerDataAccess.Models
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
