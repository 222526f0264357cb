/*
 * Represents one cell of a SftTree row, whether in the items area, a header or a footer.
 * StrategyRoutine is the single entry point for painting, hit-testing, hover, mouse presses and
 * measuring. It splits the cell rectangle into grid-line, hierarchy, icon and parts areas, then
 * passes the current reason to the expand/collapse button, the icon parts, the cell parts or its
 * own handlers. Mouse presses register callbacks with the owning control's CaptureState, and the
 * Cell_, ResizeThis_ and Reorder_ callback families then drive selection dragging with
 * auto-scroll, column resizing from header and footer edges, and column reordering. Drag and
 * reorder state lives in static fields shared by every cell. Any value the cell does not set falls
 * back to header, footer, column or control defaults, chosen by the owning item's UsageLocation.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

#endregion using

namespace Alnonix.SftTreeNET
{
	/// <summary>
	/// A cell is identified by its column index within its owning item; header and footer cells act
	/// as buttons, while item cells take part in selection, merging and the tree hierarchy.
	/// </summary>
	[Description("An instance of the CellClass class describes one individual cell in a SftTree/NET control.")]
	[TypeDescriptionProvider(typeof(CellTypeDescriptorProvider))]
	public class CellClass
		:	Alnonix.Controls.CellBaseClass
		,	Alnonix.Controls.IPartOwner
		,	IOwningControl
		,	Alnonix.Controls.IOwningControlBase
	{
		#region private stuff

		#region private members

		/// <summary>
		/// Index into both the control's Columns and the owning item's Cells; it stays -1 only
		/// until the constructor runs and can later be moved through _ColumnIndex.
		/// </summary>
		int m_ColIndex = -1;
		/// <summary>
		/// Default means the control's GridLines setting applies; any other value overrides it for
		/// this cell only, and only for item cells.
		/// </summary>
		GridLinesOptStyleEnum m_GridLines = GridLinesOptStyleEnum.Default;
		/// <summary>
		/// When set, the cell never merges, is ignored for mouse events in StrategyRoutine, and
		/// skips every Columns lookup in painting and color selection.
		/// </summary>
		bool m_fFake;
		bool m_EditIgnore;
		bool m_WidthIgnore;
		/// <summary>
		/// The cell's own selected or pressed flag; for item rows in item-selection mode the item's
		/// Selected is used instead (see GetSelected).
		/// </summary>
		bool m_fSelected;

		/// <summary>
		/// Snapshot taken at the mouse press that starts a column resize in StrategyRoutine: the
		/// pointer X, the column's width at that moment, and the column being resized, which may be
		/// the previous displayed column rather than this cell's own.
		/// </summary>
		int m_ResizePixOffset;
		int m_ResizeColumnWidth;
		int m_ResizeHorizontalExtent;
		ColumnClass m_ResizeColumn;

		#endregion private members

		#region private methods

		/// <summary>
		/// Static field initializers run before this body, so the ImageAttributes objects already
		/// exist. Mapping white to white as the color key makes white pixels transparent in the
		/// dotted-line images, and the Set calls build the initial black pens and remap tables.
		/// </summary>
		static CellClass()
		{
			m_TreeLinesImgAttr.SetColorKey(Color.White, Color.White);
			m_GridLinesHorzImgAttr.SetColorKey(Color.White, Color.White);
			m_GridLinesVertImgAttr.SetColorKey(Color.White, Color.White);

			CellClass.SetTreeLineColor(Color.Black);
			CellClass.SetGridLineColorHorizontal(Color.Black);
			CellClass.SetGridLineColorVertical(Color.Black);
		}

		/// <summary>
		/// Only the owning SftTree and ItemClass pass through to the base class; the column index
		/// and fake flag are kept here.
		/// </summary>
		internal CellClass(SftTree OwningControl, ItemClass OwningItem, int colIndex, bool fFake)
			:	base(OwningControl, OwningItem)
		{
			m_ColIndex = colIndex;
			m_fFake = fFake;
		}

		#region original IOwningControl

		[Browsable(false)]
		SftTree IOwningControl.OwningControl
		{
			// The base class stores the control as a general type; this cell always belongs to a
			// SftTree, so the cast is expected to succeed.
			get { return (SftTree)base.OwningControl; }
		}

		private SftTree OwningControl
		{
			get { return (SftTree)base.OwningControl; }
		}

		#endregion original IOwningControl

		#region new IOwningControl

		[Browsable(false)]
		Alnonix.Controls.AlnonixUserControl Alnonix.Controls.IOwningControlBase.OwningControl
		{
			get { return this.OwningControl; }
		}

		#endregion new IOwningControl

		[Description("The item owning this cell.")]
		[Browsable(false)]
		public ItemClass OwningItem
		{
			get
			{
				// The base class stores the item as a general type; cells of this class are owned
				// by ItemClass instances.
				return (ItemClass)base.OwningItem;
			}
		}

		#region IPartOwner implementation

		void Alnonix.Controls.IPartOwner.PartChanged(Alnonix.Controls.GenericPartClass gp, bool fResize)
		{
			// Any change to a part repaints the cell; fResize is passed on so a size change can
			// also trigger re-measuring.
			this.MarkInvalidInsideOut(fResize);
		}

		void Alnonix.Controls.IPartOwner.PartAction(Alnonix.Controls.GenericPartClass gp, MouseEventArgs me, Alnonix.Controls.StrategyReasonEnum reason)
		{
			// Reports an action on one of the cell's parts as an ItemClick with area Cell,
			// carrying both the part and the original mouse arguments.
			CellClass cell = this;
			ItemClass item = cell.OwningItem;
			ItemClickEventArgs e = new ItemClickEventArgs(
				item.UsageLocation, ItemClickAreaEnum.Cell, item, cell, gp, me);
			OwningControl.CallItemClick(reason, e);
		}

		Alnonix.Controls.OrientationEnum Alnonix.Controls.IPartOwner.GetOrientation()
		{
			// The cell's own orientation wins; only Undefined falls back to the default of the
			// control, headers or footers, depending on where the item is used.
			var or = this.Orientation;
			if (or == Alnonix.Controls.OrientationOptionalEnum.Undefined)
				switch (this.OwningItem.UsageLocation)
				{
					case UsageLocationEnum.items:
						return this.OwningControl.OrientationDefault;
					case UsageLocationEnum.header:
						return this.OwningControl.Headers.OrientationDefault;
					case UsageLocationEnum.footer:
						return this.OwningControl.Footers.OrientationDefault;
				}
			// Reached when an orientation is set, and also when the usage location matches none of
			// the three cases, in which case the Undefined value is cast through.
			return (Alnonix.Controls.OrientationEnum)base.Orientation;
		}

		bool Alnonix.Controls.IPartOwner.GetEnabled()
		{
			return this.GetEnabled();
		}

		private bool GetEnabled()
		{
			// A cell counts as enabled only when the cell, its item and the control itself are all
			// enabled.
			return base.Enabled && this.OwningItem.Enabled &&
				((Control)this.OwningControl).Enabled;
		}

		bool Alnonix.Controls.IPartOwner.GetSelected()
		{
			// In item-selection mode an item cell reports the whole item's selection; in every
			// other case, including headers and footers, it reports its own flag.
			if (this.OwningItem.UsageLocation == UsageLocationEnum.items &&
					this.OwningControl.IsItemSelection)
				return this.OwningItem.Selected;

			return this.Selected;
		}

		bool Alnonix.Controls.IPartOwner.GetHot()
		{
			// The drag-and-drop target is always hot. In item-selection mode the hover object is
			// the item, and only the item's first displayed and visible cell reports hot, so the
			// hot state is claimed by a single cell of the row.
			if (this.OwningControl.DropTarget == this)
				return true;
			else if (this.OwningItem.UsageLocation == UsageLocationEnum.items &&
					this.OwningControl.IsItemSelection)
				return this.OwningControl.FlybyObject == this.OwningItem &&
					this.ColumnIndex == this.OwningControl.Columns.FirstDisplayedAndVisibleIndex;

			return this.OwningControl.FlybyObject == this;
		}

		#endregion IPartOwner implementation

		internal override Alnonix.Controls.OrientationEnum GetCellOrientation()
		{
			// Routes the base class's request through the IPartOwner implementation so both paths
			// share the same fallback rules.
			return ((Alnonix.Controls.IPartOwner)this).GetOrientation();
		}

		internal override bool GetMergeWithNext()
		{
			// Fake cells never merge. Header and footer cells use the collection default; item
			// cells use their column's default and report false when ColumnIndex lies beyond the
			// column count. The three methods that follow repeat this pattern for the other merge
			// settings.
			if (m_fFake)
				return false;

			switch (this.OwningItem.UsageLocation)
			{
				case UsageLocationEnum.header:
					return this.OwningControl.Headers.MergeWithNextDefault;
				case UsageLocationEnum.footer:
					return this.OwningControl.Footers.MergeWithNextDefault;
				default:
				case UsageLocationEnum.items:
					if (this.ColumnIndex >= this.OwningControl.Columns.Count)
						return false;
					return this.OwningControl.Columns[this.ColumnIndex].MergeWithNextDefault;
			}
		}

		internal override bool GetMergeWithLower()
		{
			if (m_fFake)
				return false;

			switch (this.OwningItem.UsageLocation)
			{
				case UsageLocationEnum.header:
					return this.OwningControl.Headers.MergeWithLowerDefault;
				case UsageLocationEnum.footer:
					return this.OwningControl.Footers.MergeWithLowerDefault;
				default:
				case UsageLocationEnum.items:
					if (this.ColumnIndex >= this.OwningControl.Columns.Count)
						return false;
					return this.OwningControl.Columns[this.ColumnIndex].MergeWithLowerDefault;
			}
		}

		internal override bool GetAllowMergeFromPrevious()
		{
			if (m_fFake)
				return false;

			switch (this.OwningItem.UsageLocation)
			{
				case UsageLocationEnum.header:
					return this.OwningControl.Headers.AllowMergeFromPreviousDefault;
				case UsageLocationEnum.footer:
					return this.OwningControl.Footers.AllowMergeFromPreviousDefault;
				default:
				case UsageLocationEnum.items:
					if (this.ColumnIndex >= this.OwningControl.Columns.Count)
						return false;
					return this.OwningControl.Columns[this.ColumnIndex].AllowMergeFromPreviousDefault;
			}
		}

		internal override bool GetAllowMergeFromUpper()
		{
			if (m_fFake)
				return false;

			switch (this.OwningItem.UsageLocation)
			{
				case UsageLocationEnum.header:
					return this.OwningControl.Headers.AllowMergeFromUpperDefault;
				case UsageLocationEnum.footer:
					return this.OwningControl.Footers.AllowMergeFromUpperDefault;
				default:
				case UsageLocationEnum.items:
					if (this.ColumnIndex >= this.OwningControl.Columns.Count)
						return false;
					return this.OwningControl.Columns[this.ColumnIndex].AllowMergeFromUpperDefault;
			}
		}

		/// <summary>
		/// Changes item selection only for header/footer rows or in item-selection mode; item cells
		/// in cell-selection mode are left alone. In MultipleItems mode a main cell also selects
		/// the items of every cell merged below it, following LowerSubordinateCell until it returns
		/// null.
		/// </summary>
		private void SetSelected(bool fSelected)
		{
			if (this.OwningItem.UsageLocation != UsageLocationEnum.items ||
					this.OwningControl.IsItemSelection)
			{
				this.OwningItem.Selected = fSelected;

				if (this.OwningControl.SelectionStyle == SelectionStyleEnum.MultipleItems && !this.IsSubordinate)
				{
					CellClass c = this.LowerSubordinateCell;
					while (c != null)
					{
						c.OwningItem.Selected = fSelected;
						c = c.LowerSubordinateCell;
					}
				}
			}
		}

		#endregion private method

		#region callbacks

		/// <summary>
		/// The hover and capture state-change callbacks below only repaint the cell, so the pressed
		/// or hot look of the cell or its button follows the state kept by the control.
		/// </summary>
		private void ExpandCollapse_OnHoverStateChangeCallback(object HoverObject, object HoverObjectID)
		{
			this.MarkInvalidInsideOut(false);
		}

		private void Cell_OnHoverStateChangeCallback(object HoverObject, object HoverObjectID)
		{
			this.MarkInvalidInsideOut(false);
		}

		private void ExpandCollapse_OnCaptureStateChangeCallback(object CaptureObject, object CaptureObjectID)
		{
			this.MarkInvalidInsideOut(false);
		}

		private void ExpandCollapse_OnCaptureMouseUp(object CaptureObject, object CaptureObjectID, MouseEventArgs me)
		{
			// A capture reason of MouseDown2 marks a press that was the second click of a
			// double-click; it is passed back as the ItemClick reason.
			bool fKeyboard = this.OwningControl.CaptureState.CaptureReason == Alnonix.Controls.StrategyReasonEnum.MouseDown2;
			bool fSameButton = this.OwningControl.CaptureState.CaptureButton == me.Button;
			// Only releasing the button that started the capture ends it; releases of other
			// buttons are ignored.
			if (fSameButton)
			{
				this.MarkInvalidInsideOut(false);

				// The button rectangle is copied to a local before the capture is cleared, because
				// the click is raised only when the pointer is released inside it, so pressing and
				// dragging off the button cancels the click.
				Rectangle rCaptureIfAny = this.OwningControl.CaptureState.CaptureRectangle;

				this.OwningControl.CaptureState.ClearCaptureObject();

				if (rCaptureIfAny.Contains(me.Location))
				{
					ItemClickEventArgs ce = new ItemClickEventArgs(this.OwningItem.UsageLocation,
						ItemClickAreaEnum.ExpandCollapseButton, this.OwningItem, this, null, me);
					this.OwningControl.CallItemClick(fKeyboard
						? Alnonix.Controls.StrategyReasonEnum.MouseDown2
						: Alnonix.Controls.StrategyReasonEnum.MouseDown, ce);
				}
			}
		}

		private void ExpandCollapse_OnCaptureKeyDown(object CaptureObject, object CaptureObjectID, KeyEventArgs e)
		{
			// Escape drops the capture without raising a click; the capture state-change callback
			// then repaints the button.
			if (e.KeyCode == Keys.Escape)
				this.OwningControl.CaptureState.ClearCaptureObject();
		}

		private void Cell_OnCaptureStateChangeCallback(object CaptureObject, object CaptureObjectID)
		{
			this.MarkInvalidInsideOut(false);
		}

		private void Cell_OnCaptureMouseMove(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
		{
			// Computed before anything else so the header/footer pressed look below can tell
			// whether the pointer is still over the pressed cell.
			bool fEndedInTarget = this.OwningControl.CaptureState.CaptureRectangle.Contains(e.Location);

            // Movements that CaptureState does not count as movement leave everything unchanged,
            // including a selection change deferred to the release.
            if (!this.OwningControl.CaptureState.HasMoved(e.Location))
				return;

			// Once the pointer has moved, Cell_OnCaptureMouseUp no longer runs the deferred
			// selection handling for a press on an already-selected cell or item.
			m_fHandleRelease = false;

			// When the movement counts as a drag, auto-scroll stops and DragDetected is raised. If
			// a handler marks it handled, the capture ends and the cell is unpressed.
			if (this.OwningControl.CaptureState.IsDrag(e.Location))
			{
				this.OwningControl.AutoScrollOff();

				DragDetectedEventArgs de = new DragDetectedEventArgs(ItemClickAreaEnum.Cell,
					this.OwningItem, null, this, null, e);
				m_fHandleRelease = false;
				this.OwningControl.CallDragDetected(de);
				if (de.Handled)
				{
					this.OwningControl.CaptureState.ClearCaptureObject();
					this.Selected = false;
				}
				// For header and footer cells, the pressed look follows the pointer. Inside the
				// cell it stays pressed; outside, the previously pressed cell is shown pressed
				// again, or the record of it is dropped when it was this cell or none.
				if ((this.OwningItem.UsageLocation == UsageLocationEnum.header ||
						this.OwningItem.UsageLocation == UsageLocationEnum.footer))
				{
					if (!fEndedInTarget)
					{
						if (m_LastPressedCell != null && m_LastPressedCell != this)
							m_LastPressedCell.Selected = true;
						else
							m_LastPressedCell = null;
					}
					else
						this.Selected = true;
				}

				// An unhandled drag of a header or footer cell starts column reordering, provided
				// reordering is enabled there and more than one column is displayed and visible.
				// The current capture is replaced by one using the Reorder_ callbacks, and the
				// start point is taken from the current location.
				if (!de.Handled)
					if (this.OwningItem.UsageLocation == UsageLocationEnum.header &&
							this.OwningControl.Headers.Reorderable &&
							this.OwningControl.Columns.FirstDisplayedAndVisibleIndex !=
								this.OwningControl.Columns.LastDisplayedAndVisibleIndex)
					{
						this.Selected = false;
						this.Reorder_Start();
						this.OwningControl.CaptureState.RegisterCaptureObject(
							this.OwningControl, this, null, Alnonix.Controls.StrategyReasonEnum.MouseDown, MouseButtons.Left, Rectangle.Empty, e.Location, null,
							this.Reorder_OnCaptureMouseMove, this.Reorder_OnCaptureMouseUp, this.Reorder_OnCaptureKeyDown, null, null,
							this.Reorder_OnCaptureStateChangeCallback);
					}
					else if (this.OwningItem.UsageLocation == UsageLocationEnum.footer &&
						this.OwningControl.Footers.Reorderable &&
						this.OwningControl.Columns.FirstDisplayedAndVisibleIndex !=
							this.OwningControl.Columns.LastDisplayedAndVisibleIndex)
					{
						this.Selected = false;
						this.Reorder_Start();
						this.OwningControl.CaptureState.RegisterCaptureObject(
							this.OwningControl, this, null, Alnonix.Controls.StrategyReasonEnum.MouseDown, MouseButtons.Left, Rectangle.Empty, e.Location, null,
							this.Reorder_OnCaptureMouseMove, this.Reorder_OnCaptureMouseUp, this.Reorder_OnCaptureKeyDown, null, null,
							this.Reorder_OnCaptureStateChangeCallback);
					}

				return;
			}

			// In item-selection mode dragging over items extends the selection: single selection
			// moves it to the item under the pointer, and multiple selection selects the range
			// from this item, with modifier keys deciding whether earlier selections are kept.
			if (this.OwningItem.UsageLocation == UsageLocationEnum.items && this.OwningControl.IsItemSelection)
			{
				bool fCtrl, fShift;
				bool fIsSelected;
				ItemClass item = this.OwningControl.ItemFromPoint(e.Location, true, out fIsSelected);
				// Moving onto another item, or off all items, cancels the release handling.
				if (item != this.OwningItem)
					m_fHandleRelease = false;

				if (item != null)
				{
					fCtrl = ((Control.ModifierKeys & Keys.Control) != 0);
					fShift = ((Control.ModifierKeys & Keys.Shift) != 0);
					if (this.OwningControl.IsSingleSelection)
						item.Selected = true;
					else
					{
						// select range
						this.OwningControl.SelectRangeIfNew(this.OwningItem, item, true, fCtrl || fShift);

						this.OwningControl.FocusObject = this.OwningItem;
					}
				}

				// The client area shrinks by both auto-scroll margins and then again vertically,
				// so vertical scrolling starts twice the vertical margin from the edges. With a
				// height of 200 and a margin of 10, the band runs from 20 to 180; Y=15 scrolls up
				// and Y=180 scrolls down.
				Rectangle rClient = this.ContainingWindow.ClientRectangle;
				rClient.Inflate(-this.OwningControl.Dimensions.AutoHScrollMargin,
					-this.OwningControl.Dimensions.AutoVScrollMargin);
				rClient.Inflate(0, -this.OwningControl.Dimensions.AutoVScrollMargin);
				AutoScrollDirectionEnum aSD = AutoScrollDirectionEnum.None;

				if (e.Location.Y < rClient.Y)
					aSD |= AutoScrollDirectionEnum.Up;
				else if (e.Location.Y >= rClient.Bottom)
					aSD |= AutoScrollDirectionEnum.Down;

				this.OwningControl.AutoScrollStart(aSD, false);

				return;
			}
			else
			{
				// In cell-selection mode the same dragging selects cells; header and footer cells
				// skip selection and only get auto-scrolling.
				if (this.OwningItem.UsageLocation == UsageLocationEnum.items)
				{
					CellClass cell = this.OwningControl.CellFromPoint(e.Location, false);
					if (cell != this)
						m_fHandleRelease = false;
					if (cell != null)
					{
						bool fCtrl = ((Control.ModifierKeys & Keys.Control) != 0);
						bool fShift = ((Control.ModifierKeys & Keys.Shift) != 0);
						if (this.OwningControl.IsSingleSelection)
							cell.Selected = true;
						else
						{
							// select range
							this.OwningControl.SelectRangeIfNew(this, cell, true, fCtrl || fShift);
							this.OwningControl.FocusObject = this;
						}
					}
				}

				// Auto-scroll for the cell's pane is decided with two rectangles in control
				// coordinates. The outer one is the pane without row headers, widened by the
				// margins and, in the left pane, by the splitter width or a margin. The guard one
				// is the pane shrunk by the margins. A point inside the outer but outside the
				// guard scrolls toward the side it is on.
				AutoScrollDirectionEnum aSD = AutoScrollDirectionEnum.None;
				bool fHoriz = false;

				ItemsControlClass icH;
				ItemsControlClass icV;
				this.OwningItem.GetContainingWindows(out icH, out icV);
				Rectangle rClientH = icH.ClientRectangle;
				rClientH.X += this.OwningControl.RowHeaders.Width;
				rClientH.Width -= this.OwningControl.RowHeaders.Width;
				rClientH = Alnonix.Controls.HelperFunctions.RectangleWW(icH, this.OwningControl, rClientH);
				Rectangle rClientHGuard = rClientH;
				rClientH.Inflate(0, OwningControl.Dimensions.AutoVScrollMargin);
				rClientH.X -= OwningControl.Dimensions.AutoHScrollMargin;
				rClientH.Width += OwningControl.Dimensions.AutoHScrollMargin;
				if (this.InLeftPane)
				{
					if (this.OwningControl.Splitter.Visible)
						rClientH.Width += OwningControl.Splitter.Width;
					else
						rClientH.Width += OwningControl.Dimensions.AutoHScrollMargin;
				}
				rClientHGuard.Inflate(-OwningControl.Dimensions.AutoHScrollMargin,
					-OwningControl.Dimensions.AutoVScrollMargin);
				if (rClientH.Contains(e.Location) && !rClientHGuard.Contains(e.Location))
				{
					fHoriz = true;
					if (e.Location.Y < rClientHGuard.Y)
						aSD |= AutoScrollDirectionEnum.Up;
					else if (e.Location.Y >= rClientHGuard.Bottom)
						aSD |= AutoScrollDirectionEnum.Down;

					if (e.Location.X < rClientHGuard.X)
						aSD |= AutoScrollDirectionEnum.Left;
					else if (e.Location.X >= rClientHGuard.Right)
						aSD |= AutoScrollDirectionEnum.Right;
				}

				// A second window exists when the item spans two panes; the same test runs for it,
				// widened toward the splitter for cells in the right pane, and a hit there scrolls
				// that window instead of the first.
				if (icV != null)
				{
					Rectangle rClientV = icV.ClientRectangle;
					rClientV = Alnonix.Controls.HelperFunctions.RectangleWW(icV, this.OwningControl, rClientV);
					Rectangle rClientVGuard = rClientV;
					rClientV.Inflate(0, OwningControl.Dimensions.AutoVScrollMargin);
					rClientV.Width += OwningControl.Dimensions.AutoHScrollMargin;
					if (!this.InLeftPane)
					{
						rClientV.Width += OwningControl.Splitter.Width;
						rClientV.X -= OwningControl.Splitter.Width;
					}
					rClientVGuard.Inflate(-OwningControl.Dimensions.AutoHScrollMargin,
						-OwningControl.Dimensions.AutoVScrollMargin);
					if (rClientV.Contains(e.Location) && !rClientVGuard.Contains(e.Location))
					{
						fHoriz = false;
						if (e.Location.Y < rClientVGuard.Y)
							aSD |= AutoScrollDirectionEnum.Up;
						else if (e.Location.Y >= rClientVGuard.Bottom)
							aSD |= AutoScrollDirectionEnum.Down;

						if (e.Location.X < rClientVGuard.X)
							aSD |= AutoScrollDirectionEnum.Left;
						else if (e.Location.X >= rClientVGuard.Right)
							aSD |= AutoScrollDirectionEnum.Right;
					}
				}

				this.OwningControl.AutoScrollStart(aSD, fHoriz);
			}
		}

		private void Cell_OnCaptureMouseUp(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
		{
			// Only the button that started the capture ends it. The end-in-target test and the
			// double-click flag are read before the capture is cleared.
			if (e.Button == this.OwningControl.CaptureState.CaptureButton)
			{
				bool fEndedInTarget = this.OwningControl.CaptureState.CaptureRectangle.Contains(e.Location);
				bool fKeyboard = this.OwningControl.CaptureState.CaptureReason == Alnonix.Controls.StrategyReasonEnum.MouseDown2;

				this.OwningControl.CaptureState.ClearCaptureObject();

				this.OwningControl.AutoScrollOff();

				// Set only when the press landed on an already-selected cell or item and the
				// pointer did not move, so the selection change for that press is applied here
				// using the modifier keys at release time.
				if (m_fHandleRelease)
					this.OwningControl.HandleSelection(this.OwningItem, this,
						((Control.ModifierKeys & Keys.Control) != 0), ((Control.ModifierKeys & Keys.Shift) != 0));

				if (this.OwningItem.UsageLocation == UsageLocationEnum.header)
				{
					// With BounceBack behavior, or when the release falls outside the cell, the
					// header cell pops back up. Update repaints first so the pressed look is
					// visible before the click event runs. Otherwise the cell is released inside
					// and stays pressed.
					if (this.OwningControl.Headers.Behavior == ButtonBehaviorEnum.BounceBack || !fEndedInTarget)
					{
						this.OwningControl.Update();

						this.Selected = false;

						if (fEndedInTarget)
						{
							// A press that was the second click of a double-click raises the
							// double-click event, not the click event.
							if (fKeyboard)
								this.OwningControl.CallHeaderDoubleClicked(new HeaderClickedEventArgs(this));
							else
								this.OwningControl.CallHeaderClicked(new HeaderClickedEventArgs(this));
							m_LastPressedCell = null;
						}
						else if (m_LastPressedCell != null)
							m_LastPressedCell.Selected = true;
					}
				}
				else if (this.OwningItem.UsageLocation == UsageLocationEnum.footer)
				{
					// Footer cells follow the same pressed, release and click rules as header
					// cells, raising the footer events instead.
					if (this.OwningControl.Footers.Behavior == ButtonBehaviorEnum.BounceBack || !fEndedInTarget)
					{
						this.OwningControl.Update();

						this.Selected = false;

						if (fEndedInTarget)
						{
							if (fKeyboard)
								this.OwningControl.CallFooterDoubleClicked(new FooterClickedEventArgs(this));
							else
								this.OwningControl.CallFooterClicked(new FooterClickedEventArgs(this));
							m_LastPressedCell = null;
						}
						else if (m_LastPressedCell != null)
							m_LastPressedCell.Selected = true;
					}
				}
			}
		}

		private void Cell_OnCaptureKeyDown(object CaptureObject, object CaptureObjectID, KeyEventArgs e)
		{
			// Escape ends the capture without a click or a selection change; auto-scroll is not
			// stopped here.
			if (e.KeyCode == Keys.Escape)
				this.OwningControl.CaptureState.ClearCaptureObject();
		}

		/// <summary>
		/// Handles a press on the cell or on one of its parts. It raises ItemClick at most once per
		/// strategy pass, and stops if a handler marks it handled. Left-button presses in a
		/// selectable area then update the selection and start a capture whose Cell_ callbacks
		/// track the drag. Returns true when the press was consumed.
		/// </summary>
		private bool MouseEvent(Alnonix.Controls.GenericPartClass gp, Rectangle rArea, Rectangle rSelArea, Alnonix.Controls.StrategyClass strat)
		{
			if (strat.reason == Alnonix.Controls.StrategyReasonEnum.MouseDown ||
					strat.reason == Alnonix.Controls.StrategyReasonEnum.MouseDown2)
			{
				bool fSelectableOnly = false;
				ItemClickEventArgs e;
				if (this.OwningItem.UsageLocation == UsageLocationEnum.items)
				{
					// A press outside the parts area, such as on the hierarchy area, starts as
					// Hierarchy; inside it, as Cell. SelectableArea then decides whether the press
					// also selects (CellSel).
					ItemClickAreaEnum a = ItemClickAreaEnum.Hierarchy;
					if (rArea.Contains(strat.pt))
						a = ItemClickAreaEnum.Cell;
					switch (this.OwningControl.SelectableArea)
					{
						case SelectableAreaEnum.Anywhere:
							a = ItemClickAreaEnum.CellSel;
							fSelectableOnly = true;
							break;
						case SelectableAreaEnum.Cells:
							// Cells mode makes only columns at or beyond the hierarchy column
							// selectable, comparing this column's Position with HierarchyColumn;
							// with no hierarchy column (negative), every cell is selectable.
							int columnHierarchyIndex = this.OwningControl.Columns.HierarchyColumn;
							if (columnHierarchyIndex < 0 || this.OwningControl.Columns[this.ColumnIndex].Position >= columnHierarchyIndex)
							{
								if (rArea.Contains(strat.pt))
								{
									a = ItemClickAreaEnum.CellSel;
									fSelectableOnly = true;
								}
							}
							break;
						case SelectableAreaEnum.FirstCell:
							if (this.OwningControl.Columns[this.m_ColIndex].IsFirstDisplayedAndVisible &&
									rArea.Contains(strat.pt))
							{
								a = ItemClickAreaEnum.CellSel;
								fSelectableOnly = true;
							}
							break;
						case SelectableAreaEnum.HierarchyCell:
							if (this.OwningControl.Columns[this.m_ColIndex].ShowHierarchy)
							{
								if (rArea.Contains(strat.pt))
								{
									a = ItemClickAreaEnum.CellSel;
									fSelectableOnly = true;
								}
							}
							break;
						case SelectableAreaEnum.MimicSelectionHighlight:
							// Uses the highlight rectangle rather than the parts area. Presses
							// that arrive through Cell_PartsEvent pass Rectangle.Empty, whose
							// Contains is always false, so they never match here.
							if (rSelArea.Contains(strat.pt))
							{
								a = ItemClickAreaEnum.CellSel;
								fSelectableOnly = true;
							}
							break;
					}
					e = new ItemClickEventArgs(this.OwningItem.UsageLocation, a,
						this.OwningItem, this, gp, strat.evArgs);
				}
				else
				{
					// Records the header or footer cell pressed before this press changes it, so a
					// release or drag outside can show it pressed again.
					if (this.OwningItem.UsageLocation == UsageLocationEnum.header)
						m_LastPressedCell = OwningControl.Headers.Pressed;
					else
						m_LastPressedCell = OwningControl.Footers.Pressed;

					e = new ItemClickEventArgs(this.OwningItem.UsageLocation, ItemClickAreaEnum.Cell,
						this.OwningItem, this, gp, strat.evArgs);
					fSelectableOnly = true;
				}

				// MouseEventHandled ensures that, when several routines see the same press,
				// ItemClick is raised only once.
				if (!strat.MouseEventHandled)
				{
					strat.MouseEventHandled = true;
					this.OwningControl.CallItemClick(strat.reason, e);
					if (e.Handled)
						return true;
				}

				// Cleared on every press; it is set again below only for a press on something
				// already selected.
				m_fHandleRelease = false;
				if (fSelectableOnly && strat.evArgs.Button == MouseButtons.Left)
				{
					if (this.OwningItem.UsageLocation == UsageLocationEnum.items)
					{
						if (this.OwningControl.IsItemSelection)
						{
							// Pressing an already-selected item defers the selection change to the
							// release, so dragging a selection does not first collapse it.
							// Otherwise the item is selected at once, and in MultipleItems mode
							// the items of cells merged below it are selected too.
							if (this.OwningItem.Selected)
								m_fHandleRelease = true;
							else
							{
								this.OwningControl.HandleSelection(this.OwningItem, null, strat.ControlKey, strat.ShiftKey);
								if (this.OwningControl.SelectionStyle == SelectionStyleEnum.MultipleItems && !this.IsSubordinate)
								{
									CellClass c = this.LowerSubordinateCell;
									while (c != null)
									{
										c.OwningItem.Selected = true;
										c = c.LowerSubordinateCell;
									}
								}
							}
						}
						else
						{
							if (this.Selected)
								m_fHandleRelease = true;
							else
								this.OwningControl.HandleSelection(null, this, strat.ControlKey, strat.ShiftKey);
						}
					}
					else
					{
						// A disabled header or footer cell swallows the press without being
						// pressed or capturing the mouse.
						if (!this.GetEnabled())
							return true;

						this.OwningControl.HandleSelection(null, this, strat.ControlKey, strat.ShiftKey);
					}
				}

				if (fSelectableOnly && strat.evArgs.Button == MouseButtons.Left)
				{
					// The capture rectangle is the parts area in control coordinates, shifted by
					// the strategy's horizontal transform. The press point is stored in screen
					// coordinates. A pressed part, when there is one, becomes the capture object
					// instead of the cell.
					Rectangle rgn = Alnonix.Controls.HelperFunctions.RectangleWW(this.ContainingWindow, this.OwningControl, rArea);

					rgn.Offset(strat.XTransform, 0);
					
					if (gp == null)
						this.OwningControl.CaptureState.RegisterCaptureObject(
							this.OwningControl, this, null, strat.reason, strat.evArgs.Button, rgn,
							this.OwningControl.PointToScreen(strat.evArgs.Location), null,
							this.Cell_OnCaptureMouseMove, this.Cell_OnCaptureMouseUp, this.Cell_OnCaptureKeyDown,
							null, null, this.Cell_OnCaptureStateChangeCallback);
					else
						this.OwningControl.CaptureState.RegisterCaptureObject(
							this.OwningControl, gp, null, strat.reason, strat.evArgs.Button, rgn,
							this.OwningControl.PointToScreen(strat.evArgs.Location), null,
							this.Cell_OnCaptureMouseMove, this.Cell_OnCaptureMouseUp, this.Cell_OnCaptureKeyDown,
							null, null, this.Cell_OnCaptureStateChangeCallback);

					// In Detect mode the press point is also registered for drag detection, which
					// Cell_OnCaptureMouseMove checks through IsDrag.
					if (this.OwningControl.DragStyle == DragStyleEnum.Detect)
						this.OwningControl.CaptureState.RegisterDragPoint();

					return true;
				}
			}
			return false;
		}

		private void Cell_PartsEvent(object sender, Alnonix.Controls.PartsEventArgs e)
		{
			// Part presses reach MouseEvent with an empty selection rectangle, so
			// MimicSelectionHighlight never selects through a part.
			if (MouseEvent(e.Part, e.rPart, Rectangle.Empty, e.strat))
				e.Handled = true;
		}

		private void ResizeThis_OnCaptureStateChange(object CaptureObject, object CaptureObjectID)
		{
			// Runs whenever the resize capture ends or is cancelled, so the control's resizing
			// flag never outlives the capture.
			this.OwningControl.ResizingInEffect = false;
		}

		private void ResizeThis_OnCaptureMouseMove(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
		{
			// The pointer is moved into the pane's column coordinates. For the left pane, the
			// horizontal scroll offset is added and the row header width removed; for the right
			// pane, only the right scroll offset is added.
			Point ptEvent = e.Location;

			ItemsControlClass icL, icR;
			this.OwningItem.GetContainingWindows(out icL, out icR);
			if (this.InLeftPane)
			{
				ptEvent = Alnonix.Controls.HelperFunctions.PointWW(this.OwningControl, icL, ptEvent);
				ptEvent.Offset(this.OwningControl.HorizontalOffset, 0);
				ptEvent.Offset(-this.OwningControl.RowHeaders.Width, 0);
			}
			else
			{
				ptEvent = Alnonix.Controls.HelperFunctions.PointWW(this.OwningControl, icR, ptEvent);
				ptEvent.Offset(this.OwningControl.HorizontalOffsetRight, 0);
			}

			// The new width is the starting width plus the distance moved. With a start of 120 at
			// X=300 and the pointer now at X=340, the offset is -40 and the width 160.
			int offset = m_ResizePixOffset - ptEvent.X;

			int width = this.m_ResizeColumnWidth - offset;

			// A hierarchy column never becomes narrower than the control's OverheadWidth. MinWidth
			// and MaxWidth apply only when positive, and MaxWidth is applied last, so it wins if
			// the two conflict.
			if (this.m_ResizeColumn.ShowHierarchy)
				width = Math.Max(width, this.OwningControl.OverheadWidth);

			if (this.m_ResizeColumn.MinWidth > 0)
				width = Math.Max(m_ResizeColumn.MinWidth, width);
			if (this.m_ResizeColumn.MaxWidth > 0)
				width = Math.Min(m_ResizeColumn.MaxWidth, width);

			this.m_ResizeColumn.Width = width;
			// Update repaints straight away so the new width shows while the mouse is still
			// moving.
			this.OwningControl.Update();

			AutoScrollDirectionEnum aSD = AutoScrollDirectionEnum.None;
			bool fHoriz = false;
			// Horizontal auto-scroll starts when the pointer is within the margin band around the
			// pane's left or right edge, with the band defined as in Cell_OnCaptureMouseMove.
			if (this.InLeftPane)
			{
				Rectangle rClient = icL.ClientRectangle;
				rClient.X += OwningControl.RowHeaders.Width;
				rClient.Width -= OwningControl.RowHeaders.Width;
				rClient = Alnonix.Controls.HelperFunctions.RectangleWW(icL, this.OwningControl, rClient);
				Rectangle rClientGuard = rClient;
				rClient.Inflate(OwningControl.Dimensions.AutoHScrollMargin, OwningControl.Dimensions.AutoVScrollMargin);
				rClientGuard.Inflate(-OwningControl.Dimensions.AutoHScrollMargin, -OwningControl.Dimensions.AutoVScrollMargin);
				if (rClient.Contains(e.Location) && !rClientGuard.Contains(e.Location))
				{
					fHoriz = true;
					if (e.Location.X < rClientGuard.X)
						aSD |= AutoScrollDirectionEnum.Left;
					else if (e.Location.X >= rClientGuard.Right)
						aSD |= AutoScrollDirectionEnum.Right;
				}
			}
			else if (icR != null)
			{
				Rectangle rClient = icR.ClientRectangle;
				rClient = Alnonix.Controls.HelperFunctions.RectangleWW(icR, this.OwningControl, rClient);
				Rectangle rClientGuard = rClient;
				rClient.Inflate(OwningControl.Dimensions.AutoHScrollMargin, OwningControl.Dimensions.AutoVScrollMargin);
				rClientGuard.Inflate(-OwningControl.Dimensions.AutoHScrollMargin, -OwningControl.Dimensions.AutoVScrollMargin);
				if (rClient.Contains(e.Location) && !rClientGuard.Contains(e.Location))
				{
					fHoriz = false;
					if (e.Location.X < rClientGuard.X)
						aSD |= AutoScrollDirectionEnum.Left;
					else if (e.Location.X >= rClientGuard.Right)
						aSD |= AutoScrollDirectionEnum.Right;
				}
			}

			this.OwningControl.AutoScrollStart(aSD, fHoriz);

			// Raised on every move with false, marking the resize as still in progress; the final
			// call with true comes from mouse-up or Escape.
			this.OwningControl.CallColumnResized(new ColumnResizedEventArgs(m_ResizeColumn.Index, false));
		}

		private void ResizeThis_OnCaptureMouseUp(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
		{
			// Releasing the capture button keeps the current width and reports the resize as
			// finished.
			if (e.Button == this.OwningControl.CaptureState.CaptureButton)
			{
				this.OwningControl.AutoScrollOff();
				this.OwningControl.CaptureState.ClearCaptureObject();

				this.OwningControl.CallColumnResized(new ColumnResizedEventArgs(m_ResizeColumn.Index, true));
			}
		}

		private void ResizeThis_OnCaptureKeyDown(object CaptureObject, object CaptureObjectID, KeyEventArgs e)
		{
			// Escape also ends the resize and reports it finished. The width set during the last
			// move stays, since the starting width is not written back.
			if (e.KeyCode == Keys.Escape)
			{
				this.OwningControl.AutoScrollOff();
				this.OwningControl.CaptureState.ClearCaptureObject();

				this.OwningControl.CallColumnResized(new ColumnResizedEventArgs(m_ResizeColumn.Index, true));
			}
		}

		/// <summary>
		/// The drag image and bar are created only when none exist. Because they are static, a
		/// single reorder display is shared by all cells, and IsReordering turns true from here on.
		/// </summary>
		private void Reorder_Start()
		{
			if (m_ReorderImage == null)
				m_ReorderImage = new DragImage(this.OwningControl, this);

			if (m_ReorderBar == null)
				m_ReorderBar = new DragBar(this.OwningControl, this.OwningControl.ClientRectangle.Height);
		}

		/// <summary>
		/// Disposes the drag windows and clears the target, so IsReordering turns false again.
		/// </summary>
		private void Reorder_End()
		{
			m_ReorderTarget = null;
			if (m_ReorderImage != null)
			{
				m_ReorderImage.Dispose();
				m_ReorderImage = null;
			}

			if (m_ReorderBar != null)
			{
				m_ReorderBar.Dispose();
				m_ReorderBar = null;
			}
		}

		private void Reorder_OnCaptureStateChangeCallback(object CaptureObject, object CaptureObjectID)
		{
			// Runs when the reorder capture ends or is cancelled, restoring the normal cursor and
			// removing the drag windows.
			this.OwningControl.ResetCursor();
			Reorder_End();
		}

		private void Reorder_OnCaptureMouseMove(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
		{
			// The target and the permission flag are recomputed on every move, starting from empty
			// and refused.
			Point ptReorderBar = Point.Empty;
			m_ReorderTarget = null;
			m_fReorderAllow = false;

			// A column that cannot be reordered, or that keeps its position, is never allowed to
			// move; the drag windows dim and the refusal cursor shows.
			if (this.OwningControl.Columns[this.ColumnIndex].Reorderable &&
					!this.OwningControl.Columns[this.ColumnIndex].KeepPosition)
			{
				AutoScrollDirectionEnum aSD = AutoScrollDirectionEnum.None;
				bool fHoriz = false;
				// Auto-scroll uses the splitter area of the cell's own pane; the right pane is
				// scrolled only while the splitter is visible.
				if (this.InLeftPane)
				{
					Rectangle rClient = this.OwningControl.Splitter.Left.Area;
					rClient.X += this.OwningControl.RowHeaders.Width;
					rClient.Width -= this.OwningControl.RowHeaders.Width;
					Rectangle rClientGuard = rClient;
					rClient.Inflate(OwningControl.Dimensions.AutoHScrollMargin, OwningControl.Dimensions.AutoVScrollMargin);
					rClientGuard.Inflate(-OwningControl.Dimensions.AutoHScrollMargin, -OwningControl.Dimensions.AutoVScrollMargin);
					if (rClient.Contains(e.Location) && !rClientGuard.Contains(e.Location))
					{
						fHoriz = true;
						if (e.Location.X <  rClientGuard.X)
							aSD |= AutoScrollDirectionEnum.Left;
						else if (e.Location.X >= rClientGuard.Right)
							aSD |= AutoScrollDirectionEnum.Right;
					}
				}
				else if (OwningControl.Splitter.Visible)
				{
					Rectangle rClient = this.OwningControl.Splitter.Right.Area;
					Rectangle rClientGuard = rClient;
					rClient.Inflate(OwningControl.Dimensions.AutoHScrollMargin, OwningControl.Dimensions.AutoVScrollMargin);
					rClientGuard.Inflate(-OwningControl.Dimensions.AutoHScrollMargin, -OwningControl.Dimensions.AutoVScrollMargin);
					if (rClient.Contains(e.Location) && !rClientGuard.Contains(e.Location))
					{
						fHoriz = false; 
						if (e.Location.X < rClientGuard.X)
							aSD |= AutoScrollDirectionEnum.Left;
						else if (e.Location.X >= rClientGuard.Right)
							aSD |= AutoScrollDirectionEnum.Right;
					}
				}
				this.OwningControl.AutoScrollStart(aSD, fHoriz);

				// Only columns in the same pane as the dragged cell can be targets; a column found
				// in the other pane leaves the target unset and no bar is drawn.
				ColumnClass column = null;
				if (this.InLeftPane)
					column = this.OwningControl.ColumnFromPointInLeftPane(e.Location);
				else
					column = this.OwningControl.ColumnFromPointInRightPane(e.Location);
				if (column != null)
				{
					if (this.InLeftPane && column.InLeftPane)
					{
						Rectangle rSplitterLeft = this.OwningControl.Splitter.Left.Area;
						rSplitterLeft.X += OwningControl.RowHeaders.Width;
						rSplitterLeft.Width -= OwningControl.RowHeaders.Width;

						// The target column's visible rectangle is its offset minus the scroll
						// offset, clipped to the pane. The right half of it inserts before the
						// next displayed column, the left half before the column itself. With
						// X=100 and width 80, pointer X=150 is at least 140, so the bar goes at
						// 180.
						Rectangle rTargetRect = rSplitterLeft;
						rTargetRect.X += column.Offset;
						rTargetRect.X -= OwningControl.HorizontalOffset;
						rTargetRect.Width = column.Width;
						rTargetRect.Intersect(rSplitterLeft);
						if (e.Location.X >= rTargetRect.X + rTargetRect.Width / 2)
						{
							ptReorderBar.X = rTargetRect.X + rTargetRect.Width;
							m_ReorderTarget = column.NextDisplayed;
						}
						else
						{
							ptReorderBar.X = rTargetRect.X;
							m_ReorderTarget = column;
						}
					}
					else if (!this.InLeftPane && !column.InLeftPane)
					{
						Rectangle rSplitterRight = OwningControl.Splitter.Right.Area;

						Rectangle rTargetRect = rSplitterRight;
						rTargetRect.X += column.Offset;
						rTargetRect.X -= OwningControl.HorizontalOffsetRight;
						rTargetRect.Width = column.Width;
						rTargetRect.Intersect(rSplitterRight);
						if (e.Location.X >= rTargetRect.X + rTargetRect.Width / 2)
						{
							ptReorderBar.X = rTargetRect.X + rTargetRect.Width;
							m_ReorderTarget = column.NextDisplayed;
						}
						else
						{
							ptReorderBar.X = rTargetRect.X;
							m_ReorderTarget = column;
						}
					}

					m_fReorderAllow = true;

					// A null target means the slot after the last displayed column.
					ColumnClass moveColumnTarget = m_ReorderTarget != null ? m_ReorderTarget : OwningControl.Columns.LastDisplayed;
					// check keep postion:
					column = OwningControl.Columns[this.ColumnIndex];
					// Dropping on the column itself or on the slot just after it is not a move, so
					// no check is needed. Otherwise every column passed on the way toward the
					// target, starting with the dragged one, is checked, and any column with
					// KeepPosition refuses the drop.
					if (column.Position != moveColumnTarget.Position && column.Position + 1 != moveColumnTarget.Position)
					{
						if (column.Position < moveColumnTarget.Position)
						{
							while (column != moveColumnTarget)
							{
								if (column.KeepPosition)
								{
									m_fReorderAllow = false;
									break;
								}
								column = column.NextDisplayed;
							}
						}
						else if (column.Position > m_ReorderTarget.Position)
						{
							while (column != moveColumnTarget)
							{
								if (column.KeepPosition)
								{
									m_fReorderAllow = false;
									break;
								}
								column = column.PreviousDisplayed;
							}
						}
					}
				}
			}

			if (m_fReorderAllow && !ptReorderBar.IsEmpty)
			{
				// The drag image is centered on the bar's top point, and the bar starts below the
				// lower half of the image, reaching to the bottom of the control's client area.
				ptReorderBar = this.OwningControl.PointToScreen(ptReorderBar);
				if (m_ReorderImage != null)
				{
					m_ReorderImage.Location = new Point(ptReorderBar.X - m_ReorderImage.Width / 2 - 1, ptReorderBar.Y - m_ReorderImage.Height / 2);
					m_ReorderImage.Opacity = 0.75;
					m_ReorderImage.Show();
				}
				if (m_ReorderBar != null)
				{
					if (m_ReorderImage != null)
					{
						m_ReorderBar.Location = new Point(ptReorderBar.X - 1, ptReorderBar.Y + (m_ReorderImage.Height - (m_ReorderImage.Height / 2)));
						m_ReorderBar.Height = this.OwningControl.ClientRectangle.Height - m_ReorderImage.Height / 2;
					}
					else
					{
						m_ReorderBar.Location = new Point(ptReorderBar.X - 1, ptReorderBar.Y);
						m_ReorderBar.Height = this.OwningControl.ClientRectangle.Height;
					}
					m_ReorderBar.Opacity = 0.75;
					m_ReorderBar.Show();
				}
			}
			else
			{
				// A refused drop leaves the windows where they were but dims them to 0.25 opacity.
				if (m_ReorderBar != null)
				{
					m_ReorderBar.Opacity = 0.25;
				}
				if (m_ReorderImage != null)
				{
					m_ReorderImage.Opacity = 0.25;
				}
			}

			if (m_fReorderAllow)
				this.OwningControl.Cursor = m_ReorderCursor;
			else
				this.OwningControl.Cursor = m_ReorderNotCursor;
		}

		private void Reorder_OnCaptureMouseUp(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
		{
			if (e.Button == this.OwningControl.CaptureState.CaptureButton)
			{
				// The column moves only when the last mouse move allowed it; either way the
				// reorder windows are removed and the capture ends.
				if (m_fReorderAllow)
				{
					if (m_ReorderTarget != null)
					{
						// Moving right takes the target's position minus one, because the dragged
						// column's own slot ahead of the target is vacated. Moving from position 1
						// to before position 4 gives position 3, just before the target. Moving
						// left takes the target's position directly.
						if (this.OwningControl.Columns[this.ColumnIndex].Position < m_ReorderTarget.Position)
						{
							this.OwningControl.Columns[this.ColumnIndex].Position = m_ReorderTarget.Position - 1;
						}
						else
						{
							this.OwningControl.Columns[this.ColumnIndex].Position = m_ReorderTarget.Position;
						}
					}
					else
					{
						// No target means the column goes to the last position, Count - 1.
						this.OwningControl.Columns[this.ColumnIndex].Position = this.OwningControl.Columns.Count - 1;
					}

					this.OwningControl.CallColumnReordered(new ColumnReorderedEventArgs(this.ColumnIndex));
				}

				Reorder_End();
				this.OwningControl.CaptureState.ClearCaptureObject();
			}
		}

		private void Reorder_OnCaptureKeyDown(object CaptureObject, object CaptureObjectID, KeyEventArgs e)
		{
			// Escape cancels reordering without moving the column.
			if (e.KeyCode == Keys.Escape)
			{
				Reorder_End();
				this.OwningControl.CaptureState.ClearCaptureObject();
			}
		}

		internal override Alnonix.Controls.BackgroundAppearanceEnum GetCellAppearance()
		{
			// Item cells always use the default appearance; header and footer cells use their
			// collection's default.
			switch(this.OwningItem.UsageLocation)
			{
				case UsageLocationEnum.items:
					return Alnonix.Controls.BackgroundAppearanceEnum.Default;
				case UsageLocationEnum.header:
					return this.OwningControl.Headers.AppearanceDefault;
				case UsageLocationEnum.footer:
					return this.OwningControl.Footers.AppearanceDefault;
			}
			return Alnonix.Controls.BackgroundAppearanceEnum.Default;
		}

		internal override Alnonix.Controls.SortIndicatorPositionEnum GetSortIndicatorPosition()
		{
			switch (this.OwningItem.UsageLocation)
			{
				case UsageLocationEnum.items:
					return this.OwningControl.SortIndicatorPositionDefault;
				case UsageLocationEnum.header:
					return this.OwningControl.Headers.SortIndicatorPositionDefault;
				case UsageLocationEnum.footer:
					return this.OwningControl.Footers.SortIndicatorPositionDefault;
			}
			return Alnonix.Controls.SortIndicatorPositionEnum.Default;
		}
		internal override void InvalidateContainer(bool fResize)
		{
			// Repainting a cell repaints its owning item, and fResize lets the item be
			// re-measured.
			this.OwningItem.MarkInvalidInsideOut(fResize);
		}

		#endregion callbacks

		#region painitng stuff

		/// <summary>
		/// Static, so only one pending release across all cells; set in MouseEvent and cleared on
		/// any drag movement.
		/// </summary>
		private static bool m_fHandleRelease = false;

		/// <summary>
		/// A single boxed object used as the capture and hover ID for the expand/collapse button,
		/// separating it from captures of the cell itself, which use null or a column.
		/// </summary>
		private static object ExpandCollapseButtonID = 1;

		/// <summary>
		/// The header or footer cell that was pressed before the current press, restored as pressed
		/// when a press ends outside its cell.
		/// </summary>
		private static CellClass m_LastPressedCell = null;

		/// <summary>
		/// Dotted lines are drawn from black images through these attributes, with black remapped
		/// to the chosen color. Solid lines use the pens. Both are static, so a color change
		/// affects every cell of every control.
		/// </summary>
		private static ImageAttributes m_TreeLinesImgAttr = new ImageAttributes();
		private static ImageAttributes m_GridLinesHorzImgAttr = new ImageAttributes();
		private static ImageAttributes m_GridLinesVertImgAttr = new ImageAttributes();
		private static Pen m_TreeLinesPen = null;
		private static Pen m_GridLinesVertPen = null;
		private static Pen m_GridLinesHorzPen = null;

		internal static void SetTreeLineColor(Color c)
		{
			// Maps the black of the dotted-line images to c, then replaces the solid pen,
			// disposing the old one first. The two grid-line setters below work the same way.
			ColorMap[] a = new ColorMap[] { new ColorMap() };
			a[0].OldColor = Color.Black;
			a[0].NewColor = c;
			m_TreeLinesImgAttr.SetRemapTable(a);

			if (m_TreeLinesPen != null)
				m_TreeLinesPen.Dispose();
			m_TreeLinesPen = new Pen(c);
		}
		internal static void SetGridLineColorHorizontal(Color c)
		{
			ColorMap[] a = new ColorMap[] { new ColorMap() };
			a[0].OldColor = Color.Black;
			a[0].NewColor = c;
			m_GridLinesHorzImgAttr.SetRemapTable(a);

			if (m_GridLinesHorzPen != null)
				m_GridLinesHorzPen.Dispose();
			m_GridLinesHorzPen = new Pen(c);
		}
		internal static void SetGridLineColorVertical(Color c)
		{
			ColorMap[] a = new ColorMap[] { new ColorMap() };
			a[0].OldColor = Color.Black;
			a[0].NewColor = c;
			m_GridLinesVertImgAttr.SetRemapTable(a);

			if (m_GridLinesVertPen != null)
				m_GridLinesVertPen.Dispose();
			m_GridLinesVertPen = new Pen(c);
		}

		/// <summary>
		/// Cursors loaded from resources embedded in this assembly, shown when the pointer hovers
		/// over a resizable header or footer edge.
		/// </summary>
		private static Cursor m_ResizeCursor = Alnonix.Controls.HelperFunctions.LoadCursor(Assembly.GetExecutingAssembly(),

			"Alnonix.SftTreeNET.Images.CursorVSplit.cur");
		private static Cursor m_ResizeCursorLeft = Alnonix.Controls.HelperFunctions.LoadCursor(Assembly.GetExecutingAssembly(),
			"Alnonix.SftTreeNET.Images.CursorVSplitLeft.cur");
		private static Cursor m_ResizeCursorRight = Alnonix.Controls.HelperFunctions.LoadCursor(Assembly.GetExecutingAssembly(),
			"Alnonix.SftTreeNET.Images.CursorVSplitRight.cur");

		/// <summary>
		/// Static reorder state shared by every cell: the drag windows, the column the dragged
		/// column will be placed before (null meaning the end), and the cursors for allowed and
		/// refused drops.
		/// </summary>
		private static DragImage m_ReorderImage = null;
		private static DragBar m_ReorderBar = null;
		private static ColumnClass m_ReorderTarget = null;
		private static Cursor m_ReorderCursor = Alnonix.Controls.HelperFunctions.LoadCursor(Assembly.GetExecutingAssembly(),
			"Alnonix.SftTreeNET.Images.Reorder.cur");
		private static Cursor m_ReorderNotCursor = Alnonix.Controls.HelperFunctions.LoadCursor(Assembly.GetExecutingAssembly(),
			"Alnonix.SftTreeNET.Images.ReorderNot.cur");

		private static bool m_fReorderAllow = false;

		/// <summary>
		/// Draws an ancestor level's continuation line through the full row height. It is drawn
		/// only when the ancestor has more children after the item on this row's path. With
		/// oneWidth 16, parentLevel 2 and hCenter 8, the line is at rTree.X + 40.
		/// </summary>
		internal void RenderParentTreeLines(Graphics g, Rectangle rTree, ItemClass parent, int parentLevel, ItemClass item,
			int oneWidth, int hCenter)
		{
			ItemClass parentLastChild = parent.LastChild;
			if (parentLastChild != null && parentLastChild != item)
			{
				Rectangle rLine = new Rectangle(rTree.X + oneWidth * parentLevel + hCenter,
					rTree.Y, 1, rTree.Height);
				if (this.OwningControl.TreeLinesPen == LinesPenStyleEnum.Dots)
					Alnonix.Controls.HelperFunctions.RenderVerticalDottedLine(g, rLine.Location, rLine.Height, m_TreeLinesImgAttr);
				else
					g.DrawLine(m_TreeLinesPen, rLine.X, rLine.Y, rLine.X, rLine.Bottom);
			}
		}

		internal void RenderTreeLines(Graphics g, Rectangle rTree, int level, int oneWidth, int vCenter)
		{
			// None draws nothing, and AllLevelsExcept0 draws nothing for top-level items.
			if (this.OwningControl.TreeLineStyle == TreeLineStyleEnum.None)
				return;

			if (this.OwningControl.TreeLineStyle == TreeLineStyleEnum.AllLevelsExcept0 && level == 0)
				return;

			// The horizontal stub runs from the center of the last level slot to its right edge.
			// With rTree width 48 and oneWidth 16, hCenter is 8 and the stub starts 40 pixels in,
			// 8 pixels long.
			int hCenter = oneWidth / 2;
			Rectangle rLine = new Rectangle(rTree.X + rTree.Width - oneWidth + hCenter, rTree.Y + vCenter, oneWidth - hCenter, 1);
			if (this.OwningControl.TreeLinesPen == LinesPenStyleEnum.Dots)
				Alnonix.Controls.HelperFunctions.RenderHorizontalDottedLine(g, rLine.Location, rLine.Width, m_TreeLinesImgAttr);
			else
				g.DrawLine(m_TreeLinesPen, rLine.X, rLine.Y, rLine.Right, rLine.Y);

			bool showTopHalf = false;
			ItemClass itemNext = this.OwningItem;
			// Later siblings whose cell in this column is merged into a cell above are skipped.
			// The vertical line runs the full height only if an unmerged later sibling exists;
			// otherwise it stops at the center.
			while (true)
			{
				itemNext = itemNext.NextSibling;
				if (itemNext != null)
				{
                    if (itemNext.Cells[this.ColumnIndex].IsSubordinate)
                    {
                        continue;
                    }
                    showTopHalf = true;
                }
                break;
			}

			if (showTopHalf)
				rLine = new Rectangle(rLine.X, rTree.Y, 1, rTree.Height);
			else
				rLine = new Rectangle(rLine.X, rTree.Y, 1, vCenter);

			// The first item of the collection has nothing above it, so its vertical line starts
			// at the center.
			if (this.OwningControl.ItemCollection[0] == this.OwningItem)
			{
				if (this.OwningControl.TreeLinesPen == LinesPenStyleEnum.Dots)
					Alnonix.Controls.HelperFunctions.RenderVerticalDottedLine(g, new Point(rLine.X, rLine.Y + vCenter), rLine.Height - vCenter, m_TreeLinesImgAttr);
				else
					g.DrawLine(m_TreeLinesPen, rLine.X, rLine.Y + vCenter, rLine.X, rLine.Bottom);
			}
			else
			{
				if (this.OwningControl.TreeLinesPen == LinesPenStyleEnum.Dots)
					Alnonix.Controls.HelperFunctions.RenderVerticalDottedLine(g, rLine.Location, rLine.Height, m_TreeLinesImgAttr);
				else
					g.DrawLine(m_TreeLinesPen, rLine.X, rLine.Y, rLine.X, rLine.Bottom);
			}

			// Walks up the ancestors, drawing each continuation line one level further left. With
			// AllLevels the top-level ancestor also gets a line, based on the children of
			// RootItem.
			ItemClass parent = this.OwningItem.Parent;
			int level2 = level - 1;
			if (parent != null)
			{
				ItemClass grandparent = parent.Parent;
				while (grandparent != null)
				{
					RenderParentTreeLines(g, rTree, grandparent, level2, parent, oneWidth, hCenter);
					parent = grandparent;
					grandparent = parent.Parent;
					level2--;
				}
				if (this.OwningControl.TreeLineStyle == TreeLineStyleEnum.AllLevels)
				{
					ItemClass root = this.OwningItem.RootItem;
					RenderParentTreeLines(g, rTree, root, level2, parent, oneWidth, hCenter);
				}
			}
		}

		internal void RenderSelectionOutline(Graphics g, Rectangle rSelOutline,
			bool fHot, bool fStartEdge, bool fEndEdge)
		{
			// Hot selected cells use the hover variants of the border and fill colors. The edge
			// flags let an outline spanning several cells stay open between them.
			Color clrBorderExt = fHot ? this.OwningControl.SelectionHoverOutlineBorder : this.OwningControl.SelectionOutlineBorder;
			Color clrBorderInt = fHot ? this.OwningControl.SelectionHoverInnerBorder : this.OwningControl.SelectionInnerBorder;
			Color clrFill1 = fHot ? this.OwningControl.SelectionHoverFill1 : this.OwningControl.SelectionFill1;
			Color clrFill2 = fHot ? this.OwningControl.SelectionHoverFill2 : this.OwningControl.SelectionFill2;

			Alnonix.Controls.HelperFunctions.RenderOutline(g, rSelOutline, fStartEdge, fEndEdge, clrBorderExt, clrBorderInt, clrFill1, clrFill2);
		}

		internal void RenderHoverOutline(Graphics g, Rectangle rSelOutline, bool fStartEdge, bool fEndEdge)
		{
			Color clrBorderExt = this.OwningControl.HoverOutlineBorder;
			Color clrBorderInt = this.OwningControl.HoverInnerBorder;
			Color clrFill1 = this.OwningControl.HoverFill1;
			Color clrFill2 = this.OwningControl.HoverFill2;

			Alnonix.Controls.HelperFunctions.RenderOutline(g, rSelOutline, fStartEdge, fEndEdge, clrBorderExt, clrBorderInt, clrFill1, clrFill2);
		}

		internal Size CalcIconPartSize(Graphics g)
		{
			// Only item cells in a hierarchy column have an icon area. The item's icon parts are
			// measured against a 1000 by 1000 proposal, and any other case returns an empty size.
			Size s = Size.Empty;
			if (this.OwningItem.UsageLocation == UsageLocationEnum.items &&
					this.OwningControl.Columns[m_ColIndex].ShowHierarchy)
			{
				Alnonix.Controls.PartsCollectionClass pc = this.OwningItem.IconParts;
				if (pc != null)
				{
					s = this.OwningControl.m_IconPartRendering.CalcSize(g,
					new Rectangle(0, 0, 1000, 1000), pc,
					Alnonix.Controls.OrientationEnum.Horizontal, Alnonix.Controls.CalcSizeEnum.Height);
				}
			}
			return s;
		}

		/// <summary>
		/// The hit strip is the last ResizeMargin + 1 pixels of the cell's right edge. With X=0,
		/// width 100 and a margin of 4, that covers X 95 through 99.
		/// </summary>
		private bool InColumnResizingArea_ThisColumn(Rectangle rRemArea, Point point)
		{
			int position = OwningControl.Columns.IndexToPosition(this.ColumnIndex);

			Rectangle rResizeArea = new Rectangle(
				rRemArea.X + rRemArea.Width - OwningControl.Dimensions.ResizeMargin - 1, rRemArea.Y,
				OwningControl.Dimensions.ResizeMargin + 1, rRemArea.Height);
			if (rResizeArea.Contains(point))
				return true;

			return false;
		}

		/// <summary>
		/// The strip of ResizeMargin pixels at the left edge belongs to the previous displayed
		/// column's resize.
		/// </summary>
		private bool InColumnResizingArea_PreviousColumn(Rectangle rRemArea, Point point)
		{
			int position = OwningControl.Columns.IndexToPosition(this.ColumnIndex);

			Rectangle rResizeArea = new Rectangle(rRemArea.Location.X, rRemArea.Location.Y,
				OwningControl.Dimensions.ResizeMargin, rRemArea.Height);
			if (rResizeArea.Contains(point))
				return true;

			return false;
		}

		/// <summary>
		/// Paints, presses and hovers the expand/collapse button; returns true when a press or
		/// hover landed on it. No button exists when the control shows none, when the item hides
		/// it, or when it is conditional and the item has no children.
		/// </summary>
		internal bool StrategyRoutine_ExpandCollapseButton(Alnonix.Controls.StrategyClass strat, Rectangle rTreeLineArea, int oneWidth, int vCenter)
		{
			if (this.OwningControl.ShowExpandCollapseButtons == ShowExpandCollapseButtonsEnum.Never)
				return false;

			if (this.OwningItem.ExpandCollapseButton == ExpandCollapseButtonStyleEnum.Hide)
				return false;

			if (this.OwningItem.ExpandCollapseButton == ExpandCollapseButtonStyleEnum.Conditional &&
					!this.OwningItem.HasChildren)
				return false;

			int hCenter = oneWidth / 2;
			Size sz = this.OwningControl.Buttons.GetSize(this.OwningControl.ButtonLook);
			// The button is centered on the last level slot's center point. With rTree X=0, width
			// 48, oneWidth 16, vCenter 10 and a 9 by 9 button, the center is (40,10), and
			// offsetting by -4,-4 puts the button at (36,6).
			Rectangle rButton = new Rectangle(rTreeLineArea.X + rTreeLineArea.Width - oneWidth + hCenter,
				rTreeLineArea.Y + vCenter, 0, 0);
			rButton.Offset(-sz.Width / 2, -sz.Height / 2);
			rButton.Size = sz;

			ButtonStatusEnum bs = ButtonStatusEnum.None;
			// A button under capture shows pressed; otherwise one under hover shows hot.
			if (this.OwningControl.CaptureState.IsCaptureObject(this, ExpandCollapseButtonID))
				bs = ButtonStatusEnum.Pressed;
			else if (this.OwningControl.HoverState.IsHoverObject(this, ExpandCollapseButtonID))
				bs = ButtonStatusEnum.Hot;
			
			if (strat.reason == Alnonix.Controls.StrategyReasonEnum.PaintingImages)
			{
				Image img = this.OwningControl.Buttons.GetImage(this.OwningControl.ButtonLook, bs, !this.OwningItem.Expanded);
				// Without an image for the current look, the button is drawn as a visual-style
				// tree glyph when available, otherwise as a push button. A minus line is then
				// drawn across the middle, plus a vertical line when the item is collapsed.
				if (img == null)
				{
					if (VisualStyleRenderer.IsSupported &&
							VisualStyleRenderer.IsElementDefined(VisualStyleElement.TreeView.Glyph.Opened))
					{
						VisualStyleRenderer vsr = new VisualStyleRenderer(
							this.OwningItem.Expanded ? VisualStyleElement.TreeView.Glyph.Opened :
							VisualStyleElement.TreeView.Glyph.Closed);
						vsr.DrawBackground(strat.g, rButton);
					}
					else
					{
						PushButtonState pbs = PushButtonState.Normal;
						if (bs == ButtonStatusEnum.Pressed)
							pbs = PushButtonState.Pressed;
						else if (bs == ButtonStatusEnum.Hot)
							pbs = PushButtonState.Hot;
						ButtonRenderer.DrawButton(strat.g, rButton, pbs);
					}

					Pen p = new Pen(SystemColors.ControlText);
					int iOffset = bs == ButtonStatusEnum.Pressed ? 0 : 0;
					Point p1 = new Point(rButton.Left + 3 + iOffset, rButton.Top + rButton.Height / 2 + iOffset),
						p2 = new Point(rButton.Right - 4 + iOffset, p1.Y);
					strat.g.DrawLine(p, p1, p2);
					if (!this.OwningItem.Expanded)
					{
						p1 = new Point(rButton.Left + rButton.Width / 2 + iOffset, rButton.Top + 3 + iOffset);
						p2 = new Point(p1.X, rButton.Bottom - 4 + iOffset);
						strat.g.DrawLine(p, p1, p2);
					}
				}
				else
				{
					ImageAttributes imgAttr = this.OwningControl.Buttons.GetImageAttributes(this.OwningControl.ButtonLook);
					strat.g.DrawImage(img, rButton, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, imgAttr);
				}
			}
			else if (strat.reason == Alnonix.Controls.StrategyReasonEnum.MouseDown ||
						strat.reason == Alnonix.Controls.StrategyReasonEnum.MouseDown2)
			{
				// A press only captures the button; ExpandCollapse_OnCaptureMouseUp raises the
				// click once the release happens inside it.
				if (rButton.Contains(strat.pt))
				{
					this.MarkInvalidInsideOut(false);
					// The button rectangle goes from the pane window to screen coordinates and
					// back into the control's client coordinates, then takes the strategy's
					// horizontal transform.
					Rectangle rgn = ContainingWindow.RectangleToScreen(rButton);
					rgn = this.OwningControl.RectangleToClient(rgn);
					rgn.Offset(strat.XTransform, 0);
					this.OwningControl.CaptureState.RegisterCaptureObject(this.OwningControl, this,
						ExpandCollapseButtonID, strat.reason, strat.evArgs.Button, rgn, Point.Empty, null,
						null, this.ExpandCollapse_OnCaptureMouseUp, this.ExpandCollapse_OnCaptureKeyDown,
						null, null, this.ExpandCollapse_OnCaptureStateChangeCallback);

					return true;
				}
			}
			else if (strat.reason == Alnonix.Controls.StrategyReasonEnum.MouseHovering)
			{
				if (rButton.Contains(strat.pt))
				{
					this.OwningControl.HoverState.RegisterHoverObject(this, ExpandCollapseButtonID, this.ExpandCollapse_OnHoverStateChangeCallback);

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// In Inherit mode the hierarchy area uses the first non-empty back color of the cell, item
		/// and column, then the control's even or odd color. An empty result falls back to
		/// HierarchyAreaColor, as does any other mode.
		/// </summary>
		internal Color GetHierarchyBgColor(bool fSelected, bool fFocus, bool fEvenCount)
		{
			Color clr = Color.Empty;
			if (this.OwningControl.HierarchyColorStyle == HierarchyColorStyleEnum.Inherit)
			{
				if (clr.IsEmpty)
					clr = this.BackColor;
				if (clr.IsEmpty)
					clr = this.OwningItem.BackColor;
				if (clr.IsEmpty)
					clr = this.OwningControl.Columns[ColumnIndex].BackColor;
				if (clr.IsEmpty)
					clr = fEvenCount ? this.OwningControl.BackColor : this.OwningControl.BackColorOdd;
			}
			if (clr.IsEmpty)
				clr = this.OwningControl.HierarchyAreaColor;

			return clr;
		}

		/// <summary>
		/// Fake cells return an empty color. In item-selection mode, columns outside the highlight
		/// style are painted with unselected colors.
		/// </summary>
		internal Color GetPartsFgColor(bool fSelected, bool fFocus, bool fEvenCount)
		{
			Color clr = Color.Empty;
			if (this.Fake)
				return clr;
			switch (this.OwningControl.SelectionHighlightStyle)
			{
				case SelectionHighlightStyleEnum.HierarchyCell:
				case SelectionHighlightStyleEnum.HierarchyPartsOnlyLoose:
				case SelectionHighlightStyleEnum.HierarchyPartsOnlyTight:
					if (this.OwningControl.IsItemSelection &&
							!this.OwningControl.Columns[this.m_ColIndex].ShowHierarchy)
						fSelected = false;
					break;
				case SelectionHighlightStyleEnum.FirstCell:
					if (this.OwningControl.IsItemSelection &&
							!this.OwningControl.Columns[this.m_ColIndex].IsFirstDisplayedAndVisible)
						fSelected = false;
					break;
				case SelectionHighlightStyleEnum.Cells:
					if (this.OwningControl.IsItemSelection)
					{
						int columnHierarchyIndex = this.OwningControl.Columns.HierarchyColumn;
						if (columnHierarchyIndex >= 0 && this.OwningControl.Columns[this.ColumnIndex].Position < columnHierarchyIndex)
							fSelected = false;
					}
					break;
					
			}
			
			// BaseClass
			clr = fSelected ? this.ForeColorSelected : this.ForeColor;
			// ItemClass
			if (clr.IsEmpty)
				clr = fSelected ? this.OwningItem.ForeColorSelected : this.OwningItem.ForeColor;

			switch (this.OwningItem.UsageLocation)
			{
				case UsageLocationEnum.items:
					if (this.GetEnabled())
					{
						// ColumnClass
						if (clr.IsEmpty && !this.Fake)
							clr = fSelected ? this.OwningControl.Columns[m_ColIndex].ForeColorSelected : this.OwningControl.Columns[m_ColIndex].ForeColor;
						// SftTree
						if (clr.IsEmpty)
						{
							if (fSelected && this.OwningControl.SelectionOutlineStyle == SelectionOutlineStyleEnum.Full)
								clr = this.OwningControl.ForeColorSelectedNoFocus;
						}
						if (clr.IsEmpty)
						{
							if (fSelected && this.OwningControl.SelectionOutlineStyle == SelectionOutlineStyleEnum.Full)
								clr = this.OwningControl.ForeColorSelected;
						}

						// ColumnClass
						if (clr.IsEmpty && !this.Fake)
							clr = this.OwningControl.Columns[m_ColIndex].ForeColor;
						// SftTree
						if (clr.IsEmpty)
							clr = fEvenCount ? this.OwningControl.ForeColor : this.OwningControl.ForeColorOdd;
					}
					else
						clr = this.OwningControl.GrayText;
					break;

				case UsageLocationEnum.header:
					if (this.GetEnabled())
					{
						if (clr.IsEmpty)
							clr = fSelected ? this.OwningControl.Headers.ForeColorSelected : this.OwningControl.Headers.ForeColor;
					}
					else
						if (clr.IsEmpty)
							clr = this.OwningControl.Headers.GrayText;
					break;

				case UsageLocationEnum.footer:
					if (this.GetEnabled())
					{
						if (clr.IsEmpty)
							clr = fSelected ? this.OwningControl.Footers.ForeColorSelected : this.OwningControl.Footers.ForeColor;
					}
					else
						if (clr.IsEmpty)
							clr = this.OwningControl.Footers.GrayText;
					break;
			}

			return clr;
		}

		// ******************************************************
		// Strategy Routine
		//  Painting, hit-testing, mouse actions (press, hover) and measuring of the cell, chosen by
		//  strat.reason. rCell is the cell's outer rectangle in the pane's column coordinates
		//  (including the hierarchy area of a hierarchy cell); itemCount is the row's number among
		//  the displayed rows (even/odd colors). For mouse actions it returns true when the action
		//  was handled; false lets the caller try more generic handling.
		internal bool StrategyRoutine(Alnonix.Controls.StrategyClass strat, Rectangle rCell, int itemCount, bool fClip)
		{
			// Fake cells and points outside the cell never handle mouse events, letting the caller
			// try other cells.
			if (strat.IsMouseEvent && (m_fFake || !rCell.Contains(strat.pt)))
				return false;

			SftTree tree = this.OwningControl;
			UsageLocationEnum usage = this.OwningItem.UsageLocation;
			bool fItems = usage == UsageLocationEnum.items;
			// Even and odd rows alternate colors, so the row counter's parity selects the even or
			// odd palette.
			bool fEven = itemCount % 2 == 0;
			bool fFocus = tree.ContainsFocus;
			bool fSelected = ((Alnonix.Controls.IPartOwner)this).GetSelected();
			// The flyby object is compared with the item in item-selection mode and with the cell
			// otherwise, matching what the Hover branch below stores.
			bool fHot = tree.DropTarget == this ||
				tree.FlybyObject == (fItems && tree.IsItemSelection ? (object)this.OwningItem : this);
			bool fShowHierarchy = fItems && !m_fFake && tree.Columns[m_ColIndex].ShowHierarchy;
			Graphics g = strat.g;

			// Grid lines take the last pixel column (vertical) and row (horizontal) of the cell.
			GridLinesOptStyleEnum gridLines = GridLinesOptStyleEnum.None;
			// Grid lines apply to item cells only, and a cell's own setting overrides the
			// control's unless it is Default.
			if (fItems)
				gridLines = m_GridLines != GridLinesOptStyleEnum.Default ? m_GridLines : (GridLinesOptStyleEnum)tree.GridLines;
			bool fVert = !m_fFake && (gridLines == GridLinesOptStyleEnum.Vertical || gridLines == GridLinesOptStyleEnum.Both);
			bool fHorz = gridLines == GridLinesOptStyleEnum.Horizontal || gridLines == GridLinesOptStyleEnum.Both;
			// With both grid lines, a 100 by 20 cell leaves a 99 by 19 area for content, because
			// the last pixel column and row hold the lines.
			Rectangle rRemArea = rCell;
			if (fVert)
				rRemArea.Width -= 1;
			if (fHorz)
				rRemArea.Height -= 1;

			// The hierarchy area (tree lines, expand/collapse button) and the item's icon parts come
			// first in a hierarchy cell.
			Rectangle rTree = Rectangle.Empty, rIcon = Rectangle.Empty;
			int oneWidth = 0, vCenter = rRemArea.Height / 2;
			// The hierarchy area's width depends on the item's level; the icon area follows it,
			// and what remains holds the cell's parts.
			if (fShowHierarchy)
			{
				oneWidth = tree.CalcHierarchyWidthOneLevel();
				rTree = new Rectangle(rRemArea.X, rRemArea.Y, tree.CalcHierarchyWidth(this.OwningItem.Level), rRemArea.Height);
				rRemArea.X += rTree.Width;
				rRemArea.Width -= rTree.Width;
			}
			// The selection rectangle covers the icon area and parts area but never the hierarchy
			// area.
			Rectangle rSel = rRemArea;
			Size szIcon = CalcIconPartSize(g);
			if (szIcon.Width > 0)
			{
				rIcon = new Rectangle(rRemArea.X, rRemArea.Y, tree.Dimensions.BeforeIconPart + szIcon.Width + tree.Dimensions.AfterIconPart, rRemArea.Height);
				rRemArea.X += rIcon.Width;
				rRemArea.Width -= rIcon.Width;
			}

			if (strat.IsDimensionCall)
			{
				// Dimension requests are answered only by the cell asked for. The result is the
				// parts area shifted by the transform and given in control coordinates.
				if (strat.objectDimensions != (object)this)
					return false;
				Rectangle r = rRemArea;
				r.Offset(strat.XTransform, 0);
				strat.rDimensions = ContainingWindow.RectangleWW(tree, r);
				return true;
			}

			// Which columns show an item's selection depends on SelectionHighlightStyle.
			bool fHighlightColumn = true;
			// In item-selection mode the highlight style picks which columns show the selection:
			// only the hierarchy column, only the first displayed cell, or columns at or beyond
			// the hierarchy column's position.
			if (fItems && tree.IsItemSelection)
			{
				switch (tree.SelectionHighlightStyle)
				{
					case SelectionHighlightStyleEnum.HierarchyCell:
					case SelectionHighlightStyleEnum.HierarchyPartsOnlyLoose:
					case SelectionHighlightStyleEnum.HierarchyPartsOnlyTight:
						fHighlightColumn = fShowHierarchy;
						break;
					case SelectionHighlightStyleEnum.FirstCell:
						fHighlightColumn = !m_fFake && IsFirstDisplayedAndVisible;
						break;
					case SelectionHighlightStyleEnum.Cells:
						int columnHierarchyIndex = tree.Columns.HierarchyColumn;
						fHighlightColumn = !m_fFake && (columnHierarchyIndex < 0 || Position >= columnHierarchyIndex);
						break;
				}
			}
			bool fHighlight = fSelected && fHighlightColumn;
			// With item selection (Complete or Cells) the outline runs across the row, open between
			// its cells.
			bool fSpanning = fItems && tree.IsItemSelection && (tree.SelectionHighlightStyle == SelectionHighlightStyleEnum.Complete ||
				tree.SelectionHighlightStyle == SelectionHighlightStyleEnum.Cells);
			bool fStartEdge = !fSpanning || (!m_fFake && IsFirstDisplayedAndVisible);
			bool fEndEdge = !fSpanning || m_fFake || IsLastDisplayedAndVisible;
			// The parts-only styles fit the outline around the laid-out parts. Loose keeps the
			// full row height, while Tight keeps only the parts' height plus the gap; both are
			// clipped to the selection area.
			if (fItems && (tree.SelectionHighlightStyle == SelectionHighlightStyleEnum.HierarchyPartsOnlyLoose ||
					tree.SelectionHighlightStyle == SelectionHighlightStyleEnum.HierarchyPartsOnlyTight) && Parts.Count > 0)
				rSel = AdjustOutline(PartsRendering.CalcOutline(tree.Handle, rRemArea, rRemArea, Parts, EvaluatedOrientation), rSel,
					tree.SelectionHighlightStyle == SelectionHighlightStyleEnum.HierarchyPartsOnlyTight);

			Rectangle rContent = rRemArea;
			Color fgColor = GetPartsFgColor(fSelected, fFocus, fEven);
			if (strat.reason == Alnonix.Controls.StrategyReasonEnum.Paint)
			{
				if (fItems)
				{
					// The background falls back from cell to item to column, then to the control's
					// odd color on odd rows unless that color is empty, in which case BackColor is
					// used.
					Color bg = this.BackColor;
					if (bg.IsEmpty)
						bg = this.OwningItem.BackColor;
					if (bg.IsEmpty && !m_fFake)
						bg = tree.Columns[m_ColIndex].BackColor;
					if (bg.IsEmpty)
						bg = fEven || tree.BackColorOdd.IsEmpty ? tree.BackColor : tree.BackColorOdd;
					using (SolidBrush br = new SolidBrush(bg))
						g.FillRectangle(br, rCell);
					if (fShowHierarchy)
					{
						using (SolidBrush br = new SolidBrush(GetHierarchyBgColor(fSelected, fFocus, fEven)))
							g.FillRectangle(br, rTree);
						RenderTreeLines(g, rTree, this.OwningItem.Level, oneWidth, vCenter);
					}
					// With UsingColors the selection area is filled with the first non-empty
					// selected color of the cell, the item, the no-focus color when the control
					// lacks focus, and the control. Other styles draw an outline. Unselected but
					// hot cells get a hover outline only when flyby highlighting is enabled.
					if (fHighlight && tree.SelectionOutlineStyle == SelectionOutlineStyleEnum.UsingColors)
					{
						Color sel = fSelected ? this.BackColorSelected : Color.Empty;
						if (sel.IsEmpty)
							sel = this.OwningItem.BackColorSelected;
						if (sel.IsEmpty && !fFocus)
							sel = tree.BackColorSelectedNoFocus;
						if (sel.IsEmpty)
							sel = tree.BackColorSelected;
						using (SolidBrush br = new SolidBrush(sel))
							g.FillRectangle(br, rSel);
					}
					else if (fHighlight)
						RenderSelectionOutline(g, rSel, fHot, fStartEdge, fEndEdge);
					else if (fHot && tree.FlybyHighlight && !m_fFake)
						RenderHoverOutline(g, rSel, fStartEdge, fEndEdge);
					// Grid lines go in the pixel row and column reserved earlier, over the full
					// cell rectangle.
					if (fHorz)
					{
						if (tree.GridLinesPen == LinesPenStyleEnum.Dots)
							Alnonix.Controls.HelperFunctions.RenderHorizontalDottedLine(g, new Point(rCell.X, rCell.Bottom - 1), rCell.Width, m_GridLinesHorzImgAttr);
						else
							g.DrawLine(m_GridLinesHorzPen, rCell.X, rCell.Bottom - 1, rCell.Right, rCell.Bottom - 1);
					}
					if (fVert)
					{
						if (tree.GridLinesPen == LinesPenStyleEnum.Dots)
							Alnonix.Controls.HelperFunctions.RenderVerticalDottedLine(g, new Point(rCell.Right - 1, rCell.Y), rCell.Height, m_GridLinesVertImgAttr);
						else
							g.DrawLine(m_GridLinesVertPen, rCell.Right - 1, rCell.Y, rCell.Right - 1, rCell.Bottom);
					}
				}
				else
				{
					// Header and footer cells are drawn as buttons; a selected cell is shown pressed.
					Color bg = fSelected ? this.BackColorSelected : this.BackColor;
					// A gradient end color is used only when the cell has its own start color;
					// otherwise the header or footer collection's color is used as a single color.
					Color bgEnd = bg.IsEmpty ? Color.Empty : (fSelected ? this.BackColorSelectedEnd : this.BackColorEnd);
					if (bg.IsEmpty)
						bg = usage == UsageLocationEnum.header ? (fSelected ? tree.Headers.BackColorSelected : tree.Headers.BackColor)
							: (fSelected ? tree.Footers.BackColorSelected : tree.Footers.BackColor);
					tree.Gadgets.DrawBackground(EvaluatedAppearance, EvaluatedSortIndicatorPosition, g, rCell,
						usage == UsageLocationEnum.header ? Alnonix.Controls.GadgetUsageEnum.headerUse : Alnonix.Controls.GadgetUsageEnum.footerUse,
						!m_fFake && IsFirstDisplayedAndVisible, m_fFake || IsLastDisplayedAndVisible, bg, bgEnd, GetEnabled(), fSelected, fHot, SortStatus);
				}
			}
			// Computed for every reason, not only painting, so hit-testing of header and footer
			// parts uses the same area inside the button border as drawing does.
			if (!fItems)
				rContent = tree.Gadgets.GetBackgroundContent(EvaluatedAppearance, EvaluatedSortIndicatorPosition, g, rCell,
					!m_fFake && IsFirstDisplayedAndVisible, m_fFake || IsLastDisplayedAndVisible, fSelected, fHot);

			// Column resizing by the edges of header and footer cells.
			if (strat.IsMouseEvent && !fItems && (usage == UsageLocationEnum.header ? tree.Headers.Resizable : tree.Footers.Resizable))
			{
				// Over a resizable header or footer, the right-edge strip resizes this cell's
				// column and the left-edge strip the previous displayed column, which gets the
				// left-pointing cursor. Neither counts when the column is not resizable.
				ColumnClass col = null;
				Cursor cursor = m_ResizeCursor;
				if (InColumnResizingArea_ThisColumn(rCell, strat.pt))
					col = tree.Columns[m_ColIndex];
				else if (InColumnResizingArea_PreviousColumn(rCell, strat.pt))
				{
					col = tree.Columns[m_ColIndex].PreviousDisplayed;
					cursor = m_ResizeCursorLeft;
				}
				if (col != null && col.Resizable)
				{
					// Hovering a resize strip sets the split cursor, falling back to the standard
					// one when the resource failed to load. It also clears the flyby object so the
					// cell does not show as hot.
					if (strat.reason == Alnonix.Controls.StrategyReasonEnum.Hover)
					{
						strat.HoverCursor = cursor ?? Cursors.VSplit;
						tree.FlybyObject = null;
						tree.HoverState.RegisterHoverObject(this, col, this.Cell_OnHoverStateChangeCallback);
						return true;
					}
					if ((strat.reason == Alnonix.Controls.StrategyReasonEnum.MouseDown || strat.reason == Alnonix.Controls.StrategyReasonEnum.MouseDown2) &&
							strat.evArgs.Button == MouseButtons.Left)
					{
						// A left-button press records the pointer X and the column's current
						// width, then captures the mouse with the ResizeThis_ callbacks, using the
						// column as the capture ID.
						m_ResizeColumn = col;
						m_ResizePixOffset = strat.pt.X;
						m_ResizeColumnWidth = col.Width;
						tree.ResizingInEffect = true;
						tree.CaptureState.RegisterCaptureObject(tree, this, col, strat.reason, strat.evArgs.Button, Rectangle.Empty,
							tree.PointToScreen(strat.evArgs.Location), null,
							this.ResizeThis_OnCaptureMouseMove, this.ResizeThis_OnCaptureMouseUp, this.ResizeThis_OnCaptureKeyDown,
							null, null, this.ResizeThis_OnCaptureStateChange);
						return true;
					}
				}
			}

			// The expand/collapse button is tested before the parts, so a press on it never
			// reaches selection handling.
			if (fShowHierarchy && StrategyRoutine_ExpandCollapseButton(strat, rTree, oneWidth, vCenter))
				return true;

			if (!rIcon.IsEmpty)
			{
				ItemClass item = this.OwningItem;
				// The icon area runs through the control's icon rendering with the item's
				// handlers, so icon presses act on the item rather than the cell.
				new Alnonix.Controls.StrategyEvents(tree.m_IconPartRendering, item.ItemIcon_PartsEvent, this.Cell_OnHoverStateChangeCallback,
					null, item.Item_OnCaptureMouseMove, item.Item_OnCaptureMouseUp, item.Item_OnCaptureKeyDown, null, null,
					item.Item_OnCaptureStateChangeCallback);
				if (tree.m_IconPartRendering.StrategyRoutine(strat, rIcon, rIcon, item.IconParts, Alnonix.Controls.OrientationEnum.Horizontal, fgColor, fHighlight))
					return true;
			}

			new Alnonix.Controls.StrategyEvents(PartsRendering, this.Cell_PartsEvent, this.Cell_OnHoverStateChangeCallback,
				null, this.Cell_OnCaptureMouseMove, this.Cell_OnCaptureMouseUp, this.Cell_OnCaptureKeyDown, null, null,
				this.Cell_OnCaptureStateChangeCallback);
			// The parts area and the content rectangle differ only for headers and footers, where
			// content lies inside the button border.
			if (PartsRendering.StrategyRoutine(strat, rRemArea, rContent, Parts, EvaluatedOrientation, fgColor, fHighlight))
				return true;

			if (strat.reason == Alnonix.Controls.StrategyReasonEnum.Paint)
			{
				// The focus rectangle is drawn only when the control has focus and this cell or
				// its item is the focus object in a highlighted column.
				if (fItems && !m_fFake && fFocus && tree.ShowFocusRectangle && fHighlightColumn &&
						(tree.FocusObject == (object)this || tree.FocusObject == (object)this.OwningItem))
					ControlPaint.DrawFocusRectangle(g, rSel);
			}
			else if (strat.reason == Alnonix.Controls.StrategyReasonEnum.MouseDown || strat.reason == Alnonix.Controls.StrategyReasonEnum.MouseDown2)
				return MouseEvent(null, rRemArea, rSel, strat);
			else if (strat.reason == Alnonix.Controls.StrategyReasonEnum.Hover)
			{
				// Hovering over the cell stores the item or the cell as the flyby object and
				// registers for hover changes, so leaving the cell repaints it.
				tree.FlybyObject = fItems && tree.IsItemSelection ? (object)this.OwningItem : this;
				tree.HoverState.RegisterHoverObject(this, null, this.Cell_OnHoverStateChangeCallback);
				return true;
			}
			return false;
		}

		[Description("Paints the cell.")]
		public override void Paint(Graphics g, Rectangle rCell, bool fAlwaysVisible, Alnonix.Controls.GenericPartClass HighlightPart)
		{
			// The rectangle passed in excludes the hierarchy and icon areas of a hierarchy cell,
			// so it is widened leftwards by OverheadWidth to form the outer rectangle
			// StrategyRoutine expects. A row count of 0 selects the even colors.
			Alnonix.Controls.StrategyClass strat = Alnonix.Controls.StrategyClass.StrategyPaint(g, OwningControl, ContainingWindow, rCell);
			strat.HighlightPart = HighlightPart;
			strat.fAlwaysVisible = true;
			if (!this.Fake && this.OwningItem.UsageLocation == UsageLocationEnum.items &&
					this.OwningControl.Columns[ColumnIndex].ShowHierarchy)
			{
				rCell.X -= OverheadWidth;
				rCell.Width += OverheadWidth;
			}
			this.StrategyRoutine(strat, rCell, 0, true);
		}

		private Rectangle AdjustOutline(Rectangle rOutline, Rectangle rRemArea, bool fTight)
		{
			// The outline grows by TightOutlineGap on each side. The loose variant then takes the
			// full height of the given area, and the result is always clipped to that area.
			Size OutlineGap = OwningControl.Dimensions.TightOutlineGap;
			rOutline.Inflate(OutlineGap.Width, OwningControl.Dimensions.TightOutlineGap.Height);
			if (!fTight)
			{
				rOutline.Y = rRemArea.Top;
				rOutline.Height = rRemArea.Height;
			}
			rOutline.Intersect(rRemArea);

			return rOutline;
		}
		#endregion painting stuff

		#endregion private stuff

		#region public interface

		#region properties

		[Description("The width of the area, part of this cell, used to display the hierarchy area. ")]
		[Browsable(false)]
		[Usage(UsageLocationEnum.items)]
		public int OverheadWidth
		{
			get
			{
				// Header and footer cells have no hierarchy overhead. For item cells the value is
				// computed from the item's level whether or not the column shows the hierarchy, so
				// callers check ShowHierarchy first.
				if (this.OwningItem.UsageLocation != UsageLocationEnum.items)
					return 0;

				int width = this.OwningControl.CalcHierarchyWidth(this.OwningItem.Level);

				Size szIcon = this.CalcIconPartSize(null);
				if (szIcon.Width > 0)
					width += this.OwningControl.Dimensions.BeforeIconPart + szIcon.Width + this.OwningControl.Dimensions.AfterIconPart;

				return width;
			}
		}

		[Category("Appearance")]
		[Description("The grid lines style for this cell.")]
		[DefaultValue(GridLinesOptStyleEnum.Default)]
		[Usage(UsageLocationEnum.items)]
		public GridLinesOptStyleEnum GridLines
		{
			get
			{
				return m_GridLines;
			}
			set
			{
				m_GridLines = value;
				// Changing the style only repaints; the width measured by CalcBestDimensions is
				// not recomputed here.
				this.MarkInvalidInsideOut(false);
			}
		}

		[Browsable(false)]
		[Description("The column's zero-based index in the column collection.")]
		public int ColumnIndex
		{
			get
			{
				return m_ColIndex;
			}
		}

		/// <summary>
		/// Lets the library move a cell to another column index without the public ColumnIndex
		/// becoming writable.
		/// </summary>
		internal int _ColumnIndex
		{
			get
			{
				return this.ColumnIndex;
			}
			set
			{
				m_ColIndex = value;
			}
		}

		[Category("Behavior")]
		[Description("Indicates whether the cell is ignored for cell editing.")]
		[DefaultValue(false)]
		[Usage(UsageLocationEnum.items)]
		public bool EditIgnore
		{
			get
			{
				return m_EditIgnore;
			}
			set
			{
				// Only item cells can be edited, so setting this on a header or footer cell
				// throws.
				if (this.OwningItem.UsageLocation != UsageLocationEnum.items)
					throw new Alnonix.Controls.ControlException("Can't use this property with header or footer items.");
				m_EditIgnore = value;
			}
		}

		[Category("Layout")]
		[Description("Indicates whether this cell is ignored for optimal column width calculation.")]
		[DefaultValue(false)]
		public bool WidthIgnore
		{
			get
			{
				return m_WidthIgnore;
			}
			// Only stored; optimal column width calculation reads it elsewhere.
			set
			{
				m_WidthIgnore = value;
			}
		}

		#endregion properties

		#region methods

		[Description("Horizontally and vertically scrolls the cell into view so it is displayed in the tree control's client area.")]
		public void ScrollIntoView()
		{
			// Optimized rendering is switched off while scrolling and restored at the end.
			bool fOptimizedRendering = OwningControl.OptimizedRendering;
			OwningControl.OptimizedRendering = false;

			this.OwningItem.ScrollIntoView();

			ColumnClass column = this.OwningControl.Columns[this.ColumnIndex];
			if (this.InLeftPane)
			{
				Rectangle rClient = ContainingWindow.ClientRectangle;
				rClient.X += OwningControl.RowHeaders.Width;
				rClient.Width -= OwningControl.RowHeaders.Width;
				int x = column.Offset;
				// For a hierarchy column the target X skips the hierarchy and icon area.
				if (column.ShowHierarchy)
					x += OverheadWidth;
				// A column left of the view scrolls so its left edge shows. One reaching past the
				// right edge scrolls so its right edge meets the client's right edge, but never
				// further than its left edge. With client 300, offset 500 and width 100, the
				// scroll offset becomes 300; with width 400 it becomes 500.
				if (this.OwningControl.HorizontalOffset > x)
					this.OwningControl.HorizontalOffset = x;
				else if (this.OwningControl.HorizontalOffset + rClient.Width <= x + column.Width)
					this.OwningControl.HorizontalOffset = x - rClient.Width + Math.Min(rClient.Width, column.Width);
			}
			else
			{
				Rectangle rClient = ContainingWindow.ClientRectangle;
				int x = column.Offset;
				if (column.ShowHierarchy)
					x += OverheadWidth;
				if (this.OwningControl.HorizontalOffsetRight > x)
					this.OwningControl.HorizontalOffsetRight = x;
				else if (this.OwningControl.HorizontalOffsetRight + rClient.Width <= x + column.Width)
					this.OwningControl.HorizontalOffsetRight = x - rClient.Width + Math.Min(rClient.Width, column.Width);
			}

			OwningControl.OptimizedRendering = fOptimizedRendering;
		}

		[Description("Edits this cell.")]
		public bool Edit()
		{
			// Any edit in progress ends first; if it cannot end, this edit does not start.
			if (!this.OwningControl.EndEdit(true, true))
				return false;

			if (this.EditIgnore)
				throw new Alnonix.Controls.ControlException("The specified cell cannot be edited. The cell's EditIgnore property is set to true.");

			if (this.OwningItem.EditIgnore)
				throw new Alnonix.Controls.ControlException("The specified cell cannot be edited. The item's EditIgnore property is set to true.");

			if (this.OwningItem.UsageLocation != UsageLocationEnum.items)
				throw new Alnonix.Controls.ControlException("The specified cell cannot be edited. The item's EditIgnore property is set to true.");

			// EditAllowed handlers can veto the edit. The cell is then scrolled into view and
			// repainted, so GetDimensions returns its current visible rectangle.
			EditAllowedEventArgs e = new EditAllowedEventArgs(this.OwningItem, this);
			OwningControl.CallEditAllowed(e);
			if (!e.Allowed)
				return false;

			ScrollIntoView();
			OwningControl.Update();
			Rectangle rectCellVis = OwningControl.GetDimensions(this);

			EditSetupEventArgs ec = new EditSetupEventArgs(this.OwningItem, this, rectCellVis);
			OwningControl.CallEditSetup(ec);
			// An EditSetup handler must supply an edit control. Otherwise nothing starts, and the
			// static edit state on SftTree stays as it was.
			if (ec.EditControl == null)
				return false;

			SftTree.m_EditCell = this;
			SftTree.m_EditTree = OwningControl;
			SftTree.m_EditControl = ec.EditControl;
			return true;
		}

		[Browsable(false)]
		[Description("Indicates whether this cell is selected.")]
		[Usage(UsageLocationEnum.items)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selected
		{
			get
			{
				return m_fSelected;
			}
			set
			{
				// Setting the current value does nothing, so no event is raised.
				if (m_fSelected == value) return;
				if (this.OwningItem.UsageLocation == UsageLocationEnum.items)
				{
					// For item cells the control's cell selection list is updated. With single
					// cell selection, focus follows the selected cell, and SelectionChanged is
					// raised after the flag changes.
					if (value)
						this.OwningControl.AddCellSelection(this);
					else
						this.OwningControl.RemoveCellSelection(this);

					if (this.OwningControl.IsCellSelection && this.OwningControl.IsSingleSelection)
						this.OwningControl.FocusObject = value ? this : null;

					this._SetSelection(value);
					this.OwningControl.CallSelectionChanged(new EventArgs());
				}
				else if (this.OwningItem.UsageLocation == UsageLocationEnum.header)
				{
					// Header and footer cells act as a group in which at most one is pressed. The
					// others are cleared first, then this cell becomes the collection's Pressed
					// cell, or none when unpressed.
					this.OwningControl.Headers.ClearSelections();
					m_fSelected = value;
					this.MarkInvalidInsideOut(false);
					this.OwningControl.Headers.Pressed = value ? this : null;
				}
				else if (this.OwningItem.UsageLocation == UsageLocationEnum.footer)
				{
					this.OwningControl.Footers.ClearSelections();
					m_fSelected = value;
					this.MarkInvalidInsideOut(false);
					this.OwningControl.Footers.Pressed = value ? this : null;
				}
			}
		}
		/// <summary>
		/// Changes only the flag and repaints; nothing in the selection list or events changes, so
		/// the control can use it while maintaining its own list.
		/// </summary>
		internal void _SetSelection(bool fOn)
		{
			if (m_fSelected != fOn)
			{
				m_fSelected = fOn;
				this.MarkInvalidInsideOut(false);
			}
		}

		[Browsable(false)]
		[Description("Indicates whether this cell is located in the left pane.")]
		public bool InLeftPane
		{
			get
			{
				// A fake cell counts as in the left pane only when no splitter is visible; other
				// cells follow their column.
				if (this.m_fFake)
					return !OwningControl.Splitter.Visible;
				else
					return OwningControl.Columns[this.ColumnIndex].InLeftPane;
			}
		}

		[Browsable(false)]
		[Description("The next cell in the item's cell collection.")]
		public CellClass Next
		{
			// Follows the cells' collection order, not display order.
			get
			{
				if (this.ColumnIndex + 1 >= OwningItem.Cells.Count)
					return null;

				return OwningItem.Cells[this.ColumnIndex + 1];
			}
		}
		[Browsable(false)]
		[Description("The previous cell in the item's cell collection.")]
		public CellClass Previous
		{
			get
			{
				if (this.ColumnIndex - 1 < 0)
					return null;

				return OwningItem.Cells[this.ColumnIndex - 1];
			}
		}

		[Browsable(false)]
		[Description("The next displayed cell.")]
		public CellClass NextDisplayed
		{
			// Follows the column display order and returns null when the column reports no next
			// displayed index (negative).
			get
			{
				int index = OwningControl.Columns[this.ColumnIndex].NextDisplayedIndex;
				if (index < 0)
					return null;

				return OwningItem.Cells[index];
			}
		}
		[Browsable(false)]
		[Description("The previous displayed cell.")]
		public CellClass PreviousDisplayed
		{
			get
			{
				int index = OwningControl.Columns[this.ColumnIndex].PreviousDisplayedIndex;
				if (index < 0)
					return null;

				return OwningItem.Cells[index];
			}
		}

		[Browsable(false)]
		[Description("The physical width of the cell (not considering vertical/horizontal cell merging).")]
		public override int RealWidth
		{
			get
			{
				// A cell beyond the column count has no width.
				if (this.ColumnIndex >= OwningControl.Columns.Count)
					return 0;

				return this.OwningControl.Columns[this.ColumnIndex].Width;
			}
		}
		[Browsable(false)]
		[Description("The physical height of the cell (not considering vertical/horizontal cell merging).")]
		public override int RealHeight
		{
			get
			{
				return this.OwningItem.RealHeight;
			}
		}

		/// <summary>
		/// Measures the size the cell needs at a proposed width, with the height left effectively
		/// unbounded at 64000. The hierarchy width is taken from the parts' available width and
		/// added to the result. The icon area adds width and can raise the height. Parts are
		/// measured in what remains.
		/// </summary>
		internal override Size CalcBestDimensions(Graphics g, int proposedWidth)
		{
			Size s = new Size(0, 0);
			if (this.ColumnIndex >= this.OwningControl.Columns.Count)
				return s;
			
			Rectangle r = new Rectangle(0, 0, proposedWidth, 64000);

			if (this.OwningItem.UsageLocation == UsageLocationEnum.items &&
					this.OwningControl.Columns[this.ColumnIndex].ShowHierarchy)
			{
				int w = this.OwningControl.CalcHierarchyWidth(this.OwningItem.Level);

				r.X += w;
				r.Width -= w;

				s.Width += w;
			}

			if (this.OwningItem.UsageLocation == UsageLocationEnum.items)
			{
				Size szIcon = this.CalcIconPartSize(null);

				if (szIcon.Width > 0)
				{
					s.Width += this.OwningControl.Dimensions.BeforeIconPart + szIcon.Width + this.OwningControl.Dimensions.AfterIconPart;
					if (s.Height < this.OwningControl.Dimensions.AboveIconPart + szIcon.Height + this.OwningControl.Dimensions.BelowIconPart)
						s.Height = this.OwningControl.Dimensions.AboveIconPart + szIcon.Height + this.OwningControl.Dimensions.BelowIconPart;
				}
			}

			Size szParts = this.PartsRendering.CalcSize(g, r,
				this.Parts, this.EvaluatedOrientation, Alnonix.Controls.CalcSizeEnum.Height);

			s.Width += szParts.Width;

			s.Height = Math.Max(s.Height, szParts.Height);

			if (this.OwningItem.UsageLocation != UsageLocationEnum.items)
			{
				// Header and footer parts are laid out inside the button border (see StrategyRoutine),
				// so the border is part of the best size.
				Rectangle rb = new Rectangle(0, 0, 1000, 1000);
				Rectangle rc = this.OwningControl.Gadgets.GetBackgroundContent(EvaluatedAppearance, EvaluatedSortIndicatorPosition, g, rb, true, true, false, false);
				s.Width += rb.Width - rc.Width;
				s.Height += rb.Height - rc.Height;
			}

			// Each grid line adds one pixel for item cells, following the same Default fallback as
			// painting.
			if (this.OwningItem.UsageLocation == UsageLocationEnum.items)
			{
				GridLinesOptStyleEnum gridLines = this.m_GridLines != GridLinesOptStyleEnum.Default ? this.m_GridLines : (GridLinesOptStyleEnum)this.OwningControl.GridLines;
				switch (gridLines)
				{
					case GridLinesOptStyleEnum.None:
						break;
					case GridLinesOptStyleEnum.Horizontal:
					case GridLinesOptStyleEnum.Both:
						s.Width += 1;
						break;
				}

				if (gridLines == GridLinesOptStyleEnum.Vertical || gridLines == GridLinesOptStyleEnum.Both)
					s.Height += 1;
			}

			return s;
		}

		internal override int GetPaintingCounter()
		{
			return this.OwningControl.PaintingCounter;
		}
		#region for DoExit event
		internal override Alnonix.Controls.CellBaseClass TransitionToUpperCell
		{
			get
			{
				// Uses the previous and next items rather than the ones above and below, with the
				// same column index.
				ItemClass item = this.OwningItem.Previous; // not Upper cause it might be null
				if (item == null)
					return null;

				return item.Cells[this.ColumnIndex];
			}
		}
		internal override Alnonix.Controls.CellBaseClass TransitionToUpperCellSameLevel
		{
			get
			{
				ItemClass item = this.OwningItem.Previous; // not Upper cause it might be null
				if (item == null)
					return null;
				// The same-level variants return null when the neighboring item sits at a
				// different level.
				if (item.Level != this.OwningItem.Level)
					return null;

				return item.Cells[this.ColumnIndex];
			}
		}
		internal override Alnonix.Controls.CellBaseClass TransitionToLowerCell
		{
			get
			{
				ItemClass item = this.OwningItem.Next; // not Lower cause it might be null
				if (item == null)
					return null;

				return item.Cells[this.ColumnIndex];
			}
		}
		internal override Alnonix.Controls.CellBaseClass TransitionToLowerCellSameLevel
		{
			get
			{
				ItemClass item = this.OwningItem.Next; // not Lower cause it might be null
				if (item == null)
					return null;
				if (item.Level != this.OwningItem.Level)
					return null;

				return item.Cells[this.ColumnIndex];
			}
		}
		internal override Alnonix.Controls.CellBaseClass TransitionToNextCell
		{
			get
			{
				// Stops at the last displayed column and at the last column of the left pane, so
				// moving to the next cell does not cross into the right pane.
				if (this.ColumnIndex >= OwningControl.Columns.Count)
					return null;

				ColumnClass column = OwningControl.Columns[this.ColumnIndex];
				if (column.IsLastDisplayedInLeftPane || OwningControl.Columns[this.ColumnIndex].IsLastDisplayed)
					return null;

				return this.NextDisplayed;
			}
		}
		internal override Alnonix.Controls.CellBaseClass TransitionToPreviousCell
		{
			get
			{
				if (this.ColumnIndex >= OwningControl.Columns.Count)
					return null;

				ColumnClass column = OwningControl.Columns[this.ColumnIndex];
				// Stops at the first displayed column and at the first column of the right pane.
				if (column.IsFirstDisplayed ||
						column.IsFirstDisplayedInRightPane)
					return null;

				return this.PreviousDisplayed;
			}
		}
		#endregion for DoExit event
		[Browsable(false)]
		[Description("The following adjacent cell if the current cell merges into that cell.")]
		new public CellClass NextSubordinateCell
		{
			get
			{
				return (CellClass)base.NextSubordinateCell;
			}
		}
		[Browsable(false)]
		[Description("The cell below if the current cell merges into that cell.")]
		new public CellClass LowerSubordinateCell
		{
			get
			{
				return (CellClass)base.LowerSubordinateCell;
			}
		}
		[Browsable(false)]
		[Description("The main cell, if the current cell is part of the main cell due to cell merging.")]
		new public CellClass MainCell
		{
			get
			{
				return (CellClass)base.MainCell;
			}
		}
		[Browsable(false)]
		[Description("The next main cell below the current cell.")]
		new public CellClass LowerMainCell
		{
			get
			{
				return (CellClass)base.LowerMainCell;
			}
		}
		[Browsable(false)]
		[Description("The next main cell above the current cell.")]
		new public CellClass UpperMainCell
		{
			get
			{
				return (CellClass)base.UpperMainCell;
			}
		}
		[Browsable(false)]
		[Description("The next main cell following the current cell.")]
		new public CellClass NextMainCell
		{
			get
			{
				// Where the base class finds no next main cell in the left pane and the splitter
				// is visible, the search moves on to the right pane's first displayed cell in the
				// same row, or to the main cell it is merged into.
				CellClass c = (CellClass)base.NextMainCell;
				if (c == null)
					if (this.InLeftPane)
						if (OwningControl.Splitter.Visible)
						{
							// try the same row in the right pane:
							c = this.OwningItem.Cells[OwningControl.Splitter.Right.FirstDisplayedIndex];
							// But if that is subordinate, maybe there's a main cell:
							CellClass ck = c.MainCell;
							if (ck != null)
								c = ck;
						}
				return c;
			}
		}
		[Browsable(false)]
		[Description("The next main cell preceding the current cell.")]
		new public CellClass PreviousMainCell
		{
			get
			{
				// The reverse case: from the right pane with a visible splitter, it falls back to
				// the left pane's last displayed cell or its main cell.
				CellClass c = (CellClass)base.PreviousMainCell;
				if (c == null)
					if (!this.InLeftPane)
						if (OwningControl.Splitter.Visible)
						{
							// try the same row in the left pane
							c = this.OwningItem.Cells[OwningControl.Splitter.Left.LastDisplayedIndex];
							// But if that is subordinate, maybe there's a main cell:
							CellClass ck = c.MainCell;
							if (ck != null)
								c = ck;
						}
				return c;
			}
		}

		#region internal properties

		internal bool Fake
		{
			get
			{
				return this.m_fFake;
			}
		}

		internal ItemsControlClass ContainingWindow
		{
			get
			{
				// The pane is chosen by comparing the column index, not its display position, with
				// the number of columns in the left pane. The usage location then selects the
				// header, footer or items window of that pane.
				bool fLeft = this.ColumnIndex < OwningControl.Splitter.Left.Columns;
				switch (OwningItem.UsageLocation)
				{
					case UsageLocationEnum.footer:
						if (fLeft)
							return OwningControl.m_FooterLeft;
						else
							return OwningControl.m_FooterRight;
					case UsageLocationEnum.header:
						if (fLeft)
							return OwningControl.m_HeaderLeft;
						else
							return OwningControl.m_HeaderRight;
					default:
					case UsageLocationEnum.items:
						if (fLeft)
							return OwningControl.m_CoreLeft;
						else
							return OwningControl.m_CoreRight;
				}
			}
		}
		internal Alnonix.Controls.PartsRenderingClass PartsRendering
		{
			get
			{
				// Each area has its own parts renderer, and any usage other than header or footer
				// uses the item cells' renderer.
				switch (OwningItem.UsageLocation)
				{
					case UsageLocationEnum.footer:
						return OwningControl.m_FooterRendering;
					case UsageLocationEnum.header:
						return OwningControl.m_HeaderRendering;
					default:
					case UsageLocationEnum.items:
						return OwningControl.m_CellRendering;
				}
			}
		}
		#endregion internal properties

		[Description("Indicates whether this cell is the last displayed cell with a width greater than 0 in the left pane.")]
		[Browsable(false)]
		public bool IsLastDisplayedAndVisibleInLeftPane
		{
			get
			{
				// Each of these four checks compares the column index with the matching index kept
				// by the splitter or the column collection.
				return ColumnIndex == OwningControl.Splitter.Left.LastDisplayedAndVisibleIndex;
			}
		}
		
		[Description("Indicates whether this cell is the last displayed cell with a width greater than 0 in the right pane.")]
		[Browsable(false)]
		public bool IsLastDisplayedAndVisible
		{
			get
			{
				return ColumnIndex == OwningControl.Columns.LastDisplayedAndVisibleIndex;
			}
		}
		[Browsable(false)]
		[Description("Indicates whether this cell is the first displayed cell with a width greater than 0 in the left pane.")]
		public bool IsFirstDisplayedAndVisible
		{
			get
			{
				return ColumnIndex == OwningControl.Columns.FirstDisplayedAndVisibleIndex;
			}
		}
		[Browsable(false)]
		[Description("Indicates whether this cell is the first displayed cell with a width greater than 0 in the right pane.")]
		public bool IsFirstDisplayedAndVisibleInRightPane
		{
			get
			{
				return ColumnIndex == OwningControl.Splitter.Right.FirstDisplayedAndVisibleIndex;
			}
		}

		[Browsable(false)]
		[Description("The display position of the column containing this cell (the column's Position property).")]
		public int Position
		{
			get
			{
				// Display position of the cell's column, which can differ from ColumnIndex once
				// columns have been reordered.
				return this.OwningControl.Columns[this.ColumnIndex].Position;
			}
		}

		[Browsable(false)]
		[Description("Indicates whether column reordering using a header or footer is currently taking place.")]
		public static bool IsReordering
		{
			get
			{
				// True from Reorder_Start until Reorder_End, because the drag image exists only
				// during that time.
				return m_ReorderImage != null;
			}
		}

		#endregion methods

		#endregion public interface
	}
}
