using System;
using System.IO;
using System.Windows;

namespace BaseLib
{
    public abstract class AppBase : Application
    {
        #region Variables & Properties

        protected internal static DeveloperContactInfo ContactInfo { get; set; }
        /// <summary>
        /// Текущая папка
        /// </summary>
        protected internal string CurrentDir { get; set; }
        /// <summary>
        /// Папка с данными в профиле пользователя
        /// </summary>
        protected internal string UserDocumentsDir { get; set; }
        /// <summary>
        /// ВСЕ пользователи//Общая папка с приложениями(под ее флагом)
        /// </summary>
        protected internal string CommonAppDir { get; set; }
        
        protected internal string CommonAppDirWithoutVersion { get; set; }

        protected internal string CommonSolbeniaDir { get; set; }

        protected internal CommonProgrammInfo CommonProgInfo { get; set; }

        protected internal Project_features.InitializeInfo InitializeInfo { get; set; }

        protected internal Log ProgLog { get; set; }

        #endregion

        /// <summary>
        /// Определение данных о прогамме, вызывается из конструктора (обязательно описать в конструкторе производного класса)!
        /// </summary>
        protected abstract CommonProgrammInfo CreateCommonProgrammInfo();

        #region Constructors

        static AppBase()
        {
            // Contact Info
            ContactInfo = new DeveloperContactInfo()
            {
                Tel = "+1 555 010 0000",
                Site = "www.vendor.example",
                Email = "support@vendor.example",
                Skype = "vendor.support"
            };
        }

        /// <summary>
        /// Calls an abstract method from the base constructor, so the derived override runs before
        /// the derived class's own field initialisers and constructor body.
        /// </summary>
        public AppBase()
        {
            // Инициализация данных о программе (версия, тип тестовой версии и пр.)
            CommonProgInfo = CreateCommonProgrammInfo();
        }

        public AppBase(string path)
            : this()
        {
            // Set only here; the parameterless constructor leaves all folder paths and ProgLog
            // null.
            CurrentDir = AppDomain.CurrentDomain.BaseDirectory;

            // Формирование строки выпуска (для отображения в имени папки с данными, логами и т.п.)
            string moduleToString = CommonProgInfo.GetTypeModuleToString();
            // Avoids a double space when the module text is empty, e.g. "App" + "" + "" + "v1.0"
            // gives "Appv1.0", while "App" + "Pro" + " " + "v1.0" gives "AppPro v1.0".
            string space = String.IsNullOrEmpty(moduleToString) ? "" : " "; 

            // Получение папки с данными в профиле пользователя
            UserDocumentsDir = GetDocumentDirPath(String.Format("{0}{1}{2}v{3}", path, moduleToString, space, CommonProgInfo.Version));

            // Получение общей папки с данными приложения (в ProgramData)
            CommonAppDir = GetCommonAppDirPath(String.Format("{0}{1}{2}v{3}", path, moduleToString, space, CommonProgInfo.Version));
            // Shares data across versions: no version suffix and no separator space.
            CommonAppDirWithoutVersion = GetCommonAppDirPath(String.Format("{0}{1}", path, moduleToString));

            CommonSolbeniaDir = GetCommonAppDirPath("SOLBENIA");

            // Создаём инстанцию для логирования
            ProgLog = new Log(UserDocumentsDir,"Log");
        }

        #endregion

        protected string GetDocumentDirPath(string DocumentDirName)
        {
            String dirDocData = Path.Combine(Environment.GetEnvironmentVariable("USERPROFILE"), DocumentDirName);

            // Creation errors are ignored; the path is returned even if the folder could not be
            // created.
            try { Directory.CreateDirectory(dirDocData); }
            catch{}

            return dirDocData;
        }

        protected string GetCommonAppDirPath(string DirName)
        {
            String dirCommonAppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), DirName);

            // Создание папки
            FileManager.CreatePublicFolder(dirCommonAppData);

            return dirCommonAppData;
        }

        // Получение папки в которую будут резервироваться БД пользователя
        protected string GetUserDBBakUpDirPath(string DirName)
        {
            String userDocuments = Path.Combine(UserDocumentsDir, DirName);

            // Создание папки
            FileManager.CreatePublicFolder(userDocuments);

            return userDocuments;
        }

        /// <summary>
        /// Получить текущее приложение
        /// </summary>
        public static AppBase CurrentApp
        {
            // Null when Application.Current is not an AppBase or no application is running.
            get { return Current as AppBase; }
        }
    }
}
