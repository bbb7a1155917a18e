/*
 * Gives static, app-wide access to the running application's folders, program info, log and
 * contact details by forwarding each getter to AppBase.CurrentApp. It also keeps the logged-in
 * user in its own static property. CurrentApp is Application.Current cast with as, so these
 * forwarding members need the running Application to derive from AppBase; otherwise the cast
 * yields null and the access throws.
 */
using System;

namespace BaseLib
{
    /// <summary>
    /// App Manager. 
    /// Использование: AppManager.WriteLog(), ...
    /// </summary>
    public static class AppManager
    {
        /// <summary>
        /// Контакты разработчика.
        /// </summary>
        public static DeveloperContactInfo ContactInfo 
        {
            // Reads AppBase's static property, so it works without an application instance;
            // touching it runs AppBase's static constructor, which fills the contact data.
            get { return AppBase.ContactInfo; }
        }

        public static string CurrentDir
        {
            get { return AppBase.CurrentApp.CurrentDir; }
        }

        /// <summary>
        /// Путь к папке профиля пользователя\XXX (XXX -имя приложения)
        /// </summary>
        public static string UserDocumentsDir
        {
            get { return AppBase.CurrentApp.UserDocumentsDir; }
        }

        public static string CommonAppDir
        {
            get { return AppBase.CurrentApp.CommonAppDir; }
        }

        public static string CommonAppDirWithoutVersion
        {
            get { return AppBase.CurrentApp.CommonAppDirWithoutVersion; }
        }

        public static string CommonSolbeniaDir
        {
            get { return AppBase.CurrentApp.CommonSolbeniaDir; }
        }
    
        public static CommonProgrammInfo CommonInfo
        {
            get { return AppBase.CurrentApp.CommonProgInfo; }
        }

        public static Project_features.InitializeInfo InitializeInfo
        {
            // Neither AppBase constructor assigns InitializeInfo, so it returns null until
            // something sets it.
            get { return AppBase.CurrentApp.InitializeInfo; }
        }

        public static string CurrentLogFilePath
        {
            // ProgLog, like the directory properties, is only assigned by the AppBase constructor
            // that takes a path; with the parameterless constructor it stays null.
            get { return AppBase.CurrentApp.ProgLog.CurrentLogFilePath; }
        }

        public static string CurrentLogDir
        {
            get { return AppBase.CurrentApp.ProgLog.CurrentLogDirPath; }
        }
        
        /// <summary>
        /// Static and independent of the application instance: null until UserLogin, and null again
        /// after UserLogout.
        /// </summary>
        public static AppUser CurrentUser { get; private set; }

        #region Methods

        /// <summary>
        /// Записать текст в лог-файл.
        /// </summary>
        /// <param name="text">текст</param>
        public static void WriteLog(string text)
        {
            AppBase.CurrentApp.ProgLog.Write(text);
        }

        /// <summary>
        /// Записать в лог-файл данные о случившемся исключении.
        /// </summary>
        /// <param name="exc">исключение</param>
        /// <param name="comments">комментарии к исключению</param>
        public static void WriteLog(Exception exc, string comments = null)
        {
            AppBase.CurrentApp.ProgLog.Write(exc, comments);
        }

        /// <summary>
        /// Открыть папку с лог-файлами.
        /// </summary>
        public static void OpenLogDir()
        {
            AppBase.CurrentApp.ProgLog.OpenLogDir();
        }

        #endregion
        #region Login/Logout

        public static void UserLogin(AppUser currentUser)
        {
            CurrentUser = currentUser;
        }

        public static void UserLogout()
        {
            CurrentUser = null;
        }

        #endregion
    }
}
