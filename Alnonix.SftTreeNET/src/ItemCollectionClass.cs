using System;
using System.Collections;
using System.ComponentModel;

namespace Alnonix.SftTreeNET
{
	/// <summary> An instance of the ItemCollectionClass class represents an item collection. </summary>
	[ToolboxItem(false),Description("An instance of the ItemCollectionClass class represents an item collection.")]
	public class ItemCollectionClass : CollectionBase, IOwningControl, Controls.IOwningControlBase
	{
		//-------------------Variables-------------
		private SftTree m_OwningControl;
		private ItemClass m_OwningItem;
		private int m_TotalItems;
		private int m_VisibleItems;
		internal ItemCollectionClass(SftTree owningControl, ItemClass owningItem)
		{
			//----------------Save What We Got
			this.m_OwningControl = owningControl;
			this.m_OwningItem = owningItem;
		}

		//-------------------SftTree OwningControl--------------
		/// <summary> IOwningControl OwningControl, Explicit interface implementation for private OwningControl property. </summary>
		[Browsable(false)]
		SftTree IOwningControl.OwningControl
		{
			get
			{
				return this.m_OwningControl;
			}
		}

		//-------------------SftTree OwningControl--------------
		/// <summary> SftTree OwningControl, owning reference to the control that this collection belongs to. </summary>
		private SftTree OwningControl
		{
			get
			{
				return this.m_OwningControl;
			}
		}
		[Browsable(false)]
		Controls.AlnonixUserControl Controls.IOwningControlBase.OwningControl
		{
			get
			{
				return this.m_OwningControl;
			}
		}

		//-----------------ItemClass OwningItem-------------
		internal ItemClass OwningItem
		{
			get
			{
				return m_OwningItem;
			}
		}

		//-----------------   TotalItems--------------------
		//
		// ClearOwningItemTotalItems(bool freeCollection)
		//
		internal void ClearOwningItemTotalItems(bool freeCollection)
		{
			ItemClass owner = m_OwningItem;
			if (owner.Children.TotalItems > 0)
			{
				UpdateOwningItemTotalItems(-owner.Children.TotalItems, freeCollection);
			}
		}

		//
		// UpdateOwningItemTotalItems
		//
		internal void UpdateOwningItemTotalItems(int incr, bool freeCollection)
		{
			if (incr == 0)
			{
				return;
			}
			ItemClass owner = m_OwningItem;
			do
			{
				// Adds the delta to this collection's total and to every ancestor's total up to
				// the root, so each level counts all rows beneath it. For example, adding an item
				// with 3 descendants passes 4, and every ancestor's total grows by 4.
				owner.Children.m_TotalItems += incr;
				//-- freeCollection flag causes checking for reinitializing owner item's collection
				if (freeCollection && owner.Children.m_TotalItems == 0)
				{
					// When a non-root owner's total drops to zero, its child collection is
					// released through RemoveChildren. The root collection of the usage location
					// is kept even when it becomes empty.
					ItemClass rootOwner = SftTree.GetRootItem(OwningControl, OwningItem.UsageLocation);
					if (owner != rootOwner)
					{
						owner.RemoveChildren();
					}
				}
				owner = owner.OwningItem;
			} while (owner != null);
		}

		//-------------------   VisibleItems--------------------
		// 
		// ClearOwningItemVisibleItems
		//  
		internal void ClearOwningItemVisibleItems()
		{
			ItemClass owner = m_OwningItem;
			if (owner.Children.VisibleItems > 0)
			{
				UpdateOwningItemVisibleItems(-owner.Children.VisibleItems);
			}
		}

		// 
		// UpdateOwningItemVisibleItems
		//  
		internal void UpdateOwningItemVisibleItems(int incr)
		{
			if (incr == 0)
			{
				return;
			}
			ItemClass owner = m_OwningItem;
			do
			{
				// A hidden owner contributes nothing upward, so propagation stops here. Ancestors
				// above a hidden item are left unchanged.
				if (owner.Visible == false)
				{
					break;
				}
				else if (owner.Expanded == false)
				{
					// A collapsed owner's rows are not on screen, so no level above it changes.
					// The delta also stays out of this collection's own visible count.
					return;
				}
				owner.Children.m_VisibleItems += incr;
				owner = owner.OwningItem;
			} while (owner != null);
		}

