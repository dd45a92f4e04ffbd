/*
 * Pins the Extensions helpers that turn a setup name into a temp folder name and that read and
 * build the server option hex strings.
 */
using System.Collections;
using InstallerWpfApp.Source;
using Xunit;

namespace InstallerWpfApp.Tests
{
    public class ExtensionsTests
    {
        [Fact]
        public void TempFolderNameDropsSpacesAndInvalidCharacters()
        {
            Assert.Equal("MyApp", Extensions.ConvertToValidPath(Extensions.RemoveSpaces("My App")));
            // ConvertToValidPath strips spaces, tabs and NUL characters. When nothing remains, or
            // RemoveSpaces was given null, it returns null rather than an empty string.
            Assert.Equal("ab", Extensions.ConvertToValidPath(" a\0b\t"));
            Assert.Null(Extensions.ConvertToValidPath("\0 "));
            Assert.Null(Extensions.ConvertToValidPath(Extensions.RemoveSpaces(null)));
        }

        [Fact]
        public void HexAndBitRulesOfTheServerOptions()
        {
            Assert.True("0b".IsValidHex());
            // An empty string counts as valid hex.
            Assert.True("".IsValidHex());
            Assert.False("0G".IsValidHex());

            // 11 is binary 1011, so bit 3 is set and bit 2 clear; bits count from zero at the low
            // end.
            Assert.True(11.IsBitSet(3));
            Assert.False(11.IsBitSet(2));

            var bits = new BitArray(20);
            bits.Set(0, true);
            bits.Set(8, true);
            // Bits 0 and 8 give 0x101. The result has no leading zeros even though the array holds
            // 20 bits.
            Assert.Equal("101", bits.ConvertToHexadecimal());
        }
    }
}
