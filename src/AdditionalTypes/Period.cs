/*
 * Holds a start and end date and keeps them ordered when they change through the properties. Each
 * setter ignores null unless its nullable flag allows it, skips unchanged values, and moves the
 * other bound when the new value crosses it. A setter that changes its value raises PeriodChanged,
 * RaisePropertyChanged, AfterPeriodChanged and its own bound event, in that order. The SetPeriod,
 * SetFrom and SetToday/Week/Month helpers write the fields directly, then raise PeriodChanged,
 * call RefreshProperties and raise AfterPeriodChanged, without the per-bound events.
 */
using System;

namespace BaseLib.AdditionalTypes {
    /// <summary>
    /// Date range whose start never ends up after its end once both are set; a null end counts as
    /// open and stays open when the start moves.
    /// </summary>
    public class Period : BaseLib.Services.NotifyPropertyChanged {
        private DateTime? _dateFrom;
        private DateTime? _dateTo;
        public event PeriodChangedHandler PeriodChanged;
        public void OnPeriodChanged() { if (PeriodChanged != null) PeriodChanged(this.DateFrom, this.DateTo); }
        public event AfterPeriodChangedHandler AfterPeriodChanged;
        public void OnAfterPeriodChanged() { if (AfterPeriodChanged != null) AfterPeriodChanged(this.DateFrom, this.DateTo); }
        public event DateChangedHandler DateFromChanged;
        public void OnDateFromChanged() { if (DateFromChanged != null) DateFromChanged(); }
        public event DateChangedHandler DateToChanged;
        public void OnDateToChanged() { if (DateToChanged != null) DateToChanged(); }
        /// <summary>
        /// While this is false, the DateFrom setter silently drops a null assignment and
        /// SetFromInfinityToToday does nothing; a bool field starts as false.
        /// </summary>
        private bool _DateFromIsNullable;
        public bool DateFromIsNullable {
            get { return this._DateFromIsNullable; }
            set { this._DateFromIsNullable = value; }
        }
        private bool _DateToIsNullable;
        public bool DateToIsNullable {
            get { return this._DateToIsNullable; }
            set { this._DateToIsNullable = value; }
        }
        public DateTime? DateFrom {
            get { return _dateFrom; }
            set {
                if ((value != null) || DateFromIsNullable) {
                    // Assigning the date already held raises no event at all.
                    if (_dateFrom != value) {
                        _dateFrom = value;
                        // Assigning through the DateTo property lets that setter raise
                        // PeriodChanged, so the else branch avoids raising it twice.
                        if ((value != null) && ((DateTo != null) && (value > DateTo))) DateTo = value.Value;
                        else OnPeriodChanged();
                        // Example: with 1 Mar to 5 Mar, setting DateFrom to 10 Mar first runs the
                        // DateTo setter, which sets the end to 10 Mar and raises its own events;
                        // the DateFrom notifications then follow, so AfterPeriodChanged fires from
                        // both setters.
                        RaisePropertyChanged(() => DateFrom);
                        OnAfterPeriodChanged();
                        OnDateFromChanged();
                    }
                }
            }
        }
        public DateTime? DateTo {
            get { return _dateTo; }
            set {
                if ((value != null) || DateToIsNullable) {
                    if (_dateTo != value) {
                        _dateTo = value;
                        // A null DateFrom stays open here; only a set start later than the new end
                        // is pulled back.
                        if ((value != null) && ((DateFrom != null) && (value < DateFrom))) DateFrom = value.Value;
                        else OnPeriodChanged();
                        RaisePropertyChanged(() => DateTo);
                        OnAfterPeriodChanged();
                        OnDateToChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Uses exact DateTime equality, so two dates on the same day but with different times of
        /// day do not count as one day.
        /// </summary>
        public bool PeriodIsOneDay { get { return ((DateTo != null) && (DateFrom != null) && (DateTo == DateFrom)); } }
        public bool IsDateInCurrentPeriod(DateTime date) {
            // Both bounds are inclusive and a null bound is open; times count, so 5 Mar 14:00 is
            // outside a period ending 5 Mar 00:00.
            return ((DateFrom == null) || (date >= DateFrom)) && ((DateTo == null) || (date <= DateTo));
        }
        /// <summary>
        /// Writes the fields directly, so constructing the object raises no events.
        /// </summary>
        public Period() {
            DateTime date = DateTime.Today;
            _dateFrom = date;
            _dateTo = date;
        }
        public delegate void PeriodChangedHandler(DateTime? startDate, DateTime? endDate);
        /// <summary>
        /// Writes both fields directly, so neither setter's ordering adjustment applies and an end
        /// before the start is kept as given.
        /// </summary>
        public void SetPeriod(DateTime startDate, DateTime endDate) {
            _dateFrom = startDate;
            _dateTo = endDate;
            OnPeriodChanged();
            RefreshProperties();
            OnAfterPeriodChanged();
        }
        public void SetPeriod(int months) {
            DateTime date = DateTime.Today;
            // A negative count reaches back from today, e.g. -3 on 15 May gives 15 Feb to 15 May;
            // zero gives today to today.
            if (months < 0) {
                _dateFrom = date.AddMonths(months);
                _dateTo = date;
            }
            else {
                _dateFrom = date;
                _dateTo = date.AddMonths(months);
            }
            OnPeriodChanged();
            RefreshProperties();
            OnAfterPeriodChanged();
        }
        public delegate void AfterPeriodChangedHandler(DateTime? startDate, DateTime? endDate);
        public delegate void DateChangedHandler();
        /// <summary>
        /// This method and SetFromInfinityToToday act only when the bound they clear is allowed to
        /// be null; otherwise nothing changes and no event fires.
        /// </summary>
        public void SetFromTodayToInfinity() {
            if (DateToIsNullable) {
                _dateFrom = DateTime.Today;
                _dateTo = null;
                OnPeriodChanged();
                RefreshProperties();
                OnAfterPeriodChanged();
            }
        }
        public void SetFromInfinityToToday() {
            if (DateFromIsNullable) {
                _dateFrom = null;
                _dateTo = DateTime.Today;
                OnPeriodChanged();
                RefreshProperties();
                OnAfterPeriodChanged();
            }
        }
        public void SetToday() {
            var today = DateTime.Today;
            SetPeriod(today, today);
        }
        public void SetWeek() {
            var dateFrom = DateTime.Today;
            // Adding 6 days gives 7 days counted inclusively, e.g. 1 Mar to 7 Mar.
            var dateTo = dateFrom.AddDays(6);
            SetPeriod(dateFrom, dateTo);
        }
        public void SetMonth() {
            var dateFrom = DateTime.Today;
            // The end is one day before the same date next month, e.g. 10 Mar gives 9 Apr;
            // AddMonths clamps, so 31 Jan in a non-leap year gives 28 Feb, then 27 Feb.
            var dateTo = dateFrom.AddMonths(1).AddDays(-1);
            SetPeriod(dateFrom, dateTo);
        }
    }
}
