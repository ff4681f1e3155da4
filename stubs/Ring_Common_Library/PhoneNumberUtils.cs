// Stand-in for the phone number helpers of the Ring common library, which no registry serves: the one member the
// program calls, handed on to libphonenumber.
using PhoneNumbers;

namespace Ring_Common_Library
{
    public static class PhoneNumberUtils
    {
        /// <summary>The number as digits only (letters turned into their keypad digits), with a leading + kept.</summary>
        public static string normalize(string number)
        {
            if (string.IsNullOrEmpty(number))
                return "";
            string digits = PhoneNumberUtil.NormalizeDigitsOnly(PhoneNumberUtil.ConvertAlphaCharactersInNumber(number));
            return number.TrimStart().StartsWith("+") ? "+" + digits : digits;
        }
    }
}
