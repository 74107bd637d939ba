using System;
using System.Reflection;

namespace SelriTra.Extensions
{
    public static class EnumStringValueExtensions
    {
        /// <summary>
        /// Gives the text of the StringValue attribute on the enum member, or the member name when
        /// it has none.
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            // Get the type
            Type type = value.GetType();

            // Get fieldinfo for this type
            FieldInfo fieldInfo = type.GetField(value.ToString());

            // Get the stringvalue attributes
            StringValue[] attribs = fieldInfo.GetCustomAttributes(
                typeof(StringValue), false) as StringValue[];

            // Return the first if there was a match.
            return attribs.Length > 0 ? attribs[0].Value : value.ToString();
        }
    }
}
