namespace DeviceManagement.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// Mono's settings provider writes a setting that was never assigned as an empty value,
        /// so every setting is assigned its own value before saving.
        /// </summary>
        public override void Save()
        {
            foreach (System.Configuration.SettingsProperty property in Properties)
            {
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }
    }
}
