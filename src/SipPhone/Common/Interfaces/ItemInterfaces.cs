using System;
using System.Windows.Forms;
using SipPhone.Common.Contacts;

namespace SipPhone.Common.Interfaces
{
    /// <summary>
    /// An engine of items of one kind (contacts, chat messages, history entries) kept by id and stored in the user's
    /// database.
    /// </summary>
    public interface IItemEngine<U>
    {
        void itemAddOrUpdate(U newItem);
        U itemFindById(string id);
        void readFromDataBase();
        void UpdateDataBase();
    }

    /// <summary>
    /// A view an engine keeps up to date: it shows one item, or none, and draws it again when told.
    /// </summary>
    public interface IItemListener<U>
    {
        U ShownItem { get; }
        void updateThisView();
    }

    /// <summary>
    /// The window that gives an engine's detail panes their place: it clears the place before a pane is shown there
    /// and gives it back when the pane goes.
    /// </summary>
    public interface IPlaceholder
    {
        void emptyPlaceholder(Control parent);
        void restorePlaceholder(Control parent);
    }

    /// <summary>
    /// The main window as the item engines and their panes hold it.
    /// </summary>
    public interface IGlobalAccess
    {
    }

    /// <summary>
    /// Finds the contact an address belongs to: by number or by SIP address. With create set, a contact that is not
    /// found is made up with the given id.
    /// </summary>
    public interface IContactFinder
    {
        Contact getContactByInt(string number, bool create, string newId);
        Contact getContactBySip(string address, bool create, string newId);
    }

    public class EventArgsCountChanged : EventArgs
    {
        public int Count { get; private set; }

        public EventArgsCountChanged(int count)
        {
            Count = count;
        }
    }
}
