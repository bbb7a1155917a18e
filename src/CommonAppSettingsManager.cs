/*
 * Loads and saves a TSettings object as XML in an application folder. The constructor builds the
 * file name from the PostfixFileName of a fresh TSettings, and _SettingsFilePath joins it with the
 * folder from GetPath, adding a Debug prefix in development mode. GetSettings and Save log
 * failures through AppManager.WriteLog instead of throwing. The derived manager overrides both the
 * folder and the path, using a folder under common application data and no prefix.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;

namespace BaseLib {
    /// <summary>
    /// Менеджер настроек общих пользовательских приложения
    /// </summary>
    public class CommonAppSettingsManager<TSettings>
        where TSettings : ICommonAppSettings, new() {
        /// <summary>
        /// Наименование файла с пользовательскими настройками
        /// </summary>
        protected readonly string SETTINGS_FILE_NAME;

        /// <summary>
        /// Путь к файлу с настройками
        /// </summary>
        protected virtual string _SettingsFilePath {
            get {
                // Postfix "US", for example, gives DebugUserSettingsUS.xml in development mode and
                // UserSettingsUS.xml otherwise, so the two modes read and write separate files.
                if (AppManager.InitializeInfo.IsDevelopmentMode)
                    return Path.Combine(GetPath(), "Debug" + SETTINGS_FILE_NAME);
                else
                    return Path.Combine(GetPath(), SETTINGS_FILE_NAME);
            }
        }

        /// <summary>
        /// Возвращает путь к папке с файлом настроек
        /// </summary>
        protected virtual string GetPath() {
            return AppManager.CommonAppDirWithoutVersion;
        }

        /// <summary>
        /// Загружает общие настройки пользователя приложения
        /// </summary>
        /// <returns>Общие параметры пользователя приложения</returns>
        public TSettings GetSettings() {
            string path = _SettingsFilePath;
            // A missing file yields fresh defaults from the parameterless constructor, but a file
            // that cannot be read or deserialized yields default(TSettings), which is null when
            // TSettings is a class.
            if (!File.Exists(path)) {
                return new TSettings();
            }
            FileStream fileStream = null;
            try {
                fileStream = File.OpenRead(path);
                XmlSerializer serializer = new XmlSerializer(typeof(TSettings));
                TSettings settings = (TSettings)serializer.Deserialize(fileStream);
                return settings;
            }
            catch (Exception e) {
                AppManager.WriteLog(e,
                    String.Format("Can't deserialized common application settings ({0}) from file {1}!",
                    typeof(TSettings).ToString(), path));
            }
            finally {
                // The finally block closes the stream on the success path too, after the return
                // value inside try is taken.
                if (fileStream != null)
                    fileStream.Close();
            }
            return default(TSettings);
        }
        /// <summary>
        /// Сохраняет пользовательские настройки
        /// </summary>
        /// <param name="settings">Пользовательская настройка</param>
        /// <returns>Удалось ли сохранить настройки</returns>
        public bool Save(TSettings settings) {
            TextWriter textWriter = null;
            var path = _SettingsFilePath;
            try {
                XmlSerializer serializer = new XmlSerializer(typeof(TSettings));
                // The false argument overwrites an existing file instead of appending to it.
                textWriter = new StreamWriter(path, false);
                serializer.Serialize(textWriter, settings);
                return true;
            }
            catch (Exception e) {
                AppManager.WriteLog(e,
                    String.Format("Can't save common application settings ({0}) to file {1}!",
                    typeof(TSettings).ToString(), path));
                return false;
            }
            finally {
                if (textWriter != null)
                    textWriter.Close();
            }
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        public CommonAppSettingsManager() {
            // A TSettings is created only to read its PostfixFileName; SETTINGS_FILE_NAME is fixed
            // here and is used by both the base and the derived path properties.
            const string USER_SETTINGS_FILE_NAME_TEMPLATE = "UserSettings{0}.xml";
            TSettings settings = new TSettings();
            SETTINGS_FILE_NAME = String.Format(USER_SETTINGS_FILE_NAME_TEMPLATE, settings.PostfixFileName);
        }
    }


    /// <summary>
    /// Менеджер настроек общих пользовательских приложения
    /// </summary>
    public class CommonSolbeniaSettingsManager<TSettings> :
        CommonAppSettingsManager<TSettings>
        where TSettings : ICommonSolbeniaSettings, new() {
        /// <summary>
        /// Возвращает путь к папке с файлом настроек
        /// </summary>
        protected override string GetPath() {
            // This runs on every read of the settings path, so each GetSettings or Save call
            // passes through CreatePublicFolder; its return value is not checked.
            string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SOLBENIA", "Settings");
            FileManager.CreatePublicFolder(folderPath);
            return folderPath;
        }

        /// <summary>
        /// Путь к файлу с настройками
        /// </summary>
        protected override string _SettingsFilePath {
            // Unlike the base property, no Debug prefix is added, so development and normal runs
            // share one file.
            get {
                return Path.Combine(GetPath(), SETTINGS_FILE_NAME);
            }
        }
    }
}
