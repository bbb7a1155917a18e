/*
 * Tests Time's normalisation, text form, addition and rounding, and how TimePeriod lists are
 * joined.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace BaseLib.Tests
{
    public class TimeTests
    {
        [Fact]
        public void TimeNormalisesAndPrints()
        {
            // Minutes above 59 carry into hours: 2:75 becomes 3:15.
            var time = new Time(2, 75);

            Assert.Equal(3, time.HourValue);
            Assert.Equal(15, time.MinuteValue);
            Assert.Equal("3:15", time.ToString());
            // Minutes are padded to two digits, hours are not.
            Assert.Equal("9:05", new Time(9, 5).ToString());
            // Assert.Throws matches the exact type, so negative minutes must throw Exception
            // itself, not a subclass.
            Assert.Throws<Exception>(() => new Time(0, -1));
        }

        [Fact]
        public void AddCarriesAndWrapsAtMidnight()
        {
            var time = new Time(23, 50);
            // 23:50 plus 20 minutes is 24:10, which wraps to 0:10.
            time.Add(0, 20);

            Assert.Equal("0:10", time.ToString());
        }

        [Fact]
        public void HourRoundsHalfUp()
        {
            Assert.Equal(2, new Time(2, 29).GetHourRounding());
            // At 30 minutes the hour rounds up; at 29 it rounds down.
            Assert.Equal(3, new Time(2, 30).GetHourRounding());
        }

        [Fact]
        public void PeriodListJoinsOrGivesNull()
        {
            var periods = new List<TimePeriod>
            {
                new TimePeriod(new Time(9, 0), new Time(10, 0)),
                new TimePeriod(new Time(12, 0), new Time(13, 30))
            };

            // Each period prints as "start - end", and periods are joined with "; ".
            Assert.Equal("9:00 - 10:00; 12:00 - 13:30", TimePeriod.ListToString(periods));
            // An empty list gives null, not an empty string.
            Assert.Null(TimePeriod.ListToString(new List<TimePeriod>()));
        }
    }
}
