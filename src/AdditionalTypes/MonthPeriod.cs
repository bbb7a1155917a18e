/*
 * Holds a year and month and derives the first and last calendar day of that month from them.
 * Changes made through the Year and Month setters each raise PeriodChanged with the new date
 * range, followed by property notifications for the changed value and both derived dates.
 * SetDisplayYearAndMonth writes both fields before notifying, and can skip PeriodChanged.
 */
using System;
using BaseLib.Services;

namespace BaseLib.AdditionalTypes
{
    /// <summary>
    /// Месяц, для которого отображается календарь
    /// </summary>
    public class MonthPeriod : NotifyPropertyChanged
    {
        public delegate void PeriodChangedHandler(DateTime dateFrom, DateTime dateTo);
        /// <summary>
        /// Событие изменения периода
        /// </summary>
        public event PeriodChangedHandler PeriodChanged;
        /// <summary>
        /// Вызов события PeriodChanged
        /// </summary>
        public void OnPeriodChanged()
        {
            if (PeriodChanged != null)
                PeriodChanged(FirstDayOfMonth,LastDayOfMonth);
        }


        private int _year;
        /// <summary>
        /// Год
        /// </summary>
        public int Year
        {
            get { return _year; }
            set 
            { 
                _year = value;
                // Because this fires after only one field changes, setting Year and then Month
                // reports an intermediate range. For example, going from January 2023 to December
                // 2024 first reports January 2024.
                OnPeriodChanged();
                RaisePropertyChanged(()=>Year);
                RaisePropertyChanged(()=>FirstDayOfMonth);
                RaisePropertyChanged(()=>LastDayOfMonth);
            }
        }


        private int _month;
        /// <summary>
        /// Месяц
        /// </summary>
        public int Month
        {
            get { return _month; }
            set 
            {
                _month = value; 
                OnPeriodChanged();
                RaisePropertyChanged(()=>Month);
                RaisePropertyChanged(()=>FirstDayOfMonth);
                RaisePropertyChanged(()=>LastDayOfMonth);
            }
        }


        public MonthPeriod()
        {
            var now = DateTime.Today;
            // The constructors write the fields directly, so no events fire during construction.
            _year = now.Year;
            _month = now.Month;
        }

        public MonthPeriod(DateTime day)
        {
            _year = day.Year;
            _month = day.Month;
        }
        /// <summary>
        /// Дата первого дня
        /// </summary>
        public DateTime FirstDayOfMonth
        {
            get
            {
                return new DateTime(Year, Month, 1);
            }
        }
        /// <summary>
        /// Дата последнего дня
        /// </summary>
        public DateTime LastDayOfMonth
        {
            get
            {
                // For Year 2024 and Month 2, DaysInMonth returns 29, so the result is 29 February
                // 2024. A Month outside 1–12 makes both derived properties throw.
                return new DateTime(Year, Month, DateTime.DaysInMonth(Year,Month));
            }
        }

        /// <summary>
        /// Установить отображения год и месяц
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="reloadData">Перезагрузка данных</param>
        public void SetDisplayYearAndMonth(int year, int month, bool reloadData = true)
        {
            // Both fields are set before any notification, so handlers only ever see a consistent
            // pair. With reloadData false, PeriodChanged is skipped, but bindings are still
            // refreshed.
            _month=month;
            _year=year;
            if (reloadData)
                OnPeriodChanged();
            RaisePropertyChanged(()=>Year);
            RaisePropertyChanged(()=>Month);
            RaisePropertyChanged(()=>FirstDayOfMonth);
            RaisePropertyChanged(()=>LastDayOfMonth);
        }
    }
}
