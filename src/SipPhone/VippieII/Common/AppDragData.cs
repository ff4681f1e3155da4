namespace SipPhone.VippieII.Common
{
    /// <summary>What is dragged in the main window: the favourites star, a contact, a message or a call.</summary>
    public enum EnumAppDragData
    {
        eaddStar,
        eaddContact,
        eaddMessage,
        eaddCall
    }
}

namespace AppShared
{
    using SipPhone.VippieII.Common;

    /// <summary>The data of a drag in the main window: its kind and the dragged item.</summary>
    public class AppDragData
    {
        public AppDragData(EnumAppDragData dataType, string itemId, string itemName, string itemAddress)
        {
            DataType = dataType;
            ItemId = itemId;
            ItemName = itemName;
            ItemAddress = itemAddress;
        }

        public EnumAppDragData DataType { get; private set; }

        public string ItemId { get; private set; }

        public string ItemName { get; private set; }

        public string ItemAddress { get; private set; }
    }
}
