namespace SipPhone.LanmeniaII.Chat.Helpers
{
    /// <summary>The kind of one piece of a laid-out chat line: an emoticon picture or a run of text.</summary>
    public enum EnumChatElem
    {
        eclEmot,
        eclText
    }
}
