using System;

namespace BaseLib.Project_features.ProgramUpdates
{
    // прикрепленная база
    [Serializable]
    public class UpdateInfo
    {
        /// <summary>
        /// Identifies the installation database.
        /// </summary>
        public int InstallationId { get; set; }//айдишник базы данных
        /// <summary>
        /// Type of the installed program.
        /// </summary>
        public int ModuleId { get; set; }//тип установленной программы
        public string ProjectName { get; set; }//тип программы
        public string Version { get; set; }//версия программы
    }
}
