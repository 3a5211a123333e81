namespace DucoUI
{
    /// <summary>
    /// The settings of the program's windows, kept with the program configuration.
    /// </summary>
    public class WindowsSettings
    {
        private readonly Duco.DucoConfigurationData configuration;

        public WindowsSettings(Duco.DucoConfigurationData configuration)
        {
            this.configuration = configuration;
        }
    }
}
