using System.Text;

namespace DmsNetCommon.Conversions
{
    public static class StringConversions
    {
        /// <summary>
        /// Writes each character above 127 as RTF's \uN? escape, N being its signed 16-bit value,
        /// and leaves the others unchanged.
        /// </summary>
        public static string GetRtfUnicodeEscapedString(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c > 127)
                    sb.Append("\\u").Append((short)c).Append('?');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Escapes RTF's backslash and curly braces, so that text inserted into RTF markup shows
        /// as it is. Null stays null.
        /// </summary>
        public static string GetRtfEscapedString(string text)
        {
            return text?.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}");
        }
    }
}
