/*
 * Represents the row header cell of one item, in the core rows, the header rows or the footer
 * rows, and handles its painting, sizing and mouse interaction. Painting and mouse events both go
 * through StrategyRoutine. It works out highlight and hover state, draws the background, and lets
 * the control's shared row header renderer handle the parts before doing its own mouse-down and
 * hover handling. A left press on an enabled header registers it with the control's capture state,
 * whose callbacks then run drag detection, drag-selection with auto-scroll, and release handling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
    /// <summary>
    /// Row header cells merge only vertically. They never merge with the next cell or accept
    /// merging from the previous one, and their lower and upper merge settings come from the
    /// control's RowHeaders defaults.
    /// </summary>
    [Description
        ("An instance of the RowHeaderClass class describes " +
        "one individual row header in a SftTree/NET control.")]
    public class RowHeaderClass: CellBaseClass, IPartOwner, IOwningControl, IOwningControlBase
    {
        /// <summary>
        /// Set on mouse-down when the item is already selected, so that selection runs on release
        /// instead of at the press. Any qualifying mouse move clears it, so a drag that starts on a
        /// selected item leaves the selection unchanged on release.
        /// </summary>
        private bool m_fHandleRelease;
        /// <summary>
        /// True while this header holds the capture after a left press, which makes StrategyRoutine
        /// paint it highlighted and inflated. Mouse-up, Escape and a detected drag each clear it.
        /// </summary>
        private bool m_fCaptured;

        internal RowHeaderClass(SftTree OwningControl, ItemClass OwningItem): base(OwningControl, OwningItem) {
        }

        [Browsable(false)]
        SftTree IOwningControl.OwningControl {
            get {return (SftTree)base.OwningControl;}
        }

        /// <summary>
        /// Typed shortcut used throughout this class. The cast requires the base cell to have a
        /// SftTree owner, which the constructor takes.
        /// </summary>
        private SftTree OwningControl {
            get {return (SftTree)base.OwningControl;}
        }

        [Browsable(false)]
        AlnonixUserControl IOwningControlBase.OwningControl {
            get {return base.OwningControl;}
        }

        [Description("The owning item of the row header.")]
        internal ItemClass OwningItem {
            get {return (ItemClass)base.OwningItem;}
        }

        /// <summary>
        /// A change to any part invalidates the whole owning item, and fResize is passed along so
        /// the item can also resize.
        /// </summary>
        void IPartOwner.PartChanged(GenericPartClass gp, bool fResize) {
            OwningItem.MarkInvalidInsideOut(fResize);
        }

        /// <summary>
        /// Reports a part action to the application as an item click in the row header area,
        /// passing the part, the mouse arguments and the strategy reason.
        /// </summary>
        void IPartOwner.PartAction(GenericPartClass gp, MouseEventArgs me, StrategyReasonEnum reason) {
            ItemClickEventArgs itemclickargs;

            itemclickargs = new ItemClickEventArgs(OwningItem.UsageLocation, ItemClickAreaEnum.RowHeader, OwningItem, null, gp, me);
            OwningControl.CallItemClick(reason, itemclickargs);
        }

        /// <summary>
        /// An explicit Orientation wins. Default falls back to the default of the area the item
        /// lives in, so a header item uses Headers.OrientationDefault, and any other usage location
        /// uses the control's own default.
        /// </summary>
        OrientationEnum IPartOwner.GetOrientation() {
            OrientationOptionalEnum opt;

            opt = Orientation;
            if (opt == OrientationOptionalEnum.Default) {
                switch (OwningItem.UsageLocation) {
                    case UsageLocationEnum.items:
                        return OwningControl.OrientationDefault;
                    case UsageLocationEnum.header:
                        return OwningControl.Headers.OrientationDefault;
                    case UsageLocationEnum.footer:
                        return OwningControl.Footers.OrientationDefault;
                }
                return OwningControl.OrientationDefault;
            }

            // The cast keeps the numeric value, so each non-Default OrientationOptionalEnum value
            // is read as the OrientationEnum value with the same number.
            return (OrientationEnum)Orientation;
        }

        bool IPartOwner.GetEnabled() {
            return GetEnabled();
        }

        /// <summary>
        /// A row header counts as enabled only when the cell, its item and the control-wide
        /// RowHeaders setting are all enabled. When it is not, its text is grayed and mouse-down
        /// stops before taking the capture.
        /// </summary>
        private bool GetEnabled() {
            if (!Enabled) {
                return false;
            }
            if (!OwningItem.Enabled) {
                return false;
            }
            if (!OwningControl.RowHeaders.Enabled) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parts report selected only for core items while the control selects whole items. Header
        /// and footer row headers never report selected here, even though SetSelected can change
        /// their item's Selected flag.
        /// </summary>
        bool IPartOwner.GetSelected() {
            bool fSelected;

            fSelected = OwningItem.UsageLocation == UsageLocationEnum.items && OwningControl.IsItemSelection;
            if (fSelected) {
                return OwningItem.Selected;
            }
            return false;
        }

        /// <summary>
        /// Hot when the hover target is either the owning item or this header. StrategyRoutine
        /// stores one or the other depending on the selection mode.
        /// </summary>
        bool IPartOwner.GetHot() {
            return OwningControl.FlybyObject == OwningItem || OwningControl.FlybyObject == (object)this;
        }

        internal override OrientationEnum GetCellOrientation() {
            return ((IPartOwner)this).GetOrientation();
        }

        internal override bool GetMergeWithNext() {
            return false;
        }

        internal override bool GetMergeWithLower() {
            return OwningControl.RowHeaders.MergeWithLowerDefault;
        }

        internal override bool GetAllowMergeFromPrevious() {
            return false;
        }

        internal override bool GetAllowMergeFromUpper() {
            return OwningControl.RowHeaders.AllowMergeFromUpperDefault;
        }

        /// <summary>
        /// A core item is changed only in item selection mode, while header and footer items are
        /// always changed. In MultipleItems style a main, non-subordinate header also pushes the
        /// state down its chain of merged lower cells, so a block of three merged rows selects or
        /// clears all three items together.
        /// </summary>
        private void SetSelected(bool fSelected) {
            bool fIsItemSelection;
            RowHeaderClass rhLower;

            fIsItemSelection = OwningItem.UsageLocation != UsageLocationEnum.items || OwningControl.IsItemSelection;
            if (fIsItemSelection) {
                OwningItem.Selected = fSelected;

                if (OwningControl.SelectionStyle == SelectionStyleEnum.MultipleItems && !IsSubordinate) {
                    rhLower = LowerSubordinateCell;
                    while(rhLower != null) {
                        rhLower.OwningItem.Selected = fSelected;
                        rhLower = rhLower.LowerSubordinateCell;
                    }
                }
            }
        }

        /// <summary>
        /// Lets the control apply its normal click selection with the Ctrl and Shift states to the
        /// owning item. In MultipleItems item selection it then also selects the whole merged block
        /// below this header.
        /// </summary>
        private void HandleSelection(ItemClass item, bool fCtrlKey, bool fShiftKey) {
            bool fIsItemSelection;

            OwningControl.HandleSelection(OwningItem, null, fCtrlKey, fShiftKey);

            fIsItemSelection = OwningItem.UsageLocation != UsageLocationEnum.items || OwningControl.IsItemSelection;
            if (fIsItemSelection && OwningControl.SelectionStyle == SelectionStyleEnum.MultipleItems) {
                SetSelected(true);
            }
            else {
                OwningControl.HandleSelection(OwningItem, null, fCtrlKey, fShiftKey);
            }
        }

        /// <summary>
        /// Hover only changes the look, so the header is repainted without a resize.
        /// </summary>
        private void RowHeader_OnHoverStateChangeCallback(object HoverObject, object HoverObjectID) {
            MarkInvalidInsideOut(false);
        }

        /// <summary>
        /// Capture changes only affect highlighting, so a repaint without a resize is enough.
        /// </summary>
        internal void RowHeader_OnCaptureStateChangeCallback(object CaptureObject, object CaptureObjectID) {
            MarkInvalidInsideOut(false);
        }

        /// <summary>
        /// Capture callback while the button is held after MouseEventDown. Moves that the capture
        /// state does not count as movement are ignored. Beyond that, deferred release selection is
        /// cancelled, and the move either becomes a drag or, when clicking selects, a
        /// drag-selection across items with auto-scroll.
        /// </summary>
        internal void RowHeader_OnCaptureMouseMove(object CaptureObject, object CaptureObjectID, MouseEventArgs e) {
            DragDetectedEventArgs dragargs;
            bool fHitFlag;
            ItemClass itemHit;
            Rectangle itemRectangle;
            AutoScrollDirectionEnum fDirection;
            bool fCtrlKey, fShiftKey;

            if (!OwningControl.CaptureState.HasMoved(e.Location)) {
                return;
            }
            m_fHandleRelease = false;

            // Once the move counts as a drag, the header drops its pressed look and auto-scroll is
            // stopped before DragDetected is raised. If the handler marks the event handled, the
            // capture object is cleared.
            if (OwningControl.CaptureState.IsDrag(e.Location)) {

                m_fCaptured = false;
                MarkInvalidInsideOut(false);

                OwningControl.AutoScrollOff();

                dragargs = new DragDetectedEventArgs(ItemClickAreaEnum.RowHeader, OwningItem, this, null, CaptureObject as GenericPartClass, e);
                m_fHandleRelease = false;
                OwningControl.CallDragDetected(dragargs);
                if (dragargs.Handled) {
                    OwningControl.CaptureState.ClearCaptureObject();
                }
                return;
            }
            else if (OwningItem.UsageLocation != UsageLocationEnum.items || OwningControl.RowHeaders.SelectOnClick) {
                if (OwningControl.IsItemSelection) {
                    itemHit = OwningControl.ItemFromPoint(e.Location, true, out fHitFlag);
                    if (itemHit != OwningItem) {
                        m_fHandleRelease = false;
                    }
                    if (itemHit != null) {
                        fCtrlKey = (System.Windows.Forms.Control.ModifierKeys & Keys.Control) != 0;
                        fShiftKey = (System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != 0;
                        // Header and footer rows and single selection just select the item under
                        // the pointer. Otherwise a range is selected from the pressed item to the
                        // item under the pointer, with the combined Ctrl-or-Shift state passed
                        // along, and focus stays on the pressed item.
                        if (OwningItem.UsageLocation != UsageLocationEnum.items || OwningControl.IsSingleSelection) {
                            itemHit.RowHeader.SetSelected(true);
                        }
                        else {
                            OwningControl.SelectRangeIfNew(OwningItem, itemHit, true, fCtrlKey || fShiftKey);
                            OwningControl.FocusObject = OwningItem;
                        }
                    }

                    // The auto-scroll zone is the core item area in control coordinates, shrunk by
                    // AutoVScrollMargin at top and bottom. With a margin of 10 and an area
                    // spanning Y 0 to 300, Y 5 scrolls up, Y 295 scrolls down, and points in
                    // between pass None.
                    itemRectangle = OwningControl.m_CoreLeft.ClientRectangle;
                    itemRectangle = OwningControl.m_CoreRight.RectangleWW(OwningControl, itemRectangle);
                    itemRectangle.Inflate(0, -OwningControl.Dimensions.AutoVScrollMargin);
                    fDirection = AutoScrollDirectionEnum.None;
                    if (e.Location.Y < itemRectangle.Y) {
                        fDirection |= AutoScrollDirectionEnum.Up;
                    }
                    else if (e.Location.Y >= itemRectangle.Bottom) {
                        fDirection |= AutoScrollDirectionEnum.Down;
                    }
                    OwningControl.AutoScrollStart(fDirection, false);
                }
            }
        }

        /// <summary>
        /// Only the button that started the capture ends it. Whether the release is inside the
        /// capture rectangle, and whether the press was a double-click, are saved before the
        /// capture state is cleared.
        /// </summary>
        internal void RowHeader_OnCaptureMouseUp(object CaptureObject, object CaptureObjectID, MouseEventArgs e) {
            bool fSaveCaptureInside, fSaveCaptureDouble;

            if (e.Button == OwningControl.CaptureState.CaptureButton) {
                fSaveCaptureInside = OwningControl.CaptureState.CaptureRectangle.Contains(e.Location);
                fSaveCaptureDouble = OwningControl.CaptureState.CaptureReason == StrategyReasonEnum.MouseDouble;
                OwningControl.CaptureState.ClearCaptureObject();

                OwningControl.AutoScrollOff();

                m_fCaptured = false;

                // A press on an already selected item deferred its selection until now, unless the
                // mouse moved in between. The modifier keys are read as they are at release.
                if (m_fHandleRelease) {
                    HandleSelection(OwningItem, (System.Windows.Forms.Control.ModifierKeys & Keys.Control) != 0, (System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != 0);
                }
                // Header and footer rows act like buttons. With BounceBack behavior, or when the
                // release is outside the press rectangle, Update first flushes pending painting
                // and the pressed, selected look is removed. A click or double-click event fires
                // only for a release inside the rectangle.
                if (OwningItem.UsageLocation == UsageLocationEnum.header) {
                    if (OwningControl.Headers.Behavior == ButtonBehaviorEnum.BounceBack || !fSaveCaptureInside) {
                        OwningControl.Update();
                        SetSelected(false);
                        if (fSaveCaptureInside) {
                            if (fSaveCaptureDouble) {
                                OwningControl.CallHeaderDoubleClicked(new HeaderClickedEventArgs(this));
                            }
                            else {
                                OwningControl.CallHeaderClicked(new HeaderClickedEventArgs(this));
                            }
                        }
                    }
                }
                else if (OwningItem.UsageLocation == UsageLocationEnum.footer) {
                    if (OwningControl.Footers.Behavior == ButtonBehaviorEnum.BounceBack || !fSaveCaptureInside) {
                        OwningControl.Update();
                        SetSelected(false);
                        if (fSaveCaptureInside) {
                            if (fSaveCaptureDouble) {
                                OwningControl.CallFooterDoubleClicked(new FooterClickedEventArgs(this));
                            }
                            else {
                                OwningControl.CallFooterClicked(new FooterClickedEventArgs(this));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Escape abandons the press: the pressed-look flag is cleared and the capture object is
        /// released.
        /// </summary>
        internal void RowHeader_OnKeyDown(object CaptureObject, object CaptureObjectID, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                m_fCaptured = false;
                OwningControl.CaptureState.ClearCaptureObject();
            }
        }

        /// <summary>
        /// The left child window that shows this header, chosen by the item's area, with any
        /// location other than header or footer mapping to the core window. It converts header
        /// rectangles into control coordinates.
        /// </summary>
        internal ItemsControlClass ContainingWindow {
            get {
                switch (OwningItem.UsageLocation) {
                    case UsageLocationEnum.footer:
                        return OwningControl.m_FooterLeft;
                    case UsageLocationEnum.header:
                        return OwningControl.m_HeaderLeft;
                    case UsageLocationEnum.items:
                    default:
                        return OwningControl.m_CoreLeft;
                }
            }
        }

        /// <summary>
        /// Handles mouse-down and double-click for the whole header or for one part. The
        /// application first gets one chance per event to claim the click through ItemClick,
        /// because MouseEventHandled travels with the strategy, and a handled click ends
        /// processing. A left press selects an unselected item at once but defers an already
        /// selected one to release. Disabled headers stop after that, while enabled ones take the
        /// capture. Returns true when the event is consumed.
        /// </summary>
        private bool MouseEventDown(GenericPartClass gp, Rectangle rArea, StrategyClass strat) {
            bool fIsItemSelection;
            ItemClickEventArgs itemclickargs;
            Rectangle capturerectangle;

            if (strat.reason == StrategyReasonEnum.MouseDouble || strat.reason == StrategyReasonEnum.MouseDown) {
                if (!strat.MouseEventHandled) {
                    strat.MouseEventHandled = true;

                    itemclickargs = new ItemClickEventArgs(OwningItem.UsageLocation, ItemClickAreaEnum.RowHeader, OwningItem, null, gp, strat.evArgs);
                    OwningControl.CallItemClick(strat.reason, itemclickargs);
                    if (itemclickargs.Handled) {
                        return true;
                    }
                }

                m_fHandleRelease = false;
                if (strat.evArgs.Button == System.Windows.Forms.MouseButtons.Left) {
                    if (OwningItem.UsageLocation != UsageLocationEnum.items || OwningControl.RowHeaders.SelectOnClick) {
                        if (OwningControl.IsItemSelection) {
                            if (OwningItem.Selected) {
                                m_fHandleRelease = true;
                            }
                            else {
                                HandleSelection(OwningItem, strat.ControlKey, strat.ShiftKey);
                            }
                        }
                    }
                }

                if (!GetEnabled()) {
                    return true;
                }

                if (strat.evArgs.Button == System.Windows.Forms.MouseButtons.Left) {
                    m_fHandleRelease = false;
                    if (OwningItem.UsageLocation != UsageLocationEnum.items || OwningControl.RowHeaders.SelectOnClick) {
                        fIsItemSelection = OwningItem.UsageLocation != UsageLocationEnum.items || OwningControl.IsItemSelection;
                        if (fIsItemSelection) {
                            if (OwningItem.Selected) {
                                m_fHandleRelease = true;
                            }
                        }
                    }

                    // The capture rectangle is the header area in control coordinates, shifted
                    // horizontally by the strategy's X transform. Mouse-up later tests the release
                    // point against it.
                    capturerectangle = ContainingWindow.RectangleWW(OwningControl, rArea);
                    capturerectangle.Offset(strat.XTransform, 0);
                    // Without a part the header itself is the capture object, otherwise the part
                    // is. The move callback then hands CaptureObject to DragDetected as the part.
                    if (gp == null) {
                        OwningControl.CaptureState.RegisterCaptureObject(OwningControl, (object)this, null, strat.reason, strat.evArgs.Button, capturerectangle, OwningControl.PointToScreen(strat.evArgs.Location), null, new CaptureObject_OnMouseMoveCallback(RowHeader_OnCaptureMouseMove), new CaptureObject_OnMouseUpCallback(RowHeader_OnCaptureMouseUp), new CaptureObject_OnKeyDownCallback(RowHeader_OnKeyDown), null, null, new CaptureObject_OnStateChangeCallback(RowHeader_OnCaptureStateChangeCallback));
                    }
                    else {
                        OwningControl.CaptureState.RegisterCaptureObject(OwningControl, (object)gp, null, strat.reason, strat.evArgs.Button, capturerectangle, OwningControl.PointToScreen(strat.evArgs.Location), null, new CaptureObject_OnMouseMoveCallback(RowHeader_OnCaptureMouseMove), new CaptureObject_OnMouseUpCallback(RowHeader_OnCaptureMouseUp), new CaptureObject_OnKeyDownCallback(RowHeader_OnKeyDown), null, null, new CaptureObject_OnStateChangeCallback(RowHeader_OnCaptureStateChangeCallback));
                    }
                    // Drag points are registered only in Detect drag style.
                    if (OwningControl.DragStyle == DragStyleEnum.Detect) {
                        OwningControl.CaptureState.RegisterDragPoint();
                    }
                    m_fCaptured = true;
                    MarkInvalidInsideOut(false);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A mouse press on a part reaches this method with the part and its rectangle, and a
        /// consumed press is marked handled.
        /// </summary>
        private void RowHeader_PartsEvent(object sender, PartsEventArgs e) {
            if (MouseEventDown(e.Part, e.rPart, e.strat)) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Core rows use the RowHeaders appearance default, and header and footer rows use the
        /// Headers or Footers default instead.
        /// </summary>
        internal override BackgroundAppearanceEnum GetCellAppearance() {
            switch (OwningItem.UsageLocation) {
                case UsageLocationEnum.items:
                    break;
                case UsageLocationEnum.header:
                    return OwningControl.Headers.AppearanceDefault;
                case UsageLocationEnum.footer:
                    return OwningControl.Footers.AppearanceDefault;
            }
            return OwningControl.RowHeaders.AppearanceDefault;
        }

        /// <summary>
        /// Same area-based fallback as the appearance: Headers or Footers for those rows,
        /// RowHeaders for core rows.
        /// </summary>
        internal override SortIndicatorPositionEnum GetSortIndicatorPosition() {
            switch (OwningItem.UsageLocation) {
                case UsageLocationEnum.items:
                    break;
                case UsageLocationEnum.header:
                    return OwningControl.Headers.SortIndicatorPositionDefault;
                case UsageLocationEnum.footer:
                    return OwningControl.Footers.SortIndicatorPositionDefault;
            }
            return OwningControl.RowHeaders.SortIndicatorPositionDefault;
        }

        /// <summary>
        /// Any invalidation of this cell is widened to the whole owning item.
        /// </summary>
        internal override void InvalidateContainer(bool fResize) {
            OwningItem.MarkInvalidInsideOut(fResize);
        }

        /// <summary>
        /// For an enabled header the cell's own selected or normal color is used, falling back to
        /// the matching RowHeaders color when that is Empty. A disabled header always uses
        /// RowHeaders.GrayText.
        /// </summary>
        internal Color GetPartsFgColor(bool fSelected) {
            Color fgcolor;

            fgcolor = Color.Empty;
            if (GetEnabled()) {
                if (fgcolor.IsEmpty) {
                    fgcolor = fSelected ? ForeColorSelected :  ForeColor;
                }
                if (fgcolor.IsEmpty) {
                    fgcolor = fSelected ? OwningControl.RowHeaders.ForeColorSelected : OwningControl.RowHeaders.ForeColor;
                }
            }
            else {
                fgcolor = OwningControl.RowHeaders.GrayText;
            }
            return fgcolor;
        }

        /// <summary>
        /// Builds a paint strategy against the core left window, stores HighlightPart on it, and
        /// runs the shared StrategyRoutine.
        /// </summary>
        [Description("Paints the row header.")]
        public override void Paint(Graphics g, Rectangle rCell, bool fAlwaysVisible, GenericPartClass HighlightPart) {
            StrategyClass strat;

            strat = StrategyClass.StrategyPaint(g, OwningControl, OwningControl.m_CoreLeft, rCell);
            strat.HighlightPart = HighlightPart;
            StrategyRoutine(strat, rCell);
        }

        // ******************************************************
        // Strategy Routine
        //  All painting and other mouse actions (move, click) are implemented in a single strategy routine
        // This allows consistency between the actions and typically reduces the amount of code.
        //
        // For mouse actions the routine returns true when the action was handled. When it returns false,
        // more generic versions of these actions may be tried by the caller.
        internal bool StrategyRoutine(StrategyClass strat, Rectangle rCompleteArea) {
            bool fFocused, fIsItemSelection;
            bool fInflate, fSelected, fHighlighted;
            Rectangle rContentArea;
            RowHeaderClass rhLower;
            Color color, endcolor;
            Color fgcolor;

            // Outside this header a mouse event is declined. Inside, the hover target is recorded:
            // the item in item selection mode, otherwise the header itself. GetHot and fInflate
            // read it back.
            if (strat.IsMouseEvent) { // mouse related
                // all mouse actions are limited to the rRowHeaderArea
                if (!rCompleteArea.Contains(strat.pt)) {
                    return false;
                }
                if (OwningControl.IsItemSelection) {
                    OwningControl.FlybyObject = OwningItem;
                }
                else {
                    OwningControl.FlybyObject = this;
                }
            }

            fFocused = ((Control)OwningControl).Focused;
            fIsItemSelection = OwningItem.UsageLocation != UsageLocationEnum.items || OwningControl.IsItemSelection;
            fHighlighted = false;
            // fInflate means hovered and fHighlighted means drawn as selected. A captured press
            // forces both, otherwise the highlight follows the item's selection when
            // RowHeaders.ShowSelection is on.
            fInflate = OwningControl.FlybyObject == OwningItem || OwningControl.FlybyObject == (object)this;
            if (m_fCaptured) {
                fHighlighted = fInflate = true;
            }
            else if (fIsItemSelection && OwningControl.RowHeaders.ShowSelection) {
                fHighlighted = OwningItem.Selected;
            }

            // The main cell of a merged block paints for the whole block. With ShowSelection on it
            // is highlighted if any merged lower item is selected, and it is inflated if any of
            // them is hovered. Three merged rows with only the third selected still paint as
            // selected.
            if (fIsItemSelection && !IsSubordinate) {
                rhLower = LowerSubordinateCell;
                while (rhLower != null) {
                    if (rhLower.OwningItem.Selected && OwningControl.RowHeaders.ShowSelection) {
                        fHighlighted = true;
                    }
                    if (OwningControl.FlybyObject == rhLower.OwningItem || OwningControl.FlybyObject == (object)rhLower) {
                        fInflate = true;
                    }
                    rhLower = rhLower.LowerSubordinateCell;
                }
            }

            // A dimension query aimed at this header is answered with its area in control
            // coordinates, and nothing else runs.
            if (strat.IsDimensionCall && strat.objectDimensions == (object)this) {
                strat.rDimensions = ContainingWindow.RectangleWW(OwningControl, rCompleteArea);
                return true;
            }

            // strategy agnostic
            if (strat.reason == StrategyReasonEnum.RenderBackGround) {
                // The background color falls back from the cell to the item to RowHeaders. The
                // gradient end color comes only from the cell, and only when the cell supplies the
                // start color, otherwise it stays Empty.
                color = fHighlighted ? BackColorSelected : BackColor;
                endcolor = Color.Empty;
                if (!color.IsEmpty) {
                    endcolor = fHighlighted ? BackColorSelectedEnd : BackColorEnd;
                }
                if (color.IsEmpty) {
                    color = fHighlighted ? OwningItem.BackColorSelected : OwningItem.BackColor;
                }
                if (color.IsEmpty) {
                    color = fHighlighted ? OwningControl.RowHeaders.BackColorSelected : OwningControl.RowHeaders.BackColor;
                }
                OwningControl.Gadgets.DrawBackground(EvaluatedAppearance, SortIndicatorPosition, strat.g, rCompleteArea, GadgetUsageEnum.RowHeader, true, false, color, endcolor, GetEnabled(), fHighlighted, fInflate, SortStatus);
            }

            // figure content area
            rContentArea = OwningControl.Gadgets.GetBackgroundContent(EvaluatedAppearance, SortIndicatorPosition, strat.g, rCompleteArea, true, false, fHighlighted, fInflate);

            // Parts are drawn inside the content area left by the background gadget, in a text
            // color that depends on the highlight.
            fgcolor = GetPartsFgColor(fHighlighted);

            // attach to list of events
            StrategyEvents strategyevents = new StrategyEvents(OwningControl.m_RowHeaderRendering, new PartsEventCallback(RowHeader_PartsEvent), new HoverObject_OnStateChangeCallback(RowHeader_OnHoverStateChangeCallback), null, new CaptureObject_OnMouseMoveCallback(RowHeader_OnCaptureMouseMove), new CaptureObject_OnMouseUpCallback(RowHeader_OnCaptureMouseUp), new CaptureObject_OnKeyDownCallback(RowHeader_OnKeyDown), null, null, new CaptureObject_OnStateChangeCallback(RowHeader_OnCaptureStateChangeCallback));

            // The shared renderer goes first for every reason, including part painting and part
            // hits. Only when it declines does the header itself handle press, double-click and
            // hover.
            if (OwningControl.m_RowHeaderRendering.StrategyRoutine(strat, rCompleteArea, rContentArea, Parts, EvaluatedOrientation, fgcolor, fHighlighted)) {
                return true;
            }
            // A press elsewhere in the header is treated as a press on the header with no part.
            if (strat.reason == StrategyReasonEnum.MouseDown || strat.reason == StrategyReasonEnum.MouseDouble) {
                if (MouseEventDown(null, rCompleteArea, strat)) {
                    return true;
                }
            }
            else if (strat.reason == StrategyReasonEnum.MouseUp) {
            }
            else if (strat.reason == StrategyReasonEnum.MouseFlyBy) { // hover action
                // Registering as the hover object lets the hover callback repaint this header when
                // the hover state changes.
                OwningControl.HoverState.RegisterHoverObject(this, null, RowHeader_OnHoverStateChangeCallback);
                return true;
            }

            return false;
        }

        private bool m_WidthIgnore;
        [Description
            ("Indicates whether this row header is ignored for optimal row header width calculation.")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool WidthIgnore {
            get {
                return m_WidthIgnore;
            }
            // The setter only stores the value and does nothing when it is unchanged.
            set {
                if (m_WidthIgnore == value) {
                    return;
                }
                m_WidthIgnore = value;
            }
        }

        [Description
            ("The physical width of the row header.")]
        [Browsable(false)]
        public override int RealWidth {
            // Every row header uses the control-wide RowHeaders.Width and takes its height from
            // its item, so the width never differs per row.
            get {return OwningControl.RowHeaders.Width;}
        }

        [Description
            ("The physical height of the row header (not considering vertical cell merging).")]
        [Browsable(false)]
        public override int RealHeight {
            get {return OwningItem.RealHeight;}
        }

        /// <summary>
        /// Measures the parts at the proposed width with a height of 64000, which is large enough
        /// that nothing is clipped vertically. Parts needing 40 by 18 yield a best size of (40,
        /// 18).
        /// </summary>
        internal override Size CalcBestDimensions(Graphics g, int proposedWidth) {
            Size bestsize;
            Rectangle rCalcSize;
            Size calcsize;

            bestsize = new Size(0, 0);

            rCalcSize = new Rectangle(0, 0, proposedWidth, 64000);
            calcsize = OwningControl.m_RowHeaderRendering.CalcSize(g, rCalcSize, Parts, EvaluatedOrientation, CalcSizeEnum.Best);
            bestsize.Width += calcsize.Width;
            bestsize.Height = Math.Max(bestsize.Height, calcsize.Height);

            return bestsize;
        }

        internal override int GetPaintingCounter() {
            return OwningControl.PaintingCounter;
        }

        /// <summary>
        /// Upper and lower transitions walk the item list through Previous and Next and return that
        /// item's row header, or null at either end.
        /// </summary>
        internal override CellBaseClass TransitionToUpperCell {
            get {
                ItemClass upper;

                upper = OwningItem.Previous;
                if (upper == null) {
                    return null;
                }
                return upper.RowHeader;
            }
        }

        /// <summary>
        /// The same-level variants also return null when the neighbor sits at another tree level,
        /// as when stepping from a child up to its parent.
        /// </summary>
        internal override CellBaseClass TransitionToUpperCellSameLevel {
            get {
                ItemClass upper;

                upper = OwningItem.Previous;
                if (upper == null) {
                    return null;
                }
                if (upper.Level != OwningItem.Level) {
                    return null;
                }
                return upper.RowHeader;
            }
        }

        internal override CellBaseClass TransitionToLowerCell {
            get {
                ItemClass lower;

                lower = OwningItem.Next;
                if (lower == null) {
                    return null;
                }
                return lower.RowHeader;
            }
        }

        internal override CellBaseClass TransitionToLowerCellSameLevel {
            get {
                ItemClass lower;

                lower = OwningItem.Next;
                if (lower == null) {
                    return null;
                }
                if (lower.Level != OwningItem.Level) {
                    return null;
                }
                return lower.RowHeader;
            }
        }

        /// <summary>
        /// Typed views over the base merge links. The cast requires every merged neighbor of a row
        /// header to be a row header itself.
        /// </summary>
        [Description
            ("The cell below if the current cell merges into that cell.")]
        [Browsable(false)]
        public new RowHeaderClass LowerSubordinateCell {
            get {return (RowHeaderClass)(object)base.LowerSubordinateCell;}
        }

        [Description
            ("The main cell, if the current cell is part of the main cell due to cell merging.")]
        [Browsable(false)]
        public new RowHeaderClass MainCell {
            get {return (RowHeaderClass)(object)base.MainCell;}
        }

    }

}