		//-------------------ExpandingParent--------------------
		internal void ExpandingParent()
		{
			// Each direct child counts as one row, plus the visible rows beneath every expanded
			// child. Collapsed children add only themselves.
			int count = this.Count;
			foreach (ItemClass item in this)
			{
				if (item.Expanded == true)
				{
					count += item.TotalVisibleCount;
				}
			}
			this.UpdateOwningItemVisibleItems(count);
		}

		//-------------------CollapsingParent--------------------
		internal void CollapsingParent()
		{
			if (this.VisibleItems != 0)
			{
				this.UpdateOwningItemVisibleItems(-this.VisibleItems);
				// Zeroed after propagation, because UpdateOwningItemVisibleItems needs the old
				// count to subtract it from the ancestors.
				this.m_VisibleItems = 0;
			}
		}

		//-----------------SaveExpandState-----------
		internal void SaveExpandState()
		{
			foreach (ItemClass item in this)
			{
				if (item.HasChildren == true)
				{
					item.Children.SaveExpandState();
				}
				// Children are saved before the item itself, so every level of the subtree records
				// its own expanded flag.
				item.m_fLastExpandState = item.m_fExpanded;
			}
		}

		//-----------------RestoreLastExpandState-----------
		internal void RestoreLastExpandState()
		{
			// Initializing is held true while items expand one by one and is reset afterwards.
			// Nested calls set it to false on return, so it can turn false before the outer loop
			// finishes.
			OwningControl.Initializing = true;
			foreach (ItemClass item in this)
			{
				if (item.m_fLastExpandState == true)
				{
					item.Expand(ExpandStyleEnum.DirectOnly);
				}
				if (item.HasChildren == true)
				{
					item.Children.RestoreLastExpandState();
				}
			}
			OwningControl.Initializing = false;
		}

		//------------------------InvalidateScreen-------------------
		internal void Invalidate(bool fResize)
		{
			OwningItem.MarkInvalidOutsideIn(fResize);
		}

		//-------------------function IndexOf(ItemClass)-------------
		internal int IndexOf(ItemClass Item)
		{
			return base.List.IndexOf(Item);
		}

		//-------------- InsertItem----------------------------
		internal void InsertItem(ItemClass item, int index)
		{
			item.m_OwningItem = OwningItem;
			// Links are cleared first, because a reinserted item may still hold neighbours from an
			// earlier position.
			item.m_NextInList = item.m_PreviousInList = null;
			List.Insert(index, item);
			if (index > 0)
			{
				// Doubly linked sibling chain: after List.Insert the item sits at index, so the
				// neighbours sit at index-1 and index+1.
				item.m_PreviousInList = this[index - 1];
				this[index - 1].m_NextInList = item;
			}
			if (index < Count - 1)
			{
				item.m_NextInList = this[index + 1];
				this[index + 1].m_PreviousInList = item;
			}

			// Counts include the item plus any subtree it brings along. A subtree moved in from
			// elsewhere keeps its rows counted.
			UpdateOwningItemTotalItems(1 + item.TotalChildCount, false);
			UpdateOwningItemVisibleItems(1 + item.TotalVisibleCount);
			if (item.UsageLocation == UsageLocationEnum.normal)
			{
				if (OwningControl.TopItem == null)
				{
					OwningControl.TopItem = item;
				}
				OwningControl.UpdateMaxLevel(item.Level);
				OwningControl.UpdateVerticalScrollbar();
				this.Invalidate(false);
			}
			else
			{
				this.Invalidate(true);
			}
		}

