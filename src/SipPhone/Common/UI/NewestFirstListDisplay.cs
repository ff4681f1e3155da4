using System;
using System.Collections.Generic;
using System.Linq;
using SipPhone.Common.DataTypes;

namespace SipPhone.Common.UI
{
    /// <summary>
    /// A list whose rows stand newest first, by the date DateOf gives each item; a new row takes its place at once.
    /// </summary>
    public abstract class NewestFirstListDisplay<S, U> : GenericListDisplay<S, U>
        where S : GenericDisplay<U>, new()
        where U : ItemCommon
    {
        protected abstract DateTime DateOf(U item);

        public override S addItem(U newItem, bool visible, bool scrollToItem = false, bool sort = true)
        {
            S row = base.addItem(newItem, visible, scrollToItem, false);
            Controls.SetChildIndex(row, views.Values.Count(other => other != row && other.item != null && DateOf(other.item) > DateOf(newItem)));
            return row;
        }

        public override void SortItems()
        {
            List<S> rows = views.Values.Where(row => row.item != null).OrderByDescending(row => DateOf(row.item)).ToList();
            for (int i = 0; i < rows.Count; i++)
            {
                Controls.SetChildIndex(rows[i], i);
            }
        }
    }
}
