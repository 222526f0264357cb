using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alnonix.Controls;
using System.Xml.Serialization;


namespace Alnonix.SftTreeNET
{
 /// <summary>
 /// Property metadata for designers comes from ItemTypeDescriptorProvider rather than from plain
 /// reflection over this class.
 /// </summary>
 [
  TypeDescriptionProvider(typeof(ItemTypeDescriptorProvider)),
  Description("An instance of the ItemClass class describes one individual item in a SftTree/NET control.")
 ]
 public class ItemClass : IPartOwner, IOwningControl, IOwningControlBase {


  // **********************************************************************
  // Type: ItemClass
  // Purpose: This class implements one item of the control.
  // **********************************************************************


  // Member variables

  internal ItemClass m_NextInList;
  /// <summary>
  /// These are the sibling links. NextSibling and PrevSibling return them directly, and GetNextItem
  /// climbs to a parent whenever the next link is null.
  /// </summary>
  internal ItemClass m_PreviousInList;
  internal bool m_fLastExpandState;
  private SftTree m_OwningControl;
  private Color m_BackColor = Color.Empty;
  private Color m_ForeColor = Color.Empty;
  private Color m_BackColorSelected = Color.Empty;
  private Color m_ForeColorSelected = Color.Empty;
  /// <summary>
  /// Starts true, so an item counts as expanded as soon as it gains children. Expanded also
  /// requires children, and RemoveChildren sets this flag back to false.
  /// </summary>
  internal bool m_fExpanded = true;
  private bool m_EditIgnore = false;
  private bool m_WidthIgnore = false;
  private bool m_fEnabled = true;
  private int m_MinHeight = 0;
  private int m_MaxHeight = 0;
  private bool m_fSelected = false;
  /// <summary>
  /// Set at mouse down when item selection is active and the item is selected after the click. Any
  /// real mouse movement under capture clears it, and mouse-up applies the selection only if it is
  /// still set.
  /// </summary>
  private bool m_fHandleRelease = false;
  /// <summary>
  /// m_IconParts and m_IconPart hold the custom image set through Image: the part and the
  /// one-element collection that owns it. When both are null, the icon comes from
  /// GetDefaultIconPart.
  /// </summary>
  private PartsCollectionClass m_IconParts = null;
  private GenericPartClass m_IconPart = null;
  private ExpandCollapseButtonStyleEnum m_ExpandCollapseButton = ExpandCollapseButtonStyleEnum.Conditional;
  /// <summary>
  /// This is the item whose child collection holds this one. For top-level items it is the root
  /// item, which Parent and TopParent treat as no parent.
  /// </summary>
  internal ItemClass m_OwningItem = null;
  private RowHeaderClass m_RowHeader = null;
  private CellCollectionClass m_Cells = null;
  private object[] m_TagObjects = null;
  private string m_TagString = null;
  private UsageLocationEnum m_UsageLocation;
  /// <summary>
  /// PaintingCounter and LastHeight cache the result of GetHeight. The cache is used only while
  /// PaintingCounter equals the control's counter and LastHeight is not negative.
  /// </summary>
  internal int PaintingCounter = 0;
  internal int LastHeight = -1;
  /// <summary>
  /// The vertical position recorded for the row. A negative LastY or LastHeight tells
  /// InvalidateThis that the position is unknown.
  /// </summary>
  internal int LastY = 0;


  // Constructor
  internal ItemClass(SftTree owningControl, UsageLocationEnum itemUsage)
  {
   // This constructor leaves m_OwningItem null, so OwningItemList, FirstSibling and LastSibling
   // return null for such an item.
   m_OwningControl = owningControl;
   m_UsageLocation = itemUsage;
  }


  // Constructor
  internal ItemClass(SftTree owningControl, ItemClass owningItem, UsageLocationEnum itemUsage)
  {
   m_OwningControl = owningControl;
   m_OwningItem = owningItem;
   m_UsageLocation = itemUsage;
  }


  // Interface requirements

  [
   Browsable(false)
  ]
  SftTree IOwningControl.OwningControl {get {return m_OwningControl;}}


  [
   Browsable(false),
   Description("The control owning this item.")
  ]
  public SftTree OwningControl {get {return m_OwningControl;}}


  // Interface requirements

  [Browsable(false)]
  Alnonix.Controls.AlnonixUserControl IOwningControlBase.OwningControl {get {return m_OwningControl;}}


  internal ItemClass OwningItem {get {return m_OwningItem;}}


  // IPartOwner interface function
  void IPartOwner.PartChanged(GenericPartClass gp, bool fResize)
  {
   // The static counter is raised while IconParts adds a temporary default part, so the change
   // notification from that Add does not cause a repaint.
   if (m_fTemporaryPartChanged > 0)
    return;
   MarkInvalidInsideOut(fResize);
  }


  // IPartOwner interface function
  void IPartOwner.PartAction(GenericPartClass gp, MouseEventArgs me, StrategyReasonEnum reason)
  {
   // Clicks reported by a part are described as hits on the item image, with the part attached to
   // the event arguments.
   ItemClickEventArgs ea = new ItemClickEventArgs(UsageLocation, ItemClickAreaEnum.ItemImage, this, null, gp, me);
   OwningControl.CallItemClick(reason, ea);
  }


  // IPartOwner interface function
  OrientationEnum IPartOwner.GetOrientation()
  {
   return OrientationEnum.Horizontal;
  }


  // IPartOwner interface function
  bool IPartOwner.GetEnabled()
  {
   return Enabled;
  }


  // IPartOwner interface function
  bool IPartOwner.GetSelected()
  {
   // Uses the owning item's usage location rather than this item's. Parts are drawn as selected
   // only when the control uses item-level selection.
   bool fB = ((OwningItem.UsageLocation == UsageLocationEnum.items) && OwningControl.IsItemSelection);
   return (fB && Selected);
  }


  // IPartOwner interface function
  bool IPartOwner.GetHot()
  {
   // The hot state means this item is the control's current fly-by object, which
   // ItemIcon_PartsEvent sets.
   return ((UsageLocation == UsageLocationEnum.items) && OwningControl.IsItemSelection && (OwningControl.FlybyObject == this));
  }


  /// <summary>
  /// A hover change repaints only this item's span, without a resize.
  /// </summary>
  private void Item_OnHoverStateChangeCallback(object HoverObject, object HoverObjectID)
  {
   MarkInvalidInsideOut(false);
  }


  /// <summary>
  /// Registered as the capture state-change callback in MouseEvent. It repaints the item's span
  /// without a resize.
  /// </summary>
  internal void Item_OnCaptureStateChangeCallback(object CaptureObject, object CaptureObjectID)
  {
   MarkInvalidInsideOut(false);
  }


