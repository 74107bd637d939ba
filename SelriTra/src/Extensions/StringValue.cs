/*
 * Attribute holding a custom string, which GetStringValue returns instead of the enum name.
 */
using System;

namespace SelriTra.Extensions
{
    public class StringValue : Attribute
    {
        public string Value { get; private set; }

        public StringValue(string value)
        {
            Value = value;
        }
    }
}
