namespace ChatHistory
{
    /// <summary>What a ChatHistoryItem holds: a line of text, a day heading or a message.</summary>
    internal enum ChatHistoryItemType
    {
        Text,
        Date,
        Message
    }
}
