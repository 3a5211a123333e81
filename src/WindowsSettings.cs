namespace DucoUI
{
    /// <summary>
    /// The settings of the program's windows, kept with the program configuration: each change
    /// is saved to the user's settings file at once.
    /// </summary>
    public class WindowsSettings
    {
        private readonly Duco.DucoConfigurationData configuration;

        public WindowsSettings(Duco.DucoConfigurationData configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>A method missing from a performance is imported from the method collection, rather than created.</summary>
        public bool ImportMissingMethods
        {
            get { return configuration.Get(nameof(ImportMissingMethods), "False") == "True"; }
            set { configuration.Set(nameof(ImportMissingMethods), value.ToString()); }
        }

        public bool ExportXmlIncludesIds
        {
            get { return configuration.Get(nameof(ExportXmlIncludesIds), "False") == "True"; }
            set { configuration.Set(nameof(ExportXmlIncludesIds), value.ToString()); }
        }

        /// <summary>Slow computer or large database: the costly extras of the screens are left out.</summary>
        public bool DisablePerformanceFeatures
        {
            get { return configuration.Get(nameof(DisablePerformanceFeatures), "False") == "True"; }
            set { configuration.Set(nameof(DisablePerformanceFeatures), value.ToString()); }
        }

        public string MapBoxKey
        {
            get { return configuration.Get(nameof(MapBoxKey), ""); }
            set { configuration.Set(nameof(MapBoxKey), value); }
        }
    }
}
