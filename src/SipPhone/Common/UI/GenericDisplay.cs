using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SipPhone.Common.DataTypes;
using SipPhone.Common.Interfaces;

namespace SipPhone.Common.UI
{
    public delegate void ItemSelectedCallback<U>(U item);
    public delegate void ItemSelectedEvenHandler<U>(IItemEngine<U> engine);
    public delegate void ItemShowViewEvenHandler<U>(IItemEngine<U> engine);
    public delegate void forceUpdate();
    public delegate void countChangedUpdate();

    /// <summary>
    /// The views of one engine's items: each view that shows an item is drawn again when that item, or every item,
    /// changes.
    /// </summary>
    public class ItemsService<U> where U : ItemCommon
    {
        private readonly List<IItemListener<U>> listeners = new List<IItemListener<U>>();

        public void AddListener(IItemListener<U> listener)
        {
            lock (listeners)
            {
                if (listener != null && !listeners.Contains(listener))
                {
                    listeners.Add(listener);
                }
            }
        }

        public void RemoveListener(IItemListener<U> listener)
        {
            lock (listeners)
            {
                listeners.Remove(listener);
            }
        }

        public void updateViews()
        {
            foreach (IItemListener<U> listener in Listeners())
            {
                listener.updateThisView();
            }
        }

        public void updateView(string id)
        {
            foreach (IItemListener<U> listener in Listeners())
            {
                if (listener.ShownItem != null && listener.ShownItem.Id == id)
                {
                    listener.updateThisView();
                }
            }
        }

        private IItemListener<U>[] Listeners()
        {
            lock (listeners)
            {
                return listeners.ToArray();
            }
        }
    }

    /// <summary>
    /// A pane that shows one item: a row of an engine's list, or its view or edit pane. The panes of a kind of item
    /// derive from it and draw the item's fields.
    /// </summary>
    public class GenericDisplay<U> : XtraUserControl, IItemListener<U> where U : ItemCommon
    {
        public U item;
        protected ItemsService<U> itemService;
        protected IItemEngine<U> engine;

        public U ShownItem
        {
            get { return item; }
        }

        public void setService(ItemsService<U> newService)
        {
            itemService = newService;
        }

        public void setEngine(IItemEngine<U> newEngine)
        {
            engine = newEngine;
        }

        public virtual void setItem(U newItem)
        {
            item = newItem;
            updateThisView();
        }

        public virtual void updateThisView()
        {
            Invalidate();
        }

        /// <summary>
        /// Draws the item again for the named user; a pane that shows no user draws it as for anyone.
        /// </summary>
        public virtual void updateThisView(string user)
        {
            updateThisView();
        }

        /// <summary>
        /// Called once the item holds what the pane edited: every view of the item is drawn again.
        /// </summary>
        public virtual void updateThisData()
        {
            if (item != null && itemService != null)
            {
                itemService.updateView(item.Id);
            }
        }
    }

    /// <summary>
    /// An engine's list: one row (S) per item, top to bottom. Items that can be compared (contacts) are kept in their
    /// order; the others stay in the order they came.
    /// </summary>
    public class GenericListDisplay<S, U> : FlowLayoutPanel where S : GenericDisplay<U>, new() where U : ItemCommon
    {
        public Dictionary<string, S> views = new Dictionary<string, S>();
        protected ItemsService<U> itemService;
        protected IItemEngine<U> engine;
        private S highlighted;

        public GenericListDisplay()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
        }

        public void setService(ItemsService<U> newService)
        {
            itemService = newService;
        }

        public void setEngine(IItemEngine<U> newEngine)
        {
            engine = newEngine;
        }

        public virtual S addItem(U newItem, bool visible, bool scrollToItem = false, bool sort = true)
        {
            S row = new S();
            row.setService(itemService);
            row.setEngine(engine);
            row.setItem(newItem);
            row.Visible = visible;
            views[newItem.Id] = row;
            Controls.Add(row);
            if (sort)
            {
                SortItems();
            }
            if (scrollToItem)
            {
                ScrollControlIntoView(row);
            }
            return row;
        }

        public virtual void removeItem(U oldItem)
        {
            S row = getItem(oldItem);
            if (row != null)
            {
                views.Remove(oldItem.Id);
                Controls.Remove(row);
                if (highlighted == row)
                {
                    highlighted = null;
                }
                row.Dispose();
            }
        }

        public S getItem(U shownItem)
        {
            S row;
            return shownItem != null && views.TryGetValue(shownItem.Id, out row) ? row : null;
        }

        /// <summary>
        /// Marks the item's row as the selected one; null marks none.
        /// </summary>
        public virtual void setHighlited(U shownItem)
        {
            if (highlighted != null)
            {
                highlighted.ResetBackColor();
            }
            highlighted = getItem(shownItem);
            if (highlighted != null)
            {
                highlighted.BackColor = SystemColors.Highlight;
            }
        }

        public void setVisible(U shownItem, bool visible)
        {
            S row = getItem(shownItem);
            if (row != null)
            {
                row.Visible = visible;
            }
        }

        public virtual void SortItems()
        {
            if (!typeof(IComparable<U>).IsAssignableFrom(typeof(U)))
            {
                return;
            }
            List<S> rows = views.Values.Where(row => row.item != null).ToList();
            rows.Sort((a, b) => ((IComparable<U>)a.item).CompareTo(b.item));
            for (int i = 0; i < rows.Count; i++)
            {
                Controls.SetChildIndex(rows[i], i);
            }
        }
    }
}
