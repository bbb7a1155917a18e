/*
 * Tests Period and MonthPeriod: how the two dates are kept in order, where null dates are allowed,
 * the preset ranges, and the PeriodChanged and PropertyChanged events. Today is taken once for the
 * whole class.
 */
using System;
using System.Collections.Generic;
using BaseLib.AdditionalTypes;
using Xunit;

namespace BaseLib.Tests
{
    public class PeriodTests
    {
        static readonly DateTime Today = DateTime.Today;

        [Fact]
        public void DatesKeepTheirOrderRaisingOneChange()
        {
            var period = new Period();
            int changes = 0;
            period.PeriodChanged += (from, to) => changes++;

            // Moving the start past the end pulls the end to the same date, and only one
            // PeriodChanged is raised for both changes.
            period.DateFrom = Today.AddDays(5);
            Assert.Equal(Today.AddDays(5), period.DateTo);
            Assert.Equal(1, changes);

            // In the same way, moving the end before the start pulls the start back to it.
            period.DateTo = Today.AddDays(-2);
            Assert.Equal(Today.AddDays(-2), period.DateFrom);
            Assert.Equal(2, changes);
        }

        [Fact]
        public void OpenEndStaysOpenWhenTheStartMoves()
        {
            var period = new Period { DateToIsNullable = true };
            period.SetFromTodayToInfinity();

            // With a nullable end, a null end means no end date and stays null when the start
            // moves.
            period.DateFrom = Today.AddDays(3);

            Assert.Equal(Today.AddDays(3), period.DateFrom);
            Assert.Null(period.DateTo);
        }

        [Fact]
        public void NullOnlyWhereNullable()
        {
            var period = new Period();
            period.DateFrom = null;
            period.DateTo = null;
            // Where null is not allowed, assigning null falls back to today.
            Assert.Equal(Today, period.DateFrom);
            Assert.Equal(Today, period.DateTo);

            period.DateFromIsNullable = period.DateToIsNullable = true;
            period.DateFrom = null;
            period.DateTo = null;
            Assert.Null(period.DateFrom);
            Assert.Null(period.DateTo);
        }

        [Fact]
        public void DateInPeriodWithOpenEnds()
        {
            var period = new Period { DateFromIsNullable = true, DateToIsNullable = true };

            // A new period covers today only, so tomorrow lies outside it.
            Assert.True(period.IsDateInCurrentPeriod(Today));
            Assert.False(period.IsDateInCurrentPeriod(Today.AddDays(1)));
            period.DateTo = null;
            // A null end removes the upper bound, while the start still limits the range from
            // below.
            Assert.True(period.IsDateInCurrentPeriod(Today.AddYears(10)));
            Assert.False(period.IsDateInCurrentPeriod(Today.AddDays(-1)));
            period.DateFrom = null;
            // A null start removes the lower bound as well.
            Assert.True(period.IsDateInCurrentPeriod(Today.AddYears(-10)));
        }

        [Fact]
        public void PresetRanges()
        {
            var period = new Period();
            // SetPeriod(-3) runs from three months back to today.
            period.SetPeriod(-3);
            Assert.Equal(Today.AddMonths(-3), period.DateFrom);
            Assert.Equal(Today, period.DateTo);

            period.SetWeek();
            Assert.Equal(Today, period.DateFrom);
            // SetWeek covers seven days including today: today to today + 6.
            Assert.Equal(Today.AddDays(6), period.DateTo);

            period.SetMonth();
            // SetMonth ends one day before the same date next month. For example, starting on 15
            // January, it ends on 14 February.
            Assert.Equal(Today.AddMonths(1).AddDays(-1), period.DateTo);

            period.SetFromTodayToInfinity();
            // Without a nullable end, SetFromTodayToInfinity still sets some end date; a null end
            // needs DateToIsNullable.
            Assert.NotNull(period.DateTo);
            period.DateToIsNullable = true;
            period.SetFromTodayToInfinity();
            Assert.Equal(Today, period.DateFrom);
            Assert.Null(period.DateTo);
        }

        [Fact]
        public void MonthPeriodDaysAndEvents()
        {
            var month = new MonthPeriod(new DateTime(2024, 2, 10));
            Assert.Equal(new DateTime(2024, 2, 1), month.FirstDayOfMonth);
            // February 2024 is a leap month, so its last day is the 29th.
            Assert.Equal(new DateTime(2024, 2, 29), month.LastDayOfMonth);

            var periods = new List<DateTime>();
            var names = new List<string>();
            month.PeriodChanged += (from, to) => periods.Add(to);
            month.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            month.Year = 2023;
            month.Month = 4;
            // The year change keeps February, giving 28 February 2023. The month change then gives
            // 30 April. Each raises PeriodChanged with the new last day.
            Assert.Equal(new[] { new DateTime(2023, 2, 28), new DateTime(2023, 4, 30) }, periods);
            Assert.Contains("Year", names);
            Assert.Contains("Month", names);

            names.Clear();
            // Passing false suppresses PeriodChanged, so the count stays at 2, but PropertyChanged
            // for LastDayOfMonth is still raised.
            month.SetDisplayYearAndMonth(2025, 1, false);
            Assert.Equal(2, periods.Count);
            Assert.Contains("LastDayOfMonth", names);
            Assert.Equal(new DateTime(2025, 1, 31), month.LastDayOfMonth);
        }
    }
}
