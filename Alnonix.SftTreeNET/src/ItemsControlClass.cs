/*
 * A WinForms child control that paints and hit-tests one band of item rows for its SftTree owner:
 * the main area, a header or a footer, on either the left or the right side. Painting, mouse
 * routing, hover and height measurement all go through StrategyRoutine. It walks the visible items
 * downward from the band's top item, gives each row header and row its own StrategyRoutine, and
 * stops as soon as one reports the strategy handled. Mouse input is forwarded to an
 * ISubControlImplementationClass helper. When a left header or footer pane resizes, its measured
 * height is copied to both panes of that band so they stay equal. After a pane paints, its partner
 * and the header and footer panes are updated, and a static counter keeps those updates from
 * recursing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Alnonix.SftTreeNET {
    using Alnonix.Controls;

    /// <summary>
    /// Keeps this internal pane out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    internal class ItemsControlClass : System.Windows.Forms.Control, ISubControl, IOwningControl, IOwningControlBase {
        #region Members
        /// <summary>
        /// Assigned in the constructor and reassigned to the new parent in OnParentChanged.
        /// </summary>
        private SftTree m_OwningControl;
        private ISubControlImplementationClass ISubCtrl;
        /// <summary>
        /// True for the left-side pane. It decides whether the row-header strip is drawn, which
        /// horizontal offset applies, and which column positions this pane covers.
        /// </summary>
        private bool m_fLeft;
        /// <summary>
        /// Backing value for the Visible property declared below, kept in step with base.Visible.
        /// </summary>
        private bool m_fVisible = true;
        /// <summary>
        /// Static, so it is shared by every instance. While it is nonzero, OnPaint does not force
        /// the partner to update, which stops two partners from repainting each other endlessly.
        /// </summary>
        private static int m_PaintGate = 0;
        /// <summary>
        /// Pane whose Update is forced after this one paints while the owner's splitter is visible;
        /// it is assigned through Partner.
        /// </summary>
        private ItemsControlClass m_Partner = null;
        /// <summary>
        /// Which band this pane draws (main, header or footer); it is fixed at construction.
        /// </summary>
        private UsageLocationEnum m_ItemUsage;
        /// <summary>
        /// Client rectangle recorded at the previous size change, used to detect a change in header
        /// or footer height.
        /// </summary>
        private Rectangle m_LastClientRectangle = Rectangle.Empty;
        #endregion

        #region Constructor & Disposer
        internal ItemsControlClass(SftTree OwningControl, UsageLocationEnum ItemsControlStyle, bool fLeft) {
            m_OwningControl = OwningControl;
            m_fLeft = fLeft;
            m_ItemUsage = ItemsControlStyle;
            ISubCtrl = new ISubControlImplementationClass(this, m_OwningControl);
            // The pane draws everything itself into a double buffer. Selectable false keeps it
            // from taking focus. StandardClick and StandardDoubleClick enable the click events
            // that are forwarded further below.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserMouse, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            // Opaque, together with the empty OnPaintBackground, means nothing is erased before
            // painting, so StrategyRoutine must cover every pixel.
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
        }
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }
        #endregion

        #region Properties

        #region IOwningControl
        [Browsable(false)]
        SftTree IOwningControl.OwningControl {
            get {
                return m_OwningControl;
            }
        }
        /// <summary>
        /// Private shortcut to the same owner as the explicit interface members.
        /// </summary>
        private SftTree OwningControl {
            get {
                return m_OwningControl;
            }
        }

        // IOwningControlBase
        [Browsable(false)]
        AlnonixUserControl IOwningControlBase.OwningControl {
            get {
                return m_OwningControl;
            }
        }
        #endregion IOwningControlBase

        #endregion

        protected override void OnParentChanged(EventArgs e) {
            // The cast requires the new parent to be an SftTree; detaching the control from its
            // parent sets the owner to null.
            m_OwningControl = (SftTree)Parent;
            base.OnParentChanged(e);
        }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            // Showing or hiding a header or footer changes the height that band takes up, so the
            // owner's matching height-changed notification is raised.
            if (ItemUsage == UsageLocationEnum.header) {
                OwningControl.CallHeaderHeightChanged(new EventArgs());
            } else if (ItemUsage == UsageLocationEnum.footer) {
                OwningControl.CallFooterHeightChanged(new EventArgs());
            }
        }

        /// <summary>
        /// With fResize set, on the left pane only and not while the owner reports
        /// ResizingInEffect, this measures the band through GetDimensions. It applies that height
        /// to both the left and right header or footer panes, then repositions the owner's child
        /// windows. It then invalidates the given rectangle, or the whole pane when the rectangle
        /// is empty.
        /// </summary>
        private void InvalidateThis(bool fResize, Rectangle rect) {
            if ((fResize) && (LeftPane) && !OwningControl.ResizingInEffect) {
                if (m_ItemUsage == UsageLocationEnum.header) {
                    Rectangle rDim = OwningControl.GetDimensions(this);
                    OwningControl.m_HeaderLeft.Height = rDim.Height;
                    OwningControl.m_HeaderRight.Height = rDim.Height;
                } else if (m_ItemUsage == UsageLocationEnum.footer) {
                    Rectangle rDim = OwningControl.GetDimensions(this);
                    OwningControl.m_FooterLeft.Height = rDim.Height;
                    OwningControl.m_FooterRight.Height = rDim.Height;
                }
                OwningControl.RepositionChildWindows();
            }
            // Rectangle.Empty serves as the "whole client area" value.
            if (rect.IsEmpty) {
                Invalidate();
            } else {
                Invalidate(rect);
            }
        }

        /// <summary>
        /// Invalidates only this pane, without notifying the owner. It does nothing while the owner
        /// is initializing.
        /// </summary>
        internal void MarkInvalidOutsideIn(bool fResize) {
            if (OwningControl.Initializing) {
                return;
            }
            InvalidateThis(fResize, Rectangle.Empty);
        }

        internal void MarkInvalidInsideOut(bool fResize) {
            MarkInvalidInsideOut(fResize, Rectangle.Empty);
        }

        /// <summary>
        /// Invalidates the owner first (without a resize) and then this pane. It does nothing while
        /// the owner is initializing.
        /// </summary>
        internal void MarkInvalidInsideOut(bool fResize, Rectangle rect) {
            if (OwningControl.Initializing) {
                return;
            }
            OwningControl.MarkInvalidInsideOut(false);
            InvalidateThis(fResize, rect);
        }

        protected override void OnPaint(PaintEventArgs pe) {
            base.OnPaint(pe);

            Rectangle rect;
            // An empty clip rectangle falls back to the whole client area.
            if (pe.ClipRectangle.IsEmpty) {
                rect = ClientRectangle;
            } else {
                rect = pe.ClipRectangle;
            }
            // Zero-sized areas skip drawing and the follow-up updates below.
            if (!rect.IsEmpty && rect.Width > 0 && rect.Height > 0) {
                this.PaintControl(pe.Graphics, rect);

                // The static gate is raised around Partner.Update, so the partner's own OnPaint
                // sees it nonzero and does not update this pane back. The gate is lowered once the
                // update returns.
                if (OwningControl.Splitter.Visible && m_PaintGate == 0) {
                    m_PaintGate++;
                    Partner.Update();
                    m_PaintGate--;
                }
                // Painting the main area pushes any pending paints of all four header and footer
                // panes, so those bands are drawn in the same pass.
                if (this.ItemUsage == UsageLocationEnum.main) {
                    OwningControl.m_HeaderLeft.Update();
                    OwningControl.m_HeaderRight.Update();
                    OwningControl.m_FooterLeft.Update();
                    OwningControl.m_FooterRight.Update();
                }
            }
        }

        /// <summary>
        /// Left empty: the background is drawn by StrategyRoutine, and erasing first would only
        /// cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
        }

        protected override void OnSizeChanged(EventArgs e) {
            Rectangle ClientArea;

            // The previous rectangle is saved before being overwritten, so the height comparison
            // below has a value to compare against.
            ClientArea = this.m_LastClientRectangle;
            OwningControl.MarkInvalidInsideOut(true);
            if (
                (OwningControl.BackgroundImage != null) &&
                (
                    (OwningControl.BackgroundImageLayout == ImageLayout.Center) ||
                    (OwningControl.BackgroundImageLayout == ImageLayout.None) ||
                    (OwningControl.BackgroundImageLayout == ImageLayout.Stretch) ||
                    (OwningControl.BackgroundImageLayout == ImageLayout.Zoom)
                )
            ) {
                Invalidate();
            } else {
                Invalidate();
            }
            this.m_LastClientRectangle = ClientRectangle;
            base.OnSizeChanged(e);
            // Only a height change raises the event. For example, 20 to 24 raises it, while a
            // width-only change does not.
            if (ItemUsage == UsageLocationEnum.header && ClientArea.Height != m_LastClientRectangle.Height) {
                OwningControl.CallHeaderHeightChanged(new EventArgs());
            } else if (ItemUsage == UsageLocationEnum.footer && ClientArea.Height != m_LastClientRectangle.Height) {
                OwningControl.CallFooterHeightChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Central dispatcher for painting, mouse hit-testing, hover and dimension measurement,
        /// chosen by strat.reason. It returns true once something handled the strategy, which stops
        /// the caller. It returns false when the point lies outside the pane or nothing claimed it.
        /// </summary>
        internal bool StrategyRoutine(StrategyClass strat) {
            if (strat.reason == StrategyReasonEnum.paint) {
                // Only the main pane draws a background; header and footer panes rely on their
                // rows to cover the area.
                if (this.ItemUsage == UsageLocationEnum.main) {
                    if (OwningControl.BackgroundImage != null) {
                        switch (OwningControl.BackgroundImageLayout) {
                            // None: fill with BackColor, then draw the image at its natural size
                            // at the top-left.
                            case ImageLayout.None: {
                                    Brush br;
                                    Color cl = this.BackColor;

                                    if (!cl.IsEmpty) {
                                        br = new SolidBrush(this.BackColor);
                                        strat.g.FillRectangle(br, ClientRectangle);
                                    }
                                    strat.g.DrawImageUnscaled(OwningControl.BackgroundImage, this.ClientRectangle.Location);
                                    break;
                                }
                            case ImageLayout.Tile: {
                                    HelperFunctions.TileImage(strat.g, OwningControl.BackgroundImage, ClientRectangle);
                                    break;
                                }
                            // Stretch and Zoom are both drawn scaled to the whole client
                            // rectangle.
                            case ImageLayout.Stretch:
                            case ImageLayout.Zoom: {
                                    strat.g.DrawImage(OwningControl.BackgroundImage, this.ClientRectangle);
                                    break;
                                }
                            // Center: for example, a 300x200 pane with a 100x50 image gives a
                            // start point of (100, 75). An image larger than the pane gets a
                            // negative offset and is cropped on both sides.
                            case ImageLayout.Center: {
                                    if (!this.BackColor.IsEmpty) {
                                        Brush br = new SolidBrush(this.BackColor);
                                        strat.g.FillRectangle(br, ClientRectangle);
                                    }
                                    Point pt = new Point(
                                        (this.ClientRectangle.Width - OwningControl.BackgroundImage.Width) / 2,
                                        (this.ClientRectangle.Height - OwningControl.BackgroundImage.Height) / 2);
                                    strat.g.DrawImageUnscaled(OwningControl.BackgroundImage, pt);
                                    break;
                                }
                        }
                    } else {
                        // With no background image, the pane is filled with EmptyAreaBackColor,
                        // and rows are then drawn over it.
                        Brush br = new SolidBrush(OwningControl.EmptyAreaBackColor);
                        strat.g.FillRectangle(br, this.ClientRectangle);
                    }
                }
            } else if (strat.IsMouseEvent) {
                // A mouse point outside this pane can't hit anything here.
                if (!this.ClientRectangle.Contains(strat.pt)) {
                    return false;
                }
            }

            // pos tracks the top-left of the current row; i is the row's index within the pane and
            // is passed to each item.
            Point pos = ClientRectangle.Location;
            ItemClass item = SftTree.GetTopItem(OwningControl, ItemUsage);
            ItemClass last_item = item;
            int i = 0;
            // Calculate table part (pos of next line)

            while (last_item != null) {
                // Walking stops at the bottom edge. The exception is a dimension call on a header
                // or footer, which walks every row so the full band height can be measured.
                if (this.ItemUsage == UsageLocationEnum.main || !strat.IsDimensionCall) {
                    if (pos.Y >= this.ClientRectangle.Height) {
                        break;
                    }
                }

                // Records each row's y position as the walk reaches it.
                last_item.LastY = pos.Y;
                int height = last_item.GetHeight(strat.g);

                pos.X = ClientRectangle.Location.X;
                Rectangle rect = new Rectangle(pos, new Size(this.ClientRectangle.Width, height));

                if (this.LeftPane) {
                    #region Draw Grid Lines, Render Line Mark Cells
                    // Zählt die Summe der Breiten der Spalten in Pixeln
                    int left_cell_pixel_width = OwningControl.RowHeaders.Width;
                    if (left_cell_pixel_width > 0) {
                        // For the pane's top item, the header is replaced by the cell GetMainCell
                        // reports, shifted by the offset it returns.
                        RowHeaderClass headerCell = last_item.RowHeader;
                        RowHeaderClass headerCellTemp = headerCell;
                        Point ptX = pos;
                        if (headerCell.OwningItem == item) {
                            Point offSet = new Point(0, 0);
                            CellBaseClass cell;
                            headerCell.GetMainCell(ref offSet, out cell);
                            if (cell != null) {
                                ptX.Offset(offSet);
                                headerCellTemp = (RowHeaderClass)cell;
                            }
                        }
                        // A zero-width header cell is skipped entirely.
                        if (headerCellTemp.Dimensions.Width > 0) {
                            Rectangle rectItem = new Rectangle(ptX, headerCellTemp.Dimensions);
                            // Mouse strategies reach only the header containing the point; other
                            // strategies reach every header. The clip is narrowed to the header
                            // and restored afterwards.
                            if (!strat.IsMouseEvent || rectItem.Contains(strat.pt)) {
                                Region oldClip = strat.g.Clip;
                                strat.g.SetClip(rectItem, System.Drawing.Drawing2D.CombineMode.Intersect);
                                bool fPainted = headerCellTemp.StrategyRoutine(strat, rectItem);
                                strat.g.Clip = oldClip;

                                if (fPainted) {
                                    return true;
                                }
                            }
                        }
                    }
                    // Row cells start to the right of the row-header strip.
                    rect.X += left_cell_pixel_width;
                    rect.Width -= left_cell_pixel_width;
                    #endregion
                }

                Region old = strat.g.Clip;

                if (LeftPane) {
                    // Clips the cells away from the row-header strip, so horizontally scrolled
                    // cells can't draw over the headers.
                    strat.g.SetClip(new Rectangle(OwningControl.RowHeaders.Width, 0, ClientRectangle.Width - OwningControl.RowHeaders.Width, ClientRectangle.Height), System.Drawing.Drawing2D.CombineMode.Intersect);
                }
                bool fPaintedCells;
                // The row routes the strategy to its cells; true means it was handled and the walk
                // ends.
                fPaintedCells = last_item.StrategyRoutine(strat, rect, i);
                if (LeftPane) {
                    strat.g.Clip = old;
                }
                if (fPaintedCells) {
                    return true;
                }

                #region Draw Grid Lines
                // Each grid line is drawn twice, first solid white and then dashed in the
                // highlight color, which gives a two-tone dashed line. The horizontal line lies on
                // the row's last pixel row.
                if (OwningControl.GridLinesRaw) {
                    Pen penGrid1 = new Pen(Color.White, 1);
                    Pen penGrid2 = new Pen(SystemColors.Highlight, 1);
                    penGrid2.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;

                    Point pt1 = new Point(pos.X, pos.Y + height - 1);
                    Point pt2 = new Point(ClientRectangle.Right, pt1.Y);

                    strat.g.DrawLine(penGrid1, pt1, pt2);
                    strat.g.DrawLine(penGrid2, pt1, pt2);

                    // The following is just for the vertical grid lines
                    // Zählt die Summe der Breiten der Spalten in Pixeln
                    int cell_pixel_width = ClientRectangle.Left;
                    if (LeftPane) {
                        int left_cell_pixel_width1 = OwningControl.RowHeaders.Width;
                        if (left_cell_pixel_width1 > 0) {
                            cell_pixel_width += left_cell_pixel_width1;
                            pt1 = new Point(pos.X + left_cell_pixel_width1 - 1, pos.Y);
                            pt2 = new Point(pt1.X, ClientRectangle.Bottom);
                            strat.g.DrawLine(penGrid1, pt1, pt2);
                            strat.g.DrawLine(penGrid2, pt1, pt2);
                        }

                        cell_pixel_width -= OwningControl.HorizontalOffset;
                        // The walk stops before LastDisplayed, so that column gets no line here.
                        for (ColumnClass cellEnum = OwningControl.Splitter.Left.FirstDisplayed; cellEnum != null && cellEnum != OwningControl.Splitter.Left.LastDisplayed; cellEnum = cellEnum.NextDisplayed) {
                            pt1 = new Point(cell_pixel_width + cellEnum.Width - 1, ClientRectangle.Y);
                            pt2 = new Point(pt1.X, ClientRectangle.Bottom);
                            // Columns whose left edge is scrolled under the row-header strip get
                            // no line.
                            if (cell_pixel_width >= ClientRectangle.Left + left_cell_pixel_width1) {
                                strat.g.DrawLine(penGrid1, pt1, pt2);
                                strat.g.DrawLine(penGrid2, pt1, pt2);
                            }
                            cell_pixel_width += cellEnum.Width;
                        }
                    } else {
                        // The right pane has no row-header strip and uses its own scroll offset.
                        cell_pixel_width -= OwningControl.HorizontalOffsetRight;
                        for (ColumnClass cellEnum = OwningControl.Splitter.Right.FirstDisplayed; cellEnum != null && cellEnum != OwningControl.Splitter.Right.LastDisplayed; cellEnum = cellEnum.NextDisplayed) {
                            pt1 = new Point(cell_pixel_width + cellEnum.Width - 1, ClientRectangle.Y);
                            pt2 = new Point(pt1.X, ClientRectangle.Bottom);
                            if (cell_pixel_width >= ClientRectangle.Left) {
                                strat.g.DrawLine(penGrid1, pt1, pt2);
                                strat.g.DrawLine(penGrid2, pt1, pt2);
                            }
                            cell_pixel_width += cellEnum.Width;
                        }
                    }
                }
                #endregion

                pos.Y += height;
                last_item = last_item.NextVisible;
                ++i;
            }

            // For a dimension call aimed at this pane, the height is the sum of the row heights
            // walked. For example, rows of 18 and 22 px give 40.
            if (strat.IsDimensionCall && strat.objectDimensions == this) {
                strat.rDimensions = this.ClientRectangle;
                strat.rDimensions.Height = pos.Y - ClientRectangle.Y;
                return true;
            }

            // Empty Area
            if (strat.reason == StrategyReasonEnum.mouseClick || strat.reason == StrategyReasonEnum.mouseDoubleClick) {
                if (!strat.MouseEventHandled) {
                    strat.MouseEventHandled = true;
                    ItemClickEventArgs ev = new ItemClickEventArgs(m_ItemUsage, ItemClickAreaEnum.EmptyArea, null, null, null, strat.evArgs);
                    OwningControl.CallItemClick(strat.reason, ev);
                    if (ev.Handled) {
                        return true;
                    }
                }
            } else if (strat.reason == StrategyReasonEnum.Hover) {
                OwningControl.FlybyObject = null;
                OwningControl.HoverState.RegisterHoverObject(this, null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Wraps a paint of clipRect into a paint strategy and runs it through StrategyRoutine.
        /// </summary>
        protected void PaintControl(Graphics g, Rectangle clipRect) {
            StrategyClass strat = StrategyClass.StrategyPaint(g, OwningControl, this, clipRect);
            StrategyRoutine(strat);
        }

        // Maps a rectangle from this pane's client coordinates into target's.
        internal Rectangle RectangleWW(Control target, Rectangle r) {
            return HelperFunctions.RectangleWW(this, target, r);
        }

        /// <summary>
        /// Only the main pane maps points to items; header and footer panes return null.
        /// </summary>
        public ItemClass ItemFromPoint(Point searchPoint) {
            if (ItemUsage != UsageLocationEnum.main) {
                return null;
            }
            return ItemFromPoint(searchPoint, false);
        }

        /// <summary>
        /// With fIgnoreX set, an out-of-range X is clamped instead of rejected. With a 300 px
        /// width, X = -5 becomes 0 and X = 310 becomes 299. The point is resolved with fReal false,
        /// so a merged cell yields its main cell's item.
        /// </summary>
        public ItemClass ItemFromPoint(Point searchPoint, bool fIgnoreX) {
            if (ItemUsage != UsageLocationEnum.main) {
                return null;
            }
            ItemClass item = OwningControl.TopItem;
            if (item == null) {
                return null;
            }
            Point cur_pos = new Point(0, 0);
            Size size;

            size = new Size(ClientRectangle.Width, ClientRectangle.Height);
            if (searchPoint.X < cur_pos.X) {
                if (!fIgnoreX) {
                    return null;
                }
                searchPoint.X = cur_pos.X;
            }
            if (searchPoint.X >= (cur_pos.X + size.Width)) {
                if (!fIgnoreX) {
                    return null;
                }
                searchPoint.X = size.Width - 1;
            }

            CellClass cell = CellFromPoint(searchPoint, false);
            if (cell == null) {
                return null;
            }

            return cell.OwningItem;
        }

        /// <summary>
        /// Walks rows from the band's top item using RealHeight, then walks this pane's columns in
        /// display-position order to find the cell under a client point. Left pane positions run
        /// from 0 to Left.Columns - 1; right pane positions continue after those. With fReal false,
        /// a cell that belongs to a merge is replaced by its main cell.
        /// </summary>
        internal CellClass CellFromPoint(Point searchPoint, bool fReal) {
            ItemClass item = SftTree.GetTopItem(OwningControl, ItemUsage);
            if (item == null) {
                return null;
            }
            Point cur_pos = new Point(0, 0);
            Size size;

            size = new Size(ClientRectangle.Width, ClientRectangle.Height);
            if (searchPoint.X < cur_pos.X || searchPoint.X >= (cur_pos.X + size.Width)) {
                return null;
            }
            if (searchPoint.Y < cur_pos.Y || searchPoint.Y >= (cur_pos.Y + size.Height)) {
                return null;
            }

            // Locate Item
            while (item != null && (cur_pos.Y < size.Height)) {
                // Each row's column walk starts after the row-header strip (left pane only),
                // shifted left by the horizontal scroll offset.
                cur_pos.X = LeftPane ? OwningControl.RowHeaders.Width : 0;
                cur_pos.X -= LeftPane ? OwningControl.HorizontalOffset : OwningControl.HorizontalOffsetRight;
                item.LastY = cur_pos.Y;
                int height = item.RealHeight;

                if (searchPoint.Y < (cur_pos.Y + height)) {
                    // Locate Cell
                    int Start = LeftPane ? 0 : OwningControl.Splitter.Left.Columns;
                    int Length = LeftPane ? OwningControl.Splitter.Left.Columns : OwningControl.Splitter.Right.Columns;
                    int Count = OwningControl.Columns.Count;
                    for (int position = Start; position < (Start + Length); position++) {
                        int index = OwningControl.Columns.PositionToIndex(position);
                        // A point left of the current column's start, such as over the row-header
                        // strip, hits no cell.
                        if (searchPoint.X < cur_pos.X) {
                            return null;
                        }
                        CellClass cell = item.Cells[index];

                        // The right edge is inclusive. With a start of 40 and width of 100, X =
                        // 140 still picks this cell.
                        if (searchPoint.X <= cur_pos.X + cell.RealWidth) {
                            if (!fReal) {
                                CellClass cellMain = cell.MainCell;
                                if (cellMain != null) {
                                    cell = cellMain;
                                }
                            }
                            return cell;
                        }
                        cur_pos.X += cell.RealWidth;
                    }
                }
                // A point below the last row, or past the pane's bottom, ends the loop and returns
                // null.
                cur_pos.Y += height;
                item = item.NextVisible;
            }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            // Each mouse override hands the event to the helper before the base class raises the
            // public event.
            ISubCtrl.OnMouseMove(e);
            base.OnMouseMove(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e) {
            ISubCtrl.OnMouseWheel(e);
            base.OnMouseWheel(e);
        }

        protected override void OnMouseEnter(EventArgs e) {
            ISubCtrl.OnMouseEnter(e);
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e) {
            ISubCtrl.OnMouseLeave(e);
            base.OnMouseLeave(e);
        }
        protected override void OnMouseHover(EventArgs e) {
            ISubCtrl.OnMouseHover(e);
            base.OnMouseHover(e);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            ISubCtrl.OnMouseDown(e);
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            ISubCtrl.OnMouseUp(e);
            base.OnMouseUp(e);
        }
        protected override void OnMouseClick(MouseEventArgs e) {
            ISubCtrl.OnMouseClick(e);
            base.OnMouseClick(e);
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e) {
            ISubCtrl.OnMouseDoubleClick(e);
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Fixed at construction.
        /// </summary>
        internal bool LeftPane {
            get {
                return m_fLeft;
            }
        }

        internal ItemsControlClass Partner {
            get {
                return m_Partner;
            }
            set {
                // Assigning the same partner again is a no-op.
                if (m_Partner == value) {
                    return;
                }
                m_Partner = value;
            }
        }

        internal UsageLocationEnum ItemUsage {
            get {
                return m_ItemUsage;
            }
        }
        /// <summary>
        /// This hides Control.Visible. Only calls made through an ItemsControlClass reference keep
        /// m_fVisible in step; setting Visible through a Control reference bypasses it.
        /// </summary>
        internal bool Visible {
            get {
                return (m_fVisible);
            }
            set {
                m_fVisible = value;
                base.Visible = m_fVisible;
            }
        }
    }
}
