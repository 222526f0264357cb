using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET {
#region SftTree Class
//==============================================================================
//                                SftTree Class
//==============================================================================
/// <summary>
/// The SftTree class represents the SftTree/NET control, a multi-column tree control for Windows Forms.
/// </summary>
public partial class SftTree : AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl {

#region Parts related functions
//==========================================================================
//                         		Navigation functions
//==========================================================================
//==========================================================================
//                         		Navigation up functions
//==========================================================================
	/// <summary>
	/// Navigates up one item or cell from the specified item or cell.
	/// </summary>
	/// <param name="StartObject">
	/// The navigation start point. If null, FocusObject is used.
	/// </param>
	/// <param name="fSelect">
	/// true if the navigation also results in items or cells becoming selected.
	/// </param>
	/// <param name="fSelectCumulative">
	/// true if selects are to be additive to current selections, false if not.
	/// </param>
	/// <returns>
	/// The object, which is the item or cell after we navigated up.
	/// </returns>
	[Description("Navigates up one item or cell from the specified item or cell.")]
	public object NavigateUp(object StartObject, bool fSelect, bool fSelectCumulative) {
		if( StartObject == null ) {
			StartObject = FocusObject;
		}

		if( StartObject == null )
			return null;

		ItemClass i, oi;
		CellClass c, oc;

		if( this.IsItemSelection ) {

			i = StartObject as ItemClass;
			if( i == null )
				return null;

			oi = this.ItemNavigateUp(i);

			if( oi != null ) {
				if( fSelect ) {
					if( !fSelectCumulative || this.IsSingleSelection ) {
						this.ClearSelections();
					}
					oi.Selected = true;
				}
				this.Update();
			}

			return oi;

		} else {

			c = (CellClass)StartObject;
			if( (object)c == null )
				return null;

			oc = this.CellNavigateUp(c);

			if( (object)oc != null ) {
				if( fSelect ) {
					if( !fSelectCumulative || this.IsSingleSelection ) {
						this.ClearSelections();
						oc.Selected = true;
					} else {
						this.SelectRange(c, oc, true);
					}
				}
				this.Update();
			}

			return oc;
		}
	}

//==========================================================================
//                         		Navigation down functions
//==========================================================================
	/// <summary>
	/// Navigates down one item or cell from the specified item or cell.
	/// </summary>
	/// <param name="StartObject">
	/// The navigation start point. If null, FocusObject is used.
	/// </param>
	/// <param name="fSelect">
	/// true if the navigation also results in items or cells becoming selected.
	/// </param>
	/// <param name="fSelectCumulative">
	/// true if selects are to be additive to current selections, false if not.
	/// </param>
	/// <returns>
	/// The object, which is the item or cell after we navigated down.
	/// </returns>
	[Description("Navigates down one item or cell from the specified item or cell.")]
	public object NavigateDown(object StartObject, bool fSelect, bool fSelectCumulative) {
		if( StartObject == null ) {
			StartObject = FocusObject;
		}

		if( StartObject == null )
			return null;

		ItemClass i, oi;
		CellClass c, oc;

		if( IsItemSelection ) {

			i = StartObject as ItemClass;
			if( i == null )
				return null;

			oi = ItemNavigateDown(i);

			if( oi != null ) {
				if( fSelect ) {
					if( !fSelectCumulative || IsSingleSelection ) {
						ClearSelections();
					}
					oi.Selected = true;
				}
				Update();
			}

			return oi;

		} else {

			c = (CellClass)StartObject;
			if( (object)c == null )
				return null;

			oc = CellNavigateDown(c);

			if( (object)oc != null ) {
				if( fSelect ) {
					if( !fSelectCumulative || IsSingleSelection ) {
						ClearSelections();
						oc.Selected = true;
					} else {
						SelectRange(c, oc, true);
					}
				}
				Update();
			}

			return oc;
		}
	}

	internal CellClass CellNavigateDown(CellClass StartingCell) {

		if( (object)StartingCell == null )
			return null;

		if( !StartingCell.OwningItem.Visible )
			return null;

		// Reading Dimensions forces cell sizing; a zero width means the start cell is not
		// displayed, so there is nowhere to navigate from.
		Size s = StartingCell.Dimensions;  // do this to ensure all cells are sized
		if( s.Width == 0 )
			return null;

		// The selectable area is read once, so every step of the loop tests the same rule.
		SelectableAreaEnum sa = this.NormalizeCellSelectableArea;  // force normalization

		CellClass c = StartingCell;

		while( true ) {

			c = c.LowerMainCell;
			if( (object)c == null )
				return null;

			if( !c.OwningItem.Visible )
				continue;

			s = c.Dimensions;  // do this to ensure all cells are sized
			if( s.Width <= 0 )
				continue;

			switch( sa ) {
			case SelectableAreaEnum.Anywhere:
				return c;
			case SelectableAreaEnum.Cells:
				int firstCell = this.Columns.HierarchyColumn;
				// Cells mode accepts only cells at or right of the hierarchy column position;
				// cells left of it are passed over.
				if( firstCell <= c.Position )
					return c;
				break;
			case SelectableAreaEnum.FirstCell: {
					if( c.IsFirstDisplayedAndVisible )
						return c;
					break;
				}
			case SelectableAreaEnum.HierarchyCell: {
					if( this.Columns.HierarchyColumnIndex == c.ColumnIndex )
						return c;
					break;
				}
			default:
				return null;
			}
		}
	}

	internal ItemClass ItemNavigateDown(ItemClass StartingItem) {
		if( StartingItem == null )
			return null;

		ItemClass i = null;

		// When selection highlights a single column, moving down follows that column's cell below,
		// which can skip rows covered by a merged cell; otherwise it moves to the next visible
		// item.
		int c = this.SelectionHighlightsThisColumnOnly;
		if( c >= 0 ) {
			CellClass uc = StartingItem.Cells[c].LowerMainCell;
			if( (object)uc != null ) {
				i = uc.OwningItem;
			}
		} else {
			i = StartingItem.NextVisible;
		}
		return i;
	}

//==========================================================================
//                         		Navigation left functions
//==========================================================================

	/// <summary>
	/// Navigates left one item or cell from the specified item or cell.
	/// </summary>
	/// <param name="StartObject">
	/// The navigation start point. If null, FocusObject is used.
	/// </param>
	/// <param name="fCollapse">
	/// true if a navigation to an expanded item also collapses it.
	/// </param>
	/// <param name="fSelect">
	/// true if the navigation also results in items or cells becoming selected.
	/// Cells become selected only if fill enclosure is on.
	/// </param>
	/// <param name="fSelectCumulative">
	/// true if selects are to be additive to current selections, false if not.
	/// </param>
	/// <returns>
	/// The object, which is the item or cell after we navigated left.
	/// </returns>
	[Description("Navigates left one item or cell from the specified item or cell.")]
	public object NavigateLeft(object StartObject, bool fCollapse, bool fSelect, bool fSelectCumulative) {
		if( StartObject == null ) {
			StartObject = FocusObject;
		}

		if( StartObject == null ) {
			return null;
		}

		ItemClass i;

		if( IsItemSelection ) {

			i = StartObject as ItemClass;
			if( i == null ) {
				return null;
			}

			// Left on an expanded parent collapses it and keeps the focus on it. Only when it is
			// already collapsed, or has no children, does the focus move up.
			if( fCollapse ) {
				if( i.Expanded ) {
					if( i.HasChildren ) {
						i.Collapse(CollapseStyleEnum.SaveCurrent);
						i.ScrollIntoView();
						return i;
					}
				}
			}

			return NavigateUp(i, fSelect, fSelectCumulative);   // take it all the way up

		}

		CellClass c = StartObject as CellClass;
		if( (object)c == null ) {
			return null;
		}

		CellClass oc = CellNavigateLeft(c, true);

		if( (object)oc != null ) {
			if( fSelect ) {
				if( !fSelectCumulative || IsSingleSelection ) {
					ClearSelections();
					oc.Selected = true;
				} else {
					SelectRange(c, oc, true);
				}
			}
			Update();
		}

		return oc;
	}

	internal CellClass CellNavigateLeft(CellClass StartingCell, bool fWrap) {

		if( (object)StartingCell == null )
			return null;

		if( !StartingCell.OwningItem.Visible )
			return null;

		Size s = StartingCell.Dimensions;  // do this to ensure all cells are sized
		if( s.Width == 0 )
			return null;

		SelectableAreaEnum sa = this.NormalizeCellSelectableArea;  // force normalization

		CellClass c = StartingCell;

		while( true ) {

			CellClass next = null;

			switch( sa ) {
			case SelectableAreaEnum.Anywhere:
				next = c.PreviousMainCell;
				break;

			case SelectableAreaEnum.Cells:
				if( c.Position == Columns.HierarchyColumn ) {
					next = null;
				} else {
					next = c.PreviousMainCell;
				}
				break;

			case SelectableAreaEnum.FirstCell: {
					if( c.IsFirstDisplayedAndVisible ) {
						next = null;
					} else {
						next = c.OwningItem.FirstDisplayedCell;
					}
					break;
				}

			case SelectableAreaEnum.HierarchyCell: {
					if( c.Position <= this.Columns.HierarchyColumn ) {
						next = null;
					} else {
						next = c.OwningItem.Cells[Columns.HierarchyColumnIndex];
					}
					break;
				}

			default:
				return null;
			}

			// With wrap on, running out of cells on the left moves to the last displayed cell of
			// the previous visible item. A merged cell is redirected to its main cell so the focus
			// lands on the start of the merge.
			if( fWrap && ((object)next == null) ) {
				ItemClass pi = c.OwningItem.PreviousVisible;
				if( pi == null ) {
					return null;
				}
				next = pi.LastDisplayedCell;   // go to first last displayed cell
				CellClass m = next.MainCell;
				if( (object)m != null ) {  // if part of a merge
					next = m;	     // then put focus on first cell of merge
				}
			}

			c = next;

			if( (object)c == null ) {
				return null;
			}

			s = c.Dimensions; // do this to ensure all cells are sized
			if( s.Width > 0 ) {
				switch( sa ) {
				case SelectableAreaEnum.Anywhere:
					return c;
				case SelectableAreaEnum.Cells:
					int firstCell = Columns.HierarchyColumn;
					if( firstCell <= c.Position ) {
						return c;
					}
					break;
				case SelectableAreaEnum.FirstCell: {
						if( c.IsFirstDisplayedAndVisible ) {
							return c;
						}
						break;
					}
				case SelectableAreaEnum.HierarchyCell: {
						if( Columns.HierarchyColumnIndex == c.ColumnIndex ) {
							return c;
						}
						break;
					}
				default:
					return null;
				}
			}
		}
	}

//==========================================================================
//                         		Navigation right functions
//==========================================================================

	/// <summary>
	/// Navigates right one item or cell from the specified item or cell.
	/// </summary>
	/// <param name="StartObject">
	/// The navigation start point. If null, FocusObject is used.
	/// </param>
	/// <param name="fExpand">
	/// true if a navigation to a collapsed item also expands it.
	/// </param>
	/// <param name="fSelect">
	/// true if the navigation also results in items or cells becoming selected.
	/// Cells become selected only if fill enclosure is on.
	/// </param>
	/// <param name="fSelectCumulative">
	/// true if selects are to be additive to current selections, false if not.
	/// </param>
	/// <returns>
	/// The object, which is the item or cell after we navigated right.
	/// </returns>
	[Description("Navigates left one item or cell from the specified item or cell.")]
	public object NavigateRight(object StartObject, bool fExpand, bool fSelect, bool fSelectCumulative) {
		if( StartObject == null ) {
			StartObject = FocusObject;
		}

		if( StartObject == null ) {
			return null;
		}

		ItemClass i;

		if( IsItemSelection ) {

			i = StartObject as ItemClass;
			if( i == null ) {
				return null;
			}

			// Right on a collapsed parent expands only its direct children and keeps the focus on
			// it; otherwise the focus moves down.
			if( fExpand ) {
				if( !i.Expanded ) {
					if( i.HasChildren ) {
						i.Expand(ExpandStyleEnum.DirectOnly);
						i.ScrollIntoView();
						Update();
						return i;
					}
				}
			}

			return NavigateDown(i, fSelect, fSelectCumulative); // take it all the way down
		}

		CellClass c = StartObject as CellClass;
		if( (object)c == null )
			return null;

		CellClass oc = CellNavigateRight(c, true);

		if( (object)oc != null ) {
			if( fSelect ) {
				if( !fSelectCumulative || IsSingleSelection ) {
					ClearSelections();
					oc.Selected = true;
				} else {
					SelectRange(c, oc, true);
				}
			}
			Update();
		}
		return oc;
	}

	/// <summary>
	/// Takes a single step right under the given selectable area, wrapping to the next visible item
	/// when allowed, and always lands on the main cell of a merge. Zero-width cells and cells
	/// outside the area are stepped over.
	/// </summary>
	internal CellClass NavigateRightSimple(CellClass StartingCell, SelectableAreaEnum sa, bool fWrap) {

		CellClass c = StartingCell;

		while( true ) {

			CellClass next = null;

			switch( sa) {
				case SelectableAreaEnum.FirstCell: {
					if( c.IsFirstDisplayedAndVisible ) {
						if( fWrap ) {
							ItemClass ni = c.OwningItem.NextVisible;
							if( ni == null ) {
								return null;
							}
							next = ni.FirstDisplayedCell;
						}
					} else {
						next = c.OwningItem.FirstDisplayedCell;
					}
					break;
				}

				case SelectableAreaEnum.Anywhere:
					next = c.NextMainCell;
					if( (object)next == null ) {
						if( fWrap ) {
							ItemClass ni = c.OwningItem.NextVisible;
							if( ni == null ) {
								return null;
							}
							next = ni.FirstDisplayedCell;
						}
					}
					break;

				case SelectableAreaEnum.Cells:
					next = c.NextMainCell;
					if( (object)next == null ) {
						if( fWrap ) {
							ItemClass ni = c.OwningItem.NextVisible;
							if( ni == null ) {
								return null;
							}
							next = ni.Cells[Columns.HierarchyColumnIndex];
						}
					}
					break;

				case SelectableAreaEnum.HierarchyCell: {
					// In HierarchyCell mode a cell at or right of the hierarchy column has no cell
					// further right, so the only move is a wrap to the next item's hierarchy cell.
					if( c.Position >= this.Columns.HierarchyColumn ) {
						if( fWrap ) {
							ItemClass ni = c.OwningItem.NextVisible;
							if( ni == null ) {
								return null;
							}
							next = ni.Cells[Columns.HierarchyColumnIndex];
						}
					} else {
						next = c.OwningItem.Cells[Columns.HierarchyColumnIndex];
					}
					break;
				}

				default:
					return null;
			}

			if( (object)next != null ) {
				CellClass m = next.MainCell;
				if( (object)m != null ) {  // if part of a merge
					next = m;	     // then put focus on first cell of merge
				}
			}

			c = next;

			if( (object)c == null ) {
				return null;
			}

			Size s = c.Dimensions; // do this to ensure all cells are sized
			if( s.Width > 0 ) {
				switch( sa ) {
				case SelectableAreaEnum.Anywhere:
					return c;
				case SelectableAreaEnum.Cells:
					int firstCell = Columns.HierarchyColumn;
					if( firstCell <= c.Position ) {
						return c;
					}
					break;
				case SelectableAreaEnum.FirstCell: {
						if( c.IsFirstDisplayedAndVisible ) {
							return c;
						}
						break;
					}
				case SelectableAreaEnum.HierarchyCell: {
						if( Columns.HierarchyColumnIndex == c.ColumnIndex ) {
							return c;
						}
						break;
					}
				default:
					return null;
				}
			}
		}
	}

	internal CellClass CellNavigateRight(CellClass StartingCell, bool fWrap) {

		if( (object)StartingCell == null )
			return null;

		if( !StartingCell.OwningItem.Visible )
			return null;

		Size s = StartingCell.Dimensions;  // do this to ensure all cells are sized
		if( s.Width == 0 )
			return null;

		SelectableAreaEnum sa = NormalizeCellSelectableArea;  // force normalization

		CellClass c = StartingCell;
		CellClass rc;  // right cell

		CellClass nc = NavigateRightSimple(c, sa, fWrap);

		if( (object)nc == null ) {
			return null;
		}

		rc = nc;

		// After a merged area, the simple step can land on a cell whose row-mates below also lead
		// back left to the start cell. The walk goes down while moving left from the lower cell
		// returns StartingCell, so the result is the lowest such cell. Example: a start cell
		// merged over 3 rows gives the cell right of the merge in its last row.
		while( true ) {  // if in the second after merge column

			nc = CellNavigateDown(rc);

			if( (object)nc == null )
				break;

			CellClass nrc = CellNavigateLeft(nc, true);

			if( (object)nrc != (object)StartingCell )
				break;

			rc = nc;
		}

		return rc;
	}

//==========================================================================
//        	    Navigation Home and End functions
//==========================================================================
	internal CellClass CellNavigateHome() {

		ItemClass fi = FirstItem;
		if( fi == null ) {
			return null;
		}

		SelectableAreaEnum sa = this.NormalizeCellSelectableArea;  // force normalization

		CellClass c = null;
		switch( sa ) {
		case SelectableAreaEnum.Anywhere:
		case SelectableAreaEnum.FirstCell: {
				c = fi.FirstDisplayedCell;
				break;
			}
		case SelectableAreaEnum.Cells:
		case SelectableAreaEnum.HierarchyCell: {
				c = fi.Cells[Columns.HierarchyColumnIndex];
				break;
			}
		}

		return c;
	}

	internal ItemClass ItemNavigateHome() {
		return FirstItem;
	}

	/// <summary>
	/// Navigates to the very first item or cell in the control.
	/// </summary>
	/// <param name="fSelect">
	/// true if the navigation also results in items or cells becoming selected.
	/// Cells become selected only if fill enclosure is on.
	/// </param>
	/// <param name="fSelectCumulative">
	/// true if selects are to be additive to current selections, false if not.
	/// </param>
	/// <returns>
	/// The very first object, either item or cell.
	/// </returns>
	[Description("Navigates to the very first item or cell in the control.")]
	public object NavigateHome(bool fSelect, bool fSelectCumulative) {
		ItemClass df, di;
		CellClass dc;

		if( IsItemSelection ) {

			df = FocusObject as ItemClass;
			di = FirstItem;

			if( di != null ) {
				if( fSelect ) {
					if( !fSelectCumulative || IsSingleSelection ) {
						ClearSelections();
						di.Selected = true;
					} else {
						SelectRange(df, di, true);
					}
				}
				Update();
			}

			return di;

		} else {

			CellClass sc = FocusObject as CellClass;
			dc = CellNavigateHome();

			if( (object)dc != null ) {
				if( fSelect ) {
					if( !fSelectCumulative || IsSingleSelection ) {
						ClearSelections();
						dc.Selected = true;
					} else {
						SelectRange(sc, dc, true);
					}
				}
				Update();
			}

			return dc;
		}
	}

	internal ItemClass ItemNavigateEnd() {
		return LastVisibleItem;
	}

	internal CellClass CellNavigateEnd() {
		ItemClass i = LastVisibleItem;
		if( i == null ) {
			return null;
		}

		SelectableAreaEnum sa = this.NormalizeCellSelectableArea;  // force normalization

		CellClass c = null;
		switch( sa ) {
		case SelectableAreaEnum.Anywhere: {
				c = i.LastDisplayedCell;
				break;
			}

		case SelectableAreaEnum.Cells: {
				c = i.LastDisplayedCell;
				break;
			}

		case SelectableAreaEnum.FirstCell: {
				c = i.FirstDisplayedCell;
				break;
			}

		case SelectableAreaEnum.HierarchyCell: {
				c = i.Cells[Columns.HierarchyColumnIndex];
				break;
			}
		}

		if( (object)c != null ) {
			CellClass m = c.MainCell;
			if( (object)m != null ) {  // if part of a merge
				c = m;	           // then put focus into first cell of merge
			}
		}

		return c;
	}

	/// <summary>
	/// Navigates to the very last item or cell in the control.
	/// </summary>
	/// <param name="fSelect">
	/// true if the navigation also results in items or cells becoming selected.
	/// Cells become selected only if fill enclosure is on.
	/// </param>
	/// <param name="fSelectCumulative">
	/// true if selects are to be additive to current selections, false if not.
	/// </param>
	/// <returns>
	/// The very last object, either item or cell.
	/// </returns>
	[Description("Navigates to the very last item or cell in the control.")]
	public object NavigateEnd(bool fSelect, bool fSelectCumulative) {
		ItemClass df, di;
		int c;
		CellClass m;

		if( IsItemSelection ) {
			df = FocusObject as ItemClass;
			di = ItemNavigateEnd();

			if( di != null ) {
				// In single-column highlight mode the end item is redirected to the owner of the
				// merge's main cell in that column, so the focus does not land inside a merge.
				c = SelectionHighlightsThisColumnOnly;
				if( c >= 0 ) {
					m = di.Cells[c].MainCell;
					if( (object)m == null ) {
						m = di.Cells[c];
					}
					di = m.OwningItem;
				}
				if( (fSelect) && (di != null) ) {
					if( !fSelectCumulative || IsSingleSelection ) {
						ClearSelections();
						di.Selected = true;
					} else {
						SelectRange(df, di, true);
					}
				}
				Update();
			}

			return di;

		} else {

			CellClass sc = FocusObject as CellClass;
			CellClass dc = CellNavigateEnd();

			if( (object)dc != null ) {
				if( fSelect ) {
					if( !fSelectCumulative || IsSingleSelection ) {
						ClearSelections();
						dc.Selected = true;
					} else {
						SelectRange(sc, dc, true);
					}
				}
				Update();
			}

			return dc;
		}
	}

//==========================================================================
//         		Autoscroll function related functions
//==========================================================================

	/// <summary>
	/// Scrolls the items in the item area up by one item.
	/// </summary>
	[Description("Scrolls the items in the item area up by the specified number of items.")]
	public void ScrollUp() {
		ScrollUp(1);
	}

	/// <summary>
	/// Scrolls the items in the item area up by the specified number of items.
	/// </summary>
	/// <param name="lines">
	/// The number of items throug which to scroll.
	/// </param>
	[Description("Scrolls the items in the item area up by the specified number of items.")]
	public void ScrollUp(int lines) {
		if( lines <= 0 ) {
			throw new ArgumentOutOfRangeException();
		}

		ItemClass i = TopItem;
		if( i == null ) {
			return;
		}
		ItemClass di;
		// Stops early at the first visible item, so asking for more lines than exist just scrolls
		// to the top without error.
		while( lines-- > 0 ) {
			di = i.PreviousVisible;
			if( di == null ) {
				break;
			}
			i = di;
		}

		TopItem = i;
		Update();
	}

	/// <summary>
	/// Scrolls the items in the item area down by one item.
	/// </summary>
	[Description("Scrolls the items in the item area down by the specified number of items.")]
	public void ScrollDown() {
		ScrollDown(1);
	}

	/// <summary>
	/// Scrolls the items in the item area down by the specified number of items.
	/// </summary>
	/// <param name="lines">
	/// The number of items throug which to scroll.
	/// </param>
	[Description("Scrolls the items in the item area down by the specified number of items.")]
	public void ScrollDown(int lines) {
		if( lines <= 0 ) {
			throw new ArgumentOutOfRangeException();
		}

		ItemClass i = TopItem;
		if( i == null ) {
			return;
		}
		ItemClass di;
		// Stops early at the last visible item, so a large count is safe.
		while( lines-- > 0 ) {
			di = i.NextVisible;
			if( di == null ) {
				break;
			}
			i = di;
		}

		TopItem = i;
		Update();
	}

	/// <summary>
	/// Scrolls the items in the item area to the right.
	/// </summary>
	/// <remarks>
	/// This function always scrolls by 10% of the width of the item area.</remarks>
	[Description("Scrolls the items in the item area to the right.")]
	public void ScrollRight(bool fLeftPane) {  // this only scrolls by +10%
		if( fLeftPane || !Splitter.Visible ) {
			// Moves by a tenth of the horizontal scrollbar width. Example: a width of 250 gives 25
			// pixels. The right pane is used only when the splitter is visible and fLeftPane is
			// false.
			HorizontalOffset += m_sbHorzL.ClientRectangle.Width / 10;
		} else {
			HorizontalOffsetRight += m_sbHorzR.ClientRectangle.Width / 10;
		}
		Update();
	}

	/// <summary>
	/// Scrolls the items in the item area to the left.
	/// </summary>
	/// <remarks>
	/// This function always scrolls by 10% of the width of the item area.</remarks>
	[Description("Scrolls the items in the item area to the left.")]
	public void ScrollLeft(bool fLeftPane) {	// this only scrolls by -10%
		if( fLeftPane || !Splitter.Visible ) {
			HorizontalOffset -= m_sbHorzL.ClientRectangle.Width / 10;
		} else {
			HorizontalOffsetRight -= m_sbHorzR.ClientRectangle.Width / 10;
		}
	}

	/// <summary>
	/// Scrolls the items in the item area so that the last item becomes the top item (TopItem), displaying the next page.
	/// </summary>
	[Description("Scrolls the items in the item area so that the last item becomes the top item (TopItem), displaying the next page.")]
	public void ScrollNextPage() {
		ItemClass i = BottomItem;
		if( i != null ) {
			TopItem = i;
			Update();
		}
	}

	/// <summary>
	/// Scrolls the items in the item area so that the first item becomes the bottom item (BottomItem), displaying the previous page.
	/// </summary>
	[Description("Scrolls the items in the item area so that the first item becomes the bottom item (BottomItem), displaying the previous page.")]
	public void ScrollPreviousPage() {
		ItemClass i = TopItem;
		if( i != null ) {
			BottomItem = i;
			Update();
		}
	}

	/// <summary>
	/// Scrolls the items in the item area so that the first item in the tree control becomes the top item, displaying the first page.
	/// </summary>
	[Description("Scrolls the items in the item area so that the first item in the tree control becomes the top item, displaying the first page.")]
	public void ScrollHome() {
		ItemClass i = FirstItem;
		if( i != null ) {
			TopItem = i;
			Update();
		}
	}

	/// <summary>
	/// Scrolls the items in the item area so that the last item in the tree control becomes the bottom item (BottomItem), displaying the last page.
	/// </summary>
	[Description("Scrolls the items in the item area so that the last item in the tree control becomes the bottom item (BottomItem), displaying the last page.")]
	public void ScrollEnd() {
		ItemClass i = LastItem;
		if( i != null ) {
			BottomItem = i;
			Update();
		}
	}

	internal void NextPage(bool fSelect, bool fSelectCumulative) {
		ItemClass df, di;
		CellClass de, dc;
		int col;

		if( IsItemSelection ) {

			df = FocusObject as ItemClass;

			// The bottom item becomes the top, so the last visible row stays on screen as the
			// first row of the next page and also takes the focus.
			TopItem = BottomItem;
			di = BottomItem;
			FocusObject = di;

			if( fSelect && di != null ) {
				if( !fSelectCumulative || IsSingleSelection ) {
					ClearSelections();
					di.Selected = true;
				} else {
					SelectRange(df, di, true);
				}
			}

		} else {
			de = FocusObject as CellClass;
			dc = FocusObject as CellClass;
			if( (object)dc == null ) {
				return;
			}
			// The column index is kept so the focus stays in the same column after the page move.
			col = dc.ColumnIndex;
			TopItem = BottomItem;
			di = BottomItem;

			dc = di.Cells[col];
			if( (object)dc == null ) {
				return;
			}

			CellClass m = dc.MainCell;
			if( (object)m != null ) {  // if part of a merge
				dc = m;	           // then put focus on first cell of merge
			}

			if( fSelect ) {
				if( !fSelectCumulative || IsSingleSelection ) {
					ClearSelections();
					dc.Selected = true;
				} else {
					SelectRange(de, dc, true);
				}
			}
		}

		Update();
	}

	internal void PreviousPage(bool fSelect, bool fSelectCumulative) {
		ItemClass df, di;
		CellClass de, dc;
		int col;

		if( IsItemSelection ) {

			df = FocusObject as ItemClass;

			// The top item becomes the bottom, so the former first row stays visible as the last
			// row of the previous page.
			if( TopItem != null )
				BottomItem = TopItem;
			di = TopItem;
			FocusObject = di;

			if( fSelect && di != null ) {
				if( !fSelectCumulative || IsSingleSelection ) {
					ClearSelections();
					di.Selected = true;
				} else {
					SelectRange(df, di, true);
				}
			}

		} else {
			de = FocusObject as CellClass;
			dc = FocusObject as CellClass;
			if( (object)dc == null ) {
				return;
			}
			col = dc.ColumnIndex;
			BottomItem = TopItem;

			di = TopItem;
			dc = di.Cells[col];

			if( (object)dc == null ) {
				return;
			}

			CellClass m = dc.MainCell;
			if( (object)m != null ) {  // if part of a merge
				dc = m;	           // then put focus into first cell of merge
			}

			if( fSelect ) {
				if( !fSelectCumulative || IsSingleSelection ) {
					ClearSelections();
					dc.Selected = true;
				} else {
					SelectRange(de, dc, true);
				}
			}
		}

		Update();
	}

	/// <summary>
	/// The combined area of the left pane and, if the splitter is visible, the right pane, in control coordinates.
	/// </summary>
	internal Rectangle CombinedPanes {
		get {
			// Each pane's client rectangle is mapped into this control's coordinates before the
			// union, so the result is a single rectangle in one coordinate space.
			Rectangle rl = m_CoreLeft.ClientRectangle;
			rl = HelperFunctions.RectangleWW(m_CoreLeft, this, rl);
			Rectangle combined = rl;
			if( Splitter.Visible ) {
				Rectangle rr = m_CoreRight.ClientRectangle;
				rr = HelperFunctions.RectangleWW(m_CoreRight, this, rr);
				combined = Rectangle.Union(combined, rr);
			}
			return combined;
		}
	}

#endregion
#region Autoscroll functions
//==========================================================================
//         		Autoscroll function related functions
//==========================================================================

	private static void AutoScrollTimerEventProcessor(Object myObject, EventArgs e) {
		// Timer callback shared by all instances; the owning SftTree is read back from the timer's
		// Tag, so the timer must be created with Tag set to its control or this cast fails.
		Timer myTimer = (Timer)myObject;
		SftTree s = (SftTree)myTimer.Tag;

		// The first tick fires after AutoScrollStartInterval; from here on the timer repeats at
		// the shorter AutoScrollInterval, so holding the mouse at an edge waits once and then
		// scrolls steadily.
		s.m_AutoScrollTimer.Interval = s.m_AutoScrollInterval;

		ItemClass i = s.TopItem;
		if( i == null ) {
			// With no top item there is nothing to scroll vertically, so the up and down bits are
			// dropped and only horizontal scrolling can continue.
			s.m_AutoScrollDirection &= ~(AutoScrollDirectionEnum.Up | AutoScrollDirectionEnum.Down);
		}

		// Up wins over Down when both bits are set. If TopItem was null the bits were just
		// cleared, so PreviousVisible and NextVisible are not reached on a null item.
		if( (s.m_AutoScrollDirection & AutoScrollDirectionEnum.Up) != 0 ) {
			i = i.PreviousVisible;
		} else if( (s.m_AutoScrollDirection & AutoScrollDirectionEnum.Down) != 0 ) {
			i = i.NextVisible;
		}
		if( i == null ) {
			// Reaching the first or last visible item ends vertical scrolling, so the timer does
			// not keep firing with nothing left to move.
			s.m_AutoScrollDirection &= ~(AutoScrollDirectionEnum.Up | AutoScrollDirectionEnum.Down);
		}
		if( (s.m_AutoScrollDirection & (AutoScrollDirectionEnum.Up | AutoScrollDirectionEnum.Down)) != 0 ) {
			s.TopItem = i;
		}

		int ohs, nhs;
		if( (s.m_AutoScrollDirection & AutoScrollDirectionEnum.Left) != 0 ) {
			if( s.m_fAutoScrollLeftPane ) {
				// The compound assignment yields the value assigned, not the value the property
				// clamps it to. A result of zero or less means the pane has reached its left edge,
				// so horizontal scrolling stops.
				ohs = s.HorizontalOffset -= s.m_sbHorzL.ClientRectangle.Width / 10;
			} else {
				ohs = s.HorizontalOffsetRight -= s.m_sbHorzR.ClientRectangle.Width / 10;
			}
			if( ohs <= 0 ) {
				s.m_AutoScrollDirection &= ~(AutoScrollDirectionEnum.Left | AutoScrollDirectionEnum.Right);
			}
		} else if( (s.m_AutoScrollDirection & AutoScrollDirectionEnum.Right) != 0 ) {
			if( s.m_fAutoScrollLeftPane ) {
				// The offset is read back after the change because the property may refuse to grow
				// past the right edge. When the old and new values are equal, horizontal scrolling
				// ends.
				ohs = s.HorizontalOffset;
				s.HorizontalOffset += s.m_sbHorzL.ClientRectangle.Width / 10;
				nhs = s.HorizontalOffset;
			} else {
				ohs = s.HorizontalOffsetRight;
				s.HorizontalOffsetRight += s.m_sbHorzR.ClientRectangle.Width / 10;
				nhs = s.HorizontalOffsetRight;
			}
			if( (ohs == nhs) ) {
				s.m_AutoScrollDirection &= ~(AutoScrollDirectionEnum.Left | AutoScrollDirectionEnum.Right);
			}
		}

		// The timer stops only once every direction bit has been cleared; while any direction is
		// still live it keeps ticking.
		if( s.m_AutoScrollDirection == AutoScrollDirectionEnum.None ) {
			s.AutoScrollOff();
		}

		s.Update();

		// A synthetic mouse move at the current cursor position lets the drag or selection logic
		// react to the content that scrolled under a pointer that did not move.
		Point p = s.PointToClient(Cursor.Position);
		MouseEventArgs me = new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0);
		s.InvokeMouseMoveStrategy(me);
	}

	internal void AutoScrollStart(AutoScrollDirectionEnum direction, bool fLeftPane) {

		// Repeated calls with the same direction while the timer runs are ignored; otherwise each
		// mouse move would restart the long start delay and scrolling would never begin.
		if( m_AutoScrollDirection == direction ) {
			if( m_AutoScrollTimer.Enabled ) {
				return;
			}
		}

		// Passing None stops the timer but leaves the stored direction and pane as they were.
		if( direction == AutoScrollDirectionEnum.None ) {
			m_AutoScrollTimer.Stop();
			return;
		}

		m_AutoScrollDirection = direction;
		m_fAutoScrollLeftPane = fLeftPane;
		// The first tick uses the start delay; the tick handler then switches the timer to
		// AutoScrollInterval.
		m_AutoScrollTimer.Interval = m_AutoScrollStartInterval;
		m_AutoScrollTimer.Start();
	}

	internal void AutoScrollOff() {
		m_AutoScrollTimer.Stop();
	}

	private static void AutoScrollOnceTimerEventProcessor(Object myObject, EventArgs e) {

		Timer myTimer = (Timer)myObject;
		SftTree s = (SftTree)myTimer.Tag;

		// One-shot timer: it stops itself first, so each AutoScrollOnceStart call scrolls at most
		// one line.
		myTimer.Stop();

		ItemClass i = s.TopItem;
		if( i == null ) {
			return;
		}

		if( s.m_fAutoScrollOnceUp ) {
			i = i.PreviousVisible;
		} else {
			i = i.NextVisible;
		}
		if( i == null ) {
			return;
		}

		s.TopItem = i;

		Point p = s.PointToClient(Cursor.Position);
		MouseEventArgs me = new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0);
		s.InvokeMouseMoveStrategy(me);
	}

	internal void AutoScrollOnceStart(bool fUp) {

		// A repeat call for the same direction while the timer is pending is ignored, so steady
		// mouse moves cannot push the single scroll back indefinitely.
		if( m_fAutoScrollOnceUp == fUp ) {
			if( m_AutoScrollOnceTimer.Enabled ) {
				return;
			}
		}

		m_AutoScrollOnceTimer.Stop();

		m_fAutoScrollOnceUp = fUp;
		m_AutoScrollOnceTimer.Interval = (int)m_AutoScrollInterval;
		m_AutoScrollOnceTimer.Start();
	}

	internal void AutoScrollOnceOff() {
		m_AutoScrollOnceTimer.Stop();
	}
