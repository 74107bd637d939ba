/*
 * Treats a string as visible when it is neither null nor empty.
 */
using System;

namespace SelriTra.Extensions
{
    public static class StringVisibleExtensions
    {
        public static bool IsVisible(this String value)
        {
            return !String.IsNullOrEmpty(value);
        }
    }
}
