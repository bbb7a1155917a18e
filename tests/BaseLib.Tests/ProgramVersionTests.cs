/*
 * Tests parsing and printing of ProgramVersion and the part-by-part comparison in
 * ProgramVersionComparer.
 */
using Xunit;

namespace BaseLib.Tests
{
    public class ProgramVersionTests
    {
        [Fact]
        public void ParsesAndPrintsVersions()
        {
            // Parts that are not numbers are dropped, so "1.x.3" becomes "1.3".
            Assert.Equal("1.3", new ProgramVersion("1.x.3").ToString());
            Assert.Equal("0", new ProgramVersion(" ").ToString());
            // Input with no numeric part gives "0".
            Assert.Equal("0", new ProgramVersion("abc").ToString());
            Assert.Equal("1.2.3", new ProgramVersion(1, 2, 3).ToString());
            // Passing true prints '-' between parts instead of '.'.
            Assert.Equal("1-2-3", new ProgramVersion("1.2.3").ToStringUsingSeparator(true));
        }

        [Fact]
        public void ComparerComparesNumberByNumber()
        {
            var comparer = new ProgramVersionComparer();

            // Parts are compared as numbers, so 10 is greater than 9 even though "10" sorts before
            // "9" as text.
            Assert.Equal(1, comparer.Compare(new ProgramVersion("1.10"), new ProgramVersion("1.9")));
            // A missing trailing part counts as 0, so "1.2" equals "1.2.0".
            Assert.Equal(0, comparer.Compare(new ProgramVersion("1.2"), new ProgramVersion("1.2.0")));
            // The longer version wins when its extra part is above 0.
            Assert.Equal(-1, comparer.Compare(new ProgramVersion("1.2"), new ProgramVersion("1.2.1")));
        }
    }
}