		//----------------RemoveAt(int)-------------------
		internal void RemoveAt(int index)
		{
			if (index < 0 || index >= Count)
			{
				throw new ArgumentOutOfRangeException();
			}
			ItemClass itemToRemove = this[index];
			itemToRemove.Selected = false;
			itemToRemove.MarkInvalidInsideOut(true);
			ItemClass top = OwningControl.TopItem;
			// Removing the top row would leave the view anchored to a detached item. A replacement
			// is chosen: the previous visible row, else the next sibling, else the parent. The
			// hidden root parent means no top item.
			if (itemToRemove.UsageLocation == UsageLocationEnum.normal && itemToRemove == OwningControl.TopItem)
			{
				top = itemToRemove.PreviousVisible;
				if (top == null)
				{
					top = itemToRemove.NextSibling;
				}
				if (top == null)
				{
					top = OwningItem;
				}
				if (top == OwningControl.m_RootLevelParent)
				{
					top = null;
				}
			}
			// Neighbours are relinked before List.RemoveAt, while index-1 and index+1 still
			// address them.
			if (index > 0)
			{
				this[index - 1].m_NextInList = itemToRemove.m_NextInList;
			}
			if (index < Count - 1)
			{
				this[index + 1].m_PreviousInList = itemToRemove.m_PreviousInList;
			}
			itemToRemove.m_NextInList = itemToRemove.m_PreviousInList = null;

			List.RemoveAt(index);
			// Subtracts after the removal. The true flag lets an ancestor whose total reaches zero
			// drop its empty child collection.
			UpdateOwningItemTotalItems(-(1 + itemToRemove.TotalChildCount), true);
			UpdateOwningItemVisibleItems(-(1 + itemToRemove.TotalVisibleCount));
			//-- Clean up any references
			if (OwningControl.FocusItem == itemToRemove)
			{
				OwningControl.FocusItem = null;
			}
			if (OwningControl.FocusCell != null && OwningControl.FocusCell.OwningItem == itemToRemove)
			{
				OwningControl.FocusCell = null;
			}
			if (itemToRemove.UsageLocation == UsageLocationEnum.normal)
			{
				OwningControl.TopItem = top;
			}
			OwningControl.UpdateVerticalScrollbar();
			this.Invalidate(!(itemToRemove.UsageLocation == UsageLocationEnum.items));
			// The owner link is cleared last, because the invalidation and count updates above
			// still walk upward through it.
			itemToRemove.m_OwningItem = null;
		}

		//---------------ClearAllItems(bool)-------------------
		internal void ClearAllItems(bool Selections, bool freeCollection)
		{
			ItemClass rootOwner = SftTree.GetRootItem(OwningControl, OwningItem.UsageLocation);
			// Only the root collection of a usage location resets its own counters and storage
			// directly. Nested collections instead subtract their totals from the ancestors and
			// leave base storage to the caller.
			if (OwningItem == rootOwner)
			{
				if (OwningItem.UsageLocation == UsageLocationEnum.normal)
				{
					if (Selections)
					{
						OwningControl.ClearSelections();
					}
					OwningControl.FocusObject = null;
					OwningControl.DropTarget = null;
				}
				m_TotalItems = 0;
				m_VisibleItems = 0;
				if (OwningItem.UsageLocation == UsageLocationEnum.normal)
				{
					OwningControl.UpdateTopItem(null);
					OwningControl.SetMaxLevel(0);
				}
				// Remove all items from items or main collection of SftTree.
				base.Clear();
			}
			else
			{
				// Totals are subtracted before visible counts. With freeCollection set, this may
				// release the owner's children collection.
				ClearOwningItemTotalItems(freeCollection);
				ClearOwningItemVisibleItems();
				if (Selections)
				{
					foreach (ItemClass item in this)
					{
						//-- Clean up references
						item.Selected = false;
						if (OwningControl.FocusItem == item)
						{
							OwningControl.FocusItem = null;
						}
						if (OwningControl.FocusCell != null && OwningControl.FocusCell.OwningItem == item)
						{
							OwningControl.FocusCell = null;
						}
					}
				}
			}
		}

		//---------------- Clear ------------------------------
		/// <summary> Removes all items from the item collection. </summary>
		[Description("Removes all items from the item collection.")]
		public new void Clear()
		{
			ClearAllItems(true, true);
			// Remove all items. The clear method in the ClearAllItems function only applies to 
			// level within level.
			base.Clear();
		}

		//-------------Add(ItemClass)--------------------
		internal void Add(ItemClass item)
		{
			// An item that already belongs to this same owner is accepted. Only an item owned by a
			// different parent is rejected.
			if (item.OwningItem != null && item.OwningItem != OwningItem)
			{
				throw new Controls.ControlException("This item is already part of the control.");
			}
			this.InsertItem(item, Count);
		}

		//-------------Add(UsageLocationEnum)-------------------
		internal ItemClass Add(UsageLocationEnum itemUsage)
		{
			ItemClass item = new ItemClass(OwningControl, OwningItem, itemUsage);
			this.InsertItem(item, Count);
			return item;
		}


		//-------------Add()--------------------------------
		/// <summary> Adds a new item at the end of the item collection.</summary>
		[Description("Adds a new item at the end of the item collection.")]
		public ItemClass Add()
		{
			ItemClass item = new ItemClass(OwningControl, OwningItem, OwningItem.UsageLocation);
			this.InsertItem(item, Count);
			return item;
		}

