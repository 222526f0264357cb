/*
 * Keeps the tree's selection, focus, drop-target and scroll-offset state, and turns clicks with
 * Ctrl and Shift into changes to that state. Selected items or cells sit in one shared list,
 * m_SelectedObjects, which the add, remove and clear helpers maintain; the selection style decides
 * whether it holds items or cells. Range selection walks visible items from a start to an end,
 * keeps the pair as the last range so a repeated drag can be skipped or undone, and raises
 * m_fSuppressSelectionChangeEvent while it runs before firing a single SelectionChanged at the
 * end. HandleSelection keeps an anchor item or cell and feeds it to SelectRange for Shift-clicks.
 * Changing the focus or drop target repaints the old and new objects and scrolls the new one into
 * view.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;

using Alnonix.Controls;

namespace Alnonix.SftTreeNET {
	public partial class SftTree : AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl {

		[
			Category("Appearance"),
			SavePropsAttribute,
			DefaultValue(0),
			Description("The current horizontal scrolling offset in the left pane (or the only pane). ")
		]
		public int HorizontalOffset {
			get {
				return m_HorizontalOffset;
			}
			// Negative values are clamped to zero before UpdateHorizontalOffset receives the old
			// and new offsets for the left core. The equality test uses the unclamped value, so a
			// negative value still reaches the update call.
			set {
				if (m_HorizontalOffset == value)
					return;
				UpdateHorizontalOffset(m_CoreLeft, m_HorizontalOffset, Math.Max(0, value));
				NotifyPropertyChanged("HorizontalOffset");
			}
		}

		[
			Category("Appearance"),
			SavePropsAttribute,
			DefaultValue(0),
			Description("The current horizontal scrolling extent in the right pane.")
		]
		public int HorizontalExtentRight {
			get {
				return m_HorizontalExtentRight;
			}
			// Negative extents are clamped to zero, and the scrollbars are recomputed so their
			// range matches the new extent.
			set {
				if (HorizontalExtentRight == value)
					return;
				m_HorizontalExtentRight = Math.Max(0, value);
				UpdateHorizontalScrollbars();
				NotifyPropertyChanged("HorizontalExtentRight");
			}
		}

		[
			Category("Appearance"),
			SavePropsAttribute,
			DefaultValue(0),
			Description("The current horizontal scrolling offset in the right pane.")
		]
		public int HorizontalOffsetRight {
			get {
				return m_HorizontalOffsetRight;
			}
			// Same flow as HorizontalOffset, but applied to the right core and its own offset
			// field.
			set {
				if (m_HorizontalOffsetRight == value)
					return;
				UpdateHorizontalOffset(m_CoreRight, m_HorizontalOffsetRight, Math.Max(0, value));
				NotifyPropertyChanged("HorizontalOffsetRight");
			}
		}

		[
			Category("Behavior"),
			SavePropsAttribute,
			DefaultValue(true),
			Description("Indicates whether smooth scrolling is used.")
		]
		public bool SmoothScroll {
			get {
				return m_SmoothScroll;
			}
			set {
				if (m_SmoothScroll == value) {
					return;
				}
				m_SmoothScroll = value;
				NotifyPropertyChanged("SmoothScroll");
			}
		}

		[
			Category("Behavior"),
			SavePropsAttribute,
			DefaultValue(true),
			Description("Indicates whether optimized rendering is used.")
		]
		public bool OptimizedRendering {
			get {
				return m_OptimizedRendering;
			}
			set {
				if (m_OptimizedRendering == value) {
					return;
				}
				m_OptimizedRendering = value;
				NotifyPropertyChanged("OptimizedRendering");
			}
		}

		/// <summary>
		/// SingleItem and SingleCell are the single styles. MultipleItems, MultipleCells and
		/// BlockOfCells all allow more than one selected object.
		/// </summary>
		internal bool IsSingleSelection { get { return ((SelectionStyle == SelectionStyleEnum.SingleItem || SelectionStyle == SelectionStyleEnum.SingleCell)); } }

		[
			Category("Behavior"),
			SavePropsAttribute,
			DefaultValue(SelectionStyleEnum.SingleItem),
			Description("The selection style.")
		]
		public SelectionStyleEnum SelectionStyle {
			get {
				return m_SelectionStyle;
			}
			// The existing selection is cleared before the style changes. The list holds items
			// under item styles and cells under cell styles, and SelectedItem and SelectedCell
			// cast its first element, so a leftover object of the wrong kind would break those
			// casts.
			set {
				if (m_SelectionStyle == value)
					return;
				ClearSelections();
				m_SelectionStyle = value;
				NotifyPropertyChanged("SelectionStyle");
			}
		}
		internal bool IsItemSelection { get { return (m_SelectionStyle == SelectionStyleEnum.SingleItem || m_SelectionStyle == SelectionStyleEnum.MultipleItems); } }
		/// <summary>
		/// Every style that is not SingleItem or MultipleItems counts as cell selection:
		/// SingleCell, MultipleCells and BlockOfCells.
		/// </summary>
		internal bool IsCellSelection { get { return !IsItemSelection; } }

		[
			Category("Behavior"),
			SavePropsAttribute,
			DefaultValue(SelectableAreaEnum.Anywhere),
			Description("Indicates which areas of items or cells can be clicked by an end user to select the item or cell.")
		]
		public SelectableAreaEnum SelectableArea {
			get {
				return m_SelectableArea;
			}
			set {
				if (m_SelectableArea == value)
					return;
				m_SelectableArea = value;
				NotifyPropertyChanged("SelectableArea");
			}
		}

		[
			Browsable(false),
			Description("An array of selected items or cells.")
		]
		public ArrayList SelectedObjects {
			// Callers get a read-only wrapper around the live list, so they can read later changes
			// but cannot modify it. All changes go through the Add, Remove and Clear helpers
			// below.
			get {
				return ArrayList.ReadOnly(m_SelectedObjects);
			}
		}

		[
			Browsable(false),
			Description("The currently selected item.")
		]
		public ItemClass SelectedItem {
			// Throws unless the style is SingleItem. Returns the first and only selected object,
			// or null when nothing is selected.
			get {
				if (!IsItemSelection || !IsSingleSelection)
					throw new ControlException("This property is only available when single item selection is active.");
				ItemClass item = null;
				if (m_SelectedObjects.Count > 0) {
					item = (ItemClass)m_SelectedObjects[0];
				}
				return item;
			}
		}

		[
			Browsable(false),
			Description("The currently selected cell.")
		]
		public CellClass SelectedCell {
			// Throws unless the style is SingleCell. Returns the first selected object cast to a
			// cell, or null when the list is empty.
			get {
				if (!IsCellSelection || !IsSingleSelection)
					throw new ControlException("This property is only available when single cell selection is active.");
				CellClass cell = null;
				if (m_SelectedObjects.Count > 0) {
					cell = (CellClass)m_SelectedObjects[0];
				}
				return cell;
			}
		}

		/// <summary>
		/// Marks every selected object for repaint from the inside out. Any object that is not a
		/// cell is cast to an item, so the list must hold only items and cells.
		/// </summary>
		private void InvalidateSelections() {
			foreach (object o in m_SelectedObjects) {
				CellClass cell = o as CellClass;
				if (cell != null) {
					cell.MarkInvalidInsideOut(false);
				}
				else {
					ItemClass item = (ItemClass)o;
					item.MarkInvalidInsideOut(false);
				}
			}
		}

		/// <summary>
		/// Resets the last range and both anchors, clears each object's own selected flag, then
		/// empties the list. SelectionChanged fires even when nothing was selected, so callers that
		/// clear and then reselect raise the event more than once.
		/// </summary>
		internal void ClearSelections() {
			LastRangeStart = LastRangeEnd = null;
			SelAnchorCell = null;
			SelAnchorItem = null;
			if (m_SelectedObjects.Count > 0) {
				foreach (object o in m_SelectedObjects) {
					CellClass cell = o as CellClass;
					if (cell != null) {
						cell._SetSelection(false);
					}
					else {
						ItemClass item = (ItemClass)o;
						item._SetSelection(false);
					}
				}
				m_SelectedObjects.Clear();
			}
			CallSelectionChanged(new EventArgs());
		}

		/// <summary>
		/// In SingleItem style the list is replaced unless the item is already its sole entry, and
		/// replacing goes through ClearSelections, which fires SelectionChanged and nulls the
		/// anchors. MultipleItems only skips duplicates. Because the anchor is set only while it is
		/// null, it stays on the first item added after the last clear.
		/// </summary>
		internal void AddItemSelection(ItemClass item) {
			switch (m_SelectionStyle) {
			case SelectionStyleEnum.SingleItem:
				if (m_SelectedObjects.Count != 1 || m_SelectedObjects[0] != item) {
					ClearSelections();
					m_SelectedObjects.Add(item);
				}
				break;
			case SelectionStyleEnum.MultipleItems:
				if (!m_SelectedObjects.Contains(item)) {
					m_SelectedObjects.Add(item);
				}
				break;
			case SelectionStyleEnum.SingleCell:
			case SelectionStyleEnum.MultipleCells:
			case SelectionStyleEnum.BlockOfCells:
				throw new ControlException("Invalid call to AddItemSelection function - internal error.");
			}
			if (SelAnchorItem == null)
				SelAnchorItem = item;
		}

		/// <summary>
		/// BlockOfCells replaces the list with this cell only while m_fSuppressSelectionChangeEvent
		/// is zero. While SelectRange holds the counter above zero, cells added in that time pile
		/// up into the block instead of each one clearing the one before it.
		/// </summary>
		internal void AddCellSelection(CellClass cell) {
			switch (m_SelectionStyle) {
			case SelectionStyleEnum.SingleCell:
				if (m_SelectedObjects.Count != 1 || m_SelectedObjects[0] != cell) {
					ClearSelections();
					m_SelectedObjects.Add(cell);
				}
				break;
			case SelectionStyleEnum.BlockOfCells:
				if (m_fSuppressSelectionChangeEvent == 0)
					ClearSelections();
				m_SelectedObjects.Add(cell);
				break;
			case SelectionStyleEnum.MultipleCells:
				if (!m_SelectedObjects.Contains(cell)) {
					m_SelectedObjects.Add(cell);
				}
				break;
			case SelectionStyleEnum.SingleItem:
			case SelectionStyleEnum.MultipleItems:
				throw new ControlException("Invalid call to AddCellSelection function - internal error.");
			}
			if (SelAnchorCell == null)
				SelAnchorCell = cell;
		}

		/// <summary>
		/// Takes the object out of the list only. The anchor and the last range are left as they
		/// were.
		/// </summary>
		internal void RemoveItemSelection(ItemClass item) {
			m_SelectedObjects.Remove(item);
		}

		internal void RemoveCellSelection(CellClass cell) {
			m_SelectedObjects.Remove(cell);
		}

		internal ItemClass SelAnchorItem {
			get { return m_SelAnchorItem; }
			set { m_SelAnchorItem = value; }
		}

		internal CellClass SelAnchorCell {
			get { return m_SelAnchorCell; }
			set { m_SelAnchorCell = value; }
		}

		/// <summary>
		/// Holds either an item or a cell, matching whichever SelectRange overload last ran.
		/// ClearLastRange checks its type to pick the overload used to undo it.
		/// </summary>
		internal object LastRangeStart {
			get {
				return m_LastRangeStart;
			}

			set {
				if (m_LastRangeStart == value)
					return;
				m_LastRangeStart = value;
			}
		}

		internal object LastRangeEnd {
			get {
				return m_LastRangeEnd;
			}

			set {
				if (m_LastRangeEnd == value)
					return;
				m_LastRangeEnd = value;
			}
		}

		/// <summary>
		/// Deselects the previous range by running it again with fSel false. Nothing happens unless
		/// both ends are set.
		/// </summary>
		internal void ClearLastRange() {
			if (LastRangeStart != null && LastRangeEnd != null) {
				if (LastRangeStart is CellClass) {
					SelectRange((CellClass)LastRangeStart, (CellClass)LastRangeEnd, false);
				}
				else {
					SelectRange((ItemClass)LastRangeStart, (ItemClass)LastRangeEnd, false);
				}
			}
		}

		/// <summary>
		/// When selecting, a range equal to the last one in either direction is skipped. For
		/// example, dragging from A to B twice in a row does no work the second time. With
		/// fClearLastOnly, only the previous range is deselected, so selections made outside that
		/// range remain; otherwise the whole selection is cleared first.
		/// </summary>
		internal void SelectRangeIfNew(ItemClass StartItem, ItemClass EndItem, bool fSel, bool fClearLastOnly) {
			if (fSel) {
				if (LastRangeStart == StartItem && LastRangeEnd == EndItem ||
					LastRangeEnd == StartItem && LastRangeStart == EndItem)
					return;
			}
			if (fClearLastOnly)
				ClearLastRange();
			else
				ClearSelections();
			SelectRange(StartItem, EndItem, fSel);
		}

		[
			Description("Selects or deselects a range of items or cells.")
		]
		public void SelectRange(ItemClass StartItem, ItemClass EndItem, bool fSel) {
			// Reset so that an exception thrown below leaves no stale range. The range is recorded
			// again only after the loop completes.
			LastRangeStart = LastRangeEnd = null;
			switch (m_SelectionStyle) {
			case SelectionStyleEnum.SingleItem:
			case SelectionStyleEnum.SingleCell:
			case SelectionStyleEnum.MultipleCells:
			case SelectionStyleEnum.BlockOfCells:
				throw new ControlException("The SelectRange method is not available with the current SelectionStyle setting.");
			case SelectionStyleEnum.MultipleItems:
			default:
				// A null start means "from the first item". If the tree has no items, the call
				// does nothing.
				if (StartItem == null) {
					StartItem = FirstItem;
				}
				if (StartItem == null) {
					return;
				}
				if (StartItem.OwningControl == null)
					throw new ControlException("The starting item is not part of an item collection that is in use in the control.");
				if (EndItem.OwningControl == null)
					throw new ControlException("The ending item is not part of an item collection that is in use in the control.");
				int nStartVisibleIndex = StartItem.VisibleIndex;
				int nEndVisibleIndex = EndItem.VisibleIndex;
				// The ends are put in visible order so the walk always moves forward through
				// NextVisible. For example, a start at visible index 7 and an end at 3 become 3
				// and 7, and five items are set.
				if (nStartVisibleIndex > nEndVisibleIndex) {
					int i = nStartVisibleIndex;
					nStartVisibleIndex = nEndVisibleIndex;
					nEndVisibleIndex = i;
					ItemClass temp = StartItem;
					StartItem = EndItem;
					EndItem = temp;
				}
				// Raising the counter marks the loop as a batch; a single SelectionChanged is
				// fired after the counter drops back.
				m_fSuppressSelectionChangeEvent++;
				ItemClass CurrItem = StartItem;
				for (int i = nStartVisibleIndex; i <= nEndVisibleIndex; i++) {
					CurrItem.Selected = fSel;
					CurrItem = CurrItem.NextVisible;
				}
				m_fSuppressSelectionChangeEvent--;
				LastRangeStart = StartItem;
				LastRangeEnd = EndItem;
				CallSelectionChanged(new EventArgs());
				break;
			}
		}

		/// <summary>
		/// Same skip and clear logic as the item overload, applied to cell ranges.
		/// </summary>
		internal void SelectRangeIfNew(CellClass StartCell, CellClass EndCell, bool fSel, bool fClearLastOnly) {
			if (fSel) {
				if (LastRangeStart == StartCell && LastRangeEnd == EndCell ||
					LastRangeEnd == StartCell && LastRangeStart == EndCell)
					return;
			}
			if (fClearLastOnly)
				ClearLastRange();
			else
				ClearSelections();
			SelectRange(StartCell, EndCell, fSel);
		}

		[
			Description("Selects or deselects a range of items or cells.")
		]
		public void SelectRange(CellClass StartCell, CellClass EndCell, bool fSel) {
			LastRangeStart = LastRangeEnd = null;
			switch (m_SelectionStyle) {
			case SelectionStyleEnum.SingleItem:
			case SelectionStyleEnum.MultipleItems:
			case SelectionStyleEnum.SingleCell:
				throw new ControlException("The SelectRange method is not available with the current SelectionStyle setting.");
			case SelectionStyleEnum.MultipleCells:
			case SelectionStyleEnum.BlockOfCells:
			default:
				int nHierarchyColumn = Columns.HierarchyColumn;
				ItemClass StartItem;
				int nStart, nEnd;
				// A null start cell means the first displayed cell of the first item. If there are
				// no items, nothing is selected.
				if (StartCell == null) {
					if (FirstItem == null) {
						return;
					}
					StartItem = FirstItem;
					StartCell = StartItem.FirstDisplayedCell;
				}
				else {
					StartItem = StartCell.OwningItem;
				}
				// Columns are compared by display position, not by column index, so the range
				// follows the order the user sees even when columns are reordered.
				nStart = Columns.IndexToPosition(StartCell.ColumnIndex);
				ItemClass EndItem = EndCell.OwningItem;
				nEnd = Columns.IndexToPosition(EndCell.ColumnIndex);
				if (((CellBaseClass)StartCell).OwningControl == null)
					throw new ControlException("The starting cell is not part of an item that is in use in the control.");
				if (((CellBaseClass)EndCell).OwningControl == null)
					throw new ControlException("The ending cell is not part of an item that is in use in the control.");
				int nStartVisibleIndex = StartItem.VisibleIndex;
				int nEndVisibleIndex = EndItem.VisibleIndex;
				// MultipleCells selects in reading order, so it swaps whole endpoints, rows and
				// columns together. On a single row it only orders the two column positions.
				if (SelectionStyle == SelectionStyleEnum.MultipleCells) {
					if (nStartVisibleIndex > nEndVisibleIndex) {
						int i = nStartVisibleIndex;
						nStartVisibleIndex = nEndVisibleIndex;
						nEndVisibleIndex = i;
						ItemClass temp = StartItem;
						StartItem = EndItem;
						EndItem = temp;
						CellClass tempCell = StartCell;
						StartCell = EndCell;
						EndCell = tempCell;
						i = nStart;
						nStart = nEnd;
						nEnd = i;
					}
					else if (nStartVisibleIndex == nEndVisibleIndex && nStart > nEnd) {
						int i = nStart;
						nStart = nEnd;
						nEnd = i;
					}
				}
				else if (SelectionStyle == SelectionStyleEnum.BlockOfCells) {
					if (nStartVisibleIndex > nEndVisibleIndex) {
						int i = nStartVisibleIndex;
						nStartVisibleIndex = nEndVisibleIndex;
						nEndVisibleIndex = i;
						ItemClass temp = StartItem;
						StartItem = EndItem;
						EndItem = temp;
					}
					if (nStart > nEnd) {
						int i = nStart;
						nStart = nEnd;
						nEnd = i;
					}
				}
				m_fSuppressSelectionChangeEvent++;
				ItemClass CurrItem = StartItem;
				int LastColumnPosition = Columns.Count - 1;
				// If the start column position lies past the last column, no cell is touched. The
				// range is still recorded and the event still fires.
				if (nStart <= LastColumnPosition) {
					if (SelectionStyle == SelectionStyleEnum.MultipleCells) {
						// Reading-order walk: the first row runs from nStart to the last column,
						// middle rows cover every column, and the last row stops at nEnd. With 5
						// columns, a start at row 2, position 3 and an end at row 4, position 1
						// select positions 3 to 4, then 0 to 4, then 0 to 1.
						for (int i = nStartVisibleIndex; i <= nEndVisibleIndex; i++) {
							if (i == nEndVisibleIndex)
								LastColumnPosition = nEnd;
							for (int j = nStart; j <= LastColumnPosition; j++) {
								bool fSelectable = false;
								// Cells and MimicSelectionHighlight skip positions left of the
								// hierarchy column. FirstCell and HierarchyCell narrow the loop's
								// bound so only position 0 or the hierarchy position is set.
								switch (SelectableArea) {
								case SelectableAreaEnum.Anywhere:
									fSelectable = true;
									break;
								case SelectableAreaEnum.Cells:
								case SelectableAreaEnum.MimicSelectionHighlight:
									if (nHierarchyColumn <= j) {
										fSelectable = true;
									}
									nStart = nHierarchyColumn;
									break;
								case SelectableAreaEnum.FirstCell:
									fSelectable = (j == 0);
									nStart = 0;
									LastColumnPosition = 0;
									break;
								case SelectableAreaEnum.HierarchyCell:
									fSelectable = j == nHierarchyColumn;
									nStart = nHierarchyColumn;
									LastColumnPosition = nHierarchyColumn;
									break;
								}
								if (fSelectable) {
									int iIndex = Columns.PositionToIndex(j);
									CurrItem.Cells[iIndex].Selected = fSel;
								}
							}
							CurrItem = CurrItem.NextVisible;
							// Every row after the first starts again at column position 0.
							nStart = 0;
						}
					}
					else if (SelectionStyle == SelectionStyleEnum.BlockOfCells) {
						// Rectangle walk: every row in the range gets the same span of column
						// positions, mapped back to column indexes to reach the cell.
						for (int i = nStartVisibleIndex; i <= nEndVisibleIndex; i++) {
							for (int j = nStart; j <= nEnd; j++) {
								int iIndex = Columns.PositionToIndex(j);
								CurrItem.Cells[iIndex].Selected = fSel;
							}
							CurrItem = CurrItem.NextVisible;
						}
					}
				}
				m_fSuppressSelectionChangeEvent--;
				LastRangeStart = StartCell;
				LastRangeEnd = EndCell;
				CallSelectionChanged(new EventArgs());
				break;
			}
		}

		/// <summary>
		/// Items or cells whose UsageLocation is not the items area are always treated as a single
		/// selection, and Ctrl and Shift are ignored for them.
		/// </summary>
		internal void HandleSelection(ItemClass item, CellClass cell, bool fCtrlKey, bool fShiftKey) {
			SelectionStyleEnum selStyle = SelectionStyle;
			if (cell != null && cell.OwningItem.UsageLocation != UsageLocationEnum.items) {
				selStyle = SelectionStyleEnum.SingleCell;
				fCtrlKey = false;
				fShiftKey = false;
			}
			else if (item != null && item.UsageLocation != UsageLocationEnum.items) {
				selStyle = SelectionStyleEnum.SingleItem;
				fCtrlKey = false;
				fShiftKey = false;
			}
			switch (selStyle) {
			case SelectionStyleEnum.SingleItem:
				{
					if (item == null) {
						return;
					}
					item.Selected = true;
				}
				break;
			case SelectionStyleEnum.MultipleItems:
				{
					if (item == null) {
						return;
					}
					// Focus moves to the clicked item before the selection changes. A plain click
					// replaces the selection, Ctrl toggles the item, and Ctrl+Shift adds the
					// anchor-to-item range without clearing.
					FocusObject = item;
					if (!fCtrlKey && !fShiftKey) {
						ClearSelections();
						item.Selected = true;
					} else {
						if (fCtrlKey && fShiftKey) {
							SelectRange(SelAnchorItem, item, true);
						}
						else if (fCtrlKey) {
							item.Selected = !item.Selected;
						}
						else if (fShiftKey) {
							// ClearSelections nulls the anchor, so it is saved and restored before
							// the range is drawn. The anchor is then moved to the clicked item,
							// and the next Shift-click measures from here.
							ItemClass tmpItem = SelAnchorItem;
							ClearSelections();
							SelAnchorItem = tmpItem;
							SelectRange(SelAnchorItem, item, true);
							SelAnchorItem = item;
						}
					}
				}
				break;
			case SelectionStyleEnum.SingleCell:
				{
					if (cell == null) {
						return;
					}
					cell.Selected = true;
				}
				break;
			case SelectionStyleEnum.MultipleCells:
				{
					if (cell == null) {
						return;
					}
					FocusObject = cell;
					if (!fCtrlKey && !fShiftKey) {
						ClearSelections();
						cell.Selected = true;
					}
					else {
						if (fCtrlKey && fShiftKey) {
							SelectRange(SelAnchorCell, cell, true);
						}
						else if (fCtrlKey) {
							cell.Selected = !cell.Selected;
						}
						else if (fShiftKey) {
							// Same anchor save and restore as the MultipleItems Shift case,
							// applied to cells.
							CellClass CellKeepAnchor = SelAnchorCell;
							ClearSelections();
							SelAnchorCell = CellKeepAnchor;
							SelectRange(SelAnchorCell, cell, true);
							SelAnchorCell = cell;
						}
					}
				}
				break;
			case SelectionStyleEnum.BlockOfCells:
				{
					if (cell == null) {
						return;
					}
					FocusObject = cell;
					// In block mode every click clears first, so the anchor is saved beforehand
					// because ClearSelections nulls it. Ctrl+Shift moves the anchor to the clicked
					// cell; plain Shift keeps extending from the saved anchor.
					CellClass CellKeepAnchor = SelAnchorCell;
					ClearSelections();
					if (!fCtrlKey && !fShiftKey) {
						cell.Selected = true;
					}
					else {
						if (fCtrlKey && fShiftKey) {
							SelectRange(CellKeepAnchor, cell, true);
							SelAnchorCell = cell;
						}
						else if (fCtrlKey) {
							cell.Selected = !cell.Selected;
						}
						else if (fShiftKey) {
							SelectRange(CellKeepAnchor, cell, true);
						}
					}
				}
				break;
			}
		}

		/// <summary>
		/// A cell repaints its whole owning item from the outside in, so the entire row redraws
		/// rather than just the cell.
		/// </summary>
		private void InvalidateFlybyObject(object o) {
			if (o != null) {
				CellClass cell = o as CellClass;
				if (cell != null) {
					cell.OwningItem.MarkInvalidOutsideIn(false);
				}
				ItemClass item = o as ItemClass;
				if (item != null) {
					item.MarkInvalidOutsideIn(false);
				}
			}
		}

		internal object FlybyObject {
			get {
				return m_FlybyObject;
			}

			// The new value is stored before the old and new objects are repainted. A null on
			// either side is skipped by InvalidateFlybyObject.
			set {
				if (m_FlybyObject == value)
					return;
				object oOld = m_FlybyObject;
				m_FlybyObject = value;
				InvalidateFlybyObject(oOld);
				InvalidateFlybyObject(m_FlybyObject);
			}
		}


		[
			Category("Appearance"),
			SavePropsAttribute,
			DefaultValue(SelectionOutlineStyleEnum.UsingOutline),
			Description("The appearance of the selection highlight.")
		]
		public SelectionOutlineStyleEnum SelectionOutlineStyle {
			get {
				return m_SelectionOutlineStyle;
			}
			set {
				if (m_SelectionOutlineStyle == value)
					return;
				m_SelectionOutlineStyle = value;

				// The highlight style affects every selected object, so the whole control is
				// marked for repaint rather than each selection.
				MarkInvalidOutsideIn();
				NotifyPropertyChanged("SelectionOutlineStyle");
			}
		}

		[
			Category("Appearance"),
			SavePropsAttribute,
			DefaultValue(true),
			Description("Indicates whether the selection outline includes the item image.")
		]
		public bool HighlightItemImage {
			get {
				return m_HighlightIcon;
			}
			set {
				if (m_HighlightIcon == value)
					return;
				m_HighlightIcon = value;

				// Backed by m_HighlightIcon. The whole control repaints because the outline of
				// every selected object may change.
				MarkInvalidOutsideIn();
				NotifyPropertyChanged("HighlightItemImage");
			}
		}

		/// <summary>
		/// Used both for the focus object and for the drop target, so that either one repaints its
		/// item or cell when it changes.
		/// </summary>
		private void InvalidateFocusObject(object o) {
			if (o != null) {
				CellClass cell = o as CellClass;
				if (cell != null) {
					cell.MarkInvalidInsideOut(false);
				}
				ItemClass item = o as ItemClass;
				if (item != null) {
					item.MarkInvalidInsideOut(false);
				}
			}
		}

		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Description("The object (item or cell) that is the focus object."),
			DefaultValue(null)
		]
		public object FocusObject {
			get {
				return m_FocusObject;
			}

			// The new object must match the selection kind (an item under item styles, a cell
			// under cell styles) and must belong to this control. A null value clears the focus
			// and skips both checks.
			set {
				if (m_FocusObject == value)
					return;
				ItemClass item = value as ItemClass;
				CellClass cell = value as CellClass;
				if (value != null) {
					if (IsItemSelection) {
						if (item == null)
							throw new ControlException("FocusObject must define an item when item selection is active.");
						if (item.OwningControl == null)
							throw new ControlException("This item is not part of an item collection that is in use in the control.");
					}
					else {
						if (cell == null)
							throw new ControlException("FocusObject must define a cell when item selection is active.");
						if (((CellBaseClass)cell).OwningControl == null)
							throw new ControlException("This cell is not part of an item that is in use in the control.");
					}
				}
				object oOld = m_FocusObject;
				m_FocusObject = value;
				if (oOld != null) {
					InvalidateFocusObject(oOld);
				}
				bool fDoneScroll = false;
				if (m_FocusObject != null) {
					InvalidateFocusObject(m_FocusObject);
					// When the new focus is on the bottom, partly visible item, and no timed
					// auto-scroll is already running, a one-shot auto-scroll is started instead of
					// an immediate ScrollIntoView.
					if (!m_AutoScrollOnceTimer.Enabled) {
						ItemClass itemBottom = BottomItemPartial;
						if (m_FocusObject == itemBottom) {
							AutoScrollOnceStart(false);
							fDoneScroll = true;
						} else {
							cell = m_FocusObject as CellClass;
							if (cell != null && cell.OwningItem == itemBottom) {
								AutoScrollOnceStart(false);
								fDoneScroll = true;
							}
						}
					}
				}
				// The owning item is made visible before scrolling. That setter is what makes a
				// hidden item displayable, so ScrollIntoView has a row to scroll to.
				if (!fDoneScroll) {
					if (cell != null) {
						cell.OwningItem.Visible = true;
						cell.ScrollIntoView();
					} else if (item != null) {
						item.Visible = true;
						item.ScrollIntoView();
					}
				}
				NotifyPropertyChanged("FocusObject");
				EventArgs evargs = new EventArgs();
				CallFocusObjectChanged(evargs);
			}
		}

		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Description("The item that is the focus object."),
			DefaultValue(null)
		]
		public ItemClass FocusItem {
			get {
				// When a cell has the focus, its owning item is returned, so this property reads
				// as non-null under cell styles too.
				ItemClass item = FocusObject as ItemClass;
				if (item != null)
					return item;
				CellClass cell = FocusObject as CellClass;
				if (cell != null)
					return cell.OwningItem;
				return null;
			}

			set {
				// The check runs only for a non-null value, so null can always be assigned to
				// clear the focus.
				if (value != null && !IsItemSelection)
					throw new ControlException("This property is only available when item selection is active.");
				FocusObject = value;
				NotifyPropertyChanged("FocusItem");
			}
		}

		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Description("The cell that is the focus object."),
			DefaultValue(null)
		]
		public CellClass FocusCell {
			get {
				return FocusObject as CellClass;
			}

			set {
				if (value != null && !IsCellSelection)
					throw new ControlException("This property is only available when cell selection is active.");
				FocusObject = value;
				NotifyPropertyChanged("FocusCell");
			}
		}

		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Description("The object (item or cell) that is the current drop target during a drag &amp; drop operation."),
			DefaultValue(null)
		]
		public object DropTarget {
			get {
				return m_DropTarget;
			}

			set {
				SetDropTarget(value, true);
			}
		}

		/// <summary>
		/// The public setter always scrolls. Internal callers can pass false to change the
		/// highlighted target without moving the view. Values other than an item, a cell or null
		/// are rejected.
		/// </summary>
		internal void SetDropTarget(object dropTarget, bool ScrollIntoView) {
			if (m_DropTarget == dropTarget)
				return;
			ItemClass item = dropTarget as ItemClass;
			CellClass cell = dropTarget as CellClass;
			if (dropTarget != null && item == null && cell == null)
				throw new ControlException("DropTarget must define an item or cell.");
			object oOld = m_DropTarget;
			m_DropTarget = dropTarget;
			if (oOld != null) {
				InvalidateFocusObject(oOld);
			}
			if (m_DropTarget != null) {
				InvalidateFocusObject(m_DropTarget);
			}
			if (ScrollIntoView) {
				if (cell != null) {
					cell.OwningItem.Visible = true;
					cell.ScrollIntoView();
				}
				else if (item != null) {
					item.Visible = true;
					item.ScrollIntoView();
				}
			}
			NotifyPropertyChanged("DropTarget");
		}

		internal bool SelectionHighlightsOneColumnOnly {
			get {
				int n = SelectionHighlightsThisColumnOnly;
				return (n >= 0);
			}
		}

		/// <summary>
		/// Returns the one column index the highlight is confined to, or -1 when it spans several
		/// columns. Cells and Complete qualify only when exactly one column is displayed, that is,
		/// when the first and last displayed visible indexes are equal.
		/// </summary>
		internal int SelectionHighlightsThisColumnOnly {
			get {
				switch (SelectionHighlightStyle) {
				case SelectionHighlightStyleEnum.Cells:
				case SelectionHighlightStyleEnum.Complete:
					int n = Columns.LastDisplayedAndVisibleIndex;
					if (n != Columns.FirstDisplayedAndVisibleIndex)
						return -1;
					return n;
				case SelectionHighlightStyleEnum.FirstCell:
					return Columns.FirstDisplayedAndVisibleIndex;
				case SelectionHighlightStyleEnum.HierarchyCell:
				case SelectionHighlightStyleEnum.HierarchyPartsOnlyLoose:
				case SelectionHighlightStyleEnum.HierarchyPartsOnlyTight:
					return Columns.HierarchyColumnIndex;
				}
				return -1;
			}
		}

		/// <summary>
		/// Turns MimicSelectionHighlight into the concrete area that matches the current highlight
		/// style. Other settings are returned unchanged, and so is Mimic when the highlight style
		/// is not one of those listed.
		/// </summary>
		private SelectableAreaEnum NormalizeCellSelectableArea {
			get {
				SelectableAreaEnum anArea = SelectableArea;
				if (anArea == SelectableAreaEnum.MimicSelectionHighlight) {
					switch (SelectionHighlightStyle) {
					case SelectionHighlightStyleEnum.Cells:
						anArea = SelectableAreaEnum.Cells;
						break;
					case SelectionHighlightStyleEnum.Complete:
						anArea = SelectableAreaEnum.Anywhere;
						break;
					case SelectionHighlightStyleEnum.FirstCell:
						anArea = SelectableAreaEnum.FirstCell;
						break;
					case SelectionHighlightStyleEnum.HierarchyCell:
						// fall through
					case SelectionHighlightStyleEnum.HierarchyPartsOnlyLoose:
						// fall through
					case SelectionHighlightStyleEnum.HierarchyPartsOnlyTight:
						anArea = SelectableAreaEnum.HierarchyCell;
						break;
					}
				}
				return anArea;
			}
		}

		/// <summary>
		/// Returns null when the starting item is hidden or the starting cell has zero width.
		/// Otherwise it walks upward through UpperMainCell, skipping hidden items, zero-width cells
		/// and cells outside the selectable area, until a match is found or the top is reached.
		/// </summary>
		private CellClass CellNavigateUp(CellClass StartingCell) {
			if (StartingCell == null)
				return null;
			if (!StartingCell.OwningItem.Visible)
				return null;
			if (StartingCell.Dimensions.Width == 0)
				return null;
			SelectableAreaEnum anArea = NormalizeCellSelectableArea;
			CellClass CurrCell = StartingCell;
			while (true) {
				CurrCell = CurrCell.UpperMainCell;
				if (CurrCell == null)
					return null;
				if (CurrCell.OwningItem.Visible) {
					if (CurrCell.Dimensions.Width > 0) {
						switch (anArea) {
						case SelectableAreaEnum.Anywhere:
							return CurrCell;
						case SelectableAreaEnum.Cells:
							// Columns.HierarchyColumn is compared against the cell's display
							// position here. The HierarchyCell case instead compares
							// HierarchyColumnIndex with the column index.
							int nHierarchyColumn = Columns.HierarchyColumn;
							if (nHierarchyColumn <= CurrCell.Position) {
								return CurrCell;
							}
							break;
						case SelectableAreaEnum.FirstCell:
							if (CurrCell.IsFirstDisplayedAndVisible)
								return CurrCell;
							break;
						case SelectableAreaEnum.HierarchyCell:
							if (Columns.HierarchyColumnIndex == CurrCell.ColumnIndex) {
								return CurrCell;
							}
							break;
						// Reached only when the area is still MimicSelectionHighlight after
						// normalization; the search stops with no result.
						default:
							return null;
						}
					}
				}
			}
		}

		/// <summary>
		/// When the highlight is confined to one column, the move goes through that column's upper
		/// main cell to its owning item. Otherwise it simply takes the previous visible item.
		/// </summary>
		private ItemClass ItemNavigateUp(ItemClass StartingItem) {
			if (StartingItem == null)
				return null;
			ItemClass ThisItem = null;
			int nColIndex = SelectionHighlightsThisColumnOnly;
			if (nColIndex >= 0) {
				CellClass cell = StartingItem.Cells[nColIndex].UpperMainCell;
				if (cell != null) {
					ThisItem = cell.OwningItem;
				}
			}
			else {
				ThisItem = StartingItem.PreviousVisible;
			}
			return ThisItem;
		}
	}
}
