using System;

namespace BaseLib.Project_features
{
    /// <summary>
    /// Marked serializable so setup options can be stored and read back with the binary formatter;
    /// every field added here must be serializable too.
    /// </summary>
    [Serializable]
    public class SetupParameters
    {
        /// <summary>
        /// Get or set Setup Language ID
        /// </summary>
        public int SetupLanguageID { get; set; }
    }
}
