namespace BaseLib.Tree
{
    /// <summary>
    /// Автоматический выбор дочерних узлов
    /// </summary>
    public enum NodeRecursiveSelectType
    {
        /// <summary>
        /// Без автоматического выбора
        /// </summary>
        Normal,
        /// <summary>
        /// Независимый автоматический выбор
        /// </summary>
        Independent,
        /// <summary>
        /// Зависимый автоматический выбор
        /// </summary>
        Dependent
    }
}
