/*
 * Supplies the skin's menu art as bitmaps from BlankImage.Create. There is a 200 by 400
 * background, 48 by 48 main menu items and 32 by 32 sub-items, each in a plain, hover and selected
 * form. Every property calls Create again on each read, so no image is kept here and reading a
 * property twice asks Create twice.
 */
using System.Drawing;

namespace Skins.Properties
{
    /// <summary>Menu art of the skin; blank placeholders of the menu's sizes.</summary>
    internal static class Resources
    {
        /// <summary>
        /// The background is 200 by 400, taller than it is wide, unlike the square item images.
        /// </summary>
        internal static Bitmap MainMenuBackground { get { return SipPhone.VippieII.Properties.BlankImage.Create(200, 400); } }

        /// <summary>
        /// Main menu items use 48 by 48. Each item comes as a trio, plain, Hover and Selected, of
        /// the same size, so changing state does not move the layout.
        /// </summary>
        internal static Bitmap MenuContacts { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuContactsHover { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuContactsSelected { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        /// <summary>
        /// Sub-items are 32 by 32, smaller than their 48 by 48 parent. Contacts has three
        /// sub-items, Sub1 to Sub3, each with its own trio.
        /// </summary>
        internal static Bitmap MenuContactsSub1 { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuContactsSub1Hover { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuContactsSub1Selected { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        /// <summary>
        /// The second Contacts sub-item keeps the 32 by 32 size of the first.
        /// </summary>
        internal static Bitmap MenuContactsSub2 { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuContactsSub2Hover { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuContactsSub2Selected { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        /// <summary>
        /// The last Contacts sub-item. Any new one should keep 32 by 32 and all three states so it
        /// matches the rest.
        /// </summary>
        internal static Bitmap MenuContactsSub3 { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuContactsSub3Hover { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuContactsSub3Selected { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        /// <summary>
        /// Dialpad has only the main trio and no sub-items.
        /// </summary>
        internal static Bitmap MenuDialpad { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuDialpadHover { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuDialpadSelected { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        /// <summary>
        /// Help is a main-level trio at 48 by 48 with no sub-items.
        /// </summary>
        internal static Bitmap MenuHelp { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuHelpHover { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuHelpSelected { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        /// <summary>
        /// Invite, like Dialpad and Help, has only its main trio.
        /// </summary>
        internal static Bitmap MenuInvite { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuInviteHover { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuInviteSelected { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        /// <summary>
        /// Messages has no sub-items either. Its three states share the 48 by 48 size.
        /// </summary>
        internal static Bitmap MenuMessages { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuMessagesHover { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuMessagesSelected { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        /// <summary>
        /// More is the second item with sub-items, again three of them at 32 by 32.
        /// </summary>
        internal static Bitmap MenuMore { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuMoreHover { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuMoreSelected { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        /// <summary>
        /// More's sub-items follow the same Sub1 to Sub3 naming and state suffixes as Contacts'.
        /// </summary>
        internal static Bitmap MenuMoreSub1 { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuMoreSub1Hover { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuMoreSub1Selected { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuMoreSub2 { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuMoreSub2Hover { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuMoreSub2Selected { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        /// <summary>
        /// The last More sub-item, again in plain, hover and selected forms.
        /// </summary>
        internal static Bitmap MenuMoreSub3 { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuMoreSub3Hover { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuMoreSub3Selected { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        /// <summary>
        /// Recents is the third item with sub-items, and it has only Sub1 and Sub2.
        /// </summary>
        internal static Bitmap MenuRecents { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuRecentsHover { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        internal static Bitmap MenuRecentsSelected { get { return SipPhone.VippieII.Properties.BlankImage.Create(48, 48); } }

        /// <summary>
        /// Recents' first sub-item is 32 by 32, like the sub-items of Contacts and More.
        /// </summary>
        internal static Bitmap MenuRecentsSub1 { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuRecentsSub1Hover { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuRecentsSub1Selected { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuRecentsSub2 { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        internal static Bitmap MenuRecentsSub2Hover { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }

        /// <summary>
        /// The last property. Recents has no Sub3, so a caller that asks for one by name finds
        /// nothing here.
        /// </summary>
        internal static Bitmap MenuRecentsSub2Selected { get { return SipPhone.VippieII.Properties.BlankImage.Create(32, 32); } }
    }
}
