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
    }
}
