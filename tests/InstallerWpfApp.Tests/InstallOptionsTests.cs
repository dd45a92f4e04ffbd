/*
 * Checks that InstallOptions keeps its OptionsHex string matched to its four boolean flags, and
 * that the hex parses back to an integer.
 */
using System;
using InstallerWpfApp.Source;
using Xunit;

namespace InstallerWpfApp.Tests
{
    public class InstallOptionsTests
    {
        [Fact]
        public void SetOptionsFieldsKeepsOptionsHexInStepWithTheFlags()
        {
            var options = new InstallOptions();
            Assert.Equal(InstallOptions.OPTIONS_DEFAULT_HEX, options.GetOptionsAsHex());

            // false, true, true, false gives 0x06. So the second and third flags are bits 1 and 2,
            // and the hex is written as two upper-case digits.
            options.SetOptionsFields(false, true, true, false);
            Assert.Equal("06", options.OptionsHex);
            Assert.Equal(6, InstallOptions.GetOptionsDecimal(options.OptionsHex));

            // A null flag keeps its value.
            options.SetOptionsFields(null, null, null, true);
            Assert.False(options.ImportFromBrowser);
            Assert.True(options.SetAsDefaultBrowser);
            // The fourth flag adds bit 3: 0x06 + 0x08 = 0x0E, while the untouched flags stay as
            // before.
            Assert.Equal("0E", options.OptionsHex);
        }

        [Fact]
        public void GetOptionsDecimalReadsHexAndTreatsEmptyAsZero()
        {
            Assert.Equal(0, InstallOptions.GetOptionsDecimal(null));
            Assert.Equal(11, InstallOptions.GetOptionsDecimal("0B"));
            // Null reads as 0, but text that isn't hex throws FormatException instead of giving 0.
            Assert.Throws<FormatException>(() => InstallOptions.GetOptionsDecimal("zz"));
        }
    }
}