  /// <summary>
  /// Runs for every mouse move while this item or its icon part holds the capture, in one of two
  /// modes: drag detection, or selection that follows the pointer with auto scrolling.
  /// </summary>
  internal void Item_OnCaptureMouseMove(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
  {
   // Movement within the capture state's tolerance is ignored, so a pending release selection
   // stays intact.
   if (!OwningControl.CaptureState.HasMoved(e.Location))
    return;

   // Real movement cancels the deferred selection that mouse-up would otherwise apply.
   m_fHandleRelease = false;
   // Once the movement counts as a drag, auto scroll stops and DragDetected is raised, carrying
   // the icon part when the capture started on it. A handler that sets Handled ends the capture.
   if (OwningControl.CaptureState.IsDrag(e.Location))
   {
    OwningControl.AutoScrollOff();
    DragDetectedEventArgs ea;
    if (CaptureObject == m_IconPart)
     ea = new DragDetectedEventArgs(ItemClickAreaEnum.ItemImage, this, null, null, m_IconPart, e);
    else
     ea = new DragDetectedEventArgs(ItemClickAreaEnum.Item, this, null, null, null, e);
    m_fHandleRelease = false;
    OwningControl.CallDragDetected(ea);
    if (ea.Handled)
     OwningControl.CaptureState.ClearCaptureObject();
    return;
   }

   // Under item selection the selection follows the pointer. Single selection moves to the item
   // under the pointer; multiple selection extends a range from this item to it and keeps the
   // focus on this item.
   if ((UsageLocation == UsageLocationEnum.items) && OwningControl.IsItemSelection)
   {
    bool fXPastEnd;
    ItemClass item = OwningControl.ItemFromPoint(e.Location, true /* FullyCovered */, out fXPastEnd);
    if (item != this)
     m_fHandleRelease = false;
    if (item != null)
    {
     bool fControlKey = ((Control.ModifierKeys & Keys.Control) != 0);
     bool fShiftKey = ((Control.ModifierKeys & Keys.Shift) != 0);
     if (OwningControl.IsSingleSelection)
      item.Selected = true;
     else
     {
      OwningControl.SelectRangeIfNew(this, item, true /* fOnlyIfSelection */, fControlKey || fShiftKey);
      OwningControl.FocusObject = this;
     }
    }
    // The panes are shrunk by the margin at the top and bottom. With Y 0, height 200 and margin 10
    // the band is 10..190, so a pointer at y 5 scrolls up, at y 195 scrolls down, and inside the
    // band gives None.
    Rectangle rCombinedPanes = OwningControl.CombinedPanes;
    rCombinedPanes.Inflate(0, -OwningControl.Dimensions.AutoVScrollMargin);
    AutoScrollDirectionEnum autoScrollDirection = AutoScrollDirectionEnum.None;
    Point pt = e.Location;
    if (pt.Y < rCombinedPanes.Y)
     autoScrollDirection |= AutoScrollDirectionEnum.Up;
    else if (e.Location.Y >= rCombinedPanes.Bottom)
     autoScrollDirection |= AutoScrollDirectionEnum.Down;

    OwningControl.AutoScrollStart(autoScrollDirection, false);
   }
  }


  internal void Item_OnCaptureMouseUp(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
  {
   // Releases of other buttons are ignored, and the capture stays active.
   if (e.Button == OwningControl.CaptureState.CaptureButton)
   {
    OwningControl.CaptureState.ClearCaptureObject();
    OwningControl.AutoScrollOff();
    // The deferred selection runs only if the pointer never moved, using the modifier keys held at
    // release time.
    if (m_fHandleRelease)
    {
     bool fControlKey = ((Control.ModifierKeys & Keys.Control) != 0);
     bool fShiftKey = ((Control.ModifierKeys & Keys.Shift) != 0);
     OwningControl.HandleSelection(this, null, fControlKey, fShiftKey);
    }
   }
  }


  internal void Item_OnCaptureKeyDown(object CaptureObject, object CaptureObjectID, KeyEventArgs e)
  {
   // Escape ends the capture; other keys are ignored.
   if (e.KeyCode == Keys.Escape)
    OwningControl.CaptureState.ClearCaptureObject();
  }


  /// <summary>
  /// Handles mouse down and double click for the item body (gp null) or one of its icon parts. It
  /// returns true when the click was consumed, either by an ItemClick handler or by taking the
  /// mouse capture.
  /// </summary>
  private bool MouseEvent(GenericPartClass gp, Rectangle rArea, StrategyClass strat)
  {

   if ((strat.reason == StrategyReasonEnum.MouseDoubleClick) || (strat.reason == StrategyReasonEnum.MouseDown))
   {

    // First time: Call the owner routine with event description argument.

    if (!strat.MouseEventHandled)
    {
     // MouseEventHandled makes sure ItemClick is raised only once for this strategy object, even
     // if MouseEvent is reached again for the same click. A handled event stops all further
     // processing.
     strat.MouseEventHandled = true;
     ItemClickEventArgs ea;
     if (gp == null)
      ea = new ItemClickEventArgs(UsageLocation, ItemClickAreaEnum.Item, this, null, null, strat.evArgs);
     else
      ea = new ItemClickEventArgs(UsageLocation, ItemClickAreaEnum.ItemImage, this, null, gp, strat.evArgs);
     OwningControl.CallItemClick(strat.reason, ea);
     if (ea.Handled)
      return true;
    }

    // A click on an icon part always takes the mouse. A click on the body takes it only for body
    // items, and only when the selectable area is the whole item.
    bool fWantMouseOwnership = false;
    if (gp != null)
     fWantMouseOwnership = true;
    else if ((UsageLocation == UsageLocationEnum.items) && (OwningControl.SelectableArea == SelectableAreaEnum.Item))
     fWantMouseOwnership = true;
    m_fHandleRelease = false;
    // Pressing on an already selected item defers its selection to the release. Pressing on an
    // unselected item selects it now, using the click's modifier keys.
    if (fWantMouseOwnership && (strat.evArgs.Button == MouseButtons.Left))
    {
     if (Selected)
      m_fHandleRelease = true;
     else
      OwningControl.HandleSelection(this, null, strat.ControlKey, strat.ShiftKey);
    }
    // The flag is recomputed after any selection change above: release handling stays pending only
    // if item selection is active and the item is now selected.
    if (fWantMouseOwnership && (strat.evArgs.Button == MouseButtons.Left))
    {
     m_fHandleRelease = false;
     if ((UsageLocation == UsageLocationEnum.items) && OwningControl.IsItemSelection && Selected)
      m_fHandleRelease = true;
     // The capture rectangle is the clicked area converted from the pane window into the control's
     // coordinates, then shifted by the current horizontal transform.
     Rectangle rWW = HelperFunctions.RectangleWW(strat.ContainingControl, (Control)OwningControl, rArea);
     rWW.Offset(strat.XTransform, 0);
     // The part, when present, becomes the capture object. This lets Item_OnCaptureMouseMove tell
     // an image drag from an item drag.
     OwningControl.CaptureState.RegisterCaptureObject(OwningControl, (gp != null) ? (object)gp : this, null, strat.reason, strat.evArgs.Button, rWW, ((Control)OwningControl).PointToScreen(strat.evArgs.Location), null, Item_OnCaptureMouseMove, Item_OnCaptureMouseUp, Item_OnCaptureKeyDown, null, null, Item_OnCaptureStateChangeCallback);
     if (OwningControl.DragStyle == DragStyleEnum.Detect)
      OwningControl.CaptureState.RegisterDragPoint();
     return true;
    }
   }

   return false;
  }


  /// <summary>
  /// Called for events from the item's icon parts. It updates the fly-by object, then shares the
  /// click logic of MouseEvent and reports success through e.Handled.
  /// </summary>
  internal void ItemIcon_PartsEvent(object sender, PartsEventArgs e)
  {
   if ((UsageLocation == UsageLocationEnum.items) && OwningControl.IsItemSelection)
    OwningControl.FlybyObject = this;
   else
    OwningControl.FlybyObject = null;

   if (MouseEvent(e.Part, e.rPart, e.strat))
    e.Handled = true;
  }


  /// <summary>
  /// Widens yTop..yBottom to cover every item reached through merged row-header and cell chains.
  /// For example, this item at LastY 40 with height 20 gives 40..60, and a subordinate row at LastY
  /// 60 with height 20 extends it to 40..80.
  /// </summary>
  private void InvalidateThis(ref bool fResize, ref int yTop, ref int yBottom, int MinY, int MaxY)
  {
   // Starts at the main cell of a merged row header, or at the header itself, then follows the
   // subordinate cells downward so every row the header spans is included.
   RowHeaderClass currentCell = RowHeader.MainCell;
   if (currentCell == null)
    currentCell = RowHeader;
   while (currentCell != null)
   {
    ItemClass owningItem = currentCell.OwningItem;
    // A resize invalidates the cell's layout and forgets the owning item's cached height and
    // position.
    if (fResize)
    {
     currentCell.MarkInvalidOutsideIn(true);
     owningItem.LastHeight = -1;
     owningItem.LastY = -1;
    }
    // An unknown position widens the range to the whole MinY..MaxY band.
    if ((owningItem.LastY < 0) || (owningItem.LastHeight < 0))
    {
     yTop = MinY;
     yBottom = MaxY;
    }
    else
    {
     yTop = Math.Min(yTop, owningItem.LastY);
     yBottom = Math.Max(yBottom, owningItem.LastY + owningItem.LastHeight);
    }
    currentCell = currentCell.LowerSubordinateCell;
   }
   // The same walk runs for each column's cell chain.
   if (Cells != null)
   {
    for (int i = 0; i < OwningControl.Columns.Count; i++)
    {
     CellClass currentCell2 = Cells[i];
     CellClass mainCell = currentCell2.MainCell;
     if (mainCell == null)
      mainCell = currentCell2;
     while (mainCell != null)
     {
      ItemClass owningItem = mainCell.OwningItem;
      if (fResize)
      {
       mainCell.MarkInvalidOutsideIn(true);
       owningItem.LastHeight = -1;
       owningItem.LastY = -1;
      }
      if ((owningItem.LastY < 0) || (owningItem.LastHeight < 0))
      {
       yTop = MinY;
       yBottom = MaxY;
      }
      else
      {
       yTop = Math.Min(yTop, owningItem.LastY);
       yBottom = Math.Max(yBottom, owningItem.LastY + owningItem.LastHeight);
      }
      mainCell = mainCell.LowerSubordinateCell;
     }
    }
   }
  }


  /// <summary>
  /// Both overloads of MarkInvalidOutsideIn forward to MarkInvalidInsideOut; the item has no
  /// separate outer invalidation.
  /// </summary>
  internal void MarkInvalidOutsideIn(bool fResize)
  {
   MarkInvalidInsideOut(fResize);
  }


  internal void MarkInvalidOutsideIn()
  {
   MarkInvalidInsideOut(false);
  }


  internal void MarkInvalidInsideOut(bool fResize)
  {
   // Per-item invalidation is skipped while Initializing is set, as Expand, Collapse and the
   // Visible setter do around their changes.
   if (OwningControl.Initializing)
    return;
   ItemsControlClass wLeft, wRight;
   GetContainingWindows(out wLeft, out wRight);

   // Starts from the item's cached span: LastY 40 and LastHeight 20 give 40..60. MinY is the
   // larger of that top and the client top; MaxY is the client bottom.
   int yTop = LastY;
   int yBottom = yTop + LastHeight;
   InvalidateThis(ref fResize, ref yTop, ref yBottom, Math.Max(yTop, wLeft.ClientRectangle.Y), wLeft.ClientRectangle.Y + wLeft.ClientRectangle.Height);
   Rectangle rClient = wLeft.ClientRectangle;
   rClient.Y = yTop;
   // Without a resize the rectangle covers just the span. With a resize it keeps the full client
   // height starting at yTop, so the rows below, whose positions depend on this row's height, are
   // also repainted.
   if (!fResize)
    rClient.Height = yBottom - yTop;
   wLeft.MarkInvalidInsideOut(fResize, rClient);
   // A second pane, if any, gets the same vertical range.
   if (wRight != null)
   {
    rClient = wRight.ClientRectangle;
    rClient.Y = yTop;
    if (!fResize)
     rClient.Height = yBottom - yTop;
    wRight.MarkInvalidInsideOut(fResize, rClient);
   }
  }


  internal void MarkInvalidInsideOut()
  {
   MarkInvalidInsideOut(false);
  }


  /// <summary>
  /// Measures the row as the tallest qualifying cell or row header, then clamps it by the item's
  /// own limits and the control's limits.
  /// </summary>
  internal int GetHeight(Graphics g)
  {
   if ((PaintingCounter == OwningControl.PaintingCounter) && (LastHeight >= 0))
    return LastHeight;
   Graphics gContext = null;
   // Measuring outside painting uses a Graphics for the desktop window, created here and disposed
   // before returning.
   if (g == null)
    gContext = g = Graphics.FromHwnd(NativeMethods.GetDesktopWindow());
   int itemHeight = 0;
   // The row header counts only when row headers have width and the header has no lower
   // subordinate cell, the same rule used for column cells below.
   if ((OwningControl.RowHeaders.Width > 0) && (RowHeader != null) && (RowHeader.LowerSubordinateCell == null))
   {
    Size size = RowHeader.BestDimensions(g, -1);
    if (size.Height > itemHeight)
     itemHeight = size.Height;
   }
   // Only columns with RealWidth above zero are measured. If every measured cell has a lower
   // subordinate, the tallest of them is used anyway, so the row still gets a height.
   bool fAllZero = true;
   int visibleItemHeight = 0;
   for (int i = 0; i < OwningControl.Columns.Count; i++)
   {
    CellClass cell = Cells[i];
    if (cell.RealWidth > 0)
    {
     Size size = cell.BestDimensions(g, -1);
     if (visibleItemHeight < size.Height)
      visibleItemHeight = size.Height;
     if (cell.LowerSubordinateCell == null) // size of subordinate cells don't count
     {
      fAllZero = false;
      if (size.Height > itemHeight)
       itemHeight = size.Height;
     }
    }
   }
   if (fAllZero)
    itemHeight = visibleItemHeight;
   // A row with no measurable content falls back to a height of 5.
   if (itemHeight <= 0)
    itemHeight = 5;
   // The limits apply in this order: item min, item max, control min, control max, so the
   // control's limits win. Cells measuring 30 with MaxHeight 20 give 20, and a control
   // ItemMinHeight of 24 then raises it to 24.
   if (m_MinHeight > 0)
    itemHeight = Math.Max(itemHeight, m_MinHeight);
   if (m_MaxHeight > 0)
    itemHeight = Math.Min(itemHeight, m_MaxHeight);
   if (OwningControl.Dimensions.ItemMinHeight > 0)
    itemHeight = Math.Max(itemHeight, OwningControl.Dimensions.ItemMinHeight);
   if (OwningControl.Dimensions.ItemMaxHeight > 0)
    itemHeight = Math.Min(itemHeight, OwningControl.Dimensions.ItemMaxHeight);
   // Storing the counter makes later calls return LastHeight without measuring until the control's
   // PaintingCounter changes.
   PaintingCounter = OwningControl.PaintingCounter;
   LastHeight = itemHeight;
   if (gContext != null)
    gContext.Dispose();
   return itemHeight;
  }


  /// <summary>
  /// Runs the strategy on each cell of one pane in display order, within the scrolled area
  /// rRealItem. It stops at the first cell that returns true.
  /// </summary>
  internal bool HandleItemCells(StrategyClass strat, bool fLeft, Rectangle rRealItem, int itemCount)
  {
   // The left pane covers positions 0 up to Splitter.Left.Columns. The right pane starts there and
   // covers Splitter.Right.Columns positions, so the loop bound is the start plus that count.
   int columnPosStart = fLeft ? 0 : OwningControl.Splitter.Left.Columns;

   int columnPosStop = fLeft ? OwningControl.Splitter.Left.Columns : OwningControl.Splitter.Right.Columns;
   Point ptCell = new Point(0, rRealItem.Y);
   for (int i = columnPosStart; i < columnPosStart + columnPosStop; i++)
   {

    // Display positions are mapped to column indexes, so reordered columns are processed in
    // display order.
    int columnIndex = OwningControl.Columns.PositionToIndex(i);


    // Stops once the next cell would start at or past the item's right edge.
    if (ptCell.X >= rRealItem.X + rRealItem.Width)
     break;

    CellClass cell = Cells[columnIndex];
    CellClass cellForSize = cell;
    Point ptForSize = ptCell;



    // In the top row, a cell may be the lower part of a merged cell whose main cell lies in an
    // item above. That main cell is processed instead, at the offset GetMainCell reports, so the
    // merged content is handled whole.
    if (this == TopItem)
    {
     Point ptOffset = new Point(0, 0);
     CellBaseClass tempCell;
     cell.GetMainCell(ref ptOffset, out tempCell);
     if (tempCell != null)
     {
      ptForSize.Offset(ptOffset);
      cellForSize = (CellClass)tempCell;
     }
    }

    Size cellSize = cellForSize.Dimensions;

    // Zero-width cells are skipped, and so are cells ending at or before rRealItem.X, left of the
    // scrolled view. With offset 150 and widths 100 and 120, the first cell (0..100) is skipped
    // and the second (100..220) is handled.
    if (cellSize.Width > 0)
    {
     if ((ptCell.X + cellSize.Width > rRealItem.X))
     {
      Rectangle rOuter = new Rectangle(ptForSize, cellSize);
      // For mouse events, only the cell under the point is offered the strategy. Other strategies,
      // such as painting, visit every cell in view.
      if ((!strat.IsMouseEvent || rOuter.Contains(strat.pt)))
      {

       Region oldRegion = strat.g.Clip;
       // Drawing is clipped to the cell, and the previous clip is restored before the result is
       // checked.
       strat.g.SetClip(rOuter, System.Drawing.Drawing2D.CombineMode.Intersect);

       bool result = cellForSize.StrategyRoutine(strat, rOuter, itemCount, true);

       strat.g.Clip = oldRegion;

       if (result)
        return true;

      }
     }
    }

    // Advances by this row's own cell width, not the main cell's, so merging does not shift the
    // following columns.
    ptCell.X += cell.RealWidth;
   }

   // When painting leaves space to the right of the last column, a temporary cell for the position
   // after the columns fills it. For example, offset 150, width 300 and columns ending at 220 give
   // a filler from 220 to 450.
   if ((ptCell.X < rRealItem.Right) && (strat.reason == StrategyReasonEnum.Paint))
   {
    CellClass cell = new CellClass(OwningControl, this, columnPosStart + columnPosStop, true);
    Rectangle rOuter = new Rectangle(ptCell.X, rRealItem.Top, rRealItem.Width - (ptCell.X - rRealItem.X), rRealItem.Height);
    if ((!strat.IsMouseEvent || rOuter.Contains(strat.pt)))
    {

     Region oldRegion = strat.g.Clip;
     strat.g.SetClip(rOuter, System.Drawing.Drawing2D.CombineMode.Intersect);

     bool result = cell.StrategyRoutine(strat, rOuter, itemCount, true);

     strat.g.Clip = oldRegion;

     if (result)
      return true;
    }
   }

   return false;
  }


  /// <summary>
  /// Maps the pane's scrolled column layout onto the item's rectangle. With rItemCells.X 20 and
  /// offset 150, XTransform is -130, so a cell at scrolled x 150 is drawn at 20 and a click at 25
  /// becomes 155.
  /// </summary>
  internal bool StrategyRoutine_Item(StrategyClass strat, Rectangle rItemCells, int itemCount)
  {
   ItemsControlClass wLeft, wRight;
   GetContainingWindows(out wLeft, out wRight);
   bool fLeft = (strat.ContainingControl == wLeft);
   int horizontalOffset = fLeft ? OwningControl.HorizontalOffset : OwningControl.HorizontalOffsetRight;
   Rectangle rRealItem = new Rectangle(horizontalOffset, rItemCells.Y, rItemCells.Width, rItemCells.Height);
   int XTransform = strat.XTransform;
   Matrix matrix = strat.g.Transform;
   strat.XTransform = rItemCells.X - horizontalOffset;
   strat.g.TranslateTransform(strat.XTransform, 0);
   int x = strat.pt.X;
   strat.pt.X -= strat.XTransform;
   bool result = HandleItemCells(strat, fLeft, rRealItem, itemCount);
   // The caller's point, XTransform and graphics transform are restored, so the next item starts
   // from the same state.
   strat.pt.X = x;
   strat.XTransform = XTransform;
   strat.g.Transform = matrix;
   return result;
  }


  /// <summary>
  /// A dimension query for this item returns its rectangle at once. Otherwise the cells get the
  /// first chance, then the item handles clicks and hit tests that fall inside its own rectangle.
  /// </summary>
  internal bool StrategyRoutine(StrategyClass strat, Rectangle rItem, int itemCount)
  {


   if (strat.IsDimensionCall && (strat.objectDimensions == this))
   {
    strat.rDimensions = rItem;
    return true;
   }



   if (StrategyRoutine_Item(strat, rItem, itemCount))
    return true;



   // Remaining strategies apply to the item itself.
   if (!rItem.Contains(strat.pt))
    return false;


   if ((strat.reason == StrategyReasonEnum.MouseDoubleClick) || (strat.reason == StrategyReasonEnum.MouseDown))
   {
    if (MouseEvent(null, rItem, strat))
     return true;
   }

   // A hit test registers the item as the hover object, so a hover change repaints it through
   // Item_OnHoverStateChangeCallback.
   if (strat.reason == StrategyReasonEnum.HitTest)
   {
    OwningControl.HoverState.RegisterHoverObject(this, null, Item_OnHoverStateChangeCallback);
    return true;
   }



   // If the strategy was not handled so far, stop the StrategyEnumeration
   // and return false.
   return false;
  }


  internal void TurnRadioButtonOff(int ColIndex)
  {
   Cells[ColIndex].TurnRadioButtonOff();
  }


  // Properties

  [
   DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
   Description("The item's cell collection."),
   Browsable(false)
  ]
  public CellCollectionClass Cells
  {
   // Created on first access with one cell per current column, which is why ShouldSerializeCells
   // checks the field rather than the property.
   get {
        if (m_Cells == null)
        {
         m_Cells = new CellCollectionClass(OwningControl, this);
         m_Cells.Count = OwningControl.Columns.Count;
        }
        return m_Cells;
       }
  }

  private bool ShouldSerializeCells()
  {
   return (m_Cells != null);
  }


  [
   Description("Removes this item.")
  ]
  [
   Usage(UsageLocationEnum.items)
  ]
  public void Remove()
  {
   // A top-level item is removed from the root item's list. A parent left without children has
   // them cleared through _CreateChildren = false.
   if (UsageLocation != UsageLocationEnum.items)
    throw new ControlException("Can't use this method with header or footer items.");
   ItemClass owningItem = this.OwningItem;
   owningItem.Children.Remove(this);
   if (!owningItem.HasChildren)
    owningItem._CreateChildren = false;
  }


  [
   Description("The parent item of the item."),
   Browsable(false)
  ]
  public ItemClass Parent
  {
   // Items owned directly by the root report no parent, so top-level items return null.
   get {
        ItemClass parent = null;
        if (m_OwningItem != RootItem)
         parent = m_OwningItem;
        return parent;
       }
  }


  [
   Description("The item's top-most parent item. "),
   Browsable(false)
  ]
  public ItemClass TopParent
  {
   // Climbs the owners until the next one is the root; a top-level item returns itself.
   get {
        ItemClass retItem;
        ItemClass currItem;
        retItem = currItem = this;
        while (currItem.m_OwningItem != RootItem)
        {
         currItem = currItem.m_OwningItem;
         retItem = currItem;
        }
        return retItem;
       }
  }


  [
   Usage(UsageLocationEnum.items),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
   Description("The dependent items of the this item."),
   Browsable(false)
  ]
  public ItemCollectionClass Children
  {
   get {
        // Header and footer rows have children only on the control's header or footer parent;
        // other such rows return null. Body items return null until _CreateChildren or Add creates
        // the collection.
        if ((UsageLocation == UsageLocationEnum.header) && (this != OwningControl.m_HeaderParent))
         return null;
        else if ((UsageLocation == UsageLocationEnum.footer) && (this != OwningControl.m_FooterParent))
         return null;
        return m_ChildItems;
       }
  }

  private ItemCollectionClass m_ChildItems = null;

  [
   EditorBrowsable(EditorBrowsableState.Never),
   Browsable(false),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
  ]
  public bool _CreateChildren
  {
   // Reports whether a child collection exists. Setting true creates an empty collection once and
   // repaints; setting false goes through RemoveChildren.
   get {
        return (m_ChildItems != null);
       }
   set {
        if (value)
        {
         if (m_ChildItems == null)
         {
          m_ChildItems = new ItemCollectionClass(OwningControl, this);
          MarkInvalidInsideOut(false);
         }
        }
        else
        {
         RemoveChildren();
        }
       }
  }

  private bool ShouldSerializeChildren()
  {
   return (m_ChildItems != null);
  }


  [
   Description("Removes the item's dependents.")
  ]
  public void RemoveChildren()
  {
   if (UsageLocation != UsageLocationEnum.items)
    throw new ControlException("Can't use this method with header or footer items.");
   // Clearing the flag means children added later start hidden until Expand is called.
   if (HasChildren)
    Children.Clear();
   m_fExpanded = false;
  }


  [
   Usage(UsageLocationEnum.items),
   Description("Indicates whether this item has dependents."),
   Browsable(false)
  ]
  public bool HasChildren
  {
   get {
        // A missing collection and an empty one both count as no children.
        if (m_ChildItems == null)
         return false;
        else
         return (Children.Count > 0);
       }
  }


  [
   Usage(UsageLocationEnum.items),
   Description("The number of immediate dependents of this item."),
   Browsable(false)
  ]
  public int DirectChildCount
  {
   get {
        if (!HasChildren)
         return 0;
        else
         return (Children.Count);
       }
  }


  [
   Usage(UsageLocationEnum.items),
   Description("The number of all dependents of this item."),
   Browsable(false)
  ]
  public int TotalChildCount
  {
   get {
        if (!HasChildren)
         return 0;
        else
         return (Children.TotalItems);
       }
  }


  [
   Usage(UsageLocationEnum.items),
   Description("The total number of immediate and indirect dependents that are visible."),
   Browsable(false)
  ]
  public int TotalVisibleCount
  {
   get {
        // Hidden items and leaves count 0; otherwise the collection supplies the count of its
        // visible items.
        if (!Visible)
         return 0;
        if (!HasChildren)
         return 0;
        ItemCollectionClass temp = Children;
        return (temp.VisibleItems);
       }
  }


  internal ItemCollectionClass OwningItemList()
  {
   // Null only for items built without an owning item; top-level items use the root item's
   // collection.
   if (m_OwningItem == null)
    return null;
   return m_OwningItem.Children;
  }


  [
   Description("The item's first sibling item."),
   Browsable(false)
  ]
  public ItemClass FirstSibling
  {
   get {
        ItemCollectionClass upperList = OwningItemList();
        if (upperList == null)
         return null;
        // The first entry of the owning list, which may be this item itself. Null when the list is
        // absent or empty.
        int ix = 0;
        if (ix >= upperList.Count)
         return null;
        return upperList[ix];
       }
  }

 
  [
   Description("The item's next sibling item."),
   Browsable(false)
  ]
  public ItemClass NextSibling
  {
   get {
        return m_NextInList;
       }
  }


  [
   Description("The item's previous sibling item."),
   Browsable(false)
  ]
  public ItemClass PrevSibling
  {
   get {
        return m_PreviousInList;
       }
  }


  [
   Description("The item's last sibling item. "),
   Browsable(false)
  ]
  public ItemClass LastSibling
  {
   get {
        ItemCollectionClass upperList = OwningItemList();
        if (upperList == null)
         return null;
        // The last entry of the owning list, or null when the list is absent or empty.
        int ix = upperList.Count - 1;
        if (ix < 0)
         return null;
        return upperList[ix];
       }
  }


  [
   Description("The item's first dependent."),
   Browsable(false)
  ]
  public ItemClass FirstChild
  {
   get {
        if (!HasChildren)
         return null;
        return Children[0];
       }
  }


  [
   Description("The item's last dependent. "),
   Browsable(false)
  ]
  public ItemClass LastChild
  {
   get {
        if (!HasChildren)
         return null;
        return Children[Children.Count - 1];
       }
  }
 

  [
   Description("The item's last direct or indirect dependent."),
   Browsable(false)
  ]
  public ItemClass LastDependent
  {
   get {
        // Follows the last child downward until it reaches a leaf. For A with children A1 and A2,
        // where A2 has A2a, the result is A2a; an item without children returns null.
        ItemClass item = this;
        ItemClass lastChild = null;
        while (item != null)
        {
         if (!item.HasChildren)
          break;
         ItemClass temp = item.Children.Last;
         lastChild = temp;
         item = temp;
        }
        return lastChild;
       }
  }


  /// <summary>
  /// Pre-order successor. It is the first child when there are children (and, for VisibleOnly, the
  /// item's flag is expanded); otherwise it is the next sibling of this item or of the nearest
  /// ancestor that has one. After the last item the result is null.
  /// </summary>
  internal ItemClass GetNextItem(bool VisibleOnly)
  {
   // A hidden item under VisibleOnly moves on to the next sibling of its nearest visible ancestor,
   // skipping the collapsed branch.
   if (!Visible)
   {
    if (VisibleOnly)
    {
     ItemClass previous = GetPreviousItem(true);
     if (previous == null)
      return null;
     return previous.NextSibling;
    }
   }

   if (HasChildren && ((!VisibleOnly) || (m_fExpanded)))
    return Children.First;
   else
   {
    ItemClass item = this;
    ItemClass next = NextSibling;
    while (next == null)
    {
     ItemClass parent = item.Parent;
     if (parent == null)
      return null;
     item = parent;
     next = parent.NextSibling;
    }
    return next;
   }
  }


  /// <summary>
  /// With VisibleOnly, a hidden item returns its nearest visible ancestor. Otherwise the predecessor is the deepest
  /// last descendant of the previous sibling, stopping at collapsed items when VisibleOnly is set,
  /// or the parent when there is no previous sibling.
  /// </summary>
  internal ItemClass GetPreviousItem(bool VisibleOnly)
  {
   if (!Visible && VisibleOnly)
   {
    ItemClass item = this;
    while (true)
    {
     ItemClass p = item.Parent;
     if (p == null)
      return null;
     if (p.Visible)
      return p;
     item = p;
    }
   }
   ItemClass previous = PrevSibling;

   // With no previous sibling the parent comes first; a top-level item without one returns null.
   if (previous == null)
   {
    ItemClass parent = Parent;
    if (parent == null)
     return null;
    else
     return parent;
   }

   else
   {
    // Descends through last children. If previous sibling A is expanded and its last child A2 is a
    // leaf, the result is A2; under VisibleOnly a collapsed A is returned itself.
    ItemClass item = previous;
    while (true)
    {
     if (!item.HasChildren)
      return item;
     if (VisibleOnly && (!item.m_fExpanded))
      return item;
     item = item.LastChild;
    }
   }
  }


  [
   Browsable(false),
   Description("The next item (visible or hidden).")
  ]
  public ItemClass Next
  {
   get {
        return GetNextItem(false);
       }
  }


  [
   Browsable(false),
   Description("The next visible item.")
  ]
  public ItemClass NextVisible
  {
   get {
        return GetNextItem(true);
       }
  }


  [
   Description("The previous item (visible or hidden)."),
   Browsable(false)
  ]
  public ItemClass Previous
  {
   get {
        return GetPreviousItem(false);
       }
  }


  [
   Browsable(false),
   Description("The previous visible item.")
  ]
  public ItemClass PreviousVisible
  {
   get {
        return GetPreviousItem(true);
       }
  }


  [
   Browsable(false),
   Usage(UsageLocationEnum.items),
   Description("The item's level number.")
  ]
  public int Level
  {
   // Counts ancestors up to the root: top-level items are level 0 and their children level 1.
   get {
        int iLevel = -1;
        for (ItemClass item = this; item != null; item = item.Parent)
        {
         ++iLevel;
        }
        return iLevel;
       }
  }


  [
   Browsable(false),
   Description("The physical height of the item.")
  ]
  public int RealHeight
  {
   // Uses the GetHeight cache, or measures with a temporary desktop Graphics.
   get {
        return GetHeight(null);
       }
  }


  [
   Category("Layout"),
   Description("Indicates whether this item is visible."),
   Usage(UsageLocationEnum.items),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
  ]
  public bool Visible
  {
   // An item is visible when every ancestor is expanded; top-level items have no parent and are
   // always visible.
   get {
        for (ItemClass item = Parent; item != null; item = item.Parent)
        {
         if (!item.Expanded)
          return false;
        }
        return true;
       }
   set {
        if (value == Visible)
         return;
        // Initializing suppresses per-item invalidation while ancestors change. Showing the item
        // expands each collapsed ancestor with Simple style; hiding it collapses the direct parent
        // and all the expansions below it.
        OwningControl.Initializing = true;
        if (value)
        {
         for (ItemClass item = Parent; item != null; item = item.Parent)
         {
          if (!item.Expanded)
           item.Expand(ExpandStyleEnum.Simple);
         }
        }
        else
        {
         ItemClass parent = Parent;
         if (parent != null)
          parent.Collapse(CollapseStyleEnum.All);
        }
        OwningControl.Initializing = false;
       }
  }


  [
   Description("Indicates whether this item is expanded."),
   Browsable(false),
   Category("Layout"),
   Usage(UsageLocationEnum.items)
  ]
  public bool Expanded
  {
   get {
        // Requires both the flag and actual children, so an item without children never reports
        // expanded.
        return (m_fExpanded && HasChildren);
       }
  }


  [
   Browsable(false),
   Description("The index of the item.")
  ]
  public int VisibleIndex
  {
   // Counts the visible rows before this item, level by level up to the root. With root children A
   // (expanded, with A1 and A2) and B, for B ix 1 becomes 0, nIndex goes to 1, then 2, then 4 if
   // A's visible count is 2, and the result is 3; for A the result is 1 - 1 = 0.
   get {
        if (!Visible)
         return -1;
        int nIndex = 0;
        ItemClass topItem = RootItem;
        ItemClass item = this;
        while ((item != null) && (item != topItem))
        {
         ItemCollectionClass upperList = item.OwningItemList();
         if (upperList == null)
          return -1;
         int ix = upperList.IndexOf(item);
         if (ix < 0)
          return 0;
         // Each level adds 1 for the item's own slot, then 1 plus the visible descendants for each
         // earlier sibling; the final -1 removes this item's own slot.
         --ix;
         ++nIndex;
         if (ix >= 0)
         {
          nIndex += ix + 1;
          for (; ix >= 0; --ix)
          {
           ItemClass item3 = upperList[ix];
           nIndex += item3.TotalVisibleCount;
          }
         }
         item = upperList.OwningItem;
        }
        return (nIndex - 1);
       }
  }


  [
   Browsable(false),
   Description("Application-specific data."),
   DefaultValue(null)
  ]
  public object[] TagObjects
  {
   get {
        return m_TagObjects;
       }
   set {
        m_TagObjects = value;
       }
  }

  private bool ShouldSerializeTagObjects()
  {
   return (TagObjects != null);
  }


  [
   Browsable(false),
   Description("Application-specific data."),
   DefaultValue(null),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
  ]
  public object TagObject
  {
   get {
        // TagObject is slot 0 of TagObjects. Setting it creates a one-element array only when none
        // exists; otherwise it overwrites the first entry and keeps the rest.
        if ((m_TagObjects == null) || (m_TagObjects.Length == 0))
         return null;
        return m_TagObjects[0];
       }
   set {
        if ((m_TagObjects == null) || (m_TagObjects.Length == 0))
         m_TagObjects = new object[1];
        m_TagObjects[0] = value;
       }
  }


  [
   Category("Data"),
   Description("An application-specific string."),
   DefaultValue(null)
  ]
  public string TagString
  {
   get {
        return m_TagString;
       }
   set {
        if (m_TagString == value)
         return;
        m_TagString = value;
       }
  }


  [
   Category("Behavior"),
   Description("Indicates whether the cells in this item are ignored for cell editing. "),
   Usage(UsageLocationEnum.items),
   DefaultValue(false)
  ]
  public bool EditIgnore
  {
   get {
        return m_EditIgnore;
       }
   set {
        // Only body items accept this flag; header and footer rows throw.
        if (UsageLocation != UsageLocationEnum.items)
         throw new ControlException("Can't use this property with header or footer items.");
        m_EditIgnore = value;
       }
  }


  [
   Category("Behavior"),
   Description("Indicates whether cells and the row header in this item are ignored for optimal column width calculation."),
   DefaultValue(false)
  ]
  public bool WidthIgnore
  {
   get {
        return m_WidthIgnore;
       }
   set {
        m_WidthIgnore = value;
       }
  }


  [
   Category("Behavior"),
   Description("Indicates whether this item is enabled."),
   DefaultValue(true)
  ]
  public bool Enabled
  {
   get {
        return m_fEnabled;
       }
   set {
        if (m_fEnabled == value)
         return;
        m_fEnabled = value;
        MarkInvalidInsideOut(false);
       }
  }


  [
   Description("Expands the item so its dependents become visible.")
  ]
  public void Expand(ExpandStyleEnum Style)
  {
   if (UsageLocation != UsageLocationEnum.items)
    throw new ControlException("Can't use this method with header or footer items.");

   // m_fExpanded defaults to true, so an item that gained children without RemoveChildren having
   // run is already flagged and Expand returns here without raising ItemExpanded.
   if (m_fExpanded)
    return;

   // A collapsed flag on an item without children is an error.
   if (!HasChildren)
    throw new ControlException("This item doesn't have any child items - Expand failed.");

   // Initializing is set around the change, so the invalidation below and the children's own
   // updates skip their per-item repaints.
   OwningControl.Initializing = true;
   m_fExpanded = true;
   Children.ExpandingParent();

   MarkInvalidInsideOut(true);

   // All expands every descendant. DirectOnly collapses the children so only direct dependents
   // show. RestoreLast reapplies the saved states. Simple matches no case and leaves the children
   // as they were.
   switch (Style)
   {
    case ExpandStyleEnum.All:
            if (Children != null)
             Children.Expand(ExpandStyleEnum.All);
            break;
    case ExpandStyleEnum.DirectOnly:
            if (Children != null)
             Children.Collapse(CollapseStyleEnum.All);
            break;
    case ExpandStyleEnum.RestoreLast:
            if (Children != null)
             Children.RestoreLastExpandState();
            break;
   }

   OwningControl.Initializing = false;

   OwningControl.UpdateVerticalScrollbar();
   OwningControl.CallItemExpanded(new ItemExpandedEventArgs(this));
  }


  [
   Description("Collapses the item so its dependents are hidden.")
  ]
  public void Collapse(CollapseStyleEnum Style)
  {
   if (UsageLocation != UsageLocationEnum.items)
    throw new ControlException("Can't use this method with header or footer items.");

   if (!m_fExpanded)
    return;

   if (!HasChildren)
    throw new ControlException("This item doesn't have any child items - Collapse failed.");

   OwningControl.Initializing = true;

   // SaveCurrent records the children's expand states before collapsing them, so a later Expand
   // with RestoreLast can bring them back. Any other style except All leaves the descendants'
   // states untouched.
   switch (Style)
   {
    case CollapseStyleEnum.All:
            if (Children != null)
             Children.Collapse(CollapseStyleEnum.All);
            break;
    case CollapseStyleEnum.SaveCurrent:
            Children.SaveExpandState();
            if (Children != null)
             Children.Collapse(CollapseStyleEnum.All);
            break;
   }

   // The children are notified and the flag is cleared only after the descendants are handled; the
   // ItemCollapsed event comes last.
   Children.CollapsingParent();
   m_fExpanded = false;
   OwningControl.Initializing = false;
   OwningControl.CallItemCollapsed(new ItemCollapsedEventArgs(this));
  }


  [
   Category("Appearance"),
   Description("The expand/collapse button style."),
   Usage(UsageLocationEnum.items),
   DefaultValue(ExpandCollapseButtonStyleEnum.Conditional)
  ]
  public ExpandCollapseButtonStyleEnum ExpandCollapseButton
  {
   get {
        return m_ExpandCollapseButton;
       }
   set {
        if (UsageLocation != UsageLocationEnum.items)
         throw new ControlException("Can't use this property with header or footer items.");
        if (m_ExpandCollapseButton == value)
         return;
        m_ExpandCollapseButton = value;
        MarkInvalidInsideOut(false);
       }
  }


  [
   Category("Appearance"),
   Description("The item image displayed in this item."),
   Usage(UsageLocationEnum.items),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
   Editor(typeof(ImageEditor), typeof(UITypeEditor))
  ]
  public Image Image
  {
   get {
        // Returns only an image set through this property; the default icon chosen by
        // GetDefaultIconPart is not returned.
        ImagePartClass ip = (ImagePartClass)m_IconPart;
        if (ip == null)
         return null;
        return ip.Image;
       }
   set {
        if (UsageLocation != UsageLocationEnum.items)
         throw new ControlException("Can't use this property with header or footer items.");
        // Setting replaces any previous custom part. Null leaves none, so IconPart falls back to
        // the default icon.
        m_IconParts = null;
        m_IconPart = null;
        if (value != null)
        {
         m_IconPart = new ImagePartClass(value);
         m_IconParts = new PartsCollectionClass(this);
         m_IconParts.Add(m_IconPart);
        }
       }
  }


  internal Alnonix.Controls.GenericPartClass GetDefaultIconPart()
  {
   Image image = null;
   // The expanded image wins when the item is expanded. Otherwise Hide uses the leaf image, Show
   // uses the expandable image even without children, and Conditional picks by HasChildren. A
   // missing control image gives null.
   if (Expanded)
   {
    image = OwningControl.ItemExpandedImage;
   }
   else
   {
    switch (ExpandCollapseButton)
    {
     case ExpandCollapseButtonStyleEnum.Hide:
             image = OwningControl.ItemLeafImage;
             break;
     case ExpandCollapseButtonStyleEnum.Conditional:
     default:
             if (HasChildren)
              image = OwningControl.ItemExpandableImage;
             else
              image = OwningControl.ItemLeafImage;
             break;
     case ExpandCollapseButtonStyleEnum.Show:
             image = OwningControl.ItemExpandableImage;
             break;
    }
   }
   if (image == null)
    return null;
   // A new part is built on every call, so each caller gets its own object.
   Alnonix.Controls.ImagePartClass ip = new Alnonix.Controls.ImagePartClass(image);
   return ip;
  }


  [
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
  ]
  internal Alnonix.Controls.GenericPartClass IconPart
  {
   get {
        if (m_IconPart != null)
         return m_IconPart;
        return GetDefaultIconPart();
       }
  }

  private bool ShouldSerializeIconPart()
  {
   return (IconPart != null);
  }


  [
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
  ]
  internal Alnonix.Controls.PartsCollectionClass IconParts
  {
   get {
        if (m_IconParts != null)
         return m_IconParts;
        Alnonix.Controls.GenericPartClass ip = GetDefaultIconPart();
        if (ip == null)
         return null;
        Alnonix.Controls.PartsCollectionClass pc = new Alnonix.Controls.PartsCollectionClass(this);
        // Adding a part to a collection owned by this item reports a change back through
        // PartChanged. The counter suppresses that report, and because it is static it does so for
        // every item during the Add.
        ++m_fTemporaryPartChanged;
        pc.Add(ip);
        --m_fTemporaryPartChanged;
        return pc;
       }
  }


  /// <summary>
  /// Shared by all items; nonzero only while IconParts builds its temporary collection.
  /// </summary>
  static int m_fTemporaryPartChanged = 0;


  [
   Category("Layout"),
   Description("The minimum height of this item."),
   DefaultValue(0)
  ]
  public int MinHeight
  {
   get {
        return m_MinHeight;
       }
   set {
        // Zero means no limit and negative values throw. A change invalidates with resize, because
        // the row height can change.
        if (value < 0)
         throw new ArgumentOutOfRangeException();
        if (m_MinHeight == value)
         return;
        m_MinHeight = value;
        MarkInvalidInsideOut(true);
       }
  }


  [
   Category("Layout"),
   Description("The maximum height of this item."),
   DefaultValue(0)
  ]
  public int MaxHeight
  {
   get {
        return m_MaxHeight;
       }
   set {
        // Zero means no limit and negative values throw, as for MinHeight. GetHeight applies this
        // limit before the control's minimum.
        if (value < 0)
         throw new ArgumentOutOfRangeException();
        if (m_MaxHeight == value)
         return;
        m_MaxHeight = value;
        MarkInvalidInsideOut(true);
       }
  }


  [
   Category("Appearance"),
   Description("The background color of the item's cells."),
   DefaultValue(typeof(Color), "")
  ]
  public Color BackColor
  {
   get {
        return m_BackColor;
       }
   set {
        // Color.Empty means unset. Changes repaint without resizing, and ShouldSerializeBackColor
        // keeps unset colors out of designer code; the other colors follow the same pattern.
        if (m_BackColor == value)
         return;
        m_BackColor = value;
        MarkInvalidInsideOut(false);
       }
  }

  private bool ShouldSerializeBackColor()
  {
   return (BackColor != Color.Empty);
  }


  [
   Category("Appearance"),
   Description("The foreground color of the item's cells."),
   DefaultValue(typeof(Color), "")
  ]
  public Color ForeColor
  {
   get {
        return m_ForeColor;
       }
   set {
        if (m_ForeColor == value)
         return;
        m_ForeColor = value;
        MarkInvalidInsideOut(false);
       }
  }

  private bool ShouldSerializeForeColor()
  {
   return (ForeColor != Color.Empty);
  }


  [
   Category("Appearance"),
   Description("The background color of the item's cells, if the item is selected."),
   DefaultValue(typeof(Color), "")
  ]
  public Color BackColorSelected
  {
   get {
        return m_BackColorSelected;
       }
   set {
        if (m_BackColorSelected == value)
         return;
        m_BackColorSelected = value;
        MarkInvalidInsideOut(false);
       }
  }

  private bool ShouldSerializeBackColorSelected()
  {
   return (BackColorSelected != Color.Empty);
  }


  [
   Category("Appearance"),
   Description("The foreground color of the item's cells, if the item is selected."),
   DefaultValue(typeof(Color), "")
  ]
  public Color ForeColorSelected
  {
   get {
        return m_ForeColorSelected;
       }
   set {
        if (m_ForeColorSelected == value)
         return;
        m_ForeColorSelected = value;
        MarkInvalidInsideOut(false);
       }
  }

  private bool ShouldSerializeForeColorSelected()
  {
   return (ForeColorSelected != Color.Empty);
  }


  [
   Browsable(false),
   Description("Indicates whether this item is selected."),
   Usage(UsageLocationEnum.items),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
  ]
  public bool Selected
  {
   get {
        return m_fSelected;
       }
   set {
        if (m_fSelected == value)
         return;
        // Branches on the owning item's usage location. Body items go through the control's
        // selection list and raise SelectionChanged. Header and footer rows clear the other
        // selections in their area first.
        if (OwningItem.UsageLocation == UsageLocationEnum.items)
        {
         if (value)
          OwningControl.AddItemSelection(this);
         else
          OwningControl.RemoveItemSelection(this);
         // Under single item selection, the selected item also takes the focus.
         if (value && OwningControl.IsItemSelection && OwningControl.IsSingleSelection)
          OwningControl.FocusObject = this;
         _SetSelection(value);
         OwningControl.CallSelectionChanged(new EventArgs());
        }
        else if (OwningItem.UsageLocation == UsageLocationEnum.header)
        {
         OwningControl.Headers.ClearSelections();
         m_fSelected = value;
         MarkInvalidInsideOut(false);
        }
        else if (OwningItem.UsageLocation == UsageLocationEnum.footer)
        {
         OwningControl.Footers.ClearSelections();
         m_fSelected = value;
         MarkInvalidInsideOut(false);
        }
       }
  }


  /// <summary>
  /// Sets the flag and repaints. Unlike Selected, it neither updates the control's selection list
  /// nor raises SelectionChanged.
  /// </summary>
  internal void _SetSelection(bool fOn)
  {
   m_fSelected = fOn;
   MarkInvalidInsideOut(false);
  }


  [
   Description("Vertically scrolls the item into view so it is displayed in the tree control's client area.")
  ]
  public void ScrollIntoView()
  {
   if (UsageLocation != UsageLocationEnum.items)
    return;
   // With no top item yet, this item becomes the top one.
   if (OwningControl.TopItem == null)
   {
    OwningControl.TopItem = this;
    return;
   }
   if (UsageLocation != UsageLocationEnum.items)
    throw new ControlException("Can't use this method with header or footer items.");
   int iOldIndex = OwningControl.TopItem.VisibleIndex;
   int ix = this.VisibleIndex;
   // An item above or at the current top becomes the new top; an item below it is placed at the
   // bottom through SetBottomItem.
   if (ix < iOldIndex)
   {
    OwningControl.TopItem = this;
    return;
   }
   if (ix == iOldIndex)
   {
    OwningControl.TopItem = this;
    return;
   }
   OwningControl.SetBottomItem(this, true);
  }


  [
   Browsable(false),
   Description("The item's row header."),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
  ]
  public RowHeaderClass RowHeader
  {
   get {
        // Created on first access, like Cells.
        if (m_RowHeader == null)
         m_RowHeader = new RowHeaderClass(OwningControl, this);
        return m_RowHeader;
       }
  }


  [
   Browsable(false),
   Description("The first cell in the item's cell collection.")
  ]
  public CellClass FirstCell
  {
   get {
        // Cells is created on demand with one cell per column, so these return null only when
        // there are no columns.
        if (Cells.Count <= 0)
         return null;
        return Cells[0];
       }
  }


  [
   Browsable(false),
   Description("The last cell in the item's cell collection.")
  ]
  public CellClass LastCell
  {
   get {
        if (Cells.Count <= 0)
         return null;
        return Cells[Cells.Count - 1];
       }
  }


  [
   Browsable(false),
   Description("The first displayed cell in the item's cell collection.")
  ]
  public CellClass FirstDisplayedCell
  {
   get {
        if (Cells.Count <= 0)
         return null;
        // The index comes from the column collection, so the first cell in display order is
        // returned, which need not be Cells[0].
        return Cells[OwningControl.Columns.FirstDisplayedAndVisibleIndex];
       }
  }


  [
   Browsable(false),
   Description("The last displayed cell in the item's cell collection.")
  ]
  public CellClass LastDisplayedCell
  {
   get {
        if (Cells.Count <= 0)
         return null;
        return Cells[OwningControl.Columns.LastDisplayedAndVisibleIndex];
       }
  }
  

  [Browsable(false)]
  public UsageLocationEnum UsageLocation {get {return m_UsageLocation;}}


  internal void GetContainingWindows(out ItemsControlClass wLeft, out ItemsControlClass wRight)
  {
   // Windows, top item and root are looked up per usage location, so header, footer and body rows
   // each use their own pane windows and root item.
   SftTree.GetContainingWindows(OwningControl, UsageLocation, out wLeft, out wRight);
  }


  internal ItemClass TopItem
  {
   get {
        return SftTree.GetTopItem(OwningControl, UsageLocation);
       }
  }


  internal ItemClass RootItem
  {
   get {
        return SftTree.GetRootItem(OwningControl, UsageLocation);
       }
  }


  [
   Description("Adds a new dependent to the current item. The new item is added as the last dependent. ")
  ]
  public ItemClass Add()
  {
   // Ensures this item has a child collection, then appends the new item as the last child.
   _CreateChildren = true;
   return Children.Add();
  }


  internal void Add(ItemClass item)
  {
   _CreateChildren = true;
   Children.Add(item);
  }


  [
   Description("Adds a new dependent to the current item. The new item is added as the last dependent. ")
  ]
  public ItemClass Add(string[] CellTexts)
  {
   _CreateChildren = true;
   return Children.Add(CellTexts);
  }


  [
   Description("Adds a new dependent to the current item. The new item is added as the last dependent. ")
  ]
  public ItemClass Add(string CellText)
  {
   _CreateChildren = true;
   return Children.Add(CellText);
  }


  [
   Description("Inserts a new item as the first sibling of this item.")
  ]
  public ItemClass InsertFirst()
  {
   // Siblings live in the parent's collection, or the root's for top-level items. _CreateChildren
   // is set on this item, which gives it an empty child collection if it had none.
   ItemClass previous = (Parent == null) ? RootItem : Parent;
   _CreateChildren = true;
   return previous.Children.InsertFirst(this);
  }


  internal ItemClass InsertFirst(ItemClass item)
  {
   ItemClass previous = (Parent == null) ? RootItem : Parent;
   _CreateChildren = true;
   return previous.Children.InsertFirst(item);
  }


  [
   Description("Inserts a new item as the last sibling of this item.")
  ]
  public ItemClass InsertLast()
  {
   ItemClass previous = (Parent == null) ? RootItem : Parent;
   _CreateChildren = true;
   return previous.Children.InsertLast(this);
  }


  internal ItemClass InsertLast(ItemClass item)
  {
   ItemClass previous = (Parent == null) ? RootItem : Parent;
   _CreateChildren = true;
   return previous.Children.InsertLast(item);
  }


  [
   Description("Inserts a new item as the next sibling of this item.")
  ]
  public ItemClass InsertAfter()
  {
   ItemClass previous = (Parent == null) ? RootItem : Parent;
   _CreateChildren = true;
   return previous.Children.InsertAfter(this);
  }


  internal void InsertAfter(ItemClass item)
  {
   ItemClass previous = (Parent == null) ? RootItem : Parent;
   _CreateChildren = true;
   previous.Children.InsertAfter(this, item);
  }


  [
   Description("Inserts a new item as the previous sibling of this item.")
  ]
  public ItemClass InsertBefore()
  {
   ItemClass previous = (Parent == null) ? RootItem : Parent;
   _CreateChildren = true;
   return previous.Children.InsertBefore(this);
  }


  internal void InsertBefore(ItemClass item)
  {
   ItemClass previous = (Parent == null) ? RootItem : Parent;
   _CreateChildren = true;
   previous.Children.InsertBefore(this, item);
  }

 }

}
