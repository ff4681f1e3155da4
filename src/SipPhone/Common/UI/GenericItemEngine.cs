using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SipPhone.Common.Interfaces;
using SipPhone.Common.DataTypes;
using System.Threading;
using SipPhone.Common.Enumerations;
namespace SipPhone.Common.UI
{
    /// <summary>
    /// Generic engine tying one items dictionary to an edit pane (P), a read-only pane (R) and a
    /// list (T) whose rows are S. Every pane shares one ItemsService, and items are keyed by Id, so
    /// two items with the same Id cannot both be held.
    /// </summary>
    public class  GenericItemEngine<P, R, S, T, U> :  IItemEngine<U>
        where P : GenericDisplay<U>, new()
        where R : GenericDisplay<U>, new()
        where S : GenericDisplay<U>, new()
        where T : GenericListDisplay<S, U>, new()
        where U : ItemCommon, new()
	{
		#region fields
		// All of the items or contacts in the engine.
		protected Dictionary<string, U> items;
		protected Dictionary<string, U> historyItems;

		/// <summary>
		/// Guards the items dictionary across threads. A Mutex is owned by the thread that takes
		/// it, so every WaitOne must be released on that same thread or ReleaseMutex throws.
		/// </summary>
		protected Mutex itemsMut = new Mutex();

		// This is the object that handles the service.
		protected ItemsService<U> itemService;

		// This is the view  in the middle with all the detailes - edit beaver.
		public P itemEditDetails;

		// This is the view with all the details.
		public R itemViewDetails;

		// This is the view  of the list.
		public T itemListView;

		// This is the destiniation control that will show the list.
		Control listParent;

		// This is the destiniation control that will show the details.
		Control editsParent;

		// This is the object shows the right of left - the list.
		protected IPlaceholder editsPlaceholder;

		// The cuurent item we are handling.
		protected U currItem;

		//The item that is selected and is being shown in the detailes view - the right of the parent.
		protected U selectedItem;

		private List<forceUpdate> listUpatefListeners;

		private countChangedUpdate countChangedListener;

		protected bool isViewRefreshSuspended;

		protected U categoryFilter;
		#endregion

		#region Getters / Setters

		// This is the global access object - give access to others  things like the global filter...
		public IGlobalAccess AppGA { get; set; }

		/// <summary>
		/// Lets outside code hold the items lock while it walks Items. Each call must be paired
		/// with ItemsMutRelease on the same thread.
		/// </summary>
		public void ItemsMutWait()
		{
			itemsMut.WaitOne();
		}

		public void ItemsMutRelease()
		{
			itemsMut.ReleaseMutex();
		}

		// This is the control that will show the list.
		public System.Windows.Forms.Control ListParent
		{
			get { return listParent; }
			set 
			{ 
				listParent = value;  
				// The list view is reparented at once, so setting ListParent moves the list
				// control into the new container.
				itemListView.Parent = value;
			}
		}

		// This is the control that will show the details.
		public System.Windows.Forms.Control EditsParent
		{
			get { return editsParent; }
			set { editsParent = value;  }
		}

		// The dictionary of the items.
		public Dictionary<string, U> Items
		{
			get { return items; }
		}

		//The item that is selected and is being shown in the detailes view - the right of the parent.
		public U SelectedItem
		{
			get { return selectedItem; }
		}


		#endregion

		#region Constructors
		/// <summary>
		/// The count is passed in by the caller rather than read here, so it can be taken while the
		/// items lock is still held, as itemRemove does.
		/// </summary>
		public void RaiseItemsCountChanged(int count)
		{
			if (ItemsCountChanged != null)
			{
				ItemsCountChanged(this, new EventArgsCountChanged(count));
			}
		}

        public void RaiseItemChanged(U item)
        {
            if (ItemChanged != null)
            {
                ItemChanged(item);
            }
        }
		// The default constructor.
		// Makes the classes.
		// Link them up.
		// Additional things that must be constant is se here.
		public GenericItemEngine()
		{
			items = new Dictionary<string, U>();
			this.historyItems = new Dictionary<string, U>();
			this.isViewRefreshSuspended = false;
			// Make the new instances of the classes.
			itemEditDetails = new P();
			itemViewDetails = new R();
			itemListView = new T();
			itemService = new ItemsService<U>();

			// Link them up.
			itemEditDetails.setService(itemService);
			itemViewDetails.setService(itemService);
			itemListView.setService(itemService);

			// Only the two detail panes are added as listeners here. List rows are added one by
			// one as items are inserted.
			itemService.AddListener(itemEditDetails);
			itemService.AddListener(itemViewDetails);

			itemViewDetails.setEngine(this);
			itemEditDetails.setEngine(this);
			itemListView.setEngine(this);

			// Dont need to be visible at first.
			this.showEdit(false);
			this.showView(false);

			//  Dock them..
			this.itemListView.Dock = DockStyle.Fill;
			this.itemEditDetails.Dock = DockStyle.Fill;
			this.itemViewDetails.Dock = DockStyle.Fill;
			// This list is created last, but the calls above do not fire update listeners, so
			// nothing reads it before it exists.
			listUpatefListeners = new List<forceUpdate>();
		}

		private Boolean isDbReading = false;
		public bool IsDbReading
		{
			get { return isDbReading; }
			private set{ isDbReading = value; }
		}

		public void BeginDbReading()
		{
			IsDbReading = true;
		}

		public void EndDbReading()
		{
			IsDbReading = false;
			if(DbReadingCompleted != null)
				DbReadingCompleted(this,EventArgs.Empty);
		}

		//Required to allow the listview to be changed when in display mode

		EnumEngineListViewType listViewType = EnumEngineListViewType.elvtBase;
		public EnumEngineListViewType ListViewType
		{
			get { return listViewType; }
			set
			{
				// The views are refreshed only on a real change, so setting the same value again
				// costs nothing.
				if (listViewType != value)
				{
					listViewType = value;

					//call the update to force a new status to be displayed
					this.itemService.updateViews();
				}
			}

		}

		public bool IsSortSuspended { get; set; }


		// THe constructor that takes parameters.
		// Will set the destination controls and the palceholder.
		public GenericItemEngine(Control listParent, Control editsParent, IPlaceholder editsPlaceholder) :
			this()
		{
			this.ListParent = listParent;
			this.EditsParent = editsParent;
			this.editsPlaceholder = editsPlaceholder;
		}
		#endregion

		#region listeners
		//listeners
		//used to peek in
		//for instance if we have a call log open and our page refreshes. we may want to see the calls that have just been added

		public event ItemSelectedEvenHandler<U> ItemSelected;
		public event ItemShowViewEvenHandler<U> ItemShowView;
		public event System.EventHandler DbReadingCompleted;

        public event ItemSelectedCallback<U> itemSelectedCallback;

		public event EventHandler<EventArgsCountChanged> ItemsCountChanged;

		public event Action<U> ItemChanged;
		#endregion

		public void suspendViewRefresh()
		{
			this.isViewRefreshSuspended = true;
		}

		/// <summary>
		/// Resuming always triggers a full refresh, so updates skipped while suspended show up
		/// here.
		/// </summary>
		public void resumeViewRefresh()
		{
			this.isViewRefreshSuspended = false;
			this.updateViews();
		}

        public bool isSuspendedRefresh()
        {
            return isViewRefreshSuspended;
        }

		public void updateViews()
		{
			this.itemService.updateViews();
		}

		public void SortItems()
		{
			this.itemListView.SortItems();
		}

		// Insert a new item.
		public virtual void itemInsert(U item, bool visible)
		{
            if (item == null)
            {
                return; // if no instance, return
            }

			// Dictionary.Add throws on a duplicate Id; the finally still releases the mutex.
			itemsMut.WaitOne();
			try
			{
				items.Add(item.Id, item);
			}
			finally
			{
				itemsMut.ReleaseMutex();
			}

			// create a new instance of the list view instance
            // Link it.
			this.itemService.AddListener(this.itemListView.addItem(item, visible));

            // While refresh is suspended the row is still added, but the per-item update and the
            // listener calls are skipped until resumeViewRefresh.
            if (isViewRefreshSuspended == false)
            {
                //only call this if not pausing refreshes..
                this.itemService.updateView(item.Id);

                this.doUpdateListeners();
            }
		}

        public void doUpdateListeners()
        {
            //ask all registered classes to update
            foreach (forceUpdate updt in listUpatefListeners)
            {
                updt();
            }
        }


        public void addUpdateListener(forceUpdate newForeceUpdate)
        {
            listUpatefListeners.Add(newForeceUpdate);
        }

        public void setCountChangedListener(countChangedUpdate newCountChangedUpdate)
        {
            countChangedListener = newCountChangedUpdate;
        }

        public void doCountChanged()
        {
            if (countChangedListener != null)
            {
                countChangedListener();
            }
        }

		// updating an item form the controls to the dictionary.
        public void itemUpdateView(U item)
        {
            this.itemService.updateView(item.Id);

            this.RaiseItemChanged(item);
        }

		// update the  data of the current item form the details control.
		// This will throw changing event.
		public void itemUpdateEditData()
		{
            if (currItem == null)
            {
                return;
            }

			// An item whose Id is already present is left as it is in the dictionary. Its edits
			// reach the data only through updateThisData below.
			itemsMut.WaitOne();

			// First we se if this item is in the directory.
			if (currItem != null && !items.ContainsKey(currItem.Id))
			{
				// If its new we add it to the dictionary
				items.Add(currItem.Id, currItem);

				// create a new instance of the list view instance
				//This is were the "add a child instance" is.
				this.itemService.AddListener(this.itemListView.addItem(currItem, true, true));
			}

			// updateThisData runs after the lock is released, so the edit pane's work does not
			// hold the items lock.
			itemsMut.ReleaseMutex();

            //tells the connected child class about the end of updates.
            
            itemEditDetails.updateThisData();
		}

        public virtual void removeDeleted()
        {
            //remove all the DELETED items from the db and display table

        }


        /// <summary>
        /// Performs all the required actions to notify the relevant portions of the Nucleus app that an item has
        /// been added or modified. This includes updating the string constructs  and notifying the specifice item of 
        /// changes.
        /// </summary>
        /// <param name="newItem"></param>
        /// <returns></returns>
        public bool itemUpdate(U newItem)
        {
            //if the contact exists then its been updated from the message process, so notify..
            
            //Add or update the given item and make sure its within the specified filter

            if (itemFindById(newItem.Id) != null)
            {
                //the contact exists update it..

                this.itemAddOrUpdate(newItem);

                return true;
            }
            else
            {
                return false;
            }
        }

        public virtual void itemAddOrUpdate(U newItem)
        {
            // Visibility comes from the current categoryFilter. The base filter check returns
            // false, so without an override the item is treated as hidden.
            itemAddOrUpdate(newItem, CalcItemVisiblityByFilter(newItem));
        }

        //Contacts and extension have an additional visible paramater.
        public virtual void itemAddOrUpdate(U newItem, bool visible)
        {
        }

        /// <summary>
        /// Add or update the given item but do not update the display.
        /// </summary>
        /// <param name="newItem"></param>
        /// <param name="visible"></param>
        public virtual void QuickItemAddOrUpdate(U newItem, bool visible)
        {
        }

        public virtual void itemAddOrUpdate(U newItem, bool visible, bool scrollToThisItem)
        {
        }


		public void itemUpdateEditView()
		{
			itemEditDetails.updateThisView();
		}

		public void itemUpdateViewView()
		{
			this.itemViewDetails.updateThisView();
		}

		public void itemListVisible(U item, bool visible)
		{
			itemListView.setVisible(item, visible);
		}

		// Remove an item from the dictionary.
		public void itemRemove(U item)
		{
            if (item == null)
            {
                return; // if no instance, return
            }

			// If this item is the current item - set current to null.
			if (this.currItem != null && this.currItem.Id == item.Id)
			{
				this.currItem = null;
			}

			// If this is the current selected item - set to null.
			if (this.selectedItem != null && this.selectedItem.Id == item.Id)
			{
				this.selectedItem = null;
			}

			// get the list item instance
			S itemInstance = itemListView.getItem(item);

			// The service listener is dropped before the row is removed, so no later update
			// reaches a row that has gone.
			if (itemInstance != null)
			{
				this.itemService.RemoveListener(itemInstance);
				itemListView.removeItem(item);
			}

			itemsMut.WaitOne();
			items.Remove(item.Id);

			// The count is raised while the lock is still held, so handlers see the count right
			// after the removal. A handler that waits on the lock from another thread would block.
			RaiseItemsCountChanged(items.Count);

			itemsMut.ReleaseMutex();
		}

		// This will remove the current item.
		public void itemRemoveCurr()
		{
            if (currItem == null)
            {
                return;
            }

			this.itemRemove(currItem);

			this.currItem = null;
		}

		//This method should be used to remove all the items but save them so we can reuse for instance as we switch between status filters
		public void RemoveAllButSaveForHistory()
		{
			itemsMut.WaitOne();

			// A fresh enumerator is taken on each pass, because removing from a Dictionary while
			// enumerating it makes that enumerator invalid.
			while (items.Count > 0)
			{
				Dictionary<string, U>.Enumerator enumerator = items.GetEnumerator();
				if (enumerator.MoveNext())
				{
					// An Id already in history, for example when this runs twice with the same
					// items, gets the current item.
					historyItems[enumerator.Current.Key] = enumerator.Current.Value; //add the item to the history before we remove it
					this.itemListView.removeItem(enumerator.Current.Value); //remove from the listview
					items.Remove(enumerator.Current.Key); //and remove for the current filtered list
				}

			}

			itemsMut.ReleaseMutex();

			this.itemService.updateViews();
		}

		public void RemoveAll()
		{
			itemsMut.WaitOne();

			//remove the currently displayed items
			while (items.Count > 0)
			{
				Dictionary<string, U>.Enumerator enumerator = items.GetEnumerator();
				if (enumerator.MoveNext())
				{
					this.itemListView.removeItem(enumerator.Current.Value); //remove from the listview
					items.Remove(enumerator.Current.Key); //and remove for the current filtered list
				}

			}
			
			itemsMut.ReleaseMutex();

			//remove all the items in history
			while (historyItems.Count > 0)
			{
				Dictionary<string, U>.Enumerator enumerator = historyItems.GetEnumerator();
				if (enumerator.MoveNext())
				{
					historyItems.Remove(enumerator.Current.Key); //and remove for the current filtered list
				}

			}

			this.itemService.updateViews();
		}

		// Find an item by id.
		public U itemFindById(string id)
		{
			itemsMut.WaitOne();

			// The item is read under the lock; once it is released the item returned can change
			// or be removed at once. It is only a snapshot of the lookup.
			if (items.ContainsKey(id))
			{
				U found = items[id];
				itemsMut.ReleaseMutex();
				return found;
			}
			itemsMut.ReleaseMutex();
			return null;
		}

		// Show the detials..
        /// <param name="user">Contains name of user to add this contact to. Null if no user specified.</param>
        public virtual void showEdit(bool visible, string user = null)
		{
			// If this doesnt have a parent we know its new , so we set it to be invisible.
			if (itemEditDetails.Parent == null)
				itemEditDetails.Visible = false;

			// If this is already visibale dont do anything, we can work!
            if ( visible== true && this.itemEditDetails.Parent != null && this.itemEditDetails.Parent == this.EditsParent && this.itemEditDetails.item != null  && this.itemEditDetails.item == this.currItem )
                return;

			//if... we want to update but its not visible and there is no parent and no item, then let it be..
			if (!visible && this.itemEditDetails.Parent == null && this.itemEditDetails.item == null)
			{
				return;
			}

			// If we want to make it visible..
			if (visible)
			{
				// If this has no parent control yet...
				if (itemEditDetails.Parent == null)
					this.emptyPlaceholder();

				this.itemEditDetails.Parent = this.EditsParent;
				this.itemEditDetails.item = this.currItem;

                itemEditDetails.updateThisView(user);

			}

			//  Set it.
			itemEditDetails.Visible = visible;

			//  And handle the highlighted...
			if (!visible)
			{
                this.setHighlited(null);
                // Hiding clears currItem. Callers that need the item afterwards must read it
                // before calling showEdit(false) or showView(false).
                currItem = null;

                itemEditDetails.setItem(null);
				itemEditDetails.Visible = false;

                itemEditDetails.Parent = null;
			}
		}

		public virtual void showView(bool visible)
		{
			// If this doesnt have a parent we know its new , so we set it to be invisible.
			if (itemViewDetails.Parent == null)
				itemViewDetails.Visible = false;

			// If this is already visibale dont do anything, we can work!
            if (visible == true && itemViewDetails.Parent != null && itemViewDetails.Parent == this.EditsParent && this.itemViewDetails.item != null && this.itemViewDetails.item == this.currItem)
				return;

			//if... we want to update but its not visible and there is no parent and no item, then let it be..
			if (!visible && this.itemViewDetails.Parent == null && this.itemViewDetails.item == null)
			{
				return;
			}

			// If we want to make it visible..
			if (visible)
			{
				// If this has no parent control yet...
				if (itemViewDetails.Parent == null)
					this.emptyPlaceholder();

				// Set the parent control, and the item.
				itemViewDetails.Parent = this.EditsParent;
				itemViewDetails.item = this.currItem;

				// update should be called here - as we have the details to update.
				if (String.IsNullOrEmpty(this.currItem.FirstName))
				{
					itemViewDetails.updateThisView();
				}
				else
				{
					itemViewDetails.updateThisView(this.currItem.FirstName);
				}

			}

			// Turn visibalty to on/off by the passed value.
			itemViewDetails.Visible = visible;

			// If hides , we are no need for the higlite and item schmucks any more..
			if (!visible)
			{
				this.setHighlited(null);
                currItem = null;
                itemViewDetails.item = null;
				itemViewDetails.Visible = false;
				itemViewDetails.Parent = null;
			}
		}

		//shows how many items we actually inserted into the hash
		public int getCount()
		{
			return items.Count;
		}

		public U getCurrItem()
		{
			if (currItem == null)
			{
				return null;
			}
			else
			{
				return currItem;
			}
		}

		// Makes the placeholder show their control.
		public void emptyPlaceholder()
		{
			editsPlaceholder.emptyPlaceholder(EditsParent);
		}

		// Makes the placeholderc ontrol go away.
		public void restorePlaceholder()
		{
			editsPlaceholder.restorePlaceholder(EditsParent);
		}

		// This will start adding new contact.
        public virtual void startAddNew(string user = null)
		{
			this.emptyPlaceholder();
			// A fresh U is set as the current item before the pane is shown, so showEdit binds the
			// pane to the new item.
			this.currItem = new U();
			showEdit(true, user);
			itemEditDetails.setItem(currItem);
		}

        public virtual bool IsUserPresent(string user)
        {
            return false;
        }

		// Called by the when ok button is clicked.
		// Will do the save.
		public virtual void actionOK()
		{
			// Update data.
			itemUpdateEditData();
			// Hide .
			showEdit(false);
			showView(false);
			// Put none higlited.
			setHighlited(null);
            this.itemService.updateViews();

            this.doUpdateListeners();
			// Restore the placeholder if it was not done.
			restorePlaceholder();
		}

		//  Used to update things we want from the db, for instance the guid..
		public virtual void addNew(U newItem)
		{
			// Setting currItem is what makes itemUpdateEditData add the item when its Id is new.
			this.currItem = newItem;
			// Update data.
			itemUpdateEditData();

            this.itemService.updateView(newItem.Id);

            this.doUpdateListeners();
		}

		// Called when the apply is clicked.
		// Should be the same as the ok , but dont hide.
		public virtual void actionApply()
		{
			// Update data.
			itemUpdateEditData();
            this.itemService.updateViews();

            this.doUpdateListeners();
		}

        public virtual void actionApplyWithoutRefresh()
        {
        }
		// The cancel button should just restore the data.
		public virtual void actionCancel()
		{
			showEdit(false);
			showView(false);
			this.setHighlited(null);
			restorePlaceholder();
		}

		public virtual void actionDelete()
		{
			// The current item is removed before the panes are hidden, because hiding sets
			// currItem to null.
			itemRemoveCurr();
			showEdit(false);
			showView(false);
            this.doUpdateListeners();
			restorePlaceholder();
		}

		// Called when undo is pressed.
		// Restores the item that is in the editing data from the edit controls.
		public  virtual void actionUndo()
		{
			this.itemUpdateEditView();
		}

		// Called when the selected item is changed .
		public virtual void selectItem(U item)
		{
			if (item != null)
				setHighlited(item);

			this.currItem = item;
			this.selectedItem = item;

			//call the assigned events
			if (ItemSelected != null)
			{
				ItemSelected(this);
			}

			if (this.itemSelectedCallback != null)
			{
				if (this.selectedItem != null)
					this.itemSelectedCallback(this.selectedItem);
			}
		}

		public virtual void showItemView(U item)
		{
			setHighlited(item);
			// currItem is set before showView(true), because showView reads currItem.FirstName.
			this.currItem = item;
			this.selectedItem = item;
			this.showView(true);

			if (ItemShowView != null)
			{
				ItemShowView(this);
			}

			if (this.itemSelectedCallback != null)
			{
				if (this.selectedItem != null)
					this.itemSelectedCallback(this.selectedItem);
			}
		}

		public virtual void showItemEdit(U item)
		{
			setHighlited(item);
			this.currItem = item;
			this.selectedItem = item;

			this.showEdit(true);

			if (ItemShowView != null)
				ItemShowView(this);

			if (this.itemSelectedCallback != null)
			{
				if (this.selectedItem != null)
					this.itemSelectedCallback(this.selectedItem);
			}
		}

		public virtual void setHighlited(U item)
		{
			this.itemListView.setHighlited(item);
		}

		// Is called when the delete button is pressed.
		public virtual void ActionDelete(U item)
		{
            // item must not be null, because item.Id is read before itemRemove's null check.
            if (this.selectedItem != null && this.selectedItem.Id == item.Id)
            {
                this.selectedItem = null;
            }

			this.itemRemove(item);
		}

		/// <summary>
		/// Called to refresh the display after the global filter is changed..
		/// </summary>
		public void RefreshFilter()
		{
			this.itemListView.SuspendLayout();

			// This walks the list rows, not items, so only items that have a row are refiltered.
			foreach (KeyValuePair<string, S> element in this.itemListView.views)
			{
				element.Value.Visible = CalcItemVisiblityByFilter(element.Value.item);
			}
			this.itemListView.ResumeLayout(true);
		}

		protected virtual void DeleteDBItemsByFilter(U filter)
		{
		}

		protected void DeleteDBItemsByFilter()
		{
			DeleteDBItemsByFilter(this.categoryFilter);
		}

		protected Boolean CalcItemVisiblityByFilter(U item)
		{
			return CalcItemVisiblityByFilter(this.categoryFilter, item);
		}

		/// <summary>
		/// The base version hides everything. Subclasses must override it for the filters to show
		/// any item.
		/// </summary>
		protected virtual Boolean CalcItemVisiblityByFilter(U filter, U item)
		{
			return false;
		}

		/// <summary>
		/// Counts the number of items in the list that is visible afetr the given filter
		/// </summary>
		/// <param name="filter"></param>
		/// <returns></returns>
		public int CountByFilter(U filter)
		{
			int count = 0;

			// For example, with 5 rows of which 2 match filter, the result is 2, whatever the
			// current categoryFilter is.
			foreach (KeyValuePair<string, S> element in itemListView.views)
			{
				if (CalcItemVisiblityByFilter(filter, element.Value.item) == true)
					count++;
			}

			return count;
		}

		/// <summary>
		/// Filter the displayed items by only showing the items in categoryFilter against
		/// their visible property.
		/// </summary>
		/// <param name="newFilter"></param>
		public void ApplyFilter(U newFilter)
		{
			// The filter is stored first, because RefreshFilter reads categoryFilter through
			// CalcItemVisiblityByFilter.
			this.categoryFilter = newFilter;

			this.RefreshFilter();

			this.SortItems();
		}

        public virtual void ApplyFilter(String newFilter)
        {
        }
		//reads the items into the StringHashTable..
		public virtual void readFromDataBase()
		{

		}

		//if something is changed by the user we might need to save it which belongs to the correct instance of clas e.g. contacts
		public virtual void UpdateDataBase()
		{

		}
	}
}
