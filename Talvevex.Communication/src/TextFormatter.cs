using System;
using System.Globalization;

namespace Talvevex.Communication
{
    /// <summary>
    /// Formats and compares text the same way on every machine, whatever its culture.
    /// </summary>
    public static class TextFormatter
    {
        /// <summary>
        /// The culture for all numbers and dates the program writes or reads.
        /// </summary>
        public static CultureInfo TextFormat
        {
            get { return CultureInfo.InvariantCulture; }
        }

        public static string Format(string format, params object[] args)
        {
            return string.Format(TextFormat, format, args);
        }

        /// <summary>
        /// Whether value occurs in text, ignoring case.
        /// </summary>
        public static bool Contains(string text, string value)
        {
            return text != null && text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static bool AreEqual(string first, string second)
        {
            return string.Compare(first, second, true, TextFormat) == 0;
        }

        /// <summary>
        /// The revision counts tenths, so 62 gives "6.2".
        /// </summary>
        public static string RevisionToString(short revision)
        {
            return Format("{0}.{1}", revision / 10, revision % 10);
        }

        /// <summary>
        /// The unit id as two hex digits, for example 0x2A gives "2A".
        /// </summary>
        public static string UnitIdToString(byte unitId)
        {
            return unitId.ToString("X2", TextFormat);
        }
    }
}
