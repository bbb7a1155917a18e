/*
 * Serializable holder for startup values: the OpenKey string, module and installation ids, and a
 * development-mode flag. CommonAppSettingsManager reads that flag through
 * AppManager.InitializeInfo to choose the Debug settings file name.
 */
namespace BaseLib.Project_features {
    [System.Serializable]
    public class InitializeInfo {
        //Открытый ключ
        private string _OpenKey;
        //Идентификатор модуля
        private int _ModuleId;
        //Идентификатор установки
        private int _InstallationId;
        //Это девелоперский режим?
        private bool _IsDevelopmentMode;
        public string OpenKey {
            get { return this._OpenKey; }
            set { this._OpenKey = value; }
        }
        public int ModuleId {
            get { return this._ModuleId; }
            set { this._ModuleId = value; }
        }
        public int InstallationId {
            get { return this._InstallationId; }
            set { this._InstallationId = value; }
        }
        public bool IsDevelopmentMode {
            get { return this._IsDevelopmentMode; }
            set { this._IsDevelopmentMode = value; }
        }
    }
}
