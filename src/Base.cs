using System;
namespace BaseLib {
    using Microsoft.Win32;

    /// <summary>
    /// Базовый класс для расширения возможностей базового пространства имен
    /// </summary>
    public static class Base {
        public static string ConvertDateToStringWithBaseFormat(DateTime date) {
            // Fixed invariant pattern independent of the current culture.
            return date.ToString("yyyy-MM-dd");
        }

        public static string CutString(string str, int length = 30) {
            // Keeps length-3 characters plus "..." so the result has exactly length characters;
            // for example, 40 characters with length 30 gives 27 plus "...". A length under 3
            // returns str unchanged, and a null str throws.
            return (length >= 3 && str.Length > length) ? string.Format("{0}...", str.Remove(length - 3)) : str;
        }
    }
}
