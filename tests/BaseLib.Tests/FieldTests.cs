/*
 * Tests change notification on the simple field types and two Base string helpers.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace BaseLib.Tests
{
    public class FieldTests
    {
        [Fact]
        public void FieldsRaisePropertyChanged()
        {
            var names = new List<string>();
            var number = new SimpleIntField(1);
            var text = new SimpleTextField();
            number.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            text.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            number.Value = 2;
            text.Text = "t";

            // Each assignment raises exactly one event named after the changed property, in the
            // order the assignments were made.
            Assert.Equal(new[] { "Value", "Text" }, names);
            Assert.Equal(2, number.Value);
            Assert.Equal("t", text.Text);
        }

        [Fact]
        public void CutStringKeepsTheLengthWithDots()
        {
            string cut = Base.CutString(new string('a', 40));

            // A 40-character string becomes 27 characters plus "...", giving 30 in total; a short
            // string is returned unchanged.
            Assert.Equal(new string('a', 27) + "...", cut);
            Assert.Equal("short", Base.CutString("short"));
            // With a limit of 2, the six-character string is expected back unchanged.
            Assert.Equal("abcdef", Base.CutString("abcdef", 2));
        }

        [Fact]
        public void DateHasBaseFormat()
        {
            // The time of day is dropped, and month and day are zero-padded.
            Assert.Equal("2024-02-09", Base.ConvertDateToStringWithBaseFormat(new DateTime(2024, 2, 9, 15, 30, 0)));
        }
    }
}
