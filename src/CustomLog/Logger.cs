using System;
using System.IO;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace BaseLib.CustomLog {
    /// <summary>
    /// Обобщённый класс для для создания журнала регистрации на основе пользовательского подкласса 
    /// </summary>
    /// <typeparam name="T">Пользовательский подкласс CustomLog</typeparam>
    public class Logger<T> where T : CustomLog, new() {
        /// <summary>
        /// Каталог для ведения журнала регистрации
        /// </summary>
        private static string LogDir = GetDocumentDirPath(AppManager.UserDocumentsDir);

        /// <summary>
        /// Инициализация журнала 
        /// </summary>
        private static Log _Logger = new Log(LogDir, "Log");

        /// <summary>
        /// Произвести регистрацию Exception
        /// </summary>
        /// <param name="e">Ошибка</param>
        /// <param name="message">Сообщение</param>
        public static void LogExeption(Exception e, string message) {
            _Logger.Write(e, message);
        }

        /// <summary>
        /// Зарегистрировать сообщение
        /// </summary>
        /// <param name="message">Сообщение</param>
        public static void LogMessage(string message) {
            _Logger.Write(message);
        }

        /// <summary>
        /// Открывает каталог с журналом регистрации
        /// </summary>
        public static void OpenLogDir()
        {
            // Missing folder and launch failures are ignored, since this only opens a folder for
            // viewing.
            if (!Directory.Exists(LogDir))
                return; // Каталог недоступен
            try {
                ProcessStartInfo parameterBlock = new ProcessStartInfo(LogDir);
                Process process = new Process();
                process.StartInfo = parameterBlock;
                process.Start();
            } catch (Exception e) {
                // Не удалось запустить обработчик установленный по умолчанию для каталога
            }
        }

        /// <summary>
        /// Получить путь к каталогу Documents
        /// </summary>
        /// <param name="DocumentDirName">Имя директории с документами</param>
        protected static string GetDocumentDirPath(string DocumentDirName) {
            string userPath = Environment.GetEnvironmentVariable("USERPROFILE");
            // Built as USERPROFILE, then DocumentDirName, then the subfolder that T supplies;
            // creation errors are swallowed, so the path may not exist.
            string LogDir = Path.Combine(userPath, DocumentDirName, new T().GetSubFolderName());
            try {
                Directory.CreateDirectory(LogDir);
            } catch (Exception e) {
                // Что-то пошло не так, не удалось создать каталог
            }
            return LogDir;
        }
    }
}
