using System.Text;

namespace SipPhone.VippieII.Common
{
    /// <summary>Cleans typed text into a number that can be dialled; other text is kept as typed.</summary>
    internal static class NumberUtils
    {
        /// <summary>
        /// Keeps the digits and the feature-code characters * and #, and drops a leading + or 011
        /// international prefix, so "+48 (12) 345-67" gives "481234567" and "011 48 123" gives
        /// "48123". Text holding a letter or an @ (a name or an e-mail address) is only trimmed.
        /// </summary>
        internal static string cleanNumber(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            string trimmed = text.Trim();
            foreach (char c in trimmed)
            {
                if (char.IsLetter(c) || c == '@')
                    return trimmed;
            }
            bool plus = trimmed.StartsWith("+");
            StringBuilder number = new StringBuilder();
            foreach (char c in trimmed)
            {
                if ((c >= '0' && c <= '9') || c == '*' || c == '#')
                    number.Append(c);
            }
            string result = number.ToString();
            if (!plus && result.StartsWith("011"))
                result = result.Substring(3);
            return result;
        }
    }
}
