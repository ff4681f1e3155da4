/*
 * Supplies the program's texts and images from code: each text is a fixed English string returned
 * by a property or a method, and each image is a new transparent bitmap from BlankImage.Create.
 * Nothing is cached, so every read of an image property creates another Bitmap that belongs to the
 * caller. TutorialPageText is the only member that chooses between texts, by page number.
 * PersonalDataPanel takes its labels, button texts and the first entry of its gender list from
 * here.
 */
using System.Drawing;

namespace SipPhone.VippieII.Properties
{
    /// <summary>
    /// The program's texts and images. Images are blank placeholders of the size their controls use;
    /// texts may hold $APPLICATION_NAME_SHORT, which callers replace with the configured name.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Texts up to MainMenuInvite are properties read without parentheses; from TodayText on
        /// they are methods and must be called.
        /// </summary>
        internal static string Account_Failed { get { return "The account could not be removed."; } }

        internal static string ContactsRestricted { get { return "Restricted"; } }

        internal static string MainMenuContacts { get { return "Contacts"; } }

        internal static string MainMenuContactsSub1 { get { return "All"; } }

        /// <summary>
        /// The token alone, so once callers replace it the whole entry is the configured short
        /// name.
        /// </summary>
        internal static string MainMenuContactsSub2 { get { return "$APPLICATION_NAME_SHORT"; } }

        internal static string MainMenuContactsSub3 { get { return "Favorites"; } }

        internal static string MainMenuMessages { get { return "Messages"; } }

        internal static string MainMenuDialpad { get { return "Keypad"; } }

        internal static string MainMenuRecents { get { return "Recents"; } }

        internal static string MainMenuRecentsSub1 { get { return "Calls"; } }

        internal static string MainMenuRecentsSub2 { get { return "Recordings"; } }

        internal static string MainMenuMore { get { return "More"; } }

        /// <summary>
        /// The three entries under More; the first names the page that PersonalDataPanel fills.
        /// </summary>
        internal static string MainMenuMoreSub1 { get { return "Profile"; } }

        internal static string MainMenuMoreSub2 { get { return "Settings"; } }

        internal static string MainMenuMoreSub3 { get { return "Help"; } }

        /// <summary>
        /// Same text as MainMenuMoreSub3 but a separate member, so either can change without the
        /// other.
        /// </summary>
        internal static string MainMenuHelp { get { return "Help"; } }

        internal static string MainMenuInvite { get { return "Invite"; } }

        /// <summary>
        /// Today and Yesterday are fixed words, not formatted dates.
        /// </summary>
        internal static string TodayText() { return "Today"; }

        internal static string YesterdayText() { return "Yesterday"; }

        /// <summary>
        /// Only the token, so the title becomes exactly the configured name.
        /// </summary>
        internal static string AppTitleText() { return "$APPLICATION_NAME_SHORT"; }

        internal static string AppMenuText() { return "$APPLICATION_NAME_SHORT menu"; }

        internal static string AppInfoText() { return "About $APPLICATION_NAME_SHORT"; }

        internal static string CommonTooltipText() { return "Drop here to delete"; }

        internal static string SecondTooltipText() { return "Drag onto a contact to make it a favourite"; }

        internal static string StatusText() { return "Status"; }

        /// <summary>
        /// Pairs with GetLoginFailedCaption below as message and caption.
        /// </summary>
        internal static string GetLoginFailedText() { return "Sign-in failed. Check the user name and password."; }

        internal static string GetLoginFailedCaption() { return "Sign in"; }

        /// <summary>
        /// PersonalDataPanel puts this at index 0 of the gender list, ahead of "m" and "f".
        /// </summary>
        internal static string NotSetText() { return "not set"; }

        /// <summary>
        /// Messages for an e-mail address or a date of birth that fails checking.
        /// </summary>
        internal static string InvalidEmailText() { return "The e-mail address is not valid."; }

        internal static string InvalidBirthDateText() { return "The date of birth is not valid."; }

        /// <summary>
        /// Text of PersonalDataPanel's country link, beside the flag label.
        /// </summary>
        internal static string PersonalDataSelectCountry() { return "Select country"; }

        /// <summary>
        /// Error texts matching the profile page's three pending operations: avatar removal,
        /// personal data update and avatar upload.
        /// </summary>
        internal static string AvatarDeleteError() { return "The picture could not be removed."; }

        internal static string PersonalDataUpdateError() { return "The personal data could not be saved."; }

        internal static string AvatarUploadError() { return "The picture could not be sent."; }

        internal static string ContactsEmptyText() { return "You have no contacts yet."; }

        internal static string ContactsEmptyActionText() { return "Invite friends"; }

        internal static string HelpLinkText() { return "Help"; }

        internal static string FaqLinkText() { return "Frequently asked questions"; }

        internal static string EulaLinkText() { return "Terms of use"; }

        internal static string PrivacyLinkText() { return "Privacy policy"; }

