using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;

namespace BaseLib.Project_features {
    /// <summary>
    /// Менеджер параметров инсталлятора проекта
    /// </summary>
    public static class SetupParametersManager {
        /// <summary>
        /// Наименование файла с инсталляционными параметрами
        /// </summary>
        public const string SETUP_PARAMETERS_FILE_NAME = "setup_params";

        /// <summary>
        /// Возвращает путь к папки с файлом инсталляционными параметрами
        /// </summary>
        /// <param name="commonAppDataWithProjectNameFolderPath">Путь к папке с данными программ и проекта всех пользователей</param>
        /// <param name="module">Модуль</param>
        /// <param name="version">Версия</param>
        public static string GetSetupParametersFileFolderPath(string commonAppDataWithProjectNameFolderPath, CommonProgrammInfo.TypeModule module, string version)
        {
            // Only puts a space after a module name when there is one. For example, "Name v1.0"
            // for a module, or "v1.0" for None.
            var space = module == CommonProgrammInfo.TypeModule.None ? "" : " ";
            return Path.Combine(commonAppDataWithProjectNameFolderPath, string.Format("{0}{1}v{2}", CommonProgrammInfo.GetTypeModuleToString(module), space, version));
        }

        /// <summary>
        /// Возвращает путь к файлу с инсталляционными параметрами
        /// </summary>
        /// <param name="commonAppDataWithProjectNameFolderPath">Путь к папке с данными программ и проекта всех пользователей</param>
        /// <param name="module">Модуль</param>
        /// <param name="version">Версия</param>
        public static string GetSetupParametersFilePath(string commonAppDataWithProjectNameFolderPath, CommonProgrammInfo.TypeModule module, string version)
        {
            return Path.Combine(GetSetupParametersFileFolderPath(commonAppDataWithProjectNameFolderPath, module, version), SETUP_PARAMETERS_FILE_NAME);
            
        }

        /// <summary>
        /// Сохраняет настроечные параметры в файл в подпапку каталога ProgranData
        /// </summary>
        /// <param name="setupParams">Параметры приложения</param>
        /// <param name="commonAppDataWithProjectNameFolderPath">Путь к папке с данными программ и проекта всех пользователей</param>
        /// <param name="module">Модуль</param>
        /// <param name="version">Версия</param>
        /// <returns>Удалось ли сохранить параметры</returns>
        public static bool SaveSetupParameters(SetupParameters setupParams, string commonAppDataWithProjectNameFolderPath, CommonProgrammInfo.TypeModule module, string version) {
            string folderPath = GetSetupParametersFileFolderPath(commonAppDataWithProjectNameFolderPath, module, version);
            // Fails without writing when the shared folder can't be created.
            if (!FileManager.CreatePublicFolder(folderPath))
                return false;
            var filePath = Path.Combine(folderPath, SETUP_PARAMETERS_FILE_NAME);
            TextWriter textWriter = null;
            try {
                var serializer = new XmlSerializer(typeof(SetupParameters));
                // false overwrites the file rather than appending, so stale XML never follows the
                // new content.
                textWriter = new StreamWriter(filePath, false);
                serializer.Serialize(textWriter, setupParams);
                return true;
            }
            catch (Exception e) {
                AppManager.WriteLog(e, string.Format("Setup parameters saving in file \"{0}\" failed!", filePath));
                return false;
            }
            finally {
                // Closed in finally so the file isn't left locked after a serialization error.
                if (textWriter != null)
                    textWriter.Close();
            }
        }

        /// <summary>
        /// Загружает настроечные параметры
        /// </summary>
        /// <returns>Параметры приложения</returns>
        public static SetupParameters LoadSetupParameters(string commonAppDataWithProjectNameFolderPath, CommonProgrammInfo.TypeModule module, string version) {
            var filePath = GetSetupParametersFilePath(commonAppDataWithProjectNameFolderPath, module, version);
            return LoadSetupParameters(filePath);
        }

        /// <summary>
        /// Загружает настроечные параметры
        /// </summary>
        /// <returns>Параметры приложения</returns>
        public static SetupParameters LoadSetupParametersForCurrentApp() {
            // Reads from the running app's common folder instead of building the module and
            // version path.
            var filePath = Path.Combine(AppManager.CommonAppDir, SETUP_PARAMETERS_FILE_NAME);
            return LoadSetupParameters(filePath);
        }

        private static SetupParameters LoadSetupParameters(string path) {
            // A missing file returns null, the same as a corrupt one, so callers can't tell the
            // two apart.
            if (!File.Exists(path))
                return null;
            FileStream fileStream = null;
            try {
                fileStream = File.OpenRead(path);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(SetupParameters));
                SetupParameters setupParams = (SetupParameters)xmlSerializer.Deserialize(fileStream);
                return setupParams;
            }
            catch (Exception e) {
                AppManager.WriteLog(e, "Can't deserialize SetupParameters!");
                // Logged, then null returned, so the caller decides what to use instead.
                return null;
            }
            finally {
                if (fileStream != null)
                    fileStream.Close();
            }
        }
    }
}
