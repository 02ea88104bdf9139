/*
 * Packs lists of permission method ids into 64-bit masks and checks the logged-in user's mask.
 * GetPermissionString walks each PermissionObjet in the shared dictionary, sets one bit per
 * recognised id, and stores the mask encrypted with the object's Id as key.
 * ConnectionClass.SetPermission decrypts that form into CL_Variable.MainUser.UserPermission at
 * login, and IsValidUser tests a PermissionsEnum value against it, so it gives meaningful answers
 * only after Login has succeeded.
 */
using System;
using System.Collections.Generic;

namespace DeviceManagement.Classes
{
    static class PermissionClass
    {
        private static System.Data.SqlClient.SqlConnection _sqlConnection;
        private static System.Data.SqlClient.SqlCommand _sqlCommand;
        private static Dictionary<int, PermissionObjet> _permissionDictionary;
        private static System.Data.DataSet _tempDataSet;
        private static System.Data.SqlClient.SqlDataAdapter _tempDataAdapter;

        /// <summary>
        /// Bits are grouped by area: monitoring 63 to 58, report archive 47 to 43, device
        /// operations 31 to 27, and user category and online users 15, 14, 13, 7 and 6. Ids without
        /// a case add nothing, and a repeated id sets the same bit again. Example: Sync and Reboot
        /// give 2^31 + 2^29 = 2684354560, stored as the encrypted string "2684354560". Any
        /// exception returns false, with objects processed so far already updated.
        /// </summary>
        private static bool GetPermissionString()
        {
            try
            {
                UInt64 tempResult = 0;
                foreach (PermissionObjet item in _permissionDictionary.Values)
                {
                    // The mask restarts at zero for each object, so an empty PermissionList stores
                    // an encrypted "0".
                    tempResult = 0;
                    foreach (int i in item.PermissionList)
                    {
                        switch (i)
                        {
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_Monitoring_DeviceManagement:
                                // Math.Pow returns a double; powers of two up to 2^63 are exact in
                                // a double, so the cast to UInt64 yields the single intended bit.
                                tempResult = tempResult | (UInt64)Math.Pow(2, 63);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_Monitoring_UserMonitoring:                                
                                tempResult = tempResult | (UInt64)Math.Pow(2, 62);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_Monitoring_NotificationMonitoring:                                
                                tempResult = tempResult | (UInt64)Math.Pow(2, 61);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_Monitoring_ReportMonitoring:                                
                                tempResult = tempResult | (UInt64)Math.Pow(2, 60);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_Monitoring_FloorPlanMonitoring:                                
                                tempResult = tempResult | (UInt64)Math.Pow(2, 59);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_Monitoring_SmartphonesMonitoring:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 58);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_ReportArchive_PersonalRecord:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 47);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_ReportArchive_RecordsSummary:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 46);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_ReportArchive_UnusualRecords:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 45);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_ReportArchive_SoldierPresenceDetails:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 44);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_ReportArchive_DeviceDoorTransit:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 43);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_DevicesOperation_Sync:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 31);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_DevicesOperation_Reset:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 30);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_DevicesOperation_Reboot:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 29);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_DevicesOperation_Release:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 28);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_DevicesOperation_DeviceUpgrade:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 27);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_UserCategory_UserArmy_IfCellPhone:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 15);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_UserCategory_UserArmy_OtherUserInGroup:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 14);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_UserCategory_UserArmy_OtherGroupUser:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 13);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_UserCategory_UserArmy: //باید یوزر در یک گروه باشد
                                tempResult = tempResult | (UInt64)Math.Pow(2, 7);
                                break;
                            case (int)UserAndPermission.Enums.CL_Enums.MethodId.M_Monitoring_OnlineUsers:
                                tempResult = tempResult | (UInt64)Math.Pow(2, 6);
                                break;
                        }
                    }
                    // The key is the object's Id as a decimal string, the same form SetPermission
                    // uses with the user's account id.
                    item.PermissionString = UserAndPermission.Utility.CL_Tools.Encrypt(tempResult.ToString(), item.Id.ToString());
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True when the enum value shares at least one bit with the user's mask; a value with
        /// several bits passes if any one of them is granted, and a zero value always fails.
        /// </summary>
        public static bool IsValidUser(PermissionsEnum methodId)
        {
            if(((ulong) methodId & UserAndPermission.Variables.CL_Variable.MainUser.UserPermission) != 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Input and output of GetPermissionString: Id is the encryption key, PermissionList holds
    /// MethodId values and PermissionString receives the encrypted mask.
    /// </summary>
    public class PermissionObjet
    {
        public long Id;
        public List<int> PermissionList;
        public string PermissionString;

        public PermissionObjet()
        {
            Id = 0;
            PermissionList = new List<int>();
            PermissionString = string.Empty;
        }
    }
}
