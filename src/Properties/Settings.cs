namespace MEdiaSpaceOffice.Properties
{
    internal sealed partial class Settings
    {
        public Settings()
        {
            // Mono's Save writes a setting still at its default as empty: set each one so that it is written
            foreach (System.Configuration.SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
        }
    }
}
