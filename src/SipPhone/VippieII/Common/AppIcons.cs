using System;
using System.Drawing;

using SipPhone.Common.Chat;
using SipPhone.Common.History;
using SipPhone.VippieII.Properties;

namespace SipPhone.VippieII.Common
{
    /// <summary>The program's icon and the badge drawn on it for unseen calls and messages.</summary>
    internal static class AppIcons
    {
        public static Icon GetAppIcon()
        {
            return Icon.FromHandle(Resources.FormIcon.GetHicon());
        }

        public static Image GetAppImage()
        {
            return Resources.FormIcon;
        }

        public static Bitmap GetBadgeImage()
        {
            return BlankImage.Create(12, 12);
        }
    }

    /// <summary>Calls missed since a time, for the badge on the program's icon.</summary>
    internal static class MissedCallCounter
    {
        public static int Count(DateTime since)
        {
            return SQLite3History.getInstance().countHistoryItemsSince(CallTypeE.CtCallMissed, since);
        }
    }

    /// <summary>Messages received since a time and not read yet, for the badge on the program's icon.</summary>
    internal static class UnreadChatCounter
    {
        public static int Count(DateTime since)
        {
            return SQLite3Chat.getInstance().countIncomingSince("New", since);
        }
    }

    /// <summary>Made by the main window with its controls.</summary>
    internal class MainFormHelper
    {
    }
}
