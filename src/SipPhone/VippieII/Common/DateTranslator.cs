namespace SipPhone.VippieII.Common
{
    /// <summary>The words the lists show for dates of today and yesterday, in the program's language.</summary>
    internal static class DateTranslator
    {
        public static string TODAY_STRING = "Today";
        public static string YESTERDAY_STRING = "Yesterday";
    }
}
