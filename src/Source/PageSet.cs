/*
 * Defines two fixed, ordered page sequences built from PageSetPage.UniquePages and keeps a current
 * page index inside each one. Config.ActivePageSet picks the sequence, so GetActivePage and
 * SetActivePage act on that set's own index, and switching sets keeps each set's position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows;

// We need to be able to know the individual widths,height for each page in a pageSet

namespace InstallerWpfApp.Source
{
    public class PageSet
    {
        public PageSetType PageSetType { get; set; }

        public List<PageSetPage> Pages { get; set; }

        /// <summary>
        /// Starts at 0, so the first page is active until SetActivePage changes it.
        /// </summary>
        public int ActivePageIndex { get; set; }
        
        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a type that has no entry.
        /// </summary>
        public static PageSet Get(PageSetType pageSetType)
        {
            return pageSets[pageSetType];
        }

        public static PageSet GetActivePageSet()
        {
            return Get(Config.ActivePageSet);
        }

        public static PageSetPage GetActivePage()
        {
            var pageSet = GetActivePageSet();
            // Only the upper bound is checked here; a negative index fails at the list indexer
            // with ArgumentOutOfRangeException.
            if (pageSet.Pages.Count <= pageSet.ActivePageIndex)
            {
                throw new InvalidOperationException("Misconfiguration or logic error: Invalid page count");
            }
            return pageSet.Pages[pageSet.ActivePageIndex];
        }

        /// <summary>
        /// For a two-page set, index 1 is accepted and index 2 throws.
        /// </summary>
        public static void SetActivePage(int index) {
            var pageSet = GetActivePageSet();
            if (pageSet.Pages.Count <= index)
            {
                throw new InvalidOperationException("Misconfiguration or logic error: Invalid page count");
            }
            pageSet.ActivePageIndex = index;
        }

        /// <summary>
        /// Built during static initialization and reads PageSetPage.UniquePages, so an unknown key
        /// here makes the type initializer fail; both sets hold the same Page1b instance.
        /// </summary>
        private static Dictionary<PageSetType, PageSet> pageSets = new Dictionary<PageSetType, PageSet>
        {
            { PageSetType.PageSet1, new PageSet{
                PageSetType = PageSetType.PageSet1,
                Pages = new List<PageSetPage>
                {
                    PageSetPage.UniquePages["Page1a"],
                    PageSetPage.UniquePages["Page1b"]
                }
            } },
            { PageSetType.PageSet2, new PageSet{
                PageSetType = PageSetType.PageSet2,
                Pages = new List<PageSetPage> {
                    PageSetPage.UniquePages["Page2a"],
                    PageSetPage.UniquePages["Page1b"]
                }
           } },
        };
    }
}
