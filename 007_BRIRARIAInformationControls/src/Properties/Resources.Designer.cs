namespace BRIRARIA.Information.Controls.Properties
{
    /// <summary>
    /// Images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("BRIRARIA.Information.Controls.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Drawing.Bitmap no_photo => (global::System.Drawing.Bitmap)ResourceManager.GetObject("no_photo", Culture);
    }
}
