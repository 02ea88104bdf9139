namespace DeviceManagement.UserAndPermission.Enums
{
    /// <summary>
    /// What FrmUserPermission is doing; it sets its buttons from this.
    /// </summary>
    public enum FormStatus
    {
        Unknown,
        ViewUsers,
        AddUser,
        EditUser,
        DeleteUser,
        ViewGroups,
        AddGroup,
        EditGroup,
        DeleteGroup,
        ViewPermissions,
        EditPermissions
    }

    public enum Permissionmode
    {
        UserPermission,
        GroupPermission
    }

    public enum TabType
    {
        User,
        Group
    }

    /// <summary>
    /// The permission groups, in the order of FrmUserPermission's five byte masks (highest byte
    /// first); each name is a MainResource key.
    /// </summary>
    public enum PermissionGroups
    {
        Monitoring,
        ReportArchive,
        DevicesOperation,
        UserCategory,
        General
    }
}
