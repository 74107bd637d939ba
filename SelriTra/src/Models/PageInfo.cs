/*
 * Pairs a page's Type with a Page instance.
 */
using System;
using Xamarin.Forms;

namespace SelriTra.Models
{
    public class PageInfo
    {
        #region Properties

        public Type PageType { get; set; }

        public Page AppPage { get; set; }

        #endregion
    }
}
