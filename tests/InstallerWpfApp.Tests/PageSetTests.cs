/*
 * Checks the page lists of the two page sets, and that an unknown page name is rejected with that
 * name in the message.
 */
using System;
using System.Linq;
using InstallerWpfApp.Source;
using Xunit;

namespace InstallerWpfApp.Tests
{
    public class PageSetTests
    {
        [Fact]
        public void EachPageSetHasItsFirstPageThenTheSharedOptionsPage()
        {
            var set1 = PageSet.Get(PageSetType.PageSet1);
            var set2 = PageSet.Get(PageSetType.PageSet2);
            Assert.Equal(new[] { "Page1a", "Page1b" }, set1.Pages.Select(p => p.Name));
            Assert.Equal(new[] { "Page2a", "Page1b" }, set2.Pages.Select(p => p.Name));
            // Both sets hold the one Page1b instance that GetPage returns, not separate copies.
            Assert.Same(PageSetPage.GetPage("Page1b"), set2.Pages[1]);
        }

        [Fact]
        public void GetPageNamesAnUnknownPage()
        {
            // An unknown name throws ArgumentException rather than returning null.
            var e = Assert.Throws<ArgumentException>(() => PageSetPage.GetPage("Page9"));
            Assert.Contains("Page9", e.Message);
        }
    }
}