#endregion
#region Property accessors & mutators
//==========================================================================
//                        Accessors and mutators
//==========================================================================

	/// <summary>
	/// The interval for horizontal and vertical scrolling.
	/// </summary>
	[Category("Behavior")]
	[DefaultValueAttribute(100)]
	[Description("The interval for horizontal and vertical scrolling.")]
	public int AutoScrollInterval {
		get { return m_AutoScrollInterval; }
		set {
			if( m_AutoScrollInterval == value ) {
				return;
			}
			// Intervals below 50 ms are rejected. A value equal to the current one returns before
			// this check, so it never throws.
			if( value < 50 ) {
				throw new System.ArgumentOutOfRangeException();
			}
			m_AutoScrollInterval = value;
			NotifyPropertyChanged("AutoScrollInterval");
		}
	}

	/// <summary>
	/// The initial delay before horizontal and vertical scrolling starts.
	/// </summary>
	[SavePropsAttribute]
	[Category("Behavior")]
	[DefaultValueAttribute(750)]  // this is the time before timer first fires
	[Description("The initial delay before horizontal and vertical scrolling starts.")]
	public int AutoScrollStartInterval {
		get { return m_AutoScrollStartInterval; }
		set {
			if( m_AutoScrollStartInterval == value ) {
				return;
			}
			if( value < 50 ) {
				throw new System.ArgumentOutOfRangeException();
			}
			m_AutoScrollStartInterval = value;
			NotifyPropertyChanged("AutoScrollStartInterval");
		}
	}

	/// <summary>
	/// Indicates how drag &amp; drop operations are detected.
	/// </summary>
	[SavePropsAttribute]
	[Category("Behavior")]
	[DefaultValueAttribute(DragStyleEnum.Detect)]
	[Description("Indicates how drag &amp; drop operations are detected.")]
	public DragStyleEnum DragStyle {
		get { return m_DragStyle; }
		set {
			if( m_DragStyle == value ) {
				return;
			}
			m_DragStyle = value;
			NotifyPropertyChanged("DragStyle");
		}
	}

	/// <summary>
	/// The width of the area added to the hierarchy column for hierarchical components.
	/// </summary>
	/// <remarks>
	/// This width is simply the width needed to allow room for all tring expand/collapse
	/// indicators in the maximum hierarchy level. It does not check whether any item or
	/// cell has an image or whether that image is wider than this width.</remarks>
	[Browsable(false)]
	[Description("The width of the area added to the hierarchy column for hierarchical components. ")]
	public int OverheadWidth {
		get {
			// Example: with a hierarchy width of 40, an image area 16 wide and icon padding of 2
			// before and 3 after, the result is 40 + 2 + 16 + 3 = 61. With no item image, only the
			// hierarchy width counts.
			int x = CalcHierarchyWidth(MaxLevel);
			Size s = ItemImageArea;
			if( s.Width > 0 ) {
				x += Dimensions.BeforeIconPart + ItemImageArea.Width + Dimensions.AfterIconPart;
			}
			return x;
		}
	}

	/// <summary>
	/// Sets the current maximum hierachy level encountered so far, as required.
	/// </summary>
	/// <remarks>
	/// Note that this property must remain internal, it cannot be public. For public control designers, the
	/// OverheadWidth property must remain read-only.</remarks>
	internal void UpdateMaxLevel(int level) {
		// This only raises the level, so removing the deepest items never shrinks it; SetMaxLevel
		// is used to lower it. Either change invalidates layout because the hierarchy width
		// depends on the level.
		if( level > m_MaxLevel ) {
			m_MaxLevel = level;
			MarkInvalidOutsideIn();
		}
	}

	internal void SetMaxLevel(int level) {
		if( level != m_MaxLevel ) {
			m_MaxLevel = level;
			MarkInvalidOutsideIn();
		}
	}

	/// <summary>
	/// Returns the maximum hierarchical level found among all the items.
	/// </summary>
	internal int MaxLevel {
		get {
			return m_MaxLevel;
		}
	}

	/// <summary>
	/// The maximum number of text lines to be displayed by cells in the item area.
	/// </summary>
	[SavePropsAttribute]
	[Category("Appearance")]
	[DefaultValueAttribute(3)]
	[Description("The maximum number of text lines to be displayed by cells in the item area.")]
	public int MaxLines {
		get { return m_MaxLines; }
		set {
			// Negative values are clamped to 0 instead of rejected. The cell renderer gets the
			// same value so that measuring and drawing agree.
			if( value < 0 ) {
				value = 0;
			}
			if( m_MaxLines == value )
				return;
			m_MaxLines = value;
			m_CellRendering.MaxLines = value;
			MarkInvalidOutsideIn();
			NotifyPropertyChanged("MaxLines");
		}
	}

	/// <summary>
	/// The control's ToolTipClass instance defining tooltips.
	/// </summary>
	[Category("Misc")]
	[Description("The control's ToolTipClass instance defining tooltips.")]
	[SavePropsAttribute]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
	public ToolTipClass ToolTip { get { return m_ToolTip; } }

#endregion
}
#endregion

}
