namespace BaseLib.Tree
{
    /// <summary>
    /// Можно ли выбрать узел
    /// </summary>
    public enum NodeSelectType
    {
        Normal,
        /// <summary>
        /// Узел нельзя выбрать
        /// </summary>
        Disabled
    }
}
