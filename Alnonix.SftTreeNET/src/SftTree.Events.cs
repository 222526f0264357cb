/*
 * Exposes the tree's own notifications and re-exposes the inherited mouse events. Every event here
 * stores its handlers in a private m_ delegate field behind explicit add/remove accessors, and the
 * IOwnerControl getters hand those delegates to the m_IOwnerCtrl side. Internal Call* methods are
 * the entry points the rest of the control uses; each forwards to a protected virtual On* method
 * that invokes the delegate when one is attached. OnItemClick records header and footer hits, runs
 * a part's click action, applies AutoRespond expand/collapse and then raises ItemClick or
 * ItemDoubleClick. Mouse moves go through InvokeMouseMoveStrategy, which is also re-run after
 * scroll changes so hover state follows the cursor.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Alnonix.Controls;
#endregion

namespace Alnonix.SftTreeNET
{
	/// <summary>
	/// The <see cref="SftTree"/> class represents the SftTree/NET control, a multi-column tree control for
	/// Windows Forms.
	/// </summary>
	public partial class SftTree :
		AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl
	{
		#region Events (User)
		/// <summary>
		/// Handlers go into m_ShowToolTip rather than a field-like event.
		/// MethodImplOptions.Synchronized locks each accessor on the instance, so concurrent add
		/// and remove calls cannot lose a handler; the same pattern repeats for every event in this
		/// region.
		/// </summary>
		[Category("Behavior"),
		Description("Occurs when a tooltip is about to be displayed.")]
		public event ShowToolTipEventHandler ShowToolTip
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_ShowToolTip += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_ShowToolTip -= value; }  }

		[Category("Behavior"),
		Description("Occurs when a scrolltip is about to be displayed.")]
		public event ShowScrollTipEventHandler ShowScrollTip
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_ShowScrollTip += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_ShowScrollTip -= value; }  }

		[Category("Layout"),
		Description("Occurs when a column is resized.")]
		public event ColumnResizedEventHandler ColumnResized
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_ColumnResized += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_ColumnResized -= value; }  }

		[Category("Layout"),
		Description("Occurs when the header area height changes.")]
		public event HeaderHeightChangedEventHandler HeaderHeightChanged
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_HeaderHeightChanged += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_HeaderHeightChanged -= value; }  }

		[Category("Layout"),
		Description("Occurs when the footer area height changes.")]
		public event FooterHeightChangedEventHandler FooterHeightChanged
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_FooterHeightChanged += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_FooterHeightChanged -= value; }  }

		/// <summary>
		/// The backing field is m_CheckBox, not a field named after the event; OnCheckBoxClicked is
		/// what invokes it.
		/// </summary>
		[Category("Action"),
		Description("Occurs when a checkbox part (CheckBoxPartClass) is clicked.")]
		public event CheckBoxEventHandler CheckBoxClicked
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_CheckBox += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_CheckBox -= value; }  }

		/// <summary>
		/// Backed by m_RadioButton and raised only through OnRadioButtonClicked, after a radio
		/// button actually changes state.
		/// </summary>
		[Category("Action"),
		Description("Occurs when a radiobutton part (RadioButtonPartClass) is clicked.")]
		public event RadioButtonEventHandler RadioButtonClicked
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_RadioButton += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_RadioButton -= value; }  }

		[Category("Action"),
		Description("Occurs when a column header is clicked.")]
		public event HeaderClickedEventHandler HeaderClicked
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_HeaderClicked += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_HeaderClicked -= value; }  }

		[Category("Action"),
		Description("Occurs when a column footer is clicked.")]
		public event FooterClickedEventHandler FooterClicked
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_FooterClicked += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_FooterClicked -= value; }  }

		[Category("Action"),
		Description("Occurs when a column header is double-clicked.")]
		public event HeaderDoubleClickedEventHandler HeaderDoubleClicked
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_HeaderDoubleClicked += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_HeaderDoubleClicked -= value; }  }

		[Category("Action"),
		Description("Occurs when a column footer is double-clicked.")]
		public event FooterDoubleClickedEventHandler FooterDoubleClicked
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_FooterDoubleClicked += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_FooterDoubleClicked -= value; }  }

		[Category("Layout"),
		Description("Occurs when the splitter bar offset (Splitter.Offset) changes.")]
		public event SplitterOffsetChangedEventHandler SplitterOffsetChanged
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_SplitterOffsetChanged += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_SplitterOffsetChanged -= value; }  }

		[Category("Layout"),
		Description("Occurs after a column has been reordered.")]
		public event ColumnReorderedEventHandler ColumnReordered
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_ColumnReordered += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_ColumnReordered -= value; }  }

		[Category("Behavior"),
		Description("Occurs when an item is removed.")]
		public event ItemRemovedEventHandler ItemRemoved
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_ItemRemoved += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_ItemRemoved -= value; }  }
		#endregion


		#region Events (Inherited that are implemented differently or not at all, various reasons)
		/// <summary>
		/// The new event hides Control.MouseMove. Handlers added through an SftTree reference land
		/// in m_MouseMove, not in the base control's event list, so base.OnMouseMove does not
		/// invoke them; the delegate reaches IOwnerControl callers through GetMouseMoveEv.
		/// </summary>
		[Description("Occurs when the mouse pointer is moved over the control. ")]
		public new event MouseEventHandler MouseMove
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_MouseMove += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_MouseMove -= value; }  }

		/// <summary>
		/// Reachable only through an IOwnerControl reference. Returns the current delegate, or null
		/// when nothing is subscribed.
		/// </summary>
		MouseEventHandler IOwnerControl.GetMouseMoveEv() { return m_MouseMove; }

		[Description("Occurs when the mouse pointer is over the control and a mouse button is pressed.")]
		public new event MouseEventHandler MouseDown
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_MouseDown += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_MouseDown -= value; } }

		MouseEventHandler IOwnerControl.GetMouseDownEv() { return m_MouseDown; }

		[Description("Occurs when the mouse pointer is over the control and a mouse button is released. ")]
		public new event MouseEventHandler MouseUp
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_MouseUp += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_MouseUp -= value; }  }
		MouseEventHandler IOwnerControl.GetMouseUpEv() { return m_MouseUp; }


		/// <summary>
		/// Nothing in this class raises this event directly; its delegate is handed out through
		/// GetMouseMoveTimerEv.
		/// </summary>
		[Category("Mouse"),
		Description("Occurs when the timer expires after a mouse move event.")]
		public new event EventHandler MouseMoveTimer		 //Custom to this class
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_MouseMoveTimer += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_MouseMoveTimer -= value; }  }
		EventHandler IOwnerControl.GetMouseMoveTimerEv() { return m_MouseMoveTimer; }

		[Category("Mouse"),
		Description("Occurs when mouse pointer rests on the control.")]
		public new event EventHandler MouseMoveHoverTimer	 //Custom to this class
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_MouseMoveHoverTimer += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_MouseMoveHoverTimer -= value; }  }
		EventHandler IOwnerControl.GetMouseMoveHoverTimerEv() { return m_MouseMoveHoverTimer; }

		[Description("Occurs when the mouse wheel moves while the control has focus.  ")]
		public new event MouseEventHandler MouseWheel
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_MouseWheel += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_MouseWheel -= value; }  }
		MouseEventHandler IOwnerControl.GetMouseWheelEv() { return m_MouseWheel; }

		[Description("Occurs when when the mouse pointer enters the control. ")]
		public new event EventHandler MouseEnter
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_MouseEnter += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_MouseEnter -= value; }  }
		EventHandler IOwnerControl.GetMouseEnterEv() { return m_MouseEnter; }

		[Description("Occurs when the mouse pointer leaves the control.  ")]
		public new event EventHandler MouseLeave
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_MouseLeave += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_MouseLeave -= value; }  }
		EventHandler IOwnerControl.GetMouseLeaveEv() { return m_MouseLeave; }

		[Description("Occurs when the mouse pointer rests on the control. ")]
		public new event EventHandler MouseHover
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_MouseHover += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_MouseHover -= value; }  }
		EventHandler IOwnerControl.GetMouseHoverEv() { return m_MouseHover; }

		/// <summary>
		/// Although described as infrastructure-only, handlers are still stored in m_MouseClick and
		/// exposed through GetMouseClickEv like the other mouse events.
		/// </summary>
		[Description("This event supports the .NET Framework infrastructure and is not intended to be used directly from your code.")]
		public new event MouseEventHandler MouseClick
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_MouseClick += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_MouseClick -= value; }  }
		MouseEventHandler IOwnerControl.GetMouseClickEv() { return m_MouseClick; }

		[Description("This event supports the .NET Framework infrastructure and is not intended to be used directly from your code.")]
		public new event MouseEventHandler MouseDoubleClick
		{ [MethodImpl(MethodImplOptions.Synchronized)] add { m_MouseDoubleClick += value; }
		  [MethodImpl(MethodImplOptions.Synchronized)] remove { m_MouseDoubleClick -= value; }  }
		MouseEventHandler IOwnerControl.GetMouseDoubleClickEv() { return m_MouseDoubleClick; }
		#endregion


		#region Miscellaneous
		/// <summary>
		/// The part must be owned by a CellClass, because the cast below is direct and throws for
		/// any other owner. The method returns false, changing nothing, when the part is disabled
		/// or not currently Unchecked. The group is every sibling of the owning item in the same
		/// column. For example, with siblings A, B and C, clicking B's unchecked button in column 2
		/// calls TurnRadioButtonOff(2) on A and C, sets B to Checked and returns true.
		/// </summary>
		public bool PerformClick_RadioButtonPart(RadioButtonPartClass rbp)
		{
			if (!rbp.Enabled)
				return false;

			if (rbp.State != RadioButtonStateEnum.Unchecked)
				return false;

			CellClass cell = (CellClass)rbp.PartOwner;
			ItemClass itm = cell.OwningItem;

			// The walk goes back from the owning item through PrevSibling and then forward through
			// NextSibling, so the item itself is skipped. Only its own part is set Checked
			// afterwards.
			for (ItemClass sib= itm.PrevSibling; sib != null; sib = sib.PrevSibling)
				sib.TurnRadioButtonOff(cell.ColumnIndex);

			for (ItemClass sib= itm.NextSibling; sib != null; sib = sib.NextSibling)
				sib.TurnRadioButtonOff(cell.ColumnIndex);

			rbp.State = RadioButtonStateEnum.Checked;
			return true;
		}

		/// <summary>
		/// RadioButtonClicked is raised only when PerformClick_RadioButtonPart reports a real
		/// change, so clicking an already checked button raises nothing. The row header in the
		/// event args is null whenever the owner is a cell.
		/// </summary>
		bool HandleRadioButtonPartClick(RadioButtonPartClass rbp, StrategyReasonEnum reason)
		{
			if (PerformClick_RadioButtonPart(rbp))
			{
				CellClass cell = rbp.PartOwner as CellClass;
				RowHeaderClass rh = rbp.PartOwner as RowHeaderClass;
				ItemClass itm = cell.OwningItem;

				CallRadioButtonClicked(new PartEventArgs(itm, cell, rh, rbp));

				return true;
			}
			return false;
		}


		/// <summary>
		/// Raises the <see ref="ItemClick"/> event.
		/// </summary>
		/// <param name="reason">Mouse down, mouse move, ...</param>
		/// <param name="e">Event information containing item, usage location, column and part.</param>
		[Description("Raises the ItemClick event.")]
		protected virtual void OnItemClick(StrategyReasonEnum reason, ItemClickEventArgs e)
		{
			// For header and footer rows, the visible row index, column index and cell are stored
			// on Headers or Footers so later code can read what was clicked last. Data rows leave
			// these values untouched.
			if (e.Cell != null)
			{
				CellClass cell = e.Cell;
				ItemClass itm = cell.OwningItem;
				if (itm.UsageLocation == UsageLocationEnum.header)
				{
					Headers.ClickedRow = itm.VisibleIndex;
					Headers.ClickedColumn = cell.ColumnIndex;
					Headers.LastClicked = cell;
				}
				else if (itm.UsageLocation == UsageLocationEnum.footer)
				{
					Footers.ClickedRow = itm.VisibleIndex;
					Footers.ClickedColumn = cell.ColumnIndex;
					Footers.LastClicked = cell;
				}
			}

			if (e.Part != null)
			{
				GenericPartClass part = e.Part;
				// When ClickAction returns true, the method returns here. That skips the checkbox
				// and radio button events, the AutoRespond handling and the ItemClick or
				// ItemDoubleClick raise.
				bool cancel = e.Part.ClickAction(this, reason);
				if (cancel)
					return;

				// Checkbox clicks mark the click Handled. The event names either the clicked cell
				// or, in the row header area, the item's RowHeader as owner, never both.
				if (e.Part is CheckBoxPartClass)
				{
					e.Handled = true;
					if (e.Area != ItemClickAreaEnum.RowHeader)
					{
						CellClass cell = e.Cell;
						CallCheckBoxClicked(new PartEventArgs(e.Item, cell, null, part));
					}
					else
					{
						RowHeaderClass rh = e.Item.RowHeader;
						CallCheckBoxClicked(new PartEventArgs(e.Item, null, rh, part));
					}
				}
				else if (e.Part is RadioButtonPartClass)
				{
					// Radio button clicks are marked Handled even when the button was already
					// checked and no event follows. e.Cell is dereferenced afterwards, so this
					// path relies on a cell being present.
					e.Handled = true;
					cancel = HandleRadioButtonPartClick(e.Part as RadioButtonPartClass, reason);
					e.Cell.MarkInvalidInsideOut(false);
				}
			}

			//Handle default expanding/collapsing of item
			if (AutoRespond)
			{
				// isAuto collects the cases that toggle expansion. The ExpandCollapseButton area
				// toggles for any reason, while the CellSel and ExpandCollapseButtonAll areas
				// react only to MouseDown. In each case a null MouseEv, meaning no mouse data came
				// with the click, is accepted as well as a left button.
				bool isAuto = false;

				//Normal expand toggle
				if (e.Usage == UsageLocationEnum.data && e.Area == ItemClickAreaEnum.ExpandCollapseButton)
				{
					if (e.MouseEv == null || e.MouseEv.Button == MouseButtons.Left)
					{
						isAuto = true;
					}
				}

				//Normal selection toggle
				if (reason == StrategyReasonEnum.MouseDown && e.Usage == UsageLocationEnum.data && e.Area == ItemClickAreaEnum.CellSel)
				{
					if (e.MouseEv == null || e.MouseEv.Button == MouseButtons.Left)
					{
						isAuto = true;
					}

				}

				//Recursive expand
				if (reason == StrategyReasonEnum.MouseDown && e.Usage == UsageLocationEnum.data && e.Area == ItemClickAreaEnum.ExpandCollapseButtonAll)
				{
					if (e.MouseEv == null || e.MouseEv.Button == MouseButtons.Left)
					{
						// Expands the item with ExpandStyleEnum.All and repaints through
						// OwningControl right away. This case does not set isAuto, so it never
						// toggles back to collapsed.
						ItemClass itm = e.Item;
						itm.Expand(ExpandStyleEnum.All);
						OwningControl.Update();
					}
				}

				if (isAuto)
				{
					ItemClass itm = e.Item;

					// Ctrl chooses the style. For an expanded item, Ctrl collapses with
					// SaveCurrent and a plain click with All. For a collapsed item, Ctrl expands
					// with RestoreLast and a plain click with DirectOnly.
					if (itm.Expanded)
					{
						if ((ModifierKeys & Keys.Control) != 0)
							itm.Collapse(CollapseStyleEnum.SaveCurrent);
						else
							itm.Collapse(CollapseStyleEnum.All);
					}
					else // itm is not expanded
					{
						if ((ModifierKeys & Keys.Control) != 0)
							itm.Expand(ExpandStyleEnum.RestoreLast);
						else
							itm.Expand(ExpandStyleEnum.DirectOnly);
					}

					OwningControl.Update();
				}
			}



			// The HandleCancel is created just before the user handlers run and checked right
			// after. If it reports Cancelled, the click is marked Handled for the caller.
			HandleCancel hc = new HandleCancel(this);

			// The second press of a double-click raises ItemDoubleClick, every other click
			// ItemClick. Handlers of one never see the other.
			if (reason == StrategyReasonEnum.MouseDown2)
			{
				if (ItemDoubleClick != null)
					ItemDoubleClick(this, e);
			}
			else
			{
				if (ItemClick != null)
					ItemClick(this, e);
			}

			if (hc.Cancelled)
				e.Handled = true;
		}

		/// <summary>
		/// Internal callers raise events only through the protected virtual On* methods, so a
		/// subclass overriding On* sees every raise. Each Call* below follows this pattern.
		/// </summary>
		internal void CallItemClick(StrategyReasonEnum reason, ItemClickEventArgs e)
		{
			OnItemClick(reason, e);
		}



		/// <summary>
		/// Raises the <see ref="ItemExpanded"/> event.
		/// </summary>
		/// <param name="e">Event information  containing item</param>
		[Description("Raises the ItemExpanded event.")]
		protected virtual void OnItemExpanded (ItemExpandedEventArgs e)
		{
			if (ItemExpanded != null)
				ItemExpanded(this, e);
		}

		internal void CallItemExpanded (ItemExpandedEventArgs e)
		{
			OnItemExpanded(e);
		}



		/// <summary>
		/// Raises the <see ref="ItemCollapsed"/> event.
		/// </summary>
		/// <param name="e">Event information  containing item</param>
		[Description("Raises the ItemCollapsed event.")]
		protected virtual void OnItemCollapsed (ItemCollapsedEventArgs e)
		{
			if (ItemCollapsed != null)
				ItemCollapsed(this, e);
		}

		internal void CallItemCollapsed (ItemCollapsedEventArgs e)
		{
			OnItemCollapsed(e);
		}



		/// <summary>
		/// Raises the <see ref="TopItemChanged"/> event.
		/// </summary>
		/// <param name="e">Empty event argument</param>
		[Description("Raises the TopItemChanged event.")]
		protected virtual void OnTopItemChanged (EventArgs e)
		{
			if (TopItemChanged != null)
				TopItemChanged(this, e);
		}

		/// <summary>
		/// Before TopItemChanged is raised, a buttonless, zero-click mouse move at the current
		/// cursor position is fed through the hover strategy. This way the cursor, hover state and
		/// tooltip match whatever item now lies under the pointer, and handlers already see that
		/// state.
		/// </summary>
		internal void CallTopItemChanged (EventArgs e)
		{
			//Simulate mouse move after collapse or expand, top item change
			//Also simulates when KeyDown is used to expand item under mouse cursor.
			Point cp = PointToClient(Cursor.Position);
			MouseEventArgs me = new MouseEventArgs(MouseButtons.None, 0, cp.X, cp.Y, 0);
			InvokeMouseMoveStrategy(me);

			OnTopItemChanged(e);
		}



		/// <summary>
		/// Raises the <see ref="HorizontalOffsetChanged"/> event.
		/// </summary>
		/// <param name="e">Event information containing old and new horizontal offset (first column scroll pos)</param>
		[Description("Raises the HorizontalOffsetChanged event.")]
		protected virtual void OnHorizontalOffsetChanged (HorizontalOffsetChangedEventArgs e)
		{
			if (HorizontalOffsetChanged != null)
				HorizontalOffsetChanged(this, e);
		}

		/// <summary>
		/// The same synthetic move as in CallTopItemChanged, because a horizontal scroll also
		/// changes which cell lies under a stationary pointer.
		/// </summary>
		internal void CallHorizontalOffsetChanged (HorizontalOffsetChangedEventArgs e)
		{
			//Simulate mouse move after a horizontal offset change.
			Point cp = PointToClient(Cursor.Position);
			MouseEventArgs me = new MouseEventArgs(MouseButtons.None, 0, cp.X, cp.Y, 0);
			InvokeMouseMoveStrategy(me);

			OnHorizontalOffsetChanged(e);
		}



		/// <summary>
		/// Raises the <see ref="ColumnResized"/> event.
		/// </summary>
		/// <param name="e">Event information containing column index and new width</param>
		[Description("Raises the ColumnResized event.")]
		protected virtual void OnColumnResized (ColumnResizedEventArgs e)
		{
			// Invokes the backing field set by the ColumnResized accessors. The remaining On*
			// methods down to OnItemRemoved use their own m_ fields the same way.
			if (m_ColumnResized != null)
				m_ColumnResized(this, e);
		}

		internal void CallColumnResized (ColumnResizedEventArgs e)
		{
			OnColumnResized(e);
		}



		/// <summary>
		/// Raises the <see ref="ColumnReordered"/> event.
		/// </summary>
		/// <param name="e">Event information containing old and new column indexes</param>
		[Description("Raises the ColumnReordered event.")]
		protected virtual void OnColumnReordered (ColumnReorderedEventArgs e)
		{
			if (m_ColumnReordered != null)
				m_ColumnReordered(this, e);
		}

		internal void CallColumnReordered (ColumnReorderedEventArgs e)
		{
			OnColumnReordered(e);
		}



		/// <summary>
		/// Raises the <see ref="CheckBoxClicked"/> event.
		/// </summary>
		/// <param name="e">Event information containing cell, header and checkbox part</param>
		[Description("Raises the CheckBoxClicked event.")]
		protected virtual void OnCheckBoxClicked (PartEventArgs e)
		{
			if (m_CheckBox != null)
				m_CheckBox(this, e);
		}

		internal void CallCheckBoxClicked (PartEventArgs e)
		{
			OnCheckBoxClicked(e);
		}



		/// <summary>
		/// Raises the <see ref="RadioButtonClicked"/> event.
		/// </summary>
		/// <param name="e">Event information containing cell, header and radiobutton part</param>
		[Description("Raises the RadioButtonClicked event.")]
		protected virtual void OnRadioButtonClicked (PartEventArgs e)
		{
			if (m_RadioButton != null)
				m_RadioButton(this, e);
		}

		internal void CallRadioButtonClicked (PartEventArgs e)
		{
			OnRadioButtonClicked(e);
		}



		/// <summary>
		/// Raises the <see ref="HeaderClicked"/> event.
		/// </summary>
		/// <param name="e">Event information containing cell and column index</param>
		[Description("Raises the HeaderClicked event.")]
		protected virtual void OnHeaderClicked (HeaderClickedEventArgs e)
		{
			if (m_HeaderClicked != null)
				m_HeaderClicked(this, e);
		}

		internal void CallHeaderClicked (HeaderClickedEventArgs e)
		{
			OnHeaderClicked(e);
		}



		/// <summary>
		/// Raises the <see ref="FooterClicked"/> event.
		/// </summary>
		/// <param name="e">Event information containing cell and column index</param>
		[Description("Raises the FooterClicked event.")]
		protected virtual void OnFooterClicked (FooterClickedEventArgs e)
		{
			if (m_FooterClicked != null)
				m_FooterClicked(this, e);
		}

		internal void CallFooterClicked (FooterClickedEventArgs e)
		{
			OnFooterClicked(e);
		}



		/// <summary>
		/// Raises the <see ref="HeaderDoubleClicked"/> event.
		/// </summary>
		/// <param name="e">Event information containing cell and column index</param>
		[Description("Raises the HeaderDoubleClicked event.")]
		protected virtual void OnHeaderDoubleClicked (HeaderClickedEventArgs e)
		{
			if (m_HeaderDoubleClicked != null)
				m_HeaderDoubleClicked(this, e);
		}

		internal void CallHeaderDoubleClicked (HeaderClickedEventArgs e)
		{
			OnHeaderDoubleClicked(e);
		}



		/// <summary>
		/// Raises the <see ref="FooterDoubleClicked"/> event.
		/// </summary>
		/// <param name="e">Event information containing cell and column index</param>
		[Description("Raises the FooterDoubleClicked event.")]
		protected virtual void OnFooterDoubleClicked (FooterClickedEventArgs e)
		{
			if (m_FooterDoubleClicked != null)
				m_FooterDoubleClicked(this, e);
		}

		internal void CallFooterDoubleClicked (FooterClickedEventArgs e)
		{
			OnFooterDoubleClicked(e);
		}



		/// <summary>
		/// Raises the <see ref="SplitterOffsetChanged"/> event.
		/// </summary>
		/// <param name="e">Empty event argument</param>
		[Description("Raises the SplitterOffsetChanged event.")]
		protected virtual void OnSplitterOffsetChanged (EventArgs e)
		{
			if (m_SplitterOffsetChanged != null)
				m_SplitterOffsetChanged(this, e);
		}

		internal void CallSplitterOffsetChanged (EventArgs e)
		{
			OnSplitterOffsetChanged(e);
		}



		/// <summary>
		/// Raises the <see ref="ItemRemoved"/> event.
		/// </summary>
		/// <param name="e">Event arguments containing removed item</param>
		[Description("Raises the ItemRemoved event.")]
		protected virtual void OnItemRemoved (ItemRemovedEventArgs e)
		{
			if (m_ItemRemoved != null)
				m_ItemRemoved(this, e);
		}

		internal void CallItemRemoved (ItemRemovedEventArgs e)
		{
			OnItemRemoved(e);
		}



		/// <summary>
		/// Returns true only when a capture object consumed the move; every other path returns
		/// false. When the control is disabled, nothing beyond the conditional tooltip hide
		/// happens.
		/// </summary>
		internal bool InvokeMouseMoveStrategy (MouseEventArgs e)
		{
			if (CaptureState.HaveCaptureObject())
			{
				//Conditional hide.
				HideToolTip(false);
			}

			if (Enabled)
			{
				if (CaptureState.HaveCaptureObject())
				{
					CaptureState.CallCaptureObject_OnMouseMove(e);
					return true;
				}

				// A move inside the area covered by a default-style tooltip is ignored, so hover
				// state and the tooltip stay as they are.
				if (m_ToolTip.HaveToolTip && m_ToolTip.Style == ToolTipAppearanceEnum.Default)
				{
					if (m_ToolTip.AreaCovered.Contains(e.Location))
					{
						return false;
					}
				}

				//ToolTip form can have capture, cannot use CaptureState.HaveCaptureObject() to check this.
				if (NativeMethods.GetCapture() != IntPtr.Zero)
					return false;

				// The Graphics object exists only for StrategyHover and StrategyRoutine and is
				// disposed as soon as the routine returns.
				Graphics g = Graphics.FromHwnd(this.Handle);
				StrategyClass s = StrategyClass.StrategyHover(g, this, e.Location);
				StrategyRoutine(s);

				g.Dispose();

				//Hover cursor must be set in addition to mouse move cursor managed by sftpanel control.
				if (s.HoverCursor != null)
					Cursor = s.HoverCursor;
				else
					ResetCursor();

				// The tooltip is refreshed only after the hover strategy has run, so it reflects
				// the new hover result.
				if (m_ToolTip.HaveToolTip)
				{
					UpdateToolTip();
				}
			}

			return false;
		}


		/// <summary>
		/// This member overrides <see cref="MouseMove"/>.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that is not documented.</param>
		[Description("Raises the MouseMove event.")]
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Public handlers run at most once per move. With no capture object at entry, they run
			// first, and a cancel from them skips the strategy entirely. With a capture object at
			// entry, the move goes to that object first. The handlers then run only if the object
			// released capture during this move; if capture is still held, they are not raised at
			// all.
			bool executedBase = false;

			//Mouse cannot move while capture object is being managed.
			if (!CaptureState.HaveCaptureObject())
			{
				HandleCancel hc = new HandleCancel(this);

				// m_IOwnerCtrl's handler runs before base.OnMouseMove; the second block uses the
				// same order.
				m_IOwnerCtrl.OnMouseMove(e);
				base.OnMouseMove(e);

				if (hc.Cancelled)
				{
					return;
				}
				else
				{
					executedBase = true;
				}
			}

			InvokeMouseMoveStrategy(e);

			//Have not executed base.OnMouseMove YET, and don't have capture object yet. 
			if (!executedBase && !CaptureState.HaveCaptureObject())
			{
				HandleCancel hc = new HandleCancel(this);

				m_IOwnerCtrl.OnMouseMove(e);
				base.OnMouseMove(e);

				if (hc.Cancelled)
				{
					return;
				}
				else
				{
					executedBase = true;
				}
			}
		}

		/// <summary>
		/// Lets an IOwnerControl caller push a move through the full override, including the
		/// capture and hover logic.
		/// </summary>
		void IOwnerControl.CallMouseMove(MouseEventArgs e)
		{
			this.OnMouseMove(e);
		}



		/// <summary>
		/// This member overrides <see cref="MouseWheel"/>.
		/// </summary>
		/// <param name="e">A MouseEventArgs that is not documented.</param>
		[Description("Raises the MouseWheel event.")]
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			ItemClass itm = TopItem;
			if (itm != null)
			{
				// Integer division counts whole notches. With the usual scroll delta of 120, a
				// Delta of 240 gives 2, while a Delta of 60 gives 0 and scrolls nothing. Positive
				// values mean the wheel turned away from the user.
				int fClicks = e.Delta / SystemInformation.MouseWheelScrollDelta;

				// A scroll-lines setting of -1 or lower means page scrolling. One page moves per
				// event, whatever the notch count.
				if (SystemInformation.MouseWheelScrollLines <= -1)
				{
					if (fClicks > 0)
						PreviousPage(false, false);
					else if (fClicks < 0)
						NextPage(false, false);
				}
				else
				{
					// Notches times lines per notch. For example, a Delta of -360 with 3 lines
					// gives fClicks -3 and iIndexes -9, so ScrollDown(9) runs.
					int iIndexes = fClicks * SystemInformation.MouseWheelScrollLines;
					if (iIndexes > 0)
					{
						ScrollUp(iIndexes);
					}
					else if (iIndexes < 0)
					{
						ScrollDown(System.Math.Abs(iIndexes));
					}
				}
			}

			// Handlers are raised after scrolling so they see the new position. They are also
			// raised when TopItem is null and no scroll took place.
			m_IOwnerCtrl.OnMouseWheel(e);
			base.OnMouseWheel(e);
		}

		void IOwnerControl.CallMouseWheel(MouseEventArgs e)
		{
			this.OnMouseWheel(e);
		}



		/// <summary>
		/// This member overrides <see cref="MouseEnter"/>.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that is not documented.</param>
		[Description("Raises the MouseEnter event.")]
		protected override void OnMouseEnter(EventArgs e)
		{
			// m_IOwnerCtrl is notified before base. OnMouseLeave and OnMouseHover keep the same
			// order.
			m_IOwnerCtrl.OnMouseEnter(e);
			base.OnMouseEnter(e);
		}

		/// <summary>
		/// Routes an IOwnerControl caller through the override, so both the owner-side handler and
		/// base run.
		/// </summary>
		void IOwnerControl.CallMouseEnter(EventArgs e)
		{
			this.OnMouseEnter(e);
		}



		/// <summary>
		/// This member overrides <see cref="MouseLeave"/>.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that is not documented.</param>
		[Description("Raises the MouseLeave event.")]
		protected override void OnMouseLeave(EventArgs e)
		{
			m_IOwnerCtrl.OnMouseLeave(e);
			base.OnMouseLeave(e);
		}

		void IOwnerControl.CallMouseLeave(EventArgs e)
		{
			this.OnMouseLeave(e);
		}



		/// <summary>
		/// This member overrides <see cref="MouseHover"/>.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that is not documented.</param>
		[Description("Raises the MouseHover event.")]
		protected override void OnMouseHover(EventArgs e)
		{
			m_IOwnerCtrl.OnMouseHover(e);
			base.OnMouseHover(e);
		}

		void IOwnerControl.CallMouseHover(EventArgs e)
		{
			this.OnMouseHover(e);
		}
		#endregion Miscellaneous
	}
}
