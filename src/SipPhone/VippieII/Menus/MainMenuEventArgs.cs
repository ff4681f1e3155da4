using System;

namespace SipPhone.VippieII.Menus
{
    /// <summary>
    /// The sections of the side menu. Recordings is shown as the second sub-item of Recents.
    /// </summary>
    public enum MainMenuSelectionEnum
    {
        mmsContacts,
        mmsChat,
        mmsDialpad,
        mmsRecents,
        mmsRecordings,
        mmsMore,
        mmsInvite,
        mmsHelp
    }

    public delegate void MainMenuEventHandler(object sender, MainMenuEventArgs e);

    /// <summary>
    /// A menu choice: the section and its sub-item (0 for the section itself, 1 to 4 for a
    /// sub-item).
    /// </summary>
    public class MainMenuEventArgs : EventArgs
    {
        public MainMenuEventArgs(MainMenuSelectionEnum selection, int subSelection)
        {
            Selection = selection;
            SubSelection = subSelection;
        }

        public MainMenuSelectionEnum Selection { get; private set; }

        public int SubSelection { get; private set; }
    }
}
