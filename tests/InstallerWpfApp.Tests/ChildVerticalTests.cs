/*
 * Checks two things about child verticals. The pictures named by the print and converter verticals
 * must be compiled into the app's WPF resources, while generic has no picture. The private parser
 * mapping must pick a vertical only from a vertical name inside the setup name.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Resources;
using InstallerWpfApp.Source;
using InstallerWpfApp.Source.ChildVerticals;
using Xunit;

namespace InstallerWpfApp.Tests
{
    public class ChildVerticalTests
    {
        [Fact]
        public void EachVerticalPictureIsBuiltIntoTheApp()
        {
            // Page2a loads Image1Path as a relative pack URI; WPF keeps resource names in lower case.
            var assembly = typeof(PageSet).Assembly;
            // ResourceReader throws on a null stream, so a missing g.resources fails the test
            // instead of yielding an empty name list.
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("InstallerWpfApp.g.resources")))
            {
                var names = reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToList();
                Assert.Contains(new ChildVertical(ChildVerticalType.print).Image1Path.ToLowerInvariant(), names);
                Assert.Contains(new ChildVertical(ChildVerticalType.converter).Image1Path.ToLowerInvariant(), names);
            }
            // The generic vertical has no picture at all, so its path is null rather than a
            // missing resource.
            Assert.Null(new ChildVertical(ChildVerticalType.generic).Image1Path);
        }

        [Fact]
        public void OnlyAVerticalNameInTheSetupNamePicksTheVertical()
        {
            // The method is private and static, so it is reached by reflection; if it is renamed
            // or made an instance method, find becomes null and Invoke throws.
            var find = typeof(ChildVerticalParser).GetMethod("FindFirstVerticalMapping", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal("converter", find.Invoke(null, new object[] { "Setup 2 c1 Converter" }));
            // "Setup 2 c1 Converter" maps to converter through its vertical word, while "Setup 7"
            // has none and falls back to generic.
            Assert.Equal("generic", find.Invoke(null, new object[] { "Setup 7" }));
        }
    }
}
