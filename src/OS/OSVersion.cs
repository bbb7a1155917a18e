namespace BaseLib.OS
{
    /// <summary>
    /// Версия ОС, которую определяет CurrentOS
    /// </summary>
    public enum OSVersion
    {
        WXP,
        WServer2003,
        WServer2003R2,
        WVista,
        WServer2008,
        W7,
        WServer2008R2,
        W8,
        WServer2012,
        W8_1,
        WServer2012R2,
        Other
    }
}
