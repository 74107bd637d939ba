/*
 * Event arguments that pass one settable SmartTabItem to event handlers.
 */
using System;
using SelriTra.Models;

namespace SelriTra.Templates
{
    public class PageTabEventArgs : EventArgs
    {
        /// <summary>
        /// Starts as null until the raising code assigns it.
        /// </summary>
        public SmartTabItem SmartTabItem { get; set; }
    }
}
