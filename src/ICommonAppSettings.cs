namespace BaseLib {
    /// <summary>
    /// Общие пользовательские настройки приложения
    /// </summary>
    public interface ICommonAppSettings {
        /// <summary>
        /// Постфикс файла пользовательских настроек, e.g. "US" gives "UserSettingsUS.xml"
        /// </summary>
        string PostfixFileName { get; }
    }
}
