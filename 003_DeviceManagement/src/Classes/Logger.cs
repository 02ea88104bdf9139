namespace DeviceManagement.Classes
{
    /// <summary>
    /// Switch for the program's logging, turned on at start-up.
    /// </summary>
    public static class Logger
    {
        public static bool Enable { get; set; }
    }
}
