/*
 * Copies one user row's group code, person code and name onto the shared signed-in user in
 * CL_Variable, using a data model opened and disposed just for this lookup.
 */
using System.Linq;
using DeviceManagement.Classes;
using DeviceManagement.UserAndPermission.Variables;

namespace DeviceManagement.UserAndPermission.BusinessLayer
{
    public static class BL_Security
    {
        /// <summary>
        /// Fills the signed-in user's group, person code and full name from the user's row.
        /// </summary>
        public static void SetUserType(long userId)
        {
            using (var model = ConnectionClass.CreateDataModel())
            {
                var user = model.Users.FirstOrDefault(u => u.UserAccountId == userId);
                // An unknown id returns silently and leaves MainUser as it was.
                if (user == null)
                {
                    return;
                }
                // MainUser and its MyGroup must already exist, or these assignments throw
                // NullReferenceException.
                CL_Variable.MainUser.MyGroup.GroupCode = user.UserGroupCode;
                CL_Variable.MainUser.PersonCode = user.PersonCode;
                CL_Variable.MainUser.CurrentUserFullName = user.Name;
            }
        }
    }
}
