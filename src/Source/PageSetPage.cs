/*
 * Keeps a name-keyed table of pages with the pixel width and height each one is shown at.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows;

namespace InstallerWpfApp.Source
{
    // Each individual splash HTML page needs a width/height

    public class PageSetPage
    {
        public string Name { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Throws ArgumentException naming the page, instead of the dictionary's
        /// KeyNotFoundException.
        /// </summary>
        public static PageSetPage GetPage(string name)
        {
            if(!UniquePages.ContainsKey(name)) {
                throw new ArgumentException(name + " not found in UniquePages");
            }

            return UniquePages[name];
        }

        /// <summary>
        /// Each key and its Name are written twice and must match, because PageSet looks pages up
        /// by key.
        /// </summary>
        public static Dictionary<string, PageSetPage> UniquePages = new Dictionary<string, PageSetPage>
        {
            { "Page1a", new PageSetPage{ Name="Page1a", Width=600, Height=450 } },
            { "Page1b", new PageSetPage{ Name="Page1b", Width=910, Height=550 } },
            { "Page2a", new PageSetPage{ Name="Page2a", Width=900, Height=700 } },
        };
    }
}