		//-------------Add(string[])--------------------------------
		/// <summary> Adds a new item at the end of the item collection. </summary>
		[Description("Adds a new item at the end of the item collection. ")]
		public ItemClass Add(string[] CellTexts)
		{
			ItemClass item = Add();
			int iPos = 0;
			foreach (string text in CellTexts)
			{
				Controls.TextPartClass textPart = new Controls.TextPartClass(text);
				// The i-th string goes to cell i. Supplying more strings than the item has cells
				// fails at the indexer.
				item.Cells[iPos++].Parts.Add(textPart);
			}
			return item;
		}

		//-------------Add(string)--------------------------------
		/// <summary> Adds a new item at the end of the item collection.</summary>
		[Description("Adds a new item at the end of the item collection.")]
		public ItemClass Add(string CellText)
		{
			ItemClass item = Add();
			item.Cells[0].Parts.Add(new Controls.TextPartClass(CellText));
			return item;
		}

		//-------------InsertFirst()--------------------------------
		/// <summary> Inserts a new item at the start of the item collection. </summary>
		[Description("Inserts a new item at the start of the item collection.")]
		public ItemClass InsertFirst()
		{
			ItemClass item = new ItemClass(OwningControl, OwningItem, OwningItem.UsageLocation);
			this.InsertItem(item, 0);
			return item;
		}

		//------------InsertFirst(ItemClass item)---------------------
		internal ItemClass InsertFirst(ItemClass item)
		{
			if (item.OwningItem != null && item.OwningItem != OwningItem)
			{
				throw new Controls.ControlException("This item is already part of the control.");
			}
			this.InsertItem(item, 0);
			return item;
		}

		//---------------InsertLast(ItemClass item)--------------
		internal ItemClass InsertLast(ItemClass item)
		{
			if (item.OwningItem != null && item.OwningItem != OwningItem)
			{
				throw new Controls.ControlException("This item is already part of the control.");
			}
			this.InsertItem(item, Count);
			return item;
		}

		//----------------InsertAfter(ItemClass ItemTarget, ItemClass item)-----
		internal void InsertAfter(ItemClass ItemTarget, ItemClass item)
		{
			if (item.OwningItem != null && item.OwningItem != OwningItem)
			{
				throw new Controls.ControlException("This item is already part of the control.");
			}
			int iPos = IndexOf(ItemTarget);
			if (iPos < 0)
			{
				throw new Controls.ControlException("The target item could not be found in this item collection.");
			}
			InsertItem(item, iPos + 1);
		}

		//----------------InsertAfter(ItemClass ItemTarget)----------------
		internal ItemClass InsertAfter(ItemClass ItemTarget)
		{
			ItemClass item = new ItemClass(OwningControl, OwningItem, OwningItem.UsageLocation);
			InsertAfter(ItemTarget, item);
			return item;
		}

		//-----------------InsertBefore(ItemClass ItemTarget, ItemClass item)-----
		internal void InsertBefore(ItemClass ItemTarget, ItemClass item)
		{
			if (item.OwningItem != null && item.OwningItem != OwningItem)
			{
				throw new Controls.ControlException("This item is already part of the control.");
			}
			int iPos = IndexOf(ItemTarget);
			if (iPos < 0)
			{
				throw new Controls.ControlException("The target item could not be found in this item collection.");
			}
			InsertItem(item, iPos);
		}

		//------------------InsertBefore(ItemClass ItemTarget)---------------------
		internal ItemClass InsertBefore(ItemClass ItemTarget)
		{
			ItemClass item = new ItemClass(OwningControl, OwningItem, OwningItem.UsageLocation);
			InsertBefore(ItemTarget, item);
			return item;
		}

		//------------------Remove(ItemClass Item)-------------
		internal void Remove(ItemClass Item)
		{
			// Selection is dropped before the lookup, so an item not found in this collection is
			// still deselected before the exception.
			Item.Selected = false;
			int iPos = List.IndexOf(Item);
			if (iPos < 0)
			{
				throw new Controls.ControlException("The target item could not be found in this item collection.");
			}
			// The removed event is raised while the item is still in the collection and linked to
			// its parent.
			OwningControl.CallItemRemoved(new ItemRemovedEventArgs(Item));
			RemoveAt(iPos);
		}


		//--------------- this[]---------------------
		/// <summary> The specified item or cell.</summary>
		[Browsable(false), Description("The specified item or cell.")]
		public ItemClass this[int ItemIndex]
		{
			get
			{
				return (ItemClass)(List[ItemIndex]);
			}
		}

