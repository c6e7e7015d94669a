using System;

namespace PELVAVIO.Shared.vLatest.Generic
{
    public static class StringExtensions
    {
        /// <summary>
        /// Ordinal comparison with case ignored; two nulls are equal, null and text are not.
        /// </summary>
        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Ordinal search with case ignored; a null value contains nothing.
        /// </summary>
        public static bool ContainsIgnoreCase(this string value, string part)
        {
            return value != null && value.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Appends the separator and the number written with at least two digits, e.g.
        /// "perk_item".AddSuffix0x("_", 3) gives "perk_item_03".
        /// </summary>
        public static string AddSuffix0x(this string value, string separator, int number)
        {
            return value + separator + number.ToString("00");
        }
    }
}
