namespace DeviceManagement.Enumes
{
    /// <summary>
    /// Which window holds an open clock (see ClockOwnerList).
    /// </summary>
    public enum OwnerType
    {
        None,
        ManagementForm
    }
}
