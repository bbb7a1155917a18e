using System;
using BaseLib.Services;
using BaseLib.Project_features;

namespace BaseLib.Project_features.Lexcises
{
    /// <summary>
    /// Ограничение
    /// </summary>
    [Serializable]
    public class Restriction : NotifyPropertyChanged
    {
        /// <summary>
        /// Флаг демо лицензии
        /// </summary>
        public bool IsDemo { get; set; }
        /// <summary>
        /// Флаг привязки к железу
        /// </summary>
        public bool CheckHardwareBinding { get; set; }
        /// <summary>
        /// ID записи RequestInfo
        /// </summary>
        public int LexciseId { get; set; }
        /// <summary>
        /// Дата последнего срока действия лицензии
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// A nullable period length; null means no value is set. No unit is shown beyond the name.
        /// </summary>
        public int? UseDurationPeriodM { get; set; }
        /// <summary>
        /// CPU, MB. Для файл-серверов - версия ключа диска
        /// </summary>
        public string HardwareId { get; set; }
        /// <summary>
        /// Имя компьютера пользователя
        /// </summary>
        public string ComputerName { get; set; }
        /// <summary>
        /// Дата формирования
        /// </summary>
        public DateTime GenerateDate { get; set; }
        /// <summary>
        /// Код языка по умолчанию
        /// </summary>
        public int? DefaultLanguageID { get; set; }

    }
}
