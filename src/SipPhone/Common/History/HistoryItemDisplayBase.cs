using SipPhone.Common.UI;

namespace SipPhone.Common.History
{
    /// <summary>
    /// A pane that shows one history entry: the rows of the call and voicemail lists and their view panes derive
    /// from it.
    /// </summary>
    public class HistoryItemDisplayBase : GenericDisplay<HistoryDataItem>
    {
    }
}
