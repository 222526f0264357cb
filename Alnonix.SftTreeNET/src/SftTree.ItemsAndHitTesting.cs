/*
 * Scrolls, sizes and hit-tests the item panes of the multi-column tree control. Horizontal
 * scrolling keeps one offset for the left pane and one for the right pane, and the right pane
 * exists only while the splitter is visible. Vertical scrolling is driven by the top item.
 * Changing the top item or a horizontal offset either shifts the pane's existing pixels with
 * ManagedScrollWindow and repaints only the exposed strip, or falls back to a full repaint through
 * MarkInvalidOutsideIn. The pixel shift for vertical scrolling relies on m_PaintingCounter, which
 * is bumped on every top-item change so that item positions recorded by an earlier paint are no
 * longer trusted. Hit testing converts points from this control's client coordinates, through
 * screen coordinates, into each pane's client coordinates. Left pane comes first. Appearance and
 * layout setters return early when the value is unchanged; otherwise they invalidate or relayout
 * and then raise a property-change notification.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Security;
using Alnonix.Controls;
using ContextMenu = System.Windows.Forms.ContextMenu;
using MenuItem = System.Windows.Forms.MenuItem;

namespace Alnonix.SftTreeNET
{
    /// <summary>
    /// This class represents the <see cref="SftTree">SftTree</see>/NET control, a multi-column tree control for Windows Forms.
    /// </summary>
    public partial class SftTree : AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl
    {
        /// <summary>
        /// Recomputes range, step sizes, position, visibility and enabled state of both horizontal
        /// scroll bars from the current extents and offsets. It does nothing while the control is
        /// initializing. Child windows are repositioned only when a bar's visibility actually
        /// changed.
        /// </summary>
        internal void UpdateHorizontalScrollbars()
        {
            if (Initializing)
                return;

            // The Hidden style hides and disables both bars and returns before any range is
            // touched, so no relayout happens on this path.
            if (ScrollbarHorizontal == ScrollStyleEnum.Hidden)
            {
                m_sbHorzL.Visible = false;
                m_sbHorzL.Enabled = false;
                m_sbHorzR.Visible = false;
                m_sbHorzR.Enabled = false;
                return;
            }

            bool fRedrawNeeded = false;

            bool fShowLeft = true;

            bool fLeftEnabled = true;

            // The usable width of the left pane excludes the row headers. For example, with a 300
            // pixel bar, 40 pixel row headers and an extent of 250, the extent fits into 260
            // pixels, so the bar is disabled, and under Conditional it is also hidden.
            if (HorizontalExtent <= m_sbHorzL.ClientRectangle.Width - RowHeaders.Width)
            {
                fLeftEnabled = false;
                if (ScrollbarHorizontal == ScrollStyleEnum.Conditional)
                    fShowLeft = false;
            }

            // Steps are a tenth and a third of the usable width. Math.Max keeps them from going
            // negative when the row headers are wider than the bar.
            m_sbHorzL.SmallChange = Math.Max(0, (m_sbHorzL.ClientRectangle.Width - RowHeaders.Width) / 10);
            m_sbHorzL.LargeChange = Math.Max(0, (m_sbHorzL.ClientRectangle.Width - RowHeaders.Width) / 3);
            m_sbHorzL.Minimum = 0;
            // A WinForms scroll bar only lets the user reach Maximum - LargeChange + 1, so
            // LargeChange is added back here. Example: extent 1000, usable width 260, LargeChange
            // 86 gives Maximum 826, and the thumb can reach 741.
            m_sbHorzL.Maximum = Math.Max(0, HorizontalExtent - (m_sbHorzL.ClientRectangle.Width - RowHeaders.Width - m_sbHorzL.LargeChange));
            // Clamping to Maximum keeps a stored offset that exceeds a range that has since shrunk
            // from making the Value assignment throw.
            m_sbHorzL.Value = Math.Min(HorizontalOffset, m_sbHorzL.Maximum);

            bool fShowRight = true;

            bool fRightEnabled = true;

            // Without a visible splitter there is no right pane, so its bar is hidden and disabled
            // whatever the scroll style is.
            if (!Splitter.Visible)
            {
                fRightEnabled = false;
                fShowRight = false;
            }
            else if (HorizontalExtentRight <= m_sbHorzR.ClientRectangle.Width)
            {
                fRightEnabled = false;
                if (ScrollbarHorizontal == ScrollStyleEnum.Conditional)
                    fShowRight = false;
            }

            // The right pane has no row headers, so its steps and range use the bar's full client
            // width.
            m_sbHorzR.SmallChange = m_sbHorzR.ClientRectangle.Width / 10;
            m_sbHorzR.LargeChange = m_sbHorzR.ClientRectangle.Width / 3;
            m_sbHorzR.Minimum = 0;
            m_sbHorzR.Maximum = Math.Max(0, HorizontalExtentRight - (m_sbHorzR.ClientRectangle.Width - m_sbHorzR.LargeChange));
            m_sbHorzR.Value = Math.Min(HorizontalOffsetRight, m_sbHorzR.Maximum);

            // With the splitter visible, the two bars are shown or hidden together. A bar shown
            // only to match the other stays disabled, because its enabled flag was computed
            // separately above.
            if (Splitter.Visible)
            {
                if (fShowLeft || fShowRight)
                    fShowLeft = fShowRight = true;
            }

            // Only a change of visibility counts as a layout change. The enabled state also
            // follows the control's own Enabled property, so a disabled control disables both
            // bars.
            if (m_sbHorzL.Visible != fShowLeft)
            {
                m_sbHorzL.Visible = fShowLeft;
                fRedrawNeeded = true;
            }
            m_sbHorzL.Enabled = Enabled && fLeftEnabled;

            if (m_sbHorzR.Visible != fShowRight)
            {
                m_sbHorzR.Visible = fShowRight;
                fRedrawNeeded = true;
            }
            m_sbHorzR.Enabled = Enabled && fRightEnabled;

            // Repositioning happens once, after both bars have been updated, so the layout sees
            // their final visibility.
            if (fRedrawNeeded)
                RepositionChildWindows();
        }
        
        /// <summary>
        /// Makes newItem the top item. When a small pixel shift is possible, it scrolls
        /// m_CoreLeft's existing pixels; otherwise it repaints everything. The shift is only
        /// attempted with optimized, smooth rendering, two non-null items, and no splitter, since
        /// only the left core pane is scrolled here. The old top item must also have been painted
        /// in the current painting pass, so that its recorded LastY is current.
        /// </summary>
        internal void UpdateTopItem(ItemClass newItem)
        {
            int scrollY = 0;
            bool fUpdate = false;
            var oldItem = m_TopItem;

            /* See if we can optimize this. */
            if (OptimizedRendering && SmoothScroll && oldItem != null && newItem != null && !Splitter.Visible && oldItem.PaintingCounter == m_PaintingCounter)
            {
                int oldIndex = oldItem.VisibleIndex;
                int newIndex = newItem.VisibleIndex;
                // fUpdate is set when the two items are at most three visible rows apart, and it
                // then adds an extra flag bit to the ManagedScrollWindow call.
                fUpdate = Math.Abs(oldIndex - newIndex) <= 3;
                int delta = (newIndex < oldIndex) ? -1 : 1;
                // Equal indexes fall into this branch as well. The shift uses the LastY positions
                // recorded during painting, and only if the new top item was also painted in this
                // pass; otherwise scrollY stays 0 and a full repaint follows. Example: old LastY 0
                // and new LastY 54 give -54, moving the content up 54 pixels.
                if (delta > 0)
                {
                    /* Scrolling down. */
                    if (newItem.PaintingCounter == m_PaintingCounter)
                    {
                        scrollY = oldItem.LastY - newItem.LastY;
                    }
                }
                else
                {
                    /* Scrolling up. */
                    if (Math.Abs(oldIndex - newIndex) < 20)
                    {
                        var item = oldItem;
                        for (int index = oldIndex; index != newIndex; index += delta)
                        {
                            item = (delta > 0) ? item.NextVisible : item.PreviousVisible;
                            scrollY += item.RealHeight;
                        }
                    }
                }
            }

            // A full repaint is needed when no shift was computed or when the shift is at least as
            // tall as the pane, because none of the old pixels would remain visible. The counter
            // is still bumped so that positions from the previous pass are treated as stale.
            if (scrollY == 0 || Math.Abs(scrollY) >= m_CoreLeft.ClientRectangle.Height)
            {
                /* Force invalidation for full repaint. */
                m_TopItem = newItem;
                m_PaintingCounter++;
                UpdateVerticalScrollbar();
                MarkInvalidOutsideIn();
                return;
            }

            /* Scroll content. */
            m_CoreLeft.Update();
            // The top item and the painting counter change before the shift, so paints triggered
            // by the scroll draw the new layout.
            m_TopItem = newItem;
            m_PaintingCounter++;
            var rcInvalid = Rectangle.Empty;
            var rcUpdate = Rectangle.Empty;
            // The strip exposed by the shift comes back in rcUpdate and is invalidated, so only
            // that strip is repainted with the new rows.
            NativeMethods.ManagedScrollWindow(m_CoreLeft.Handle, 0, scrollY, m_CoreLeft.ClientRectangle, rcInvalid, null, ref rcUpdate, (fUpdate ? 16 : 0) | 2, 100);
            if (!rcUpdate.IsEmpty)
                m_CoreLeft.Invalidate(rcUpdate);

            /* Update vertical scroll bar. */
            UpdateVerticalScrollbar();
        }

        /// <summary>
        /// Clamps the requested offset for the given pane and stores it. It then either repaints
        /// fully or shifts the pane's pixels, and finally raises HorizontalOffsetChanged for that
        /// pane. oldOffset comes from the caller and is only used to size the shift; it is never
        /// stored.
        /// </summary>
        private void UpdateHorizontalOffset(ItemsControlClass core, int oldOffset, int newOffset)
        {
            int scrollX = 0;
            bool fUpdate = false;

            /* Clip the new offset to the extents. */
            if (core.LeftPane)
                newOffset = Math.Min(newOffset, HorizontalExtent - (m_CoreLeft.ClientRectangle.Width - OwningControl.RowHeaders.Width));
            else
                newOffset = Math.Min(newOffset, HorizontalExtentRight - m_CoreRight.ClientRectangle.Width);
            // The upper clamp comes first, so when the extent is narrower than the pane the result
            // goes negative and is then raised to 0. Example: extent 200 and usable width 260 give
            // -60, which becomes 0.
            newOffset = Math.Max(0, newOffset);

            /* See if we can optimize this. */
            if (OptimizedRendering && SmoothScroll)
            {
                // A positive scrollX means the offset shrank and the content moves right. For
                // example, old offset 100 and new offset 40 give a shift of 60 pixels. When the
                // optimization is off, scrollX stays 0 and a full repaint follows.
                scrollX = oldOffset - newOffset;
            }

            // The full-repaint path also covers initialization and shifts at least as wide as the
            // pane, where no old pixels would remain.
            if (Initializing || scrollX == 0 || Math.Abs(scrollX) >= core.ClientRectangle.Width)
            {
                /* Force invalidation for full repaint. */
                if (core.LeftPane)
                    m_HorizontalOffset = newOffset;
                else
                    m_HorizontalOffsetRight = newOffset;
                // The offset is stored before invalidating and updating the bars, so
                // UpdateHorizontalScrollbars copies the new offset into the bar's Value.
                MarkInvalidOutsideIn();
                UpdateHorizontalScrollbars();
            }
            else
            {
                /* Scroll content. */
                core.Update();

                /* don't scroll the row headers */
                var rcUpdate = Rectangle.Empty;
                // In the left pane, the row-header strip is cut out of the scroll rectangle, so
                // the headers stay in place while the cells move beneath them.
                var rcScroll = core.ClientRectangle;
                if (core.LeftPane)
                {
                    rcScroll.X += RowHeaders.Width;
                    rcScroll.Width -= RowHeaders.Width;
                    m_HorizontalOffset = newOffset;
                }
                else
                {
                    m_HorizontalOffsetRight = newOffset;
                }
                  
                // rcScroll serves as both the scroll and the clip rectangle, so nothing outside
                // the cell area is moved or overwritten.
                NativeMethods.ManagedScrollWindow(core.Handle, scrollX, 0, rcScroll, rcScroll, null, ref rcUpdate, (fUpdate ? 16 : 0) | 2, 100);
                if (!rcUpdate.IsEmpty)
                    core.Invalidate(rcUpdate);

                // Header and footer are separate windows that the pixel shift does not move, so
                // they are invalidated to redraw their columns at the new offset. The right-hand
                // ones exist only while the splitter is visible.
                m_HeaderLeft.MarkInvalidOutsideIn(false);
                m_FooterLeft.MarkInvalidOutsideIn(false);
                if (Splitter.Visible)
                {
                    m_HeaderRight.MarkInvalidOutsideIn(false);
                    m_FooterRight.MarkInvalidOutsideIn(false);
                }

                /* Update horizontal scroll bar. */
                UpdateHorizontalScrollbars();
            }

            /* Announce the new offset. */
            CallHorizontalOffsetChanged(new HorizontalOffsetChangedEventArgs(core.LeftPane));
        }
        
        /// <summary>
        /// Width of one indentation level: the largest of LevelIndent; the button width plus the
        /// minimum margin on both sides, when buttons are shown; and the image area plus its before
        /// and after padding, once any item image has been recorded. Example: LevelIndent 16 and a
        /// 9 pixel button with 4 pixel margins give 17.
        /// </summary>
        internal int CalcHierarchyWidthOneLevel()
        {
            int width = Dimensions.LevelIndent;
            if (ShowExpandCollapseButtons != ShowExpandCollapseButtonsEnum.None)
            {
                Size sz = Buttons.GetSize(ButtonLook);
                width = Math.Max(width, sz.Width + 2 * Dimensions.MinimumAroundButton);
            }
            Size areaImage = ItemImageArea;
            if (areaImage.Width > 0)
                width = Math.Max(width, Dimensions.BeforeIconPart + ItemImageArea.Width + Dimensions.AfterIconPart);

            return width;
        }

        /// <summary>
        /// Total indentation before an item's content at the given level. Tree lines on all levels,
        /// or visible buttons, reserve one extra level slot for the root. Example: level 2 with a
        /// 17 pixel level gives 51 in that case and 34 otherwise.
        /// </summary>
        internal int CalcHierarchyWidth(int level)
        {
            if (TreeLineStyle == TreeLineStyleEnum.AllLevels || ShowExpandCollapseButtons != ShowExpandCollapseButtonsEnum.None)
                return (level + 1) * CalcHierarchyWidthOneLevel();
            else
                return level * CalcHierarchyWidthOneLevel();
        }

        /// <summary>
        /// For header and footer, the first item is the first child of the matching hidden parent,
        /// or null when that area is empty. Any other usage value also yields null.
        /// </summary>
        internal static ItemClass GetTopItem(SftTree OwningControl, UsageLocationEnum itemUsage)
        {
            ItemClass topItem = null;
            switch (itemUsage)
            {
                case UsageLocationEnum.items:
                    topItem = OwningControl.TopItem;
                    break;

                case UsageLocationEnum.header:
                    if (OwningControl.m_HeaderParent.HasChildren)
                        topItem = OwningControl.m_HeaderParent.Children[0];
                    break;

                case UsageLocationEnum.footer:
                    if (OwningControl.m_FooterParent.HasChildren)
                        topItem = OwningControl.m_FooterParent.Children[0];
                    break;
            }
            return topItem;
        }

        /// <summary>
        /// Returns the hidden parent whose children are the top-level items of the requested area,
        /// or null for any other usage value.
        /// </summary>
        internal static ItemClass GetRootItem(SftTree OwningControl, UsageLocationEnum itemUsage)
        {
            ItemClass rootItem = null;
            switch (itemUsage)
            {
                case UsageLocationEnum.items:
                    rootItem = OwningControl.m_RootLevelParent;
                    break;

                case UsageLocationEnum.header:
                    rootItem = OwningControl.m_HeaderParent;
                    break;

                case UsageLocationEnum.footer:
                    rootItem = OwningControl.m_FooterParent;
                    break;
            }
            return rootItem;
        }

        /// <summary>
        /// The left window is always assigned. The right window is null unless the splitter is
        /// visible. Every usage other than header and footer maps to the core item panes.
        /// </summary>
        internal static void GetContainingWindows(SftTree OwningControl, UsageLocationEnum itemUsage, out ItemsControlClass wLeft, out ItemsControlClass wRight)
        {
            bool fSplitter = OwningControl.Splitter.Visible;
            switch (itemUsage)
            {
                case UsageLocationEnum.footer:
                    wLeft = OwningControl.m_FooterLeft;
                    wRight = fSplitter ? OwningControl.m_FooterRight : null;
                    break;

                case UsageLocationEnum.header:
                    wLeft = OwningControl.m_HeaderLeft;
                    wRight = fSplitter ? OwningControl.m_HeaderRight : null;
                    break;

                default:
                    wLeft = OwningControl.m_CoreLeft;
                    wRight = fSplitter ? OwningControl.m_CoreRight : null;
                    break;
            }
        }

        /// <summary>
        /// The first item displayed in the tree control's client area.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The first item displayed in the tree control's client area.")]
        public ItemClass TopItem
        {
            get
            {
                return m_TopItem;
            }
            // null is accepted only when there are no items. Assigning the current item returns
            // before any scroll or event. The scroll happens before TopItemChanged, so handlers
            // see the new position.
            set
            {
                if (value == null && m_RootLevelParent.HasChildren)
                    throw new ArgumentNullException();
                else if (m_TopItem == value)
                    return;
                UpdateTopItem(value);
                CallTopItemChanged(new EventArgs());

                NotifyPropertyChanged("TopItem");
            }
        }

        /// <summary>
        /// Walks upward from the given item, collecting rows while they fit, to find the top item
        /// that places the given item at the bottom of the pane. With fUseTop, the walk stops when
        /// it reaches the current top item. Example with a 100 pixel pane and 20 pixel rows: the
        /// new top is the fourth row above, so five rows fill the pane.
        /// </summary>
        internal void SetBottomItem(ItemClass BottomItem, bool fUseTop)
        {
            var newTopItem = BottomItem;

            // find the heights of each item starting with the last on until 
            // the client height runs out 
            int avail = m_CoreLeft.ClientRectangle.Height - BottomItem.RealHeight;
            for (ItemClass item = BottomItem.PreviousVisible; item != null; )
            {
                if (avail < item.RealHeight) break;
                newTopItem = item;
                if (fUseTop && (newTopItem == TopItem)) break;
                item = item.PreviousVisible;
                if (item != null)
                    avail -= item.RealHeight;
            }
            // set the first item to display as the top item 
            TopItem = newTopItem;
        }

        /// <summary>
        /// The last item displayed in the tree control's client area.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The last item displayed in the tree control's client area.")]
        public ItemClass BottomItem
        {
            // Adds rows from the top while they fit completely and returns the last one that did.
            // If even the top row is taller than the pane, the top row itself is returned.
            // Example: a 100 pixel pane with 30 pixel rows fits three rows, and the fourth needs
            // 30 with only 10 left, so the third row is returned.
            get
            {
                if (TopItem == null)
                    return null;

                ItemClass item = TopItem;
                ItemClass lastItem = item;
                for (int height = m_CoreLeft.ClientRectangle.Height; item != null; item = item.NextVisible)
                {
                    int itemHeight = item.RealHeight;
                    if (itemHeight > height)
                        break;

                    height -= itemHeight;
                    lastItem = item;
                }

                return lastItem;
            }
            // The item must belong to an item collection in use by a control. The pane is then
            // scrolled without the fUseTop limit.
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                if (value.OwningControl == null)
                    throw new ControlException("This item is not part of an item collection that is in use in the control.");

                SetBottomItem(value, false);
                NotifyPropertyChanged("BottomItem");
            }
        }

        /// <summary>
        /// The last item displayed in the tree control's client area, that is only partially visible.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The last item displayed in the tree control's client area, that is only partially visible.")]
        public ItemClass BottomItemPartial
        {
            // Returns the row cut off by the bottom edge. It returns null when the rows end
            // exactly at the edge or when items run out first. Example: with a 100 pixel pane, 30
            // pixel rows return the fourth row, while 25 pixel rows fill the pane exactly and
            // return null.
            get
            {
                if (TopItem == null)
                    return null;

                ItemClass lastItem = null;
                int height = m_CoreLeft.ClientRectangle.Height;
                ItemClass item = TopItem;
                while (height > 0)
                {
                    if (item == null)
                        return null;
                    
                    int itemHeight = item.RealHeight;
                    if (itemHeight > height)
                    {
                        lastItem = item;
                        break;
                    }
                    height -= itemHeight;
                    item = item.NextVisible;
                }
                return lastItem;
            }
        }

        /// <summary>
        /// The first item in the control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The first item in the control.")]
        public ItemClass FirstItem
        {
            get
            {
                // The first child of the hidden root parent, or null when the tree is empty.
                return m_RootLevelParent.HasChildren ? m_RootLevelParent.Children[0] : null; 
            }
        }

        /// <summary>
        /// The last item in the control on level 0.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The last item in the control on level 0.")]
        public ItemClass LastItem
        {
            get
            {
                return m_RootLevelParent.HasChildren ? m_RootLevelParent.Children[m_RootLevelParent.Children.Count - 1] : null;
            }
        }

        /// <summary>
        /// The last visible item in the control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The last visible item in the control.")]
        public ItemClass LastVisibleItem
        {
            // Descends through the last child for as long as it is expanded and has children,
            // which yields the last row in display order. The result is null for an empty tree.
            get
            {
                ItemClass lastItem = LastItem;
                while (lastItem != null && lastItem.HasChildren && lastItem.Expanded)
                {
                    lastItem = lastItem.Children.Last;
                }
                return lastItem;
            }
        }

        /// <summary>
        /// The total items in the control, on all levels.
        /// </summary>
        [Browsable(false)]
        [Description("The total items in the control, on all levels.")]
        public int TotalItems
        {
            get
            {
                return m_RootLevelParent.TotalChildCount; 
            }
        }

        /// <summary>
        /// The total number of visible items in the control, on all levels.
        /// </summary>
        [Browsable(false)]
        [Description("The total number of visible items in the control, on all levels.")]
        public int VisibleItems
        {
            get
            {
                return m_RootLevelParent.TotalVisibleCount;
            }
        }

        /// <summary>
        /// The item collection of the control.
        /// </summary>
        [Category("Misc")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor(typeof(PropertyEditor),typeof(UITypeEditor))]
        [Description("The item collection of the control.")]
        public ItemCollectionClass ItemCollection
        {
            get
            {
                // The root's _CreateChildren flag is set on every access, before its children are
                // returned.
                m_RootLevelParent._CreateChildren = true;
                return m_RootLevelParent.Children;
            }
        }

        /// <summary>
        /// The item given an index of visible items.
        /// </summary>
        /// <returns>The item given an index of visible items.</returns>
        [Description("The item given an index of visible items.")]
        public ItemClass FromVisibleIndex(int VisItemIndex)
        {
            // Counts visible rows from a zero-based index and uses each item's visible-child count
            // to skip whole subtrees. It descends into an item only when the target lies inside
            // that item's subtree, and it returns null for an empty tree. Example: A has two
            // visible children, followed by B. Index 3 skips A's subtree and returns B, while
            // index 2 enters A and returns its second child.
            ItemCollectionClass ic = m_RootLevelParent.Children;
            int i = 0;
            int visCounter = 0;
            ItemClass it = ic.First;
            if (it == null)
                return null;

            while (visCounter < VisItemIndex)
            {
                ItemCollectionClass icChildren = it.Children;
                if (icChildren == null || it.Children.VisibleItems == 0)
                {
                    visCounter++;
                    i++;
                    it = ic[i];
                    continue;
                }

                int childCount = icChildren.VisibleItems;
                if (childCount > 0 && visCounter + childCount >= VisItemIndex)
                {
                    visCounter++;
                    it = it.FirstChild;
                    ic = icChildren;
                    i = 0;
                }
                else
                {
                    visCounter++;
                    visCounter += childCount;
                    i++;
                    it = ic[i];
                }
            }

            return it;
        }

        /// <summary>
        /// Determines the item given a point in the item area.
        /// </summary>
        /// <returns>The item given a point in the item area.</returns>
        [Description("Determines the item given a point in the item area.")]
        public ItemClass ItemFromPoint(Point searchPoint, bool fIgnoreX, out bool fLeft)
        {
            // searchPoint is in this control's client coordinates and is converted through screen
            // coordinates into each pane's own coordinates. The left pane is checked first, and
            // the right pane only when the splitter is visible. fLeft reports which pane matched,
            // and null is returned for points outside both panes.
            fLeft = true;

            // Check the left pane first.
            // Convert the screen coordinates to client coordinates.
            Point cp = PointToScreen(searchPoint);
            cp = m_CoreLeft.PointToClient(cp);
            var r = m_CoreLeft.ClientRectangle;
            if (r.Contains(cp))
            {
                ItemClass item = m_CoreLeft.ItemFromPoint(cp, true);
                fLeft = true;
                return item;
            }

            // Check the right pane next.
            if (Splitter.Visible)
            {
                cp = PointToScreen(searchPoint);
                cp = m_CoreRight.PointToClient(cp);
                if (m_CoreRight.ClientRectangle.Contains(cp))
                {
                    ItemClass item = m_CoreRight.ItemFromPoint(cp, true);
                    fLeft = false;
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Determines the cell given a point in the item area.
        /// </summary>
        /// <returns>The cell given a point in the item area.</returns>
        [Description("Determines the cell given a point in the item area.")]
        public CellClass CellFromPoint(Point searchPoint, bool fReal)
        {
            // Check the left pane first.
            // Convert the screen coordinates to client coordinates.
            Point cp = PointToScreen(searchPoint);
            // Uses the same screen-coordinate conversion and pane order as ItemFromPoint, with
            // fReal passed through to the pane that contains the point.
            cp = m_CoreLeft.PointToClient(cp);
            var r = m_CoreLeft.ClientRectangle;
            if (r.Contains(cp))
            {
                CellClass cell = m_CoreLeft.CellFromPoint(cp, fReal);
                return cell;
            }

            // Check the right pane next.
            if (Splitter.Visible)
            {
                cp = PointToScreen(searchPoint);
                cp = m_CoreRight.PointToClient(cp);
                if (m_CoreRight.ClientRectangle.Contains(cp))
                {
                    CellClass cell = m_CoreRight.CellFromPoint(cp, fReal);
                    return cell;
                }
            }

            return null;
        }

        internal ColumnClass ColumnFromPointInLeftPane(Point searchPoint)
        {
            // A point outside the left pane's area is first moved to its borders. The Y coordinate
            // is pulled inside the area, and X is set to values at the row-header edge or the
            // right edge. The point is then resolved by ColumnFromPoint.
            var r = Splitter.Left.Area;
            if (!r.Contains(searchPoint))
            {
                if (searchPoint.X < r.X + RowHeaders.Width) 
                    searchPoint.X = r.X + RowHeaders.Width - 1;
                if (searchPoint.Y < r.Y) 
                    searchPoint.Y = r.Y;
                if (searchPoint.X >= r.Right)
                    searchPoint.X = r.Right;
                if (searchPoint.Y >= r.Bottom)
                    searchPoint.Y = r.Bottom - 1;
            }
            return ColumnFromPoint(searchPoint);
        }

        internal ColumnClass ColumnFromPointInRightPane(Point searchPoint)
        {
            // Works like the left-pane version but against the right pane's area, which has no
            // row-header strip.
            var r = Splitter.Right.Area;
            if (!r.Contains(searchPoint))
            {
                if (searchPoint.X < r.X) 
                    searchPoint.X = r.X - 1;
                if (searchPoint.Y < r.Y) 
                    searchPoint.Y = r.Y;
                if (searchPoint.X >= r.Right)
                    searchPoint.X = r.Right;
                if (searchPoint.Y >= r.Bottom)
                    searchPoint.Y = r.Bottom - 1;
            }
            return ColumnFromPoint(searchPoint);
        }

        /// <summary>
        /// Determines the column given a point in the control's client area.
        /// </summary>
        /// <returns>The columns given a point in the control's client area.</returns>
        [Description("Determines the column given a point in the control's client area.")]
        public ColumnClass ColumnFromPoint(Point searchPoint)
        {
            // Walks the columns in display order, using PositionToIndex to map each display
            // position to a collection index. Column widths are accumulated from the pane's left
            // edge minus the pane's scroll offset. When the point lies past the last column but
            // still inside the area, the last column examined is returned. Example: 40 pixel row
            // headers, offset 0 and widths 100 and 80 put X 150 in the second column.
            int i;

            if (Splitter.Left.Area.Contains(searchPoint))
            {
                /* In the frozen columns area. */
                if (searchPoint.X < RowHeaders.Width)
                    return null;
                int x = Splitter.Left.Area.X + RowHeaders.Width - HorizontalOffset;  
                ColumnClass column = null;
                for (i = 0; i < OwningControl.Splitter.Left.Columns; i++)
                {
                    int position = Columns.PositionToIndex(i);
                    column = Columns[position];
                    int width = Columns[position].Width;
                    if (searchPoint.X >= x && searchPoint.X < x + width)
                        return Columns[position];
                    x += width;
                }

                return column;
            }
            else if (Splitter.Right.Area.Contains(searchPoint))
            {
                /* In the scrolling columns area. */
                int x = Splitter.Right.Area.X - HorizontalOffsetRight;
                ColumnClass column = null;
                for (i = OwningControl.Splitter.Left.Columns; i < OwningControl.Columns.Count; i++)
                {
                    int position = Columns.PositionToIndex(i);
                    column = Columns[position];
                    int width = Columns[position].Width;
                    if (searchPoint.X >= x && searchPoint.X < x + width)
                        return Columns[position];
                    x += width;
                }

                return column;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Grows each dimension independently and never shrinks either one. Example: a 16x16 area
        /// and a 20x12 image give 20x16. The field is written directly without invalidation, so
        /// callers repaint.
        /// </summary>
        internal void UpdateItemImageArea(Size sz)
        {
            if (m_ItemImageArea.Width < sz.Width)
                m_ItemImageArea.Width = sz.Width;
            if (m_ItemImageArea.Height < sz.Height)
                m_ItemImageArea.Height = sz.Height;
        }

        /// <summary>
        /// The size of the area reserved for each item's item image.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(typeof(Size), "0,0")]
        [Description("The size of the area reserved for each item's item image.")]
        public Size ItemImageArea
        {
            get
            {
                return m_ItemImageArea;
            }
            // Also feeds CalcHierarchyWidthOneLevel, so the repaint picks up the changed
            // indentation.
            internal set
            {
                if (m_ItemImageArea == value)
                    return;
                m_ItemImageArea = value;
                MarkInvalidOutsideIn();
            }
        }

        /// <summary>
        /// The default image used to display an expandable item's item image. 
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        [Editor(typeof(ImageEditor), typeof(UITypeEditor))]
        [SavePropsAttribute]
        [Description("The default image used to display an expandable item's item image. ")]
        public Image ItemExpandableImage
        {
            get
            {
                return m_ItemExpandableImage;
            }
            // Setting an image can only enlarge the reserved image area. Clearing it to null
            // leaves the area at its earlier size.
            set
            {
                if (m_ItemExpandableImage == value)
                    return;
                m_ItemExpandableImage = value;
                if (m_ItemExpandableImage != null)
                    UpdateItemImageArea(m_ItemExpandableImage.Size);
                MarkInvalidOutsideIn();

                NotifyPropertyChanged("ItemExpandableImage");
            }
        }

        /// <summary>
        /// The default image used to display an expanded item's item image. 
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        [Editor(typeof(ImageEditor), typeof(UITypeEditor))]
        [SavePropsAttribute]
        [Description("The default image used to display an expanded item's item image. ")]
        public Image ItemExpandedImage
        {
            get
            {
                return m_ItemExpandedImage;
            }
            // Same rule as the expandable image: the shared image area only grows.
            set
            {
                if (m_ItemExpandedImage == value)
                    return;
                m_ItemExpandedImage = value;
                if (m_ItemExpandedImage != null)
                    UpdateItemImageArea(m_ItemExpandedImage.Size);
                MarkInvalidOutsideIn();

                NotifyPropertyChanged("ItemExpandedImage");
            }
        }

        /// <summary>
        /// The default image used to display a leaf item's item image. 
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        [Editor(typeof(ImageEditor), typeof(UITypeEditor))]
        [SavePropsAttribute]
        [Description("The default image used to display a leaf item's item image. ")]
        public Image ItemLeafImage
        {
            get
            {
                return m_ItemLeafImage;
            }
            // Same rule again. The area is shared with the other default item images, so the
            // largest of them sets it.
            set
            {
                if (m_ItemLeafImage == value)
                    return;
                m_ItemLeafImage = value;
                if (m_ItemLeafImage != null)
                    UpdateItemImageArea(m_ItemLeafImage.Size);
                MarkInvalidOutsideIn();

                NotifyPropertyChanged("ItemLeafImage");
            }
        }

        /// <summary>
        /// The instance of the <see cref="DimensionsClass"/> class that is used to describe various dimensions, object sizes, distances in a SftTree/NET control.
        /// </summary>
        [Category("Layout")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SavePropsAttribute]
        [Description("The instance of the DimensionsClass class that is used to describe various dimensions, object sizes, distances in a SftTree/NET control.")]
        public DimensionsClass Dimensions
        {
            get
            {
                return m_Dimensions;
            }
        }

        /// <summary>
        /// The instance of the <see cref="ButtonsClass"/> class that is used to describe attributes that apply to all expand/collapse buttons in a SftTree/NET control.
        /// </summary>
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SavePropsAttribute]
        [Description("The instance of the ButtonsClass class that is used to describe attributes that apply to all expand/collapse buttons in a SftTree/NET control.")]
        public ButtonsClass Buttons
        {
            get
            {
                return m_Buttons;
            }
        }

        /// <summary>
        /// The appearance of expand/collapse buttons.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(ButtonLookEnum.ThemedSystem)]
        [SavePropsAttribute]
        [Description("The appearance of expand/collapse buttons.")]
        public ButtonLookEnum ButtonLook
        {
            get
            {
                return m_ButtonLook;
            }
            // The look changes the button size returned by Buttons.GetSize, which affects
            // indentation, so the whole control is repainted.
            set
            {
                if (m_ButtonLook == value)
                    return;
                m_ButtonLook = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ButtonLook");
            }
        }

        /// <summary>
        /// Indicates whether expand/collapse buttons are shown.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(ShowExpandCollapseButtonsEnum.AllLevels)]
        [SavePropsAttribute]
        [Description("Indicates whether expand/collapse buttons are shown.")]
        public ShowExpandCollapseButtonsEnum ShowExpandCollapseButtons
        {
            get
            {
                return m_ShowExpandCollapseButtons;
            }
            // Whether buttons are shown decides the extra root slot in CalcHierarchyWidth, so
            // indentation changes and the whole control is repainted.
            set
            {
                if (m_ShowExpandCollapseButtons == value)
                    return;
                m_ShowExpandCollapseButtons = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ShowExpandCollapseButtons");
            }
        }

        /// <summary>
        /// The instance of the <see cref="SplitterClass"/> class that represents the splitter bar in a SftTree/NET control and its attributes. 
        /// </summary>
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SavePropsAttribute]
        [Description("The instance of the SplitterClass class that represents the splitter bar in a SftTree/NET control and its attributes. ")]
        public SplitterClass Splitter
        {
            get
            {
                return m_Splitter;
            }
        }

        /// <summary>
        /// Indicates whether the tree control automatically handles certain events to expand and collapse items or to resize columns.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        [SavePropsAttribute]
        [Description("Indicates whether the tree control automatically handles certain events to expand and collapse items or to resize columns.")]
        public bool AutoRespond
        {
            get
            {
                return m_AutoRespond;
            }
            // Only the stored flag and the notification change; nothing is repainted.
            set
            {
                if (m_AutoRespond == value)
                    return;
                m_AutoRespond = value;

                NotifyPropertyChanged("AutoRespond");
            }
        }

        /// <summary>
        /// The instance of the <see cref="RowHeadersClass"/> class that defines attributes for all row headers in a SftTree/NET control.
        /// </summary>
        [Category("Misc")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SavePropsAttribute]
        [Description("The instance of the RowHeadersClass class that defines attributes for all row headers in a SftTree/NET control.")]
        public RowHeadersClass RowHeaders
        {
            get
            {
                return m_RowHeaders;
            }
        }

        /// <summary>
        /// The display of the vertical scroll bar.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(ScrollStyleEnum.Visible)]
        [SavePropsAttribute]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("The display of the vertical scroll bar.")]
        public ScrollStyleEnum ScrollbarVertical
        {
            get
            {
                return m_ScrollbarVertical;
            }
            // Showing or hiding the vertical bar changes the size of the panes, so the child
            // windows are laid out again.
            set
            {
                if (m_ScrollbarVertical == value)
                    return;
                m_ScrollbarVertical = value;

                RepositionChildWindows();

                NotifyPropertyChanged("ScrollbarVertical");
            }
        }

        /// <summary>
        /// The display of the horizontal scroll bar.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(ScrollStyleEnum.Visible)]
        [SavePropsAttribute]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("The display of the horizontal scroll bar.")]
        public ScrollStyleEnum ScrollbarHorizontal
        {
            get
            {
                return m_ScrollbarHorizontal;
            }
            // Child windows are laid out again, and UpdateHorizontalScrollbars relayouts only when
            // a bar's visibility flips.
            set
            {
                if (m_ScrollbarHorizontal == value)
                    return;

                m_ScrollbarHorizontal = value;

                RepositionChildWindows();

                NotifyPropertyChanged("ScrollbarHorizontal");
            }
        }

        /// <summary>
        /// The appearance of a selected item or cell.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(SelectionHighlightStyleEnum.Cells)]
        [SavePropsAttribute]
        [Description("The appearance of a selected item or cell.")]
        public SelectionHighlightStyleEnum SelectionHighlightStyle
        {
            get
            {
                return m_SelectionHighlightStyle;
            }
            // Selection drawing can cover cells or whole rows, so the whole control is repainted.
            set
            {
                if (m_SelectionHighlightStyle == value)
                    return;
                m_SelectionHighlightStyle = value;
                MarkInvalidOutsideIn();

                NotifyPropertyChanged("SelectionHighlightStyle");
            }
        }

        /// <summary>
        /// The current horizontal scrolling extent in the left pane (or the only pane). 
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(0)]
        [SavePropsAttribute]
        [Description("The current horizontal scrolling extent in the left pane (or the only pane). ")]
        public int HorizontalExtent
        {
            get
            {
                return m_HorizontalExtent;
            }
            // Negative values are stored as 0. The bars are recalculated immediately unless the
            // control is initializing. Stored offsets are not clamped here.
            set
            {
                if (m_HorizontalExtent == value)
                    return;
                m_HorizontalExtent = Math.Max(0, value);
                UpdateHorizontalScrollbars();

                NotifyPropertyChanged("HorizontalExtent");
            }
        }
    }
}
