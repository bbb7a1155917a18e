/*
 * A time of day in hours and minutes, and a period made of a start time and an end time. Time
 * splits a minute count into hours and minutes and can add to itself with a carry. TimePeriod only
 * stores and prints two Time values, and joins lists of periods into one string.
 */
using System;
using System.Collections.Generic;

namespace BaseLib
{
    public struct Time
    {
        private int _HourValue;
        public int HourValue { get { return _HourValue; } }

        private int _MinuteValue;
        public int MinuteValue { get { return _MinuteValue; } }

        public int TimeHourRound { get { return GetHourRounding(); } }

        /// <summary>
        /// For example, 2 hours and 75 minutes become 195 minutes, which is 3:15.
        /// </summary>
        public Time(int hourValue, int minuteValue)
            : this(hourValue * 60 + minuteValue)
        {
        }

        public Time(int minuteValue)
        {
            // Only negative values are rejected; hours are not capped here, so 1500 minutes gives
            // 25:00.
            if (minuteValue < 0) throw new Exception(string.Format("Invalid minutes value: {0} m", minuteValue));

            _HourValue = minuteValue / 60;
            _MinuteValue = minuteValue % 60;
        }

        public void Add(int hourValue, int minuteValue)
        {
            // Minutes carry into hours and hours wrap at 24. For example, 23:50 plus 20 minutes
            // gives 70 minutes, a carry of 1, hour (23+1) % 24 = 0 and minute 10, which is 0:10.
            _HourValue = (_HourValue + hourValue + (_MinuteValue + minuteValue) / 60) % 24;
            _MinuteValue = (_MinuteValue + minuteValue) % 60;
        }

        public int GetHourRounding()
        {
            // 30 minutes rounds up. 10:30 gives 11, and 23:45 gives 24, which is not wrapped.
            return _MinuteValue < 30 ? _HourValue : _HourValue + 1;
        }

        public override string ToString()
        {
            // Only the minutes are zero-padded, so nine hours five minutes prints as 9:05.
            string minuteString = MinuteValue < 10 ? string.Format("0{0}", MinuteValue) : MinuteValue.ToString();
            return string.Format("{0}:{1}", HourValue, minuteString);
        }
    }

    public struct TimePeriod
    {
        private Time _TimeForm;
        public Time TimeForm { get { return _TimeForm; } }

        private Time _TimeTo;
        public Time TimeTo { get { return _TimeTo; } }

        public TimePeriod(Time timeForm, Time timeTo)
        {
            _TimeForm = timeForm;
            _TimeTo = timeTo;
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", TimeForm, TimeTo);
        }

        public static string ListToString(List<TimePeriod> periods, string separator = ";")
        {
            string periodsString = null;
            foreach (TimePeriod period in periods)
            {
                // Periods are joined with the separator and a space, for example "8:00 - 12:00;
                // 13:00 - 17:00". An empty list returns null.
                if (string.IsNullOrEmpty(periodsString))
                    periodsString = period.ToString();
                else
                    periodsString = string.Format("{0}{1} {2}", periodsString, separator, period.ToString());
            }

            return periodsString;
        }
    }
}
