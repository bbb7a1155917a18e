namespace BaseLib {
    /// <summary>
    /// Настройки, общие для всех приложений и версий
    /// </summary>
    public interface ICommonSolbeniaSettings : ICommonAppSettings {
    }
}
