/*
 * Update-service settings, holding a port and an update folder. Defaults are set in the
 * constructor, and the settings are loaded and saved through the generic settings manager for this
 * type.
 */
using System;
using System.IO;

namespace BaseLib.Project_features.ProgramUpdates
{
    [Serializable]
    public class SUS_Settings : ICommonSolbeniaSettings, ICommonAppSettings
    {
        /// <summary>
        /// Excluded from XML serialization; the value is fixed.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string PostfixFileName { get { return "SUS"; } }

        private int _Port;
        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        private string _UpdateFolder;
        public string UpdateFolder
        {
            get { return _UpdateFolder; }
            set { _UpdateFolder = value; }
        }

        public SUS_Settings()
        {
            try
            {
                // The default port is the first free port from 50159 at the time of construction,
                // so two instances built at different times can get different ports. Values set
                // later through the setters replace these defaults.
                Port = AvailablePortManager.GetPortForUpdateService();
                UpdateFolder = GetDefaultPathToUpdatesFolder();
            }
            catch (Exception ex) {
                // After a failure, the members keep 0 or null. The port lookup logs and returns 0
                // itself, so an exception here comes from building the folder path.
                AppManager.WriteLog(ex, "Can't initialize settings!");
            }
        }

        public static SUS_Settings GetCurrentSettings()
        {
            return new CommonSolbeniaSettingsManager<SUS_Settings>().GetSettings();
        }

        public bool Save()
        {
            return new CommonSolbeniaSettingsManager<SUS_Settings>().Save(this);
        }

        public static string GetDefaultPathToUpdatesFolder()
        {
            // Placed under the machine-wide application data folder, not a per-user folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SOLBENIA UPDATES");
        }
    }
}