		//--------------- this[,]-------------------
		/// <summary> The specified item or cell.</summary>
		[Browsable(false), Description("The specified item or cell.")]
		public CellClass this[int ItemIndex, int ColIndex]
		{
			get
			{
				return this[ItemIndex].Cells[ColIndex];
			}
		}

		//----------------VisibleItems----
		/// <summary> The total number of items in this item collection that are visible, 
		/// including any immediate and indirect dependents that are visible.</summary>
		[Browsable(false), Description("The total number of items in this item collection that are visible, including any immediate and indirect dependents that are visible.")]
		public int VisibleItems
		{
			get
			{
				// A hidden owner shows no rows no matter what the stored count holds.
				if (OwningItem.Visible == false)
				{
					return 0;
				}
				return this.m_VisibleItems;
			}
		}
		
		//----------------TotalItems------------
		/// <summary> The total number of items in this item collection, 
		/// including any immediate and indirect dependents.</summary>
		[Browsable(false), Description("The total number of items in this item collection, including any immediate and indirect dependents.")]
		public int TotalItems
		{
			get
			{
				return this.m_TotalItems;
			}
		}

		//------------Collapse(CollapseStyleEnum--------
		/// <summary> Collapses all items in the item collection so their dependents become hidden. </summary>
		[Description("Expands all items in the item collection so their dependents become visible.")]
		public void Collapse(CollapseStyleEnum Style)
		{
			OwningControl.Initializing = true;
			foreach (ItemClass item in this)
			{
				if (item.HasChildren == true)
				{
					item.Collapse(Style);
				}
			}
			OwningControl.Initializing = false;
		}

		//-------------Expand(ExpandStyleEnum)---------
		/// <summary> Expands all items in the item collection so their dependents become visible.</summary>
		[Description("Collapses all items in the item collection so their dependents become hidden.")]
		public void Expand(ExpandStyleEnum Style)
		{
			OwningControl.Initializing = true;
			foreach (ItemClass item in this)
			{
				if (item.HasChildren == true)
				{
					item.Expand(Style);
				}
			}
			OwningControl.Initializing = false;
		}

		//--------------------First----------------
		/// <summary> The first item in the item collection. </summary>
		[Description("The first item in the item collection."), Browsable(false)]
		public ItemClass First
		{
			get
			{
				if (Count <= 0)
				{
					return null;
				}
				return this[0];
			}
		}


		//--------------------Last----------------
		/// <summary> The last item in the item collection. </summary>
		[Browsable(false), Description("The last item in the item collection.")]
		public ItemClass Last
		{
			get
			{
				if (Count <= 0)
				{
					return null;
				}
				return this[Count - 1];
			}
		}

		//-------------SortOnly(IComparer, bool)-----------
		internal void SortOnly(IComparer Comparer, bool Recursive)
		{
			// Items are copied out, the collection is cleared, and they are re-added. Re-adding
			// rebuilds the sibling links and counts in sorted order.
			ICollection myCollection = this;
			Array ItemArray = new ItemClass[Count];
			myCollection.CopyTo(ItemArray, 0);
			//---- Sort array, then clear the collection
			Array.Sort(ItemArray, Comparer);
			// Clearing drops selection and focus on these items, and for nested collections it
			// subtracts their counts. Re-adding restores the counts.
			Clear();
			//---- Re-build the collection with the sorted array
			foreach (ItemClass item in ItemArray)
			{
				Add(item);
			}
			bool fExpandedState;
			if (Recursive == true)
			{
				foreach (ItemClass item in this)
				{
					//---- if items have children, we want to sort those children as well.
					//---- We must clear the items and then do the sort.  Clearing collapses
					//---- item, so we then have to reset.
					if (item.HasChildren == true)
					{
						// Sorting the children clears and refills them, which changes the visible
						// counts. The item is expanded or collapsed again so those counts match
						// its prior state.
						fExpandedState = item.Expanded;
						item.Children.SortOnly(Comparer, true);
						if (fExpandedState == true)
						{
							item.Expand(ExpandStyleEnum.Simple);
						}
						else
						{
							item.Collapse(CollapseStyleEnum.All);
						}
					}
				}
			}
		}

