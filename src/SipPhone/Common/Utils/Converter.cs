namespace SipPhone.Common.Utils
{
    public static class Converter
    {
        /// <summary>
        /// The text without leading and trailing white space; null gives an empty string.
        /// </summary>
        public static string SafeTrim(string text)
        {
            return text == null ? "" : text.Trim();
        }
    }
}
