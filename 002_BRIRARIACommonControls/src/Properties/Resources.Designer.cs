namespace BRIRARIA.Common.Controls.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("BRIRARIA.Common.Controls.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Drawing.Bitmap close36x36 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("close36x36", Culture);

        internal static global::System.Drawing.Bitmap Pix_Office_010 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Pix_Office_010", Culture);
    }
}
