namespace SipPhone.VippieII.Chat.Helpers
{
    /// <summary>The chat emoticons, em01 to em52; each has its picture in ChatResources.Emoticons.</summary>
    public enum EmotEnum
    {
        em01, em02, em03, em04, em05, em06, em07, em08, em09, em10, em11, em12, em13, em14, em15, em16, em17, em18, em19, em20, em21, em22, em23, em24, em25, em26, em27, em28, em29, em30, em31, em32, em33, em34, em35, em36, em37, em38, em39, em40, em41, em42, em43, em44, em45, em46, em47, em48, em49, em50, em51, em52
    }
}
