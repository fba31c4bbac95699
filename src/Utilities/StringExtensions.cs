/*
 * Adds string helpers: a colon-space suffix for labels and the number behind an enum value.
 */
using System;

namespace QUAVILIO.Products.Mobile.Utilities
{
    public static class StringExtensions
    {
        public static string AddColonSpace(this string input)
        {
            return input + ": ";
        }
        public static string NumberString(this Enum enVal)
        {
           // Converts the enum to its underlying number, so a member with value 3 yields "3".
           return Convert.ToDecimal(enVal).ToString("0");
        }
    }
}
