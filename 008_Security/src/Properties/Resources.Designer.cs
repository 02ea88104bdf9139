namespace Security.Properties
{
    /// <summary>
    /// Strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Security.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string Re_SetName => ResourceManager.GetString("Re_SetName", Culture);

        internal static string Re_SetUserNamePassword => ResourceManager.GetString("Re_SetUserNamePassword", Culture);

        internal static string Re_Contain => ResourceManager.GetString("Re_Contain", Culture);

        internal static string Re_NotContain => ResourceManager.GetString("Re_NotContain", Culture);
    }
}
