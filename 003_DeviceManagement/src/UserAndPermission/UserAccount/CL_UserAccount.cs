/*
 * Holds one user's account data in plain fields behind get/set properties: login name, current and
 * new password, group, person code, id, host name and a ulong permission value. Fields keep fixed
 * defaults until a caller sets them: status is true, Id is -9999, myJensiat is 99 and MyGroup is a
 * new CL_UserGroup. MyPermisson is the only property that does more than store and return a field,
 * because it passes the inner method list along rather than the wrapper object.
 */
namespace DeviceManagement.UserAndPermission.UserAccount
{
  public class CL_UserAccount
  {
    public bool status=true;
    public string PswIE = string.Empty;

    string username = string.Empty;
    string password = string.Empty;
    string newPassword = string.Empty;
    int myJensiat = 99;

    CL_UserGroup myGroup;
    long id = -9999;
    string curuUserFullName = string.Empty;
    long Code;
    bool rollCallPermission;
    string hostName=string.Empty;

    CL_FingInfoPermission myPermission = new CL_FingInfoPermission();

    public CL_UserAccount()
    {
      myGroup = new CL_UserGroup();
    }
    public CL_UserGroup MyGroup
    {
      set { myGroup = value; }
      get { return myGroup; }
    }
    public long PersonCode
    {
      set { Code = value; }
      get { return Code; }
    }
    public int Jensiat
    {
      set { myJensiat = value; }
      get { return myJensiat; }
    }
    public bool RollCallPermission
    {
      set { rollCallPermission = value; }
      get { return rollCallPermission; }
    }
    public string CurrentUserFullName
    {
      set { curuUserFullName = value; }
      get { return curuUserFullName; }
    }
    public string Username
    {
      set { username = value; }
      get { return username; }
    }
    public string Password
    {
      set { password = value; }
      get { return password; }
    }
    public string NewPassword
    {
      set { newPassword = value; }
      get { return newPassword; }
    }

    public long Id
    {
      set { id = value; }
      get { return id; }
    }

    /// <summary>
    /// The setter copies only value.myMethodList, so a null value throws. The getter builds a new
    /// wrapper on every call, so assigning a new list to the returned object leaves this account
    /// unchanged, while edits made to the shared ArrayList itself are seen by both.
    /// </summary>
    public CL_FingInfoPermission MyPermisson
    {
      set { myPermission.myMethodList = value.myMethodList; }
      get
      {
        return new CL_FingInfoPermission() { myMethodList = myPermission.myMethodList };
      }
    }
    ulong userPermission;
    public ulong UserPermission
    {
      set { userPermission = value; }
      get
      {
        return userPermission;
      }

    }

    public string HostName
    {
      set
      {
        hostName = value;
      }
      get
      {
        return hostName;
      }
    }
  }
}
