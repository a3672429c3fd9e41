// Licence tools stand-in (stubs/LicenseTools): the program's settings, read from and saved to the
// appSettings of its own .config file.
using System.Configuration;

namespace LicenseTools
{
    public class ConfigurationTools
    {
        private static ConfigurationTools _instance;
        private readonly Configuration _config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        public static ConfigurationTools Instance => _instance ?? (_instance = new ConfigurationTools());

        public string GetConfigurationKey(string key, string defaultValue)
        {
            var entry = _config.AppSettings.Settings[key];
            return entry != null ? entry.Value : defaultValue;
        }

        public void SetConfigurationKey(string key, string value)
        {
            var settings = _config.AppSettings.Settings;
            if (settings[key] != null) settings[key].Value = value;
            else settings.Add(key, value);
        }

        public void SaveConfigurationFile() => _config.Save(ConfigurationSaveMode.Modified);
    }
}
