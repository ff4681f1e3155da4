using SipPhone.Common.UI;

namespace SipPhone.Common.Contacts
{
    /// <summary>
    /// A pane that shows one contact: the rows of the contact lists and their view and edit panes derive from it.
    /// </summary>
    public class ContactItemDisplayBase : GenericDisplay<Contact>
    {
    }
}
