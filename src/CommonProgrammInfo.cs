namespace BaseLib
{
    /// <summary>
    /// Program info that an application returns from AppBase.CreateCommonProgrammInfo().
    /// </summary>
    public class CommonProgrammInfo
    {
        /// <summary>
        /// Program module; its name is part of the data folders' names, e.g. "AppPro v1.0".
        /// </summary>
        public enum TypeModule
        {
            None,
            Pro
        }

        public ProgramVersion Version { get; set; }

        public TypeModule Module { get; set; }

        /// <summary>
        /// Module text for folder names: empty for None, the module's name otherwise.
        /// </summary>
        public static string GetTypeModuleToString(TypeModule module)
        {
            return module == TypeModule.None ? "" : module.ToString();
        }

        public string GetTypeModuleToString()
        {
            return GetTypeModuleToString(Module);
        }
    }
}
