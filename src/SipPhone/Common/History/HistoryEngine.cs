/*
 * Keeps the in-memory list of call-history items in step with the history table held by the
 * SQLite3History singleton, on top of the generic list engine it extends. Additions and updates
 * are merged by Id under the items mutex, and the merged object becomes currItem. currItem is then
 * written to the database, redrawn, and the filter is reapplied. Filtering compares only those
 * filter fields that differ from their empty values. Loading clears the list and refills it from
 * the table, while syncing merges table rows into the existing list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SipPhone.Common.UI;

namespace SipPhone.Common.History
{
    public class HistoryEngine<P, R, S, T> :
    GenericItemEngine<P, R, S, T, HistoryDataItem>
    where P: HistoryItemDisplayBase, new()
    where R: HistoryItemDisplayBase, new()
    where S: HistoryItemDisplayBase, new()
    where T: GenericListDisplay<S, HistoryDataItem>, new()
    {
        protected SipPhone.Common.Interfaces.IContactFinder contactFinder;
     
        public HistoryEngine()
        {
        }

        public HistoryEngine(
        Control listParent,
        Control editsParent,
        SipPhone.Common.Interfaces.IPlaceholder editsPlaceholder)
        :
        base(listParent, editsParent, editsPlaceholder)
        {
        }

        public SipPhone.Common.Interfaces.IContactFinder ContactFinder
        {
            get
            {
                return contactFinder;
            }
            set
            {
                contactFinder = value;
            }
        }

        /////////////////////////////////////////////////////////
        //
        //
        //  Storage related
        //
        //
        /////////////////////////////////////////////////////////
        protected virtual void DBUpdateHistoryItem()
        {
            // Persists whichever item the last merge left in currItem, so it has to run after
            // itemUpdateOrAdd.
            if (null != currItem)
            {
                SQLite3History.getInstance().updateHistoryItem(currItem, true);
            }
        }

        protected virtual void DBDeleteHistoryItem(HistoryDataItem item)
        {
            if (null != item)
            {
                SQLite3History.getInstance().deleteHistoryItem(item);
            }
        }

        protected virtual void DBDeleteCallTypeHistoryItems(CallTypeE callType)
        {
            SQLite3History.getInstance().deleteFilteredHistoryItems(callType);
        }

        private void itemUpdateOrAdd(HistoryDataItem newItem, bool visible)
        {
            itemsMut.WaitOne();
            if (null != newItem && items.ContainsKey(newItem.Id))
            {
                HistoryDataItem oldItem = items[newItem.Id];
                newItem.CopyTo(oldItem);
                currItem = oldItem;
            }
            else
            {
                // A new Id is added to the dictionary and the list view, and the row the view
                // returns is registered as a listener of itemService.
                currItem = newItem;
                items.Add(currItem.Id, currItem);
                itemService.AddListener(itemListView.addItem(currItem, true, false, false));
            }
            itemsMut.ReleaseMutex();
        }

        public override void itemAddOrUpdate(HistoryDataItem newItem, bool visible)
        {   
            itemUpdateOrAdd(newItem, visible);

            // Order matters: currItem is only valid after the merge, and the filter is refreshed
            // last so that the changed item is shown or hidden by the current filter.
            DBUpdateHistoryItem();
            itemUpdateView(currItem);
            
            doUpdateListeners();
            RefreshFilter();
        }


        public override void ActionDelete(HistoryDataItem item)
        {
            base.ActionDelete(item);
            DBDeleteHistoryItem(item);
        }

        protected override bool CalcItemVisiblityByFilter(HistoryDataItem filter,
            HistoryDataItem item)
        {

            // A null filter or CtShowAll shows everything. Otherwise each filter field that is set
            // (non-empty address or details, a call type other than CtNotSpecified, a non-zero
            // duration) must equal the item's, so a filter with only Address "100" set shows every
            // call with that address.
            if (null == filter)
                return true;

            if (CallTypeE.CtShowAll == filter.CallType)
                return true;

            if (!String.IsNullOrEmpty(filter.Address) &&
                filter.Address != item.Address)
                return false;

            if (CallTypeE.CtNotSpecified != filter.CallType &&
                filter.CallType != item.CallType)
                return false;

            if (!String.IsNullOrEmpty(filter.Details) &&
                filter.Details != item.Details)
                return false;

            if (TimeSpan.Zero != filter.Duration &&
                filter.Duration != item.Duration)
                return false;

            return true;
        }

        // items filtered by call type could be deleted
        // from database directly
        protected override void DeleteDBItemsByFilter(HistoryDataItem filter)
        {
            // Only the filter's CallType reaches the database; Address, Details and Duration play
            // no part in this deletion.
            SQLite3History.getInstance().deleteFilteredHistoryItems(filter.CallType);
        }

        public virtual void ApplyFilterByCallType(CallTypeE callType)
        {
            HistoryDataItem filterItem = new HistoryDataItem();
            filterItem.CallType = callType;
            ApplyFilter(filterItem);
        }

        public CallTypeE GetFilter()
        {
            return this.categoryFilter.CallType;
        }

        public int CountByCallType(CallTypeE callType)
        {
            HistoryDataItem filterItem = new HistoryDataItem();
            filterItem.CallType = callType;
            return CountByFilter(filterItem); 
        }

        public virtual bool IsMissedCallPresent()
        {
            return 0 < CountByCallType(CallTypeE.CtCallMissed);
        }

        public override void readFromDataBase()
        {
            SQLite3History historyHelper = SQLite3History.getInstance();
            historyHelper.updateHistoryTable();

            // View refresh is suspended while the list is emptied and refilled, and resumed before
            // the filter is reapplied.
            suspendViewRefresh();
            while (getCount() > 0)
            {
                RemoveAll();
            }

            for (int i = 0; i < historyHelper.getHistoryCount(); i++)
            {
                itemInsert(historyHelper.getHistoryItemAtInd(i, EHistoryTableType.httCurrentHistory), true);
                // DoEvents processes pending window messages between rows, so the UI stays
                // responsive during a long load.
                Application.DoEvents();
            }
            resumeViewRefresh();
            RefreshFilter();
        }

        public override void UpdateDataBase()
        {
            SQLite3History historyHelper = SQLite3History.getInstance();
            historyHelper.updateHistoryTable();

            suspendViewRefresh();
            for (int i = 0; i < historyHelper.getHistoryCount(); i++)
            {
                // Rows are merged by Id instead of the list being cleared, and they bypass
                // DBUpdateHistoryItem, so rows read from the table are not written back.
                itemUpdateOrAdd(historyHelper.getHistoryItemAtInd(i, EHistoryTableType.httCurrentHistory), true);
                Application.DoEvents();
            }
            resumeViewRefresh();
            doUpdateListeners();
            RefreshFilter();
        }

    
    };
}
