using System;
using System.IO.Compression;
using System.Xml.Serialization;

namespace BaseLib.Project_features.ProgramUpdates {
    /// <summary>
    /// Настойки приложения, которые отвечают за проверку обновлений на SOLBENIA
    /// </summary>
    [Serializable()]
    public class US_Settings  : ICommonAppSettings {
        /// <summary>
        /// Постфикс файла пользовательских настроек
        /// </summary>
        [XmlIgnore()]
        public string PostfixFileName {
            get {
                return "US";
            }
        }

        private bool _NeedUpdate;
        /// <summary>
        /// Defaults to true through the constructor, so a missing settings file means updates are
        /// checked.
        /// </summary>
        public bool NeedUpdate {
            get { return this._NeedUpdate; }
            set { this._NeedUpdate = value; }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public US_Settings() {
            NeedUpdate = true;
        }

        /// <summary>
        /// Получить текущие настройки
        /// </summary>
        /// <returns>Настройки</returns>
        public static US_Settings GetCurrentSettings() {
            // Can return null when the file exists but can't be read.
            return  new CommonAppSettingsManager<US_Settings>().GetSettings();
        }

        /// <summary>
        /// Сохранить настройки
        /// </summary>
        /// <returns>Удалось ли сохранить настройки</returns>
        public bool Save() {
            return  new CommonAppSettingsManager<US_Settings>().Save(this);
        }
    }
}
