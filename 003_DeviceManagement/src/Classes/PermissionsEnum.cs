using System;

namespace DeviceManagement.Classes
{
    /// <summary>
    /// One bit per permission of a user's or group's 64-bit mask. The five groups are the bytes
    /// FrmUserPermission masks (see PermissionGroups); the bits of the first four groups and of
    /// bits 7 and 6 are those PermissionClass assigns to its method ids. Each name is a
    /// MainResource key.
    /// </summary>
    [Flags]
    public enum PermissionsEnum : ulong
    {
        // Monitoring
        DeviceManagement = 1UL << 63,
        UserMonitoring = 1UL << 62,
        NotificationMonitoring = 1UL << 61,
        ReportMonitoring = 1UL << 60,
        FloorPlanMonitoring = 1UL << 59,
        SmartphonesMonitoring = 1UL << 58,
        // ReportArchive
        PersonalRecord = 1UL << 47,
        RecordsSummary = 1UL << 46,
        UnusualRecords = 1UL << 45,
        SoldierPresenceDetails = 1UL << 44,
        DeviceDoorTransit = 1UL << 43,
        // DevicesOperation
        Sync = 1UL << 31,
        Reset = 1UL << 30,
        Reboot = 1UL << 29,
        Release = 1UL << 28,
        DeviceUpgrade = 1UL << 27,
        // UserCategory
        IfCellPhone = 1UL << 15,
        OtherUserInGroup = 1UL << 14,
        OtherGroupUser = 1UL << 13,
        EditAccess = 1UL << 12,
        AddUsers = 1UL << 11,
        EditUsers = 1UL << 10,
        DeleteUsers = 1UL << 9,
        // General
        UserArmy = 1UL << 7,
        OnlineUsers = 1UL << 6,
        AddDefinePerson = 1UL << 5,
        EditDefinePerson = 1UL << 4,
        DeleteDefinePerson = 1UL << 3
    }
}
