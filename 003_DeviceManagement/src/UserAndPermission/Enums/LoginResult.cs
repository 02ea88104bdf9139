/*
 * Outcomes of a login attempt; Authorized, with value 0, is the default.
 */
namespace DeviceManagement.UserAndPermission.Enums
{
    public enum LoginResult
    {
        Authorized,
        NotAuthorized,
        IncorrectUsernameOrPassword,
        UserIsDeactive
    }
}
