/*
 * Tests how Parameter stores values, flattening arrays into text, and how OperatingSystem reads
 * its fields from named parameters.
 */
using System.Collections.Generic;
using BaseLib.OS;
using Xunit;

namespace BaseLib.Tests
{
    public class OSDataTests
    {
        [Fact]
        public void ParameterFlattensArrays()
        {
            // Array elements are joined with ", ".
            Assert.Equal("1, 2, 3", new Parameter("Codes", new[] { 1, 2, 3 }).Value);
            Assert.Equal("Codes: 1, 2, 3", new Parameter("Codes", new[] { 1, 2, 3 }).ToString());
            // An empty array yields a null value, not an empty string.
            Assert.Null(new Parameter("Codes", new int[0]).Value);
            // A null value prints as "NULL".
            Assert.Equal("Codes: NULL", new Parameter("Codes", null).ToString());
            // A non-array value is kept as it is, here the int 7 rather than the text "7".
            Assert.Equal(7, new Parameter("Count", 7).Value);
        }

        [Fact]
        public void OperatingSystemReadsItsParameters()
        {
            // The fields come from the Caption, Version, CSDVersion and SerialNumber parameters.
            var os = new OperatingSystem(new List<Parameter>
            {
                new Parameter("Caption", "Windows 7"),
                new Parameter("Version", "6.1.7601"),
                new Parameter("CSDVersion", "Service Pack 1"),
                new Parameter("SerialNumber", "00426-OEM")
            });

            Assert.Equal("Windows 7", os.Name);
            Assert.Equal("6.1.7601", os.Version);
            Assert.Equal("Service Pack 1", os.SP);
            Assert.Equal("00426-OEM", os.GetSerialNumber());
            // The text form is "Name (Version) SP".
            Assert.Equal("Windows 7 (6.1.7601) Service Pack 1", os.ToString());
        }

        [Fact]
        public void OperatingSystemGivesNullForMissingParameters()
        {
            var os = new OperatingSystem(new List<Parameter> { new Parameter("Caption", "Windows 8") });

            Assert.Null(os.Version);
            Assert.Null(os.SP);
            Assert.Null(os.GetSerialNumber());
            // Missing parts print as empty text, so the parentheses and the trailing space remain.
            Assert.Equal("Windows 8 () ", os.ToString());
        }
    }
}
