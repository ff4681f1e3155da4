using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SipPhone.Common.Contacts;
using SipPhone.Common.DataTypes;
using SipPhone.Common.Interfaces;

namespace SipPhone.Common.UI
{
    /// <summary>
    /// An item engine whose items are kept in one of the user's stores: an item added or changed is written there, one
    /// deleted is removed from there, and the engine reads its items back from there. A filter whose first name is
    /// set shows the items whose first name holds it. The engine finds the contact an address belongs to among its
    /// items.
    /// </summary>
    public abstract class StoredItemEngine<P, R, S, T, U> : GenericItemEngine<P, R, S, T, U>, IContactFinder
        where P : GenericDisplay<U>, new()
        where R : GenericDisplay<U>, new()
        where S : GenericDisplay<U>, new()
        where T : GenericListDisplay<S, U>, new()
        where U : ItemCommon, new()
    {
        protected IContactFinder contactFinder;

        protected StoredItemEngine()
        {
        }

        protected StoredItemEngine(Control listParent, Control editsParent, IPlaceholder editsPlaceholder)
            : base(listParent, editsParent, editsPlaceholder)
        {
        }

        public IContactFinder ContactFinder
        {
            get { return contactFinder; }
            set { contactFinder = value; }
        }

        protected abstract void DBUpdateItem(U item);

        protected abstract void DBDeleteItem(U item);

        protected abstract List<U> DBReadItems();

        protected abstract Contact FindContact(string address, bool isInt, bool create, string newId);

        public Contact getContactByInt(string number, bool create, string newId = null)
        {
            return FindContact(number, true, create, newId);
        }

        public Contact getContactBySip(string address, bool create, string newId)
        {
            return FindContact(address, false, create, newId);
        }

        /// <summary>
        /// The first item that matches, or null.
        /// </summary>
        protected U FindItem(Func<U, bool> match)
        {
            ItemsMutWait();
            try
            {
                return items.Values.FirstOrDefault(match);
            }
            finally
            {
                ItemsMutRelease();
            }
        }

        public override void itemAddOrUpdate(U newItem, bool visible)
        {
            itemsMut.WaitOne();
            bool known = items.ContainsKey(newItem.Id);
            items[newItem.Id] = newItem;
            itemsMut.ReleaseMutex();
            currItem = newItem;
            S row = itemListView.getItem(newItem);
            if (known && row != null)
            {
                row.item = newItem;
                row.Visible = visible;
            }
            else
            {
                itemService.AddListener(itemListView.addItem(newItem, visible));
            }
            DBUpdateItem(newItem);
            itemUpdateView(newItem);
            doUpdateListeners();
            if (!known)
            {
                RaiseItemsCountChanged(getCount());
            }
        }

        public override void ActionDelete(U item)
        {
            base.ActionDelete(item);
            DBDeleteItem(item);
        }

        protected override bool CalcItemVisiblityByFilter(U filter, U item)
        {
            return filter == null || string.IsNullOrEmpty(filter.FirstName)
                || (item.FirstName ?? "").IndexOf(filter.FirstName, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        public override void readFromDataBase()
        {
            BeginDbReading();
            RemoveAll();
            foreach (U item in DBReadItems())
            {
                itemInsert(item, CalcItemVisiblityByFilter(item));
            }
            RaiseItemsCountChanged(getCount());
            EndDbReading();
        }

        /// <summary>
        /// Takes in the stored items the engine does not hold yet.
        /// </summary>
        public override void UpdateDataBase()
        {
            foreach (U item in DBReadItems())
            {
                if (itemFindById(item.Id) == null)
                {
                    itemInsert(item, CalcItemVisiblityByFilter(item));
                }
            }
            RaiseItemsCountChanged(getCount());
        }
    }
}
