/*
 * Runs KulcsDecodeFunc on each inline key with Program.programKod and expects the text "false"
 * back, not a boolean.
 */
using Xunit;

namespace utalasFileExport.Tests
{
    public class LicencTests
    {
        [Theory]
        [InlineData("")]
        [InlineData("0000000000000000000000000000000000000000000000000000000000000000000000")]
        public void UresVagyHibasKulcsotElutasit(string kulcs)
        {
            Assert.Equal("false", new UtilFunctions().KulcsDecodeFunc(kulcs, Program.programKod));
        }
    }
}
