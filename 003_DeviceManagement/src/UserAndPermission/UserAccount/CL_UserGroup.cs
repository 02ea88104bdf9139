namespace DeviceManagement.UserAndPermission.UserAccount
{
    /// <summary>
    /// The group of a CL_UserAccount; BL_Security fills GroupCode at login.
    /// </summary>
    public class CL_UserGroup
    {
        public int GroupCode { get; set; }
    }
}