        /// <summary>
        /// The invitation text and the mail subject both carry the token, so callers replace it
        /// before the text is used.
        /// </summary>
        internal static string InviteText() { return "Invite your friends to $APPLICATION_NAME_SHORT and talk for free."; }

        internal static string InviteButtonText() { return "Send an invitation"; }

        internal static string InviteMailSubject() { return "Join me on $APPLICATION_NAME_SHORT"; }

        internal static string NoInternetText() { return "No internet connection"; }

        internal static string ReturnToCallText() { return "Return to call"; }

        /// <summary>
        /// Label of PersonalDataPanel's balance line; clicking it raises BalanceClicked.
        /// </summary>
        internal static string BalanceText() { return "Balance"; }

        /// <summary>
        /// OK and Cancel double as PersonalDataPanel's save and cancel buttons.
        /// </summary>
        internal static string ConfirmOkText() { return "OK"; }

        internal static string ConfirmCancelText() { return "Cancel"; }

        internal static string TutorialNextText() { return "Next"; }

        internal static string TutorialSkipText() { return "Skip"; }

        /// <summary>
        /// Pages 1 to 4 each get their own text, and any other number, whether 0, negative or 5 and
        /// above, falls to the default; page 3 returns the star hint and page 7 the More hint.
        /// </summary>
        internal static string TutorialPageText(int page)
        {
            switch (page)
            {
                case 1: return "Your contacts are listed here. Click one to call or write.";
                case 2: return "Use the menu on the left to switch between contacts, messages, keypad and recents.";
                case 3: return "Drag the star onto a contact to make it a favorite.";
                case 4: return "Your calls, recordings and voicemail are kept under Recents.";
                default: return "Set up your profile and settings under More.";
            }
        }

        /// <summary>
        /// The texts from here down to PersonalDataRemoveAccount label PersonalDataPanel's edit,
        /// avatar and account buttons in that order.
        /// </summary>
        internal static string PersonalDataEdit() { return "Edit"; }

        internal static string PersonalDataCamera() { return "Take a picture"; }

        internal static string PersonalDataFile() { return "Choose a picture"; }

        internal static string PersonalDataRemovePicture() { return "Remove the picture"; }

        internal static string PersonalDataAccount() { return "My account"; }

        internal static string PersonalDataTopUp() { return "Top up"; }

        internal static string PersonalDataLinkAccount() { return "Link accounts"; }

        internal static string PersonalDataRemoveAccount() { return "Remove my account"; }

        internal static string CallAnswerText() { return "Answer"; }

        internal static string TypingText() { return "typing..."; }

        internal static string CallAnswerVideoText() { return "Answer with video"; }

        internal static string CallEndText() { return "End"; }

        internal static string CallHoldText() { return "Hold"; }

        internal static string CallBackText() { return "Call back"; }

        internal static string CallTransferText() { return "Transfer"; }

        /// <summary>Hidden text of the show-more bar.</summary>
        internal static string JHNEMCGKBAKIEHCBLCOLLIGALDBBFNCPMADC() { return ""; }

        /// <summary>
        /// Each get builds a new 24 by 24 bitmap, so two reads give two different objects and the
        /// caller owns each one.
        /// </summary>
        internal static Bitmap AddContact { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap AddContactHover { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap AddContactPressed { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap Bin { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap BinHover { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap BinPressed { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap Clear { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap ClearHover { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap ClearPressed { get { return BlankImage.Create(24, 24); } }

        /// <summary>
        /// Normal, hover and pressed states come as triples of the same size, so a button can swap
        /// between them without moving.
        /// </summary>
        internal static Bitmap Close { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap CloseHover { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap ClosePressed { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap Favorites { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap FavoritesHover { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap FavoritesPressed { get { return BlankImage.Create(24, 24); } }

        /// <summary>
        /// A wide strip of 300 by 30, unlike the 24 by 24 button images.
        /// </summary>
        internal static Bitmap FilterBackground { get { return BlankImage.Create(300, 30); } }

        internal static Bitmap FormCaptionIcon { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap FormIcon { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap HideRight { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap HideRightHover { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap HideRightPressed { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap Maximize { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap MaximizeHover { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap MaximizePressed { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap Minimize { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap MinimizeHover { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap MinimizePressed { get { return BlankImage.Create(24, 24); } }

        /// <summary>
        /// 16 by 16, like SignOut further down.
        /// </summary>
        internal static Bitmap NotifyOpen { get { return BlankImage.Create(16, 16); } }

        internal static Bitmap NotifyQuit { get { return BlankImage.Create(16, 16); } }

        internal static Bitmap Restore { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap RestoreHover { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap RestorePressed { get { return BlankImage.Create(24, 24); } }

        internal static Bitmap SignOut { get { return BlankImage.Create(16, 16); } }

        /// <summary>
        /// 200 by 60, the tallest image here.
        /// </summary>
        internal static Bitmap TopMenuUserBackground { get { return BlankImage.Create(200, 60); } }
    }
}
