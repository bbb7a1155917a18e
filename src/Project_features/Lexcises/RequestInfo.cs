using System;
using System.Collections.Generic;
using BaseLib.Services;
using BaseLib.OS;

namespace BaseLib.Project_features.Lexcises
{
    /// <summary>
    /// Информация о запросе
    /// </summary>
    [Serializable]
    public class RequestInfo : NotifyPropertyChanged
    {
        /// <summary>
        /// Информация о собранная ос
        /// </summary>
        public List<Parameter> OSInfo { get; set; }
        /// <summary>
        /// Идентификатор материнской платы
        /// </summary>
        public string MotherboardId { get; set; }
        /// <summary>
        /// Идентификатор процессора
        /// </summary>
        public string CpuId { get; set; }
        /// <summary>
        /// Идентификатор продукта
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// Имя компьютера
        /// </summary>
        public string ComputerName { get; set; }
        /// <summary>
        /// Причина обновления
        /// </summary>
        public int Reason { get; set; }
        /// <summary>
        /// Дата генерации
        /// </summary>
        public DateTime GenerateDate { get; set; }


    }

}
