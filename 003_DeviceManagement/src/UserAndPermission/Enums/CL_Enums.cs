/*
 * Enumerations shared by the user and permission code: dialog kinds, the condition passed to
 * BRIRARIA_Exception, and method ids.
 */
namespace DeviceManagement.UserAndPermission.Enums
{
    public class CL_Enums
    {
        /// <summary>
        /// No values are given, so Ok is 0 and YesNo is 1.
        /// </summary>
        public enum DialogResultType
        {
            Ok,
            YesNo
        }

        /// <summary>
        /// System is the only member and, at 0, also the default value of the type.
        /// </summary>
        public enum OperatorCondition
        {
            System
        }

        /// <summary>
        /// Method ids of the permission list that PermissionClass turns into mask bits.
        /// </summary>
        public enum MethodId
        {
            /// <summary>
            /// Every member has an explicit value with gaps (1, 3 to 8, 24 to 27, 29 to 32, 40, 50
            /// to 53, 311), so the number identifies a method and member order does not; changing a
            /// value changes which id the member matches.
            /// </summary>
            M_UserCategory_UserArmy = 1,
            M_Monitoring_DeviceManagement = 3,
            M_Monitoring_NotificationMonitoring = 4,
            M_Monitoring_ReportMonitoring = 5,
            M_Monitoring_FloorPlanMonitoring = 6,
            M_Monitoring_SmartphonesMonitoring = 7,
            M_Monitoring_OnlineUsers = 8,
            M_ReportArchive_PersonalRecord = 24,
            M_ReportArchive_RecordsSummary = 25,
            M_ReportArchive_UnusualRecords = 26,
            M_ReportArchive_SoldierPresenceDetails = 27,
            M_DevicesOperation_Sync = 29,
            M_DevicesOperation_Reset = 30,
            M_DevicesOperation_Reboot = 31,
            M_DevicesOperation_Release = 32,
            M_ReportArchive_DeviceDoorTransit = 40,
            M_UserCategory_UserArmy_IfCellPhone = 50,
            M_UserCategory_UserArmy_OtherUserInGroup = 51,
            M_UserCategory_UserArmy_OtherGroupUser = 52,
            M_DevicesOperation_DeviceUpgrade = 53,
            /// <summary>
            /// The one value above 53; it sits last though it is a Monitoring entry.
            /// </summary>
            M_Monitoring_UserMonitoring = 311
        }
    }
}
