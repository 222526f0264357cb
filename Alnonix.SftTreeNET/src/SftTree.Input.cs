/*
 * Routes mouse, keyboard, drag-and-drop, tooltip and scroll-tip input for the tree control. Mouse
 * and key input goes to the active capture object first, when there is one. Otherwise it goes to
 * the owner control, the base handlers and a StrategyClass built for the press or release. Key
 * presses move the focus, selection, scrolling and expansion, and typed characters search a
 * display column. During drag-and-drop the drop target is set, a hover timer auto-expands items,
 * and scrolling starts near the edges. The Call* wrappers let other code raise the events through
 * the same overrides.
 */
using Microsoft.Win32;
using Alnonix;
using Alnonix.Controls;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Media;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Alnonix.SftTreeNET
{
    public partial class SftTree : AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl
    {
        /// <summary>
        /// Handles a press in up to three stages: owner and base handlers, then the capture object
        /// or a new mouse strategy, then possibly the owner and base handlers again.
        /// </summary>
        [Description("Raises the MouseDown event.")]
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // fOwningNotCalled starts as false here. If a capture object was active at entry and
            // has released the capture while handling the press, the owner and base MouseDown
            // handlers run afterwards in the block at the end of this method.
            var fOwningNotCalled = false;
            // UsePermitted runs before any handler is raised.
            UsePermitted(true, true);

            // With no capture object active, the owner and base MouseDown handlers run before the
            // tree acts, so a handler that cancels through HandleCancel stops the press before any
            // focus, selection or strategy step.
            if (!CaptureState.HaveCaptureObject())
            {
                var c = new HandleCancel(this);
                m_IOwnerCtrl.OnMouseDown(e);
                base.OnMouseDown(e);
                if (c.Cancelled)
                    return;
                fOwningNotCalled = true;
            }

            // The tooltip is hidden but its last cell is kept, so the hover check can still match
            // that cell afterwards.
            HideToolTip(false);

            // Runs the mouse-move strategy at the press point first, so hover state matches where
            // the press happened before the press is processed.
            InvokeMouseMoveStrategy(e);

            // A disabled control still raises the owner and base handlers above, but does no
            // capture or strategy work.
            if (Enabled)
                if (CaptureState.HaveCaptureObject())
                    CaptureState.CallCaptureObject_OnMouseDown(e);
                else
                {
                    // Focus is only requested when neither the control nor a child already has it.
                    if (!ContainsFocus)
                        Focus();
                    // The Graphics comes from the window handle for the strategy and is disposed
                    // right after StrategyRoutine returns.
                    Graphics graphics1 = Graphics.FromHwnd(Handle);
                    // The strategy reason depends only on the click count: Clicks == 2 gives
                    // LeftButtonDoubleClick, and any other count gives LeftButtonDown.
                    StrategyClass strategy = StrategyClass.StrategyMouse(e.Clicks == 2 ? StrategyReasonEnum.LeftButtonDoubleClick : StrategyReasonEnum.LeftButtonDown, graphics1, this, new Point(e.X, e.Y), e);
                    StrategyRoutine(strategy);
                    graphics1.Dispose();
                }

            // Runs only if the owner and base handlers have not run yet and no capture object
            // remains. That is the case where a capture was active at entry and released while
            // handling the press.
            if (!fOwningNotCalled && !CaptureState.HaveCaptureObject())
            {
                var c = new HandleCancel(this);
                m_IOwnerCtrl.OnMouseDown(e);
                base.OnMouseDown(e);
                if (c.Cancelled)
                    return;
            }
            

        }

        /// <summary>
        /// Lets callers that hold the control as IOwnerControl raise MouseDown through the same
        /// override as the control's own input.
        /// </summary>
        void IOwnerControl.CallMouseDown(MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }


        /// <summary>
        /// Handles a release in the same three stages as OnMouseDown. While a capture object is
        /// active, the event arguments are replaced with the current cursor position.
        /// </summary>
        [Description("Raises the MouseUp event.")]
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool fOwningNotCalled = false;
            UsePermitted(true, true);
            // A release that ends a capture is placed where the pointer is: under Mono a release
            // queued before the tree took the capture comes in the pane's coordinates.
            if (CaptureState.HaveCaptureObject())
            {
                // Only the coordinates change. Button, click count and wheel delta are copied from
                // the original arguments.
                Point pt = PointToClient(MousePosition);
                e = new MouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
            }

            // This check runs after the coordinate rewrite, so owner and base handlers get the
            // original arguments only when no capture is active.
            if (!CaptureState.HaveCaptureObject())
            {
                var c = new HandleCancel(this);
                m_IOwnerCtrl.OnMouseUp(e);
                base.OnMouseUp(e);
                if (c.Cancelled) return;
                fOwningNotCalled = true;
            }

            // While enabled, an active capture object gets the release. Otherwise a LeftButtonUp
            // strategy is built at the release point.
            if (Enabled)
            {
                if (CaptureState.HaveCaptureObject())
                    CaptureState.CallCaptureObject_OnMouseUp(e);
                else
                {
                    // The Graphics is disposed as soon as the strategy routine has run.
                    Graphics graphics1 = Graphics.FromHwnd(Handle);
                    StrategyClass strategy = StrategyClass.StrategyMouse(StrategyReasonEnum.LeftButtonUp, graphics1, this, new Point(e.X, e.Y), e);
                    StrategyRoutine(strategy);
                    graphics1.Dispose();
                }
            }

            // Covers a capture that ended while the capture object handled the release: the owner
            // and base MouseUp handlers still run once, with the rewritten coordinates.
            if (!fOwningNotCalled && !CaptureState.HaveCaptureObject())
            {
                var c = new HandleCancel(this);
                m_IOwnerCtrl.OnMouseUp(e);
                base.OnMouseUp(e);
                if (c.Cancelled) return;
                fOwningNotCalled = true;
            }
         


        }

        /// <summary>
        /// Routes IOwnerControl callers through the MouseUp override.
        /// </summary>
        void IOwnerControl.CallMouseUp(MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        /// <summary>
        /// Raises the click to the owner control first and then to the base handlers.
        /// </summary>
        [Description("Raises the MouseClick event.")]
        protected override void OnMouseClick(MouseEventArgs e)
        {
            m_IOwnerCtrl.OnMouseClick(e);
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Routes IOwnerControl callers through the MouseClick override.
        /// </summary>
        void IOwnerControl.CallMouseClick(MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }

        /// <summary>
        /// Raises the double click to the owner control first and then to the base handlers.
        /// </summary>
        [Description("Raises the MouseDoubleClick event.")]
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            m_IOwnerCtrl.OnMouseDoubleClick(e);
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Routes IOwnerControl callers through the MouseDoubleClick override.
        /// </summary>
        void IOwnerControl.CallMouseDoubleClick(MouseEventArgs e)
        {
            this.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Maps keys to navigation, selection, paging and expand or collapse actions. An active
        /// capture object takes every key first, and the base KeyDown handlers can cancel or handle
        /// a key before the mapping.
        /// </summary>
        [Description("Raises the KeyDown event.")]
        protected override void OnKeyDown(KeyEventArgs e)
        {
            UsePermitted(true, true);

            // This check runs before capture routing and enabled checks, so the combination works
            // even while a capture object is active. It is skipped at design time.
            if (e.Control && e.Shift && e.Alt && Console.CapsLock && !DesignMode) // ctrl + shift + alt + caps lock + left mouse button
                if (Control.MouseButtons == MouseButtons.Left)
                {
                    AboutBox(true);
                    return;
                }

            // Keys go to the capture object, for example an active editor, and are marked handled
            // so nothing else acts on them.
            if (Enabled && CaptureState.HaveCaptureObject())
            {
                CaptureState.CallCaptureObject_OnKeyDown(e);
                e.Handled = true;
                return;
            }

            {
                // HandleCancel is created before base.OnKeyDown, so a KeyDown handler can stop
                // processing through it. Setting e.Handled also skips the mapping below.
                var c = new HandleCancel(this);
                base.OnKeyDown(e);
                if (c.Cancelled) return;
            }

            if (!e.Handled && Enabled)
            {
                // Navigation methods return the object to focus next. result stays null for keys
                // that only scroll or act in place, so the focus is left unchanged.
                object result = null;
                switch (e.KeyCode)
                {
                    case Keys.Up:
                    {
                        // Ctrl alone scrolls by one step without moving the focus. Any other
                        // combination moves the focus, and Shift is passed on to extend the
                        // selection.
                        if (e.Control && !e.Shift)
                            ScrollUp();
                        else
                            result = NavigateUp(FocusObject, true, e.Shift);
                        break;
                    }
                    case Keys.Down:
                    {
                        if (e.Control && !e.Shift)
                            ScrollDown();
                        else
                            result = NavigateDown(FocusObject, true, e.Shift);
                        break;
                    }
                    case Keys.Left:
                    {
                        // Ctrl+Left scrolls horizontally only in single selection. Otherwise it
                        // navigates left with both of the later flags false.
                        if (e.Control && !e.Shift)
                        {
                            if (IsSingleSelection)
                                ScrollLeft(true);
                            else
                                result = NavigateLeft(FocusObject, true, false, false);
                        }
                        else
                            result = NavigateLeft(FocusObject, true, true, e.Shift);
                        break;
                    }

                    case Keys.Right:
                    {
                        // Mirrors the Left case: Ctrl+Right scrolls in single selection and
                        // otherwise navigates right with both later flags false.
                        if (e.Control && !e.Shift)
                        {
                            if (IsSingleSelection)
                                ScrollRight(true);
                            else
                                result = NavigateRight(FocusObject, true, false, false);
                        }
                        else
                            result = NavigateRight(FocusObject, true, true, e.Shift);
                        break;
                    }

                    case Keys.Space:
                    {
                        // Space toggles the Selected state of the focused object, whether that is
                        // an item or a cell. With no focus object nothing happens.
                        if (FocusObject != null)
                        {
                            ItemClass i = FocusObject as ItemClass;
                            CellClass c = FocusObject as CellClass;

                            if (i != null)
                                i.Selected = !(i.Selected);
                            else if (c != null)
                                c.Selected = !(c.Selected);
                        }

                        break;
                    }

                    case Keys.Prior:
                    {
                        // PageUp with Ctrl alone calls PreviousPage with both flags false.
                        // Otherwise the first flag is true and Shift is passed as the second.
                        if (e.Control && !e.Shift)
                            PreviousPage(false, false);
                        else
                            PreviousPage(true, e.Shift);
                        break;
                    }

                    case Keys.Next:
                    {
                        // PageDown follows the same flag pattern as PageUp.
                        if (e.Control && !e.Shift)
                            NextPage(false, false);
                        else
                            NextPage(true, e.Shift);
                        break;
                    }

                    case Keys.Home:
                    {
                        // Ctrl+Home calls NavigateHome(false, false). Home with no modifier, with
                        // Shift, or with Ctrl+Shift passes true and the Shift state.
                        if (e.Control && !e.Shift)
                            result = NavigateHome(false, false);
                        else
                            result = NavigateHome(true, e.Shift);
                        break;
                    }

                    case Keys.End:
                    {
                        // End follows the same flag pattern as Home.
                        if (e.Control && !e.Shift)
                            result = NavigateEnd(false, false);
                        else
                            result = NavigateEnd(true, e.Shift);
                        break;
                    }

                    case Keys.Return:
                    {
                        // With AutoRespond on, Enter acts like a double click on the
                        // expand/collapse button of the focused row. A focused cell is first
                        // resolved to its owning item, and only rows in the items area react;
                        // header and footer rows are skipped.
                        if (AutoRespond && FocusObject != null)
                        {
                            ItemClass i = FocusObject as ItemClass;
                            CellClass c = FocusObject as CellClass;

                            if (c != null)
                                i = c.OwningItem;

                            if (i != null)
                                if (i.UsageLocation == UsageLocationEnum.items)
                                {
                                    var args = new ItemClickEventArgs(i.UsageLocation, ItemClickAreaEnum.ExpandCollapseButton, i, null, null, null);
                                    // The event goes through OwningControl.CallItemClick with
                                    // reason LeftButtonDoubleClick, so any expand/collapse logic
                                    // in the item click path applies.
                                    OwningControl.CallItemClick(StrategyReasonEnum.LeftButtonDoubleClick, args);
                                }
                        }

                        break;
                    }

                    case Keys.Add:
                    {
                        // Numeric-pad plus sends the same simulated button click, but only when
                        // the item is collapsed.
                        if (AutoRespond && FocusObject != null)
                        {
                            ItemClass i = FocusObject as ItemClass;
                            CellClass c = FocusObject as CellClass;

                            if (c != null)
                                i = c.OwningItem;

                            if (i != null)
                                if (i.UsageLocation == UsageLocationEnum.items)
                                    if (i.Expanded == false)
                                    {
                                        var args = new ItemClickEventArgs(i.UsageLocation, ItemClickAreaEnum.ExpandCollapseButton, i, null, null, null);
                                        OwningControl.CallItemClick(StrategyReasonEnum.LeftButtonDoubleClick, args);
                                    }
                        }

                        break;
                    }

                    case Keys.Subtract:
                    {
                        // Numeric-pad minus sends the simulated button click only when the item is
                        // expanded.
                        if (AutoRespond && FocusObject != null)
                        {
                            ItemClass i = FocusObject as ItemClass;
                            CellClass c = FocusObject as CellClass;

                            if (c != null)
                                i = c.OwningItem;

                            if (i != null)
                                if (i.UsageLocation == UsageLocationEnum.items)
                                    if (i.Expanded == true)
                                    {
                                        var args = new ItemClickEventArgs(i.UsageLocation, ItemClickAreaEnum.ExpandCollapseButton, i, null, null, null);
                                        OwningControl.CallItemClick(StrategyReasonEnum.LeftButtonDoubleClick, args);
                                    }
                        }
                        break;
                    }

                    case Keys.Multiply:
                    {
                        // Numeric-pad multiply uses the ExpandCollapseButtonAll area and only acts
                        // on a collapsed item.
                        if (AutoRespond && FocusObject != null)
                        {
                            ItemClass i = FocusObject as ItemClass;
                            CellClass c = FocusObject as CellClass;

                            if (c != null)
                                i = c.OwningItem;

                            if (i != null)
                                if (i.UsageLocation == UsageLocationEnum.items)
                                    if (i.Expanded == false)
                                    {
                                        var args = new ItemClickEventArgs(i.UsageLocation, ItemClickAreaEnum.ExpandCollapseButtonAll, i, null, null, null);
                                        OwningControl.CallItemClick(StrategyReasonEnum.LeftButtonDoubleClick, args);
                                    }
                        }
                        break;
                    }

                    // The separator key is matched but does nothing.
                    case Keys.Separator:
                    {
                        break;
                    }
                      

                }

                // Focus moves only if a navigation method returned a target. A null result leaves
                // the current focus in place.
                if (result != null)
                    this.FocusObject = result;
            }
        }

        /// <summary>
        /// Sends key releases to an active capture object and marks them handled. Otherwise it
        /// raises the base KeyUp handlers.
        /// </summary>
        [Description("Raises the KeyUp event.")]
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (Enabled && CaptureState.HaveCaptureObject())
            {
                CaptureState.CallCaptureObject_OnKeyUp(e);
                e.Handled = true;
                return;
            }

            {
                var c = new HandleCancel(this);
                base.OnKeyUp(e);
                if (c.Cancelled) return;
            }
        }

        /// <summary>
        /// Performs type-ahead search after capture routing and the base KeyPress handlers.
        /// CharSearchMode selects single-character or accumulated-string matching in the display
        /// column given by CharSearchDisplayColumn.
        /// </summary>
        [Description("Raises the KeyPress event.")]
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (Enabled && CaptureState.HaveCaptureObject())
            {
                // While a capture object is active, characters go only to it and never start a
                // search.
                CaptureState.CallCaptureObject_OnKeyPress(e);
                e.Handled = true;
                return;
            }

            {
                var c = new HandleCancel(this);
                base.OnKeyPress(e);
                if (c.Cancelled) return;
            }

            // Tab and Enter never start a search. Enter is handled in OnKeyDown.
            if (e.KeyChar == '\t' || e.KeyChar == '\r')
                return;

            if (!e.Handled)
                if (Enabled)
                {
                    switch (CharSearchMode)
                    {
                        case CharSearchModeEnum.None:
                            break;

                        case CharSearchModeEnum.Char1:
                        {
                            // Single-character mode searches from the row after the focused one,
                            // so pressing the same letter again steps through matches. Nothing
                            // happens when there is no focused item.
                            ItemClass i = FocusItem;
                            if (i == null) return;
                            i = i.NextVisible;
                            // If the focused item is the last visible one, the search restarts at
                            // TopItem.
                            if (i == null)
                                i = TopItem;
                            // CharSearchDisplayColumn is a display position. It is converted to a
                            // column index, so the search still works after columns are reordered.
                            int index = Columns.PositionToIndex(CharSearchDisplayColumn);
                            i = FindText(e.KeyChar.ToString(), false, true, true, i, index, true, true);
                            // When there is no match, a beep plays and the selection and focus are
                            // left as they were.
                            if (i == null)
                                SystemSounds.Beep.Play();
                            else
                            {
                                // A match replaces the whole selection. In item selection mode the
                                // item gets selection and focus; otherwise the cell in the search
                                // column does.
                                ClearSelections();
                                if (IsItemSelection)
                                {
                                    i.Selected = true;
                                    FocusObject = i;
                                }
                                else
                                {
                                    i.Cells[index].Selected = true;
                                    FocusObject = i.Cells[index];
                                }
                            }

                            // Update repaints invalidated areas at once, so the new selection
                            // shows before the next key arrives.
                            Update();
                            break;
                        }

                        case CharSearchModeEnum.AllChars:
                        {
                            // Accumulated mode also needs a focused item, but the search starts at
                            // that item itself, so extra characters refine the current match
                            // rather than skip it.
                            ItemClass i = FocusItem;
                            if (i == null)
                                return;

                            {
                                DateTime now = DateTime.Now;
                                // Ticks are 100 ns, so 20,000,000 ticks is 2 s.
                                // m_CharSearchModeTickCount is only set on reset, so the window
                                // counts from the first character of the string. For keys at 0 s,
                                // 1.5 s and 2.5 s, the third key clears the string and starts a
                                // new one.
                                if (now.Ticks > m_CharSearchModeTickCount + 20000000L) //  ---- two seconds
                                {
                                    m_CharSearchModePartialString = "";
                                    m_CharSearchModeTickCount = DateTime.Now.Ticks;
                                }

                                // The new character is appended after any reset, so a reset string
                                // holds just this character.
                                m_CharSearchModePartialString += e.KeyChar.ToString();
                            }

                            {
                                if (i == null)
                                    i = TopItem;
                                int index = Columns.PositionToIndex(CharSearchDisplayColumn);
                                // Unlike single-character mode, the fourth FindText argument is
                                // false here.
                                i = FindText(m_CharSearchModePartialString, false, true, false, i, index, true, true);
                                if (i == null)
                                    SystemSounds.Beep.Play();
                                else
                                {
                                    ClearSelections();
                                    // Same selection rule as single-character mode, but it sets
                                    // FocusItem or FocusCell instead of FocusObject.
                                    if (IsItemSelection)
                                    {
                                        i.Selected = true;
                                        FocusItem = i;
                                    }
                                    else
                                    {
                                        i.Cells[index].Selected = true;
                                        FocusCell = i.Cells[index];
                                    }
                                }

                                Update();
                            }
                            break;
                        }
                    }
                }
        }

        /// <summary>
        /// Raises DragDetected to subscribers. It has no base implementation to call.
        /// </summary>
        [Description("Raises the DragDetected event.")]
        protected virtual void OnDragDetected(DragDetectedEventArgs e)
        {
            if (DragDetected != null) DragDetected(this, e);
        }

        /// <summary>
        /// Lets other classes in the assembly raise DragDetected through the virtual method.
        /// </summary>
        internal void CallDragDetected(DragDetectedEventArgs e)
        {
            this.OnDragDetected(e);
        }

        [Description("Raises the DragEnter event.")]
        protected override void OnDragEnter(DragEventArgs drgEvent)
        {
            // Entering a drag stops any pending hover expansion and edge auto-scroll from an
            // earlier drag before the base handlers run.
            m_DragDropHoverTimer.Stop();

            AutoScrollOff();

            base.OnDragEnter(drgEvent);
        }

        [Description("Raises the DragLeave event.")]
        protected override void OnDragLeave(EventArgs e)
        {
            // Leaving stops the hover timer and auto-scroll, so a drag outside the control expands
            // nothing and does not keep scrolling.
            m_DragDropHoverTimer.Stop();

            AutoScrollOff();

            base.OnDragLeave(e);
        }

        /// <summary>
        /// Static Tick handler for the drag hover timer. It finds the control through the timer's
        /// Tag. It expands the item under the last drag point if that item has collapsed children
        /// and the cell lies in the area AutoExpandArea allows.
        /// </summary>
        private static void DragDropHoverTimerEventProcessor(object myObject, EventArgs e)
        {
            System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)myObject;
            SftTree ctl = (SftTree)timer.Tag;

            // The timer is stopped first, so each hover causes at most one expansion until
            // OnDragOver restarts it.
            ctl.m_DragDropHoverTimer.Stop();

            // m_DragDropPoint is the client point stored by OnDragOver when the timer was
            // restarted.
            CellClass cell = ctl.CellFromPoint(ctl.m_DragDropPoint, false);
            if (cell == null)
                return;

            // FirstColumn accepts only the first displayed visible column, HierarchyColumn only
            // columns showing the hierarchy, and AllColumns any cell.
            switch (ctl.AutoExpandArea)
            {
                case AutoExpandAreaEnum.FirstColumn:
                {
                    if (cell.ColumnIndex != ctl.Columns.FirstDisplayedAndVisibleIndex)
                        return;
                    break;
                }

                case AutoExpandAreaEnum.HierarchyColumn:
                {
                    if (ctl.Columns[cell.ColumnIndex].ShowHierarchy == false)
                        return;
                    break;
                }

                case AutoExpandAreaEnum.AllColumns:
                {
                    break;
                }
            }

            ItemClass item = cell.OwningItem;

            // Only direct children are expanded. Already expanded items and items without children
            // are left alone.
            if (item.HasChildren)
            {
                if (item.Expanded == false)
                    item.Expand(ExpandStyleEnum.DirectOnly);
            }
        }

        /// <summary>
        /// Sets DropTarget for the cell under the pointer and raises DragOver. It then restarts the
        /// hover timer when the pointer moved, and scrolls when the pointer is in the top or bottom
        /// margin.
        /// </summary>
        [Description("Raises the DragOver event.")]
        protected override void OnDragOver(DragEventArgs drgEvent)
        {
            // The drag event gives screen coordinates. Every hit test below uses client
            // coordinates.
            Point p = base.PointToClient(new Point(drgEvent.X, drgEvent.Y));

            //  Set DropTarget
            {
                ItemClass item = null;
                CellClass cell = CellFromPoint(p, true);
                // Defaults to items so that, with no cell under the pointer, the null branch below
                // is taken.
                UsageLocationEnum usageLocation = UsageLocationEnum.items;

                if (cell != null)
                {
                    item = cell.OwningItem;
                    usageLocation = item.UsageLocation;
                }

                // In the items area the whole item becomes the drop target. In header or footer
                // rows the single cell does, and outside any cell the target is cleared.
                if (usageLocation == UsageLocationEnum.items && item != null)
                    SetDropTarget(item, false);
                else if (cell != null)
                    SetDropTarget(cell, false);
                else
                    SetDropTarget(null, false);

                // The effect is set to None before base.OnDragOver, so a DragOver handler sees it
                // and can still set its own effect.
                if (DropTarget == null)
                    drgEvent.Effect = DragDropEffects.None;
            }

            {
                var hc = new HandleCancel(this);
                base.OnDragOver(drgEvent);

                // A cancelled DragOver stops hover expansion and auto-scroll, and the timer and
                // scroll steps below are skipped.
                if (hc.Cancelled)
                {
                    m_DragDropHoverTimer.Stop();
                    AutoScrollOff();
                    return;
                }
            }

            // The hover timer restarts only when the pointer has moved. Staying on one point lets
            // it elapse and expand. A None effect or AutoExpandDragDrop off stops it.
            if (drgEvent.Effect != DragDropEffects.None && AutoExpandDragDrop)
            {
                if (p != m_DragDropPoint)
                {
                    m_DragDropHoverTimer.Stop();
                    m_DragDropPoint = p;
                    m_DragDropHoverTimer.Start();
                }
            }
            else
                m_DragDropHoverTimer.Stop();

            {
                // CombinedPanes is shrunk vertically by AutoVScrollMargin on each side. For panes
                // at Y 0 with height 300 and a margin of 10, r covers 10 to 290, so Y 5 scrolls
                // up, Y 290 or more scrolls down, and anything between gives None.
                Rectangle r = CombinedPanes;
                r.Inflate(0, -OwningControl.Dimensions.AutoVScrollMargin);
                AutoScrollDirectionEnum scrollDirection = AutoScrollDirectionEnum.None;
                if (p.Y < r.Y)
                    scrollDirection |= AutoScrollDirectionEnum.Up;
                else if (p.Y >= r.Bottom)
                    scrollDirection |= AutoScrollDirectionEnum.Down;

                // AutoScrollStart is called on every DragOver, including when the direction is
                // None.
                AutoScrollStart(scrollDirection, false);
            }
        }

        [Description("Raises the DragDrop event.")]
        protected override void OnDragDrop(DragEventArgs drgEvent)
        {
            // The hover timer and auto-scroll stop before the DragDrop handlers run.
            m_DragDropHoverTimer.Stop();
            AutoScrollOff();
            base.OnDragDrop(drgEvent);
            // DropTarget is cleared only after the base handlers return, so DragDrop handlers can
            // still read it.
            DropTarget = null;
        }

        /// <summary>
        /// Passes feedback to the base handlers unchanged.
        /// </summary>
        [Description("Raises the GiveFeedback event.")]
        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbEvent)
        {
            base.OnGiveFeedback(gfbEvent);
        }

        #region Events and event processors

        /// <summary>
        /// Raises SelectionChanged to subscribers.
        /// </summary>
        [Description("Raises the SelectionChanged event.")]
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null) SelectionChanged(this, e);
        }

        /// <summary>
        /// The event is raised only while m_fSuppressSelectionChangeEvent is zero. The focus and
        /// header/footer height wrappers below use the same field.
        /// </summary>
        internal void CallSelectionChanged(EventArgs e)
        {
            if (m_fSuppressSelectionChangeEvent == 0)
                this.OnSelectionChanged(e);
        }

        [Description("Raises the FocusObjectChanged event.")]
        protected virtual void OnFocusObjectChanged(EventArgs e)
        {
            if (FocusObjectChanged != null) FocusObjectChanged(this, e);
        }

        /// <summary>
        /// Raises FocusObjectChanged only while m_fSuppressSelectionChangeEvent is zero.
        /// </summary>
        internal void CallFocusObjectChanged(EventArgs e)
        {
            if (m_fSuppressSelectionChangeEvent == 0)
                this.OnFocusObjectChanged(e);
        }

        [Description("Raises the HeaderHeightChanged event.")]
        protected virtual void OnHeaderHeightChanged(EventArgs e)
        {
            // Subscribers are kept in the m_HeaderHeightChanged field, not a field-like event.
            if (m_HeaderHeightChanged != null) m_HeaderHeightChanged(this, e);
        }

        /// <summary>
        /// Raises HeaderHeightChanged only while m_fSuppressSelectionChangeEvent is zero.
        /// </summary>
        internal void CallHeaderHeightChanged(EventArgs e)
        {
            if (m_fSuppressSelectionChangeEvent == 0)
                this.OnHeaderHeightChanged(e);
        }

        [Description("Raises the FooterHeightChanged event.")]
        protected virtual void OnFooterHeightChanged(EventArgs e)
        {
            if (m_FooterHeightChanged != null) m_FooterHeightChanged(this, e);
        }

        /// <summary>
        /// Raises FooterHeightChanged only while m_fSuppressSelectionChangeEvent is zero.
        /// </summary>
        internal void CallFooterHeightChanged(EventArgs e)
        {
            if (m_fSuppressSelectionChangeEvent == 0)
                this.OnFooterHeightChanged(e);
        }

        /// <summary>
        /// Shows, keeps or hides the cell tooltip for the current hover object. It returns true
        /// when a tooltip is shown or left showing for the same cell. The hover object is resolved
        /// to a cell or row header, then the owning item, the ShowToolTips setting of its area and
        /// the ShowToolTip handler decide.
        /// </summary>
        private bool ShowTooltip()
        {
            {
                object hoverObject = base.HoverState.HoverObject;
                if (hoverObject == null)
                {
                    // No hover object hides the tooltip and forgets the last cell, so the next
                    // hovered cell is evaluated from scratch.
                    HideToolTip(true);
                    return false;
                }
            }

            // Editing, cell reordering and a visible scroll tip each prevent a tooltip. These
            // return early without hiding one that is already shown.
            if (IsEditingActive)
                return false;

            if (CellClass.IsReordering)
                return false;

            if (ScrollTip.HaveToolTip)
                return false;

            ItemClass item = null;
            CellBaseClass cellBase = null;
            int cellIindex = -1;

            // A hovered part is resolved to its owner, which counts only if it is a CellClass. A
            // part owned by anything else leaves cellBase null.
            if (base.HoverState.HoverObject is GenericPartClass)
            {
                GenericPartClass genericPart = base.HoverState.HoverObject as GenericPartClass;
                if (genericPart != null)
                {
                    object o = genericPart.PartOwner;
                    if (o != null)
                        cellBase = o as CellClass;
                }
            }
            else if (base.HoverState.HoverObject is CellBaseClass)
                cellBase = base.HoverState.HoverObject as CellBaseClass;

            if (cellBase == null)
            {
                HideToolTip(true);
                return false;
            }

            // Cells supply both the item and a column index. Row headers supply only the item and
            // keep index -1, which selects the row header setting below.
            if (cellBase is CellClass)
            {
                CellClass cell = cellBase as CellClass;
                item = cell.OwningItem;
                cellIindex = cell.ColumnIndex;
            }
            else if (cellBase is RowHeaderClass)
            {
                RowHeaderClass rowHeader = cellBase as RowHeaderClass;
                item = rowHeader.OwningItem;
            }

            if (item == null)
            {
                HideToolTip(true);
                return false;
            }

            // While the pointer stays on the same cell, the earlier decision stands. Paths that
            // hide with false keep m_LastToolTipCell, so a later call over that cell also returns
            // true here.
            if (m_LastToolTipCell == cellBase) // still the same item rectangle so just keep doing what we are doing
                return true;
            m_LastToolTipCell = cellBase;

            bool show = false;
            // Items use the row header or column ShowToolTips setting, and header and footer rows
            // use their collection setting. Any other location leaves show false.
            switch (item.UsageLocation)
            {
                case UsageLocationEnum.items:
                {
                    if (cellIindex < 0)
                        show = RowHeaders.ShowToolTips;
                    else
                        show = Columns[cellIindex].ShowToolTips;
                    break;
                }

                case UsageLocationEnum.header:
                {
                    show = Headers.ShowToolTips;
                    break;
                }

                case UsageLocationEnum.footer:
                {
                    show = Footers.ShowToolTips;
                    break;
                }
            }

            if (!show)
            {
                HideToolTip(false);
                return false;
            }

            {
                // Handlers get the cell's own text with the configured style, title and icon, and
                // may change them. The values read back from e are used below.
                var e = new ToolTipEventArgs(cellBase as CellClass, cellBase as RowHeaderClass, item.UsageLocation, ToolTip.Style, m_ToolTip.ToolTipTitle, m_ToolTip.ToolTipIcon, cellBase.Text);
                if (m_ShowToolTip != null) m_ShowToolTip(this, e);
                // A ShowToolTip handler suppresses the tooltip by setting an empty text.
                if (e.ToolTipText == "")
                {
                    HideToolTip(false);
                    return false;
                }

                // The best size is measured with a Graphics for the desktop window, with width
                // unlimited so the hint is the full unclipped size.
                Graphics graphics = Graphics.FromHwnd(NativeMethods.GetDesktopWindow());
                Size szHint = cellBase.BestDimensions(graphics, int.MaxValue);
                graphics.Dispose();
                Rectangle r = GetDimensions(cellBase);
                int extraVHeight = 0;
                int extraVWidth = 0;

                if (cellBase is CellClass)
                {
                    CellClass cell = cellBase as CellClass;
                    if (cell.OwningItem.UsageLocation == UsageLocationEnum.items)
                    {
                        // Set larger rectangle if grid lines are on (and thus the actual inner rectangle is smaller)
                        {
                            // The grid line style is resolved from the cell, then the column, then
                            // the control, stopping at the first non-Default value.
                            GridLinesOptStyleEnum gridlines = cell.GridLines;
                            if (gridlines == GridLinesOptStyleEnum.Default)
                                gridlines = Columns[cell.ColumnIndex].GridLines;
                            if (gridlines == GridLinesOptStyleEnum.Default)
                                gridlines = (GridLinesOptStyleEnum)this.GridLines;

                            switch (gridlines)
                            {
                                case GridLinesOptStyleEnum.Horizontal:
                                case GridLinesOptStyleEnum.Both:
                                {
                                    extraVHeight = 1;
                                    break;
                                }
                            }

                            // A vertical line is counted only when the cell does not end the left
                            // pane of a visible splitter and is not the last column of an
                            // open-ended column set.
                            if (gridlines == GridLinesOptStyleEnum.Vertical || gridlines == GridLinesOptStyleEnum.Both)
                                if (Splitter.Visible == false || cell.IsLastDisplayedAndVisibleInLeftPane == false)
                                    if (Columns.LastOpenended == false || cell.IsLastDisplayedAndVisible == false)
                                        extraVWidth = 1;
                        }
                    }
                }

                // calculate best width if tree
                if (item.UsageLocation == UsageLocationEnum.items && cellIindex >= 0 && Columns[cellIindex].ShowHierarchy)
                {
                    // In the hierarchy column, the overhead width of the cell is removed from the
                    // hint, leaving only the content width.
                    CellClass cell = (CellClass)cellBase;
                    szHint.Width -= cell.OverheadWidth;
                }

                switch (e.ToolTipStyle)
                {
                    case ToolTipAppearanceEnum.UseWindowsToolTipControl:
                    {
                        // The standard tooltip is placed at the cursor, with the cell rectangle in
                        // screen coordinates.
                        Point mousePosition = Cursor.Position;
                        mousePosition = base.PointToClient(mousePosition);
                        m_ToolTip.Show(cellBase, base.PointToScreen(mousePosition), szHint, szHint, base.RectangleToScreen(r), ToolTipAppearanceEnum.UseWindowsToolTipControl,
                            e.ToolTipIcon, e.ToolTipTitle, e.ToolTipText);
                        return true;
                    }

                    case ToolTipAppearanceEnum.ShowOnlyIfClipped:
                    {
                        // The cell rectangle is clipped to the pane it is drawn in: row headers to
                        // the left pane, cells to their own pane. That gives the visible part to
                        // compare with the best size.
                        Rectangle pane = r;
                        if (cellBase is CellClass)
                        {
                            if (((CellClass)cellBase).InLeftPane)
                                pane.Intersect(Splitter.Left.Area);
                            else
                                pane.Intersect(Splitter.Right.Area);
                        }
                        else if (cellBase is RowHeaderClass)
                            pane.Intersect(Splitter.Left.Area);

                        if (cellBase.Parts != null && cellBase.Parts.Count > 0)
                        {
                            // Shown only for cells with parts, and only when ShowAlways is set or
                            // the best size exceeds the visible part. For example, a hint 200 wide
                            // in a pane part 80 wide qualifies.
                            if (ToolTip.ShowAlways || szHint.Width > pane.Width || szHint.Height > pane.Height)
                            {
                                // For r.Height 20, extraVHeight 1 and a hint height of 16,
                                // size.Height becomes 19 and szHint.Height is raised to 20. The
                                // tooltip then covers the row's height less its grid line.
                                Size size = Size.Empty;
                                size.Height = r.Height - extraVHeight;
                                size.Width = szHint.Width - extraVWidth;

                                if (size.Height < szHint.Height - extraVHeight)
                                    size.Height = szHint.Height - extraVHeight;
                                if (size.Height > szHint.Height - extraVHeight)
                                    szHint.Height = size.Height + extraVHeight;
                                if (size.Width > szHint.Width - extraVWidth)
                                    szHint.Width = size.Width + extraVWidth;


                                // This style is placed at the cell's own top-left corner instead
                                // of the cursor, with no icon, title or text.
                                m_ToolTip.Show(cellBase, base.PointToScreen(r.Location), size, szHint, base.RectangleToScreen(r), ToolTipAppearanceEnum.ShowOnlyIfClipped,
                                    ToolTipIcon.None, string.Empty, string.Empty);
                                return true;
                            }
                        }

                        break;
                    }
                }

                // Reached when the clipped style finds no clipping or no parts.
                HideToolTip(false);
                return false;
            }

        }

        /// <summary>
        /// Hides the tooltip. With fForgetLast true it also clears the remembered cell, so the next
        /// ShowTooltip call evaluates even the same cell again.
        /// </summary>
        private void HideToolTip(bool fForgetLast)
        {
            m_ToolTip.Hide();
            if (fForgetLast)
                m_LastToolTipCell = null;
        }


        // Hides the tooltip if it no longer should be displayed
        private void UpdateToolTip()
        {
            // ShowTooltip already hides in most of its false paths. This call also covers the
            // early returns for editing, reordering and a visible scroll tip.
            if (!ShowTooltip())
                HideToolTip(false);
        }
        #endregion

        #region Timer event processors
        /// <summary>
        /// Each tick of the mouse-move timer rechecks the tooltip for the current hover object.
        /// </summary>
        private void HandleMouseMoveTimerEvent(object sender, System.EventArgs e)
        {
            UpdateToolTip();
        }

        /// <summary>
        /// Hover auto-expansion for plain mouse hover. It uses the same AutoExpandArea rules as
        /// drag hover, but applies only when AutoExpandHover is on.
        /// </summary>
        private void HandleMouseMoveHoverTimerEvent(object sender, System.EventArgs e)
        {
            if (AutoExpandHover == false)
                return;

            object o = base.HoverState.HoverObject;
            CellClass cellClass = null;

            if (o == null)
                return;

            // A hovered part counts through its owning cell. Row headers and other hover objects
            // never expand anything.
            if (o is GenericPartClass)
            {
                GenericPartClass genericPart = (GenericPartClass)o;
                if (genericPart.PartOwner is CellClass)
                    cellClass = (CellClass)genericPart.PartOwner;
            }
            else if (o is CellClass)
                cellClass = (CellClass)o;
            else
                return;

            if (cellClass == null)
                return;

            switch (AutoExpandArea)
            {
                case AutoExpandAreaEnum.FirstColumn:
                {
                    if (cellClass.ColumnIndex != Columns.FirstDisplayedAndVisibleIndex)
                        return;
                    break;
                }

                case AutoExpandAreaEnum.HierarchyColumn:
                {
                    if (Columns[cellClass.ColumnIndex].ShowHierarchy == false)
                        return;
                    break;
                }

                case AutoExpandAreaEnum.AllColumns:
                {
                    break;
                }
            }

            ItemClass item = cellClass.OwningItem;

            // Only collapsed items with children are expanded, and only one level.
            if (item.HasChildren)
            {
                if (item.Expanded == false)
                    item.Expand(ExpandStyleEnum.DirectOnly);
            }
        }
        #endregion

        #region Scrolltip
        /// <summary>
        /// Shows a tip beside the vertical scrollbar with the first displayed cell's text of the
        /// top item. It requires the scrollbar to be visible, a top item different from
        /// m_LastScrollTipItem, and ScrollTip.ShowAlways.
        /// </summary>
        private void ShowScrolltip()
        {
            if (m_sbVert.Visible == false || TopItem == null || (TopItem == m_LastScrollTipItem))
                return;

            if (TopItem.FirstDisplayedCell == null)
                return;

            if (ScrollTip.ShowAlways == false)
                return;

            string text = TopItem.FirstDisplayedCell.Text;
            var e = new ToolTipEventArgs(TopItem.FirstDisplayedCell, null, TopItem.UsageLocation, ScrollTip.Style, ScrollTip.ToolTipTitle, ScrollTip.ToolTipIcon, text);
            // A ShowScrollTip handler can change the text, title and icon, or set the text to
            // empty to hide the tip.
            if (m_ShowScrollTip != null) m_ShowScrollTip(this, e);
            if (e.ToolTipText == "")
            {
                HideScrollTip();
                return;
            }

            Point p;
            if (m_ScrollTip.Position == Alnonix.Controls.PositionEnum.Left)
            {
                Rectangle scrollRect = m_sbVert.ClientRectangle;
                // The anchor sits two thirds of the scrollbar width outside its left edge, at half
                // its height. For a width of 17, integer division gives x = -11.
                p = new Point(-((scrollRect.Width * 2) / 3), m_sbVert.ClientRectangle.Height / 2);
            }
            else
            {
                Rectangle scrollRect = m_sbVert.ClientRectangle;
                // On the right side the anchor is the width plus that offset. For a width of 17
                // that gives 17 + 11 = 28.
                p = new Point((scrollRect.Width) + ((m_sbVert.ClientRectangle.Width * 2) / 3), m_sbVert.ClientRectangle.Height / 2);
            }

            // The anchor is converted from scrollbar client coordinates to screen coordinates for
            // the tip window.
            p = m_sbVert.PointToScreen(p);
            m_ScrollTip.Show(p, ScrollTip.Style, e.ToolTipIcon, e.ToolTipTitle, e.ToolTipText);
        }

        private void HideScrollTip()
        {
            m_ScrollTip.Hide();
        }

        #endregion

        #region Cell editing
        [Description("Occurs to determine whether a cell can be reached for cell editing."), Category("Cell Editing")]
        public event EditAllowedEventHandler EditAllowed;

        [Description("Raises the EditAllowed event.")]
        protected virtual void OnEditAllowed(EditAllowedEventArgs e)
        {
            // Subscribers decide through the event arguments whether a cell can be reached for
            // editing.
            if (EditAllowed != null) EditAllowed(this, e);
        }

        /// <summary>
        /// Lets other classes in the assembly raise EditAllowed through the virtual method.
        /// </summary>
        internal void CallEditAllowed(EditAllowedEventArgs e)
        {
            this.OnEditAllowed(e);
        }

        [Description("Occurs when a cell is about to be edited and a control must be positioned over the cell for editing purposes."), Category("Cell Editing")]
        public event EditSetupEventHandler EditSetup;

        [Description("Raises the EditSetup event.")]
        protected virtual void OnEditSetup(EditSetupEventArgs e)
        {
            // Subscribers position an edit control over the cell through the event arguments.
            if (EditSetup != null) EditSetup(this, e);
        }

        /// <summary>
        /// Lets other classes in the assembly raise EditSetup through the virtual method.
        /// </summary>
        internal void CallEditSetup(EditSetupEventArgs e)
        {
            this.OnEditSetup(e);
        }
        #endregion
    }
}