		//------------Sort(IComparer,bool)------------------
		/// <summary> Sorts the items in the item collection. </summary>
		[Description("Sorts the items in the item collection.")]
		public void Sort(IComparer Comparer, bool Recursive)
		{
			// Zero or one item needs no sorting. This also keeps First and Last non-null for the
			// index reads below.
			if (Count <= 1)
			{
				return;
			}
			//-----------------
			OwningControl.Initializing = true;
			ItemClass TopItemHand = OwningControl.TopItem;
			// A missing top item is treated as having no visible index.
			int iTopItemHandVisibleIndex = TopItemHand != null ? TopItemHand.VisibleIndex : -1;
			int iFirstVisibleIndex = First.VisibleIndex;
			int iLastVisibleIndex = Last.VisibleIndex;
			//---------------
			if (Comparer == null)
			{
				Comparer = new SortAscending(OwningControl.Columns.FirstDisplayedAndVisibleIndex);
			}
			SortOnly(Comparer, Recursive);
			//-- Reset topIndex
			if (iFirstVisibleIndex >= 0 &&
				iLastVisibleIndex >= 0 &&
				iTopItemHandVisibleIndex >= iFirstVisibleIndex && iTopItemHandVisibleIndex <= iLastVisibleIndex)
			{
				OwningControl.TopItem = First;
			}
			else
			{
				OwningControl.TopItem = TopItemHand;
			}
			OwningControl.Initializing = false;
		}

		//----------------Sort(void)-----
		/// <summary> Sorts the items in the item collection. </summary>
		[Description("Sorts the items in the item collection.")]
		public void Sort()
		{
			Sort(null, false);
		}

		//---------------Sort(IComparer)--------
		/// <summary> Sorts the items in the item collection. </summary>
		[Description("Sorts the items in the item collection.")]
		public void Sort(IComparer Comparer)
		{
			Sort(Comparer, false);
		}

		//--------------------------Capacity-----
		/// <summary> Gets or sets the number of items that the item collection can contain. </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Controls.SavePropsAttribute(false)]
		public new int Capacity
		{
			get
			{
				return base.Capacity;
			}
			set
			{
				base.Capacity = value;
			}
		}
	}


	// This is basically an Ascending Name sorter.  We need this to sort an item
	// by the string in a given column.
	/// <summary> Default implementation of an IComparer class used with the ItemCollectionClass.Sort method to sort items in an ascending fashion, 
	/// based on the cell text in a specified column.</summary>
	[Description("Default implementation of an IComparer class used with the ItemCollectionClass.Sort method to sort items in an ascending fashion, based on the cell text in a specified column.")]
	public sealed class SortAscending : IComparer
	{
		//-------------------------Variables----
		private int m_ColumnIndex;

		//---------------Constructor------------
		/// <summary> Initializes a new instance of the SortAscending class. </summary>
		[Description("Initializes a new instance of the SortAscending class.")]
		public SortAscending(int ColumnIndex)
		{
			m_ColumnIndex = ColumnIndex;
		}

		//--------------------compare----------
		/// <summary> Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other. </summary>
		[Description("Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.")]
		public int Compare(object x, object y)
		{
			ItemClass left = (ItemClass)x;
			ItemClass right = (ItemClass)y;
			// Culture-sensitive string comparison of the given column's cell text. An index
			// outside the cells fails here.
			return String.Compare(left.Cells[m_ColumnIndex].Text, right.Cells[m_ColumnIndex].Text);
		}
	}


	// Identical to ascending sorter except does the compare backwards.
	/// <summary> Default implementation of an IComparer class used with the ItemCollectionClass.Sort method to sort items in an descending fashion, 
	/// based on the cell text in a specified column.</summary>
	[Description("Default implementation of an IComparer class used with the ItemCollectionClass.Sort method to sort items in an descending fashion, based on the cell text in a specified column.")]
	public sealed class SortDescending : IComparer
	{
		//-------------------------Variables----
		private int m_ColumnIndex;

		//---------------Constructor------------
		/// <summary> Initializes a new instance of the SortDescending class. </summary>
		[Description("Initializes a new instance of the SortDescending class.")]
		public SortDescending(int ColumnIndex)
		{
			m_ColumnIndex = ColumnIndex;
		}


		//--------------------compare----------
		/// <summary> Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other. </summary>
		[Description("Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.")]
		public int Compare(object x, object y)
		{
			ItemClass left = (ItemClass)x;
			ItemClass right = (ItemClass)y;
			// Arguments are swapped relative to SortAscending, which reverses the order.
			return String.Compare(right.Cells[m_ColumnIndex].Text, left.Cells[m_ColumnIndex].Text);
		}
	}
}
