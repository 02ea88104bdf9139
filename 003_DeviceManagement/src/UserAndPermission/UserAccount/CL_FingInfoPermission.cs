/*
 * Wraps one public ArrayList, myMethodList, which CL_UserAccount shares by reference.
 */
namespace DeviceManagement.UserAndPermission.UserAccount
{
  public class CL_FingInfoPermission
  {
    public System.Collections.ArrayList myMethodList;
    public CL_FingInfoPermission()
    {
      
    }
  }
}
