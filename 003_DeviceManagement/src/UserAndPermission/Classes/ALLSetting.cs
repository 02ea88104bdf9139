using DeviceManagement.Properties;

namespace DeviceManagement.UserAndPermission.Classes
{
    /// <summary>
    /// The connection values of the session. The database name, server, user and (Encrypt2 form)
    /// password are read from and written to Settings, so what the server dialog saves is what
    /// the next connection test uses.
    /// </summary>
    public static class ALLSetting
    {
        public static string MainDbName
        {
            get { return Settings.Default.DatabaseName; }
            set { Settings.Default.DatabaseName = value; }
        }

        public static string DBPassword
        {
            get { return Settings.Default.Password; }
            set { Settings.Default.Password = value; }
        }

        public static string DBServerName
        {
            get { return Settings.Default.ServerName; }
            set { Settings.Default.ServerName = value; }
        }

        public static string DBUserName
        {
            get { return Settings.Default.UserName; }
            set { Settings.Default.UserName = value; }
        }

        public static string IntegratedSecurity = string.Empty;
        public static string MultipleActiveResultSets = string.Empty;
        /// <summary>
        /// The user name the login window starts with.
        /// </summary>
        public static string UserName = string.Empty;
        public static string UserPassword;
        /// <summary>
        /// Milliseconds before an OK message closes by itself.
        /// </summary>
        public static int MessageDelay = 3000;
    }
}
