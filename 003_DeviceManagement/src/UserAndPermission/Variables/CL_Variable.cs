using DeviceManagement.UserAndPermission.UserAccount;

namespace DeviceManagement.UserAndPermission.Variables
{
    /// <summary>
    /// The signed-in user, set by FrmLogin.
    /// </summary>
    public static class CL_Variable
    {
        public static CL_UserAccount MainUser { get; set; }
    }
}
