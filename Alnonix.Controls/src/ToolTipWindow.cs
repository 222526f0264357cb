/*
 * Draws a tooltip in a PopupWindow. It has two looks: a plain rectangle shaped by the visual-style
 * tooltip region, or a balloon whose arrow tip lands on a given point. Callers use the static
 * Create. For a balloon, Create first sizes the bubble from the content size, then works out the
 * window's screen position from the target point and arrow side, then builds the outline path,
 * which also sets the window region, size and final location. These steps share m_BubbleBox,
 * m_PointerGap and m_ptLocation and must run in that order. Hit-testing passes through to what
 * lies beneath, and each paint fills the balloon and then raises ToolTipPaint with the text area.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;

namespace Alnonix.Controls
{
    #region ToolTipWindow
    internal class ToolTipWindow : PopupWindow
    {
        /// <summary>
        /// Raised at the end of every paint with the paint arguments and ClientRectangle, so
        /// subscribers draw the content inside the area the outline leaves free.
        /// </summary>
        public event ToolTipPaintHandler ToolTipPaint;

        private ToolTipAppearanceEnum m_Style;
        /// <summary>
        /// Default only; Create overwrites it before any geometry is computed.
        /// </summary>
        private ArrowLocationEnum m_ArrowLoc = ArrowLocationEnum.RightTop;
        /// <summary>
        /// Scales m_PointerGap in Balloon_CalcOuterBoxNeededSpace; at its initial 0 each gap term
        /// there comes out 0.
        /// </summary>
        private float pointerDistance = 0.0f;
        private bool m_fUseFading = true;
        private bool m_fUseAnimation = true;

        // Formerly hardcoded member Variables
        private Size m_ArcSize = new Size(25, 20);
        /// <summary>
        /// How far the arrow sticks out from the bubble: Width for left and right arrows, Height
        /// for top and bottom arrows.
        /// </summary>
        private Size m_ArrowSize = new Size(30, 30);
        /// <summary>
        /// Width of the arrow where it meets the bubble: Width for top and bottom arrows, Height
        /// for side arrows.
        /// </summary>
        private Size m_ArrowBaseSize = new Size(15, 10);
        /// <summary>
        /// Distance of the arrow's straight edge from the bubble's corner: Width along the top and
        /// bottom edges, Height along the side edges.
        /// </summary>
        private Size m_GapSize = new Size(13, 11);
        private Size m_PointerGap = Size.Empty;
        /// <summary>
        /// Bubble without the arrow, in window coordinates. The sizing step sets it at the origin,
        /// the position step moves it past the arrow, and Balloon_BuildPath shifts it by the pen
        /// correction.
        /// </summary>
        private Rectangle m_BubbleBox = Rectangle.Empty;  // Don't use this for mouse position check. use rect in ClientRectangle
        /// <summary>
        /// Screen position from Balloon_CalcWindowPosition; Balloon_BuildPath shifts it by the pen
        /// correction and applies it.
        /// </summary>
        private Point m_ptLocation = Point.Empty;
        /// <summary>
        /// Its width sets how far Balloon_BuildPath widens the outline; its colour is reset to the
        /// outline colour on each balloon paint.
        /// </summary>
        private Pen m_Pen = new Pen(SystemColors.Info, 1.0f);
        /// <summary>
        /// Balloon outline; stays null for rectangle tips, and Balloon_OnPaint then draws nothing.
        /// </summary>
        private GraphicsPath m_Path;

        #region Constructor/Destructor
        /// <summary>
        /// Private, so every instance comes from Create. Layering is not requested, but the drop
        /// shadow is.
        /// </summary>
        private ToolTipWindow(Control ctrlParent, ToolTipAppearanceEnum TipStyle) : base(ctrlParent, false, true)
        {
            m_Style = TipStyle;
        }
        #endregion Constructor/Destructor


        #region ToolTip Properties
        public ToolTipAppearanceEnum Style
        {
            get
            {
                return m_Style;
            }
        }

        public bool Balloon
        {
            get
            {
                return m_Style == ToolTipAppearanceEnum.Balloon;
            }
        }

        public virtual bool UseFading
        {
            get { return m_fUseFading; }
            set { m_fUseFading = value; }
        }

        public virtual bool UseAnimation
        {
            get { return m_fUseAnimation; }
            set { m_fUseAnimation = value; }
        }


        #endregion ToolTip Properties


        #region ToolTip Methods
        public virtual void Show(Point location)
        {
            // Location is set before showing, so the window first appears at its final place.
            Location = location;
            Show();
        }

        #endregion ToolTip Methods

        #region Overrides
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == (int)NativeMethods.WM_NCHITTEST)
            {
                // HTTRANSPARENT sends mouse input to the window underneath in the same thread, so
                // the tip never takes clicks or hover from the control it covers.
                m.Result = (IntPtr)NativeMethods.HTTRANSPARENT;
                return;
            }

            base.WndProc(ref m);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // These settings stay on the Graphics that ToolTipPaint subscribers receive.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            switch (Style)
            {
                case ToolTipAppearanceEnum.Balloon:
                    Balloon_OnPaint(e);
                    break;
                case ToolTipAppearanceEnum.Rectangle:
                    // Do nothing. Windows does it for us
                    break;
            }

            // Here hook for ToolTipPaint event.
            if (ToolTipPaint != null)
            {
                ToolTipPaint(this, new ToolTipPaintEventArgs(e, ClientRectangle));
            }
        }
        #endregion Overrides

        #region Balloon_OnPaint
        private void Balloon_OnPaint(PaintEventArgs e)
        {
            // Only a balloon built through Create has a path.
            if (m_Path == null) { return; }

            // Example: a colour of (255,255,225) gives an outline of (215,215,185). Math.Max keeps
            // each channel from going below 0. The window is first filled with this colour, which
            // then stays visible only where the region includes the pen band outside the path
            // fill.
            Color FillColor = SystemColors.Info;

            // Calculate ToolTip Outline Color.
            FillColor = Color.FromArgb(Math.Max(0, FillColor.R - 40),
                                       Math.Max(0, FillColor.G - 40),
                                       Math.Max(0, FillColor.B - 40));

            // Assign the Tip's outline color to the Pen
            m_Pen.Color = FillColor;

            // First we draw the whole client rectangle with fillColor
            e.Graphics.FillRectangle(new SolidBrush(FillColor),
                                     new Rectangle(Point.Empty, Size));

            // Fill inside of the path.
            e.Graphics.FillPath(new SolidBrush(SystemColors.Info), m_Path);

            // Drow the Outline
            e.Graphics.DrawPath(m_Pen, m_Path);
        }
        #endregion Balloon_OnPaint
            

        /// <summary>
        /// For a balloon, this is the bubble shrunk by a third of the arc size on each side (8 and
        /// 6 pixels with 25x20 arcs), undoing the padding added in Balloon_CalcOuterBoxNeededSpace.
        /// Example: 100x40 content gives a 116x52 bubble, and this returns 100x40 at the bubble's
        /// left+8, top+6. Any other style gets the whole window.
        /// </summary>
        public Rectangle ClientRectangle
        {
            get
            {
                Rectangle rectReturn;

                switch (Style)
                {
                    case ToolTipAppearanceEnum.Balloon:
                        rectReturn = m_BubbleBox;
                        rectReturn.Inflate(-m_ArcSize.Width / 3, -m_ArcSize.Height / 3);
                        break;
                    case ToolTipAppearanceEnum.Rectangle:
                    default:
                        rectReturn = new Rectangle(Point.Empty, Size);
                        break;
                }
                return rectReturn;
            }
        }



        /// <summary>
        /// For a balloon, locToolTip is the screen point the arrow tip should touch. For a
        /// rectangle it is the top-left corner, or the top-right corner when arrowLoc is
        /// RightBottom. szTooltip is the content size. The window is returned hidden.
        /// </summary>
        public static ToolTipWindow Create(ToolTipAppearanceEnum tipStyle, Control parent, ArrowLocationEnum arrowLoc, Point locToolTip, Size szTooltip)
        {
            ToolTipWindow wndToolTip = new ToolTipWindow(parent, tipStyle);
            wndToolTip.m_ArrowLoc = arrowLoc;

            switch (tipStyle)
            {
                case ToolTipAppearanceEnum.Balloon:
                    // Calc the location of the Tooltip.
                    wndToolTip.Balloon_CalcOuterBoxNeededSpace(szTooltip);
                    // Needs the bubble size that the previous call stored in m_BubbleBox.
                    wndToolTip.Balloon_CalcWindowPosition(locToolTip);
                    // Needs the bubble position and m_ptLocation from the previous call; it sets
                    // Region, Size and Location itself.
                    wndToolTip.Balloon_BuildPath();
                    break;

                case ToolTipAppearanceEnum.Rectangle:
                    // Calc the new location that the parent have to show when
                    // ToolTip Left/Bottom item is shown.
                    if (arrowLoc == ArrowLocationEnum.RightBottom)
                    {
                        // Moves left by the tip's width so the given point becomes the right edge.
                        locToolTip.Offset(-szTooltip.Width, 0);
                    }

                    // Assign the Size & Location.
                    wndToolTip.Size = szTooltip;
                    // Size is assigned before the region is computed, because
                    // Rectangle_GetTooltipRegion measures the current Size.
                    wndToolTip.Location = locToolTip;

                    // Null when visual styles lack the tooltip element; null clears any window
                    // region.
                    wndToolTip.Region = wndToolTip.Rectangle_GetTooltipRegion();
                    break;
            }
            return wndToolTip;
        }

        private Region Rectangle_GetTooltipRegion()
        {
            Region reg = null;

            switch (Style)
            {
                case ToolTipAppearanceEnum.Rectangle:
                    if (VisualStyleRenderer.IsSupported && VisualStyleRenderer.IsElementDefined(VisualStyleElement.ToolTip.Standard.Normal))
                    {
                        VisualStyleRenderer rend = new VisualStyleRenderer(VisualStyleElement.ToolTip.Standard.Normal);
                        // Desktop DC, used only to measure the region and disposed right after.
                        Graphics gr = Graphics.FromHwnd(NativeMethods.GetDesktopWindow());

                        reg = rend.GetBackgroundRegion(gr, new Rectangle(Point.Empty, Size));

                        gr.Dispose();
                    }
                    break;
                case ToolTipAppearanceEnum.Balloon:
                    // I don't do anything because I set Balloon shape to window later.
                    break;
            }
            return reg;
        }

        #region Balloon_BuildPath
        /// <summary>
        /// Traces the outline clockwise, with an arc at each corner of m_BubbleBox starting
        /// top-left. The arrow's two edges go on the side named by m_ArrowLoc. Each arrow has one
        /// straight edge at m_GapSize from a corner and one slanted edge back to the bubble, so its
        /// tip lies m_ArrowSize outside the bubble, in the space the position step reserved. The
        /// end of the method shifts everything so the pen's widened outline fits inside the window.
        /// </summary>
        private void Balloon_BuildPath()
        {
            // Build Tooltip Path.
            m_Path = new GraphicsPath(FillMode.Winding);

            // Each corner arc spans a little over 90 degrees; this one runs from 179 to 271.
            m_Path.AddArc(m_BubbleBox.Left, m_BubbleBox.Top, m_ArcSize.Width, m_ArcSize.Height, 179, 92);

            // Example, TopLeft with the bubble at top 30: an edge from (Left+13,30) up to the tip
            // at (Left+13,0), then a slant back to (Left+28,30).
            if (m_ArrowLoc == ArrowLocationEnum.TopLeft)
            {
                // Draw Arrow of ToolTip
                m_Path.AddLine(m_BubbleBox.Left + m_GapSize.Width,
                               m_BubbleBox.Top,
                               m_BubbleBox.Left + m_GapSize.Width,
                               m_BubbleBox.Top - m_ArrowSize.Height);

                m_Path.AddLine(m_BubbleBox.Left + m_GapSize.Width,
                               m_BubbleBox.Top - m_ArrowSize.Height,
                               m_BubbleBox.Left + m_GapSize.Width + m_ArrowBaseSize.Width,
                               m_BubbleBox.Top);
            }
            else if (m_ArrowLoc == ArrowLocationEnum.TopRight)
            {
                m_Path.AddLine(m_BubbleBox.Right - m_GapSize.Width - m_ArrowBaseSize.Width,
                               m_BubbleBox.Top,
                               m_BubbleBox.Right - m_GapSize.Width,
                               m_BubbleBox.Top - m_ArrowSize.Height);

                m_Path.AddLine(m_BubbleBox.Right - m_GapSize.Width,
                               m_BubbleBox.Top - m_ArrowSize.Height,
                               m_BubbleBox.Right - m_GapSize.Width,
                               m_BubbleBox.Top);
            }

            m_Path.AddArc(m_BubbleBox.Right - m_ArcSize.Width, m_BubbleBox.Top, m_ArcSize.Width, m_ArcSize.Height, 269, 92);

            // Example, RightTop with a 116-wide bubble at the origin: the tip is at (146,11), and
            // the base spans y 11 to 21.
            if (m_ArrowLoc == ArrowLocationEnum.RightTop)
            {
                m_Path.AddLine(m_BubbleBox.Right,
                               m_BubbleBox.Top + m_GapSize.Height,
                               m_BubbleBox.Right + m_ArrowSize.Width,
                               m_BubbleBox.Top + m_GapSize.Height);

                m_Path.AddLine(m_BubbleBox.Right + m_ArrowSize.Width,
                               m_BubbleBox.Top + m_GapSize.Height,
                               m_BubbleBox.Right,
                               m_BubbleBox.Top + m_GapSize.Height + m_ArrowBaseSize.Height);
            }
            else if (m_ArrowLoc == ArrowLocationEnum.RightBottom)
            {
                m_Path.AddLine(m_BubbleBox.Right,
                               m_BubbleBox.Bottom - m_GapSize.Height - m_ArrowBaseSize.Height,
                               m_BubbleBox.Right + m_ArrowSize.Width,
                               m_BubbleBox.Bottom - m_GapSize.Height);

                m_Path.AddLine(m_BubbleBox.Right + m_ArrowSize.Width,
                               m_BubbleBox.Bottom - m_GapSize.Height,
                               m_BubbleBox.Right,
                               m_BubbleBox.Bottom - m_GapSize.Height);
            }

            m_Path.AddArc(m_BubbleBox.Right - m_ArcSize.Width, m_BubbleBox.Bottom - m_ArcSize.Height, m_ArcSize.Width, m_ArcSize.Height, -2, 94);

            if (m_ArrowLoc == ArrowLocationEnum.BottomLeft)
            {
                m_Path.AddLine(
                    m_BubbleBox.Left + m_GapSize.Width + m_ArrowBaseSize.Width,
                    m_BubbleBox.Bottom,
                    m_BubbleBox.Left + m_GapSize.Width,
                    m_BubbleBox.Bottom + m_ArrowSize.Height);

                m_Path.AddLine(m_BubbleBox.Left + m_GapSize.Width,
                               m_BubbleBox.Bottom + m_ArrowSize.Height,
                               m_BubbleBox.Left + m_GapSize.Width,
                               m_BubbleBox.Bottom);
            }
            else if (m_ArrowLoc == ArrowLocationEnum.BottomRight)
            {
                m_Path.AddLine(m_BubbleBox.Right - m_GapSize.Width,
                               m_BubbleBox.Bottom,
                               m_BubbleBox.Right - m_GapSize.Width,
                               m_BubbleBox.Bottom + m_ArrowSize.Height);

                m_Path.AddLine(m_BubbleBox.Right - m_GapSize.Width,
                               m_BubbleBox.Bottom + m_ArrowSize.Height,
                               m_BubbleBox.Right - m_GapSize.Width - m_ArrowBaseSize.Width,
                               m_BubbleBox.Bottom);
            }

            // Last corner; CloseFigure joins it back to the first arc.
            m_Path.AddArc(m_BubbleBox.Left, m_BubbleBox.Bottom - m_ArcSize.Height, m_ArcSize.Width, m_ArcSize.Height, 88, 94);

            if (m_ArrowLoc == ArrowLocationEnum.LeftTop)
            {
                m_Path.AddLine(m_BubbleBox.Left,
                               m_BubbleBox.Top + m_GapSize.Height + m_ArrowBaseSize.Height,
                               m_BubbleBox.Left - m_ArrowSize.Width,
                               m_BubbleBox.Top + m_GapSize.Height);

                m_Path.AddLine(m_BubbleBox.Left - m_ArrowSize.Width,
                               m_BubbleBox.Top + m_GapSize.Height,
                               m_BubbleBox.Left,
                               m_BubbleBox.Top + m_GapSize.Height);
            }
            else if (m_ArrowLoc == ArrowLocationEnum.LeftBottom)
            {
                m_Path.AddLine(m_BubbleBox.Left,
                               m_BubbleBox.Bottom - m_GapSize.Height,
                               m_BubbleBox.Left - m_ArrowSize.Width,
                               m_BubbleBox.Bottom - m_GapSize.Height);

                m_Path.AddLine(m_BubbleBox.Left - m_ArrowSize.Width,
                               m_BubbleBox.Bottom - m_GapSize.Height,
                               m_BubbleBox.Left,
                               m_BubbleBox.Bottom - m_GapSize.Height - m_ArrowBaseSize.Height);
            }

            // Close the figure
            m_Path.CloseFigure();

            GraphicsPath widePath = new GraphicsPath();
            widePath = (GraphicsPath)m_Path.Clone();
            // Widen turns the outline into the band the pen covers, whose bounds reach slightly
            // beyond m_Path's bounds.
            widePath.Widen(m_Pen);

            // We need to adjust the Window size and Location taking into account
            // the Line width of the m_Pen (we dont want to chop the widePath)
            RectangleF rMp = m_Path.GetBounds();
            RectangleF rWp = widePath.GetBounds();

            // Difference between the top-left corners of the two bounds, rounded to whole pixels.
            PointF pfDiff = new PointF(rWp.X - rMp.X, rWp.Y - rMp.Y);
            Point pt = Point.Round(pfDiff);

            // We translate the graph paths to adjust to the update Window region
            // The window doesn't support negative locations
            Matrix myMatrix = new Matrix();
            // The paths, the bubble box and m_ptLocation all get this same shift, so the balloon
            // stays at the same screen position while its window coordinates move.
            myMatrix.Translate(-pt.X, -pt.Y);

            // Transform graph paths
            m_Path.Transform(myMatrix);
            widePath.Transform(myMatrix);

            m_BubbleBox.Offset(-pt.X, -pt.Y);

            // Union path with widePath
            Region myPath = new Region(m_Path);
            // The region covers both the fill and the full pen band, so the outline is not
            // clipped.
            myPath.Union(widePath);

            Region = myPath;
            // Window size comes from the widened bounds.
            Size = Size.Round(rWp.Size);
            m_ptLocation.Offset(-pt.X, -pt.Y);
            Location = m_ptLocation;

        }
        #endregion Balloon_BuildPath

        /// <summary>
        /// Computes the bubble size from the content size and stores it at the origin in
        /// m_BubbleBox; the same size is returned.
        /// </summary>
        private Size Balloon_CalcOuterBoxNeededSpace(Size InnerBoxSize)
        {
            // Get pointer Gap
            m_PointerGap = Size.Empty;
            switch (m_ArrowLoc)
            {
                case ArrowLocationEnum.TopLeft:
                case ArrowLocationEnum.TopRight:
                case ArrowLocationEnum.BottomLeft:
                case ArrowLocationEnum.BottomRight:
                    // m_PointerGap later moves the window away from the target and the bubble away
                    // from the arrow side.
                    m_PointerGap.Width = (int)(m_ArrowBaseSize.Width * pointerDistance) / 2;
                    m_PointerGap.Height = (int)(m_ArrowSize.Height * pointerDistance);
                    break;
                case ArrowLocationEnum.LeftTop:
                case ArrowLocationEnum.LeftBottom:
                case ArrowLocationEnum.RightTop:
                case ArrowLocationEnum.RightBottom:
                    m_PointerGap.Width = (int)(m_ArrowSize.Width * pointerDistance);
                    m_PointerGap.Height = (int)(m_ArrowBaseSize.Height * pointerDistance) / 2;
                    break;
            }

            // Add left-top and right-bottom redion arcSize to InnerBoxArea
            Size szOuterBox = InnerBoxSize;
            // Example: 25x20 arcs add 2*8 and 2*6, so 100x40 content gives 116x52.
            szOuterBox.Width += 2 * (m_ArcSize.Width / 3);
            szOuterBox.Height += 2 * (m_ArcSize.Height / 3);

            // Calculate outer box
            // In real world is meaningless to have a tooltip with less
            // width than the Arrow Base Width
            switch (m_ArrowLoc)
            {
                case ArrowLocationEnum.TopLeft:
                case ArrowLocationEnum.TopRight:
                case ArrowLocationEnum.BottomLeft:
                case ArrowLocationEnum.BottomRight:
                    // Top and bottom arrows need room for both gaps plus the arrow base: at least
                    // 41 wide (2*13+15) and 22 high.
                    szOuterBox.Width = Math.Max(szOuterBox.Width, 2 * m_GapSize.Width + m_ArrowBaseSize.Width);
                    szOuterBox.Height = Math.Max(szOuterBox.Height, 2 * m_GapSize.Height);
                    break;
                case ArrowLocationEnum.LeftTop:
                case ArrowLocationEnum.LeftBottom:
                case ArrowLocationEnum.RightTop:
                case ArrowLocationEnum.RightBottom:
                    // Side arrows need at least 26 wide and 32 high (2*11+10).
                    szOuterBox.Width = Math.Max(szOuterBox.Width, 2 * m_GapSize.Width);
                    szOuterBox.Height = Math.Max(szOuterBox.Height, 2 * m_GapSize.Height + m_ArrowBaseSize.Height);
                    break;
            }
            // Calc Inner box
            m_BubbleBox = new Rectangle(Point.Empty, szOuterBox);
            return szOuterBox;
        }

        // Gets the pointed position and calculates where the Toolip has to be shown
        private Point Balloon_CalcWindowPosition(Point TargetPoint)
        {
            // Returns the window's top-left in screen coordinates, chosen so the arrow tip from
            // Balloon_BuildPath lands on TargetPoint.
            Point ptReturn = TargetPoint;

            // Calculate the Window position
            switch (m_ArrowLoc)
            {
                // The bubble sits below the arrow and the tip is 13 pixels in from its left, so
                // the window starts 13 left of the target at the target's height.
                case ArrowLocationEnum.TopLeft:
                    ptReturn.Offset(m_PointerGap.Width, m_PointerGap.Height);
                    ptReturn.Offset(-m_GapSize.Width, 0);
                    break;
                case ArrowLocationEnum.TopRight:
                    ptReturn.Offset(-m_PointerGap.Width, m_PointerGap.Height);
                    ptReturn.Offset(m_GapSize.Width, 0);
                    ptReturn.Offset(-m_BubbleBox.Width, 0);
                    break;
                case ArrowLocationEnum.BottomLeft:
                    ptReturn.Offset(m_PointerGap.Width, -m_PointerGap.Height);
                    // For bottom arrows the bubble is at the window's top and the arrow hangs
                    // below it, so the window moves up by the arrow length and the bubble height.
                    ptReturn.Offset(0, -m_ArrowSize.Height);
                    ptReturn.Offset(-m_GapSize.Width, 0);
                    ptReturn.Offset(0, -m_BubbleBox.Height);
                    break;
                case ArrowLocationEnum.BottomRight:
                    ptReturn.Offset(-m_PointerGap.Width, -m_PointerGap.Height);
                    ptReturn.Offset(0, -m_ArrowSize.Height);
                    ptReturn.Offset(m_GapSize.Width, 0);
                    ptReturn.Offset(-m_BubbleBox.Width, -m_BubbleBox.Height);
                    break;
                case ArrowLocationEnum.RightTop:
                    ptReturn.Offset(-m_PointerGap.Width, m_PointerGap.Height);
                    // Example: target (500,300), a 116-wide bubble and zero pointer gap give x
                    // 500-30-116=354 and y 300-11=289. The tip at (146,11) then lands at
                    // (500,300).
                    ptReturn.Offset(-m_ArrowSize.Width, 0);
                    ptReturn.Offset(0, -m_GapSize.Height);
                    ptReturn.Offset(-m_BubbleBox.Width, 0);
                    break;
                case ArrowLocationEnum.RightBottom:
                    ptReturn.Offset(-m_PointerGap.Width, -m_PointerGap.Height);
                    ptReturn.Offset(-m_ArrowSize.Width, 0);
                    ptReturn.Offset(0, m_GapSize.Height);
                    ptReturn.Offset(-m_BubbleBox.Width, -m_BubbleBox.Height);
                    break;
                case ArrowLocationEnum.LeftTop:
                    ptReturn.Offset(m_PointerGap.Width, m_PointerGap.Height);
                    ptReturn.Offset(0, -m_GapSize.Height);
                    break;
                case ArrowLocationEnum.LeftBottom:
                    ptReturn.Offset(m_PointerGap.Width, -m_PointerGap.Height);
                    ptReturn.Offset(0, m_GapSize.Height);
                    ptReturn.Offset(0, -m_BubbleBox.Height);
                    break;
            }

            // Adjust the BubbleBox Location
            switch (m_ArrowLoc)
            {
                // Top and left arrows sit before the bubble, so it moves past the arrow and
                // pointer gap. Bottom and right arrows extend past its far edge, so it stays at
                // the origin.
                case ArrowLocationEnum.TopLeft:
                case ArrowLocationEnum.TopRight:
                    m_BubbleBox = new Rectangle(new Point(0, m_ArrowSize.Height + m_PointerGap.Height), m_BubbleBox.Size);
                    break;
                case ArrowLocationEnum.BottomLeft:
                case ArrowLocationEnum.BottomRight:
                    m_BubbleBox = new Rectangle(Point.Empty, m_BubbleBox.Size);
                    break;
                case ArrowLocationEnum.RightTop:
                case ArrowLocationEnum.RightBottom:
                    m_BubbleBox = new Rectangle(Point.Empty, m_BubbleBox.Size);
                    break;
                case ArrowLocationEnum.LeftTop:
                case ArrowLocationEnum.LeftBottom:
                    m_BubbleBox = new Rectangle(new Point(m_ArrowSize.Width + m_PointerGap.Width, 0), m_BubbleBox.Size);
                    break;
            }
            // Kept for Balloon_BuildPath, which applies it as Location after the pen correction.
            return m_ptLocation = ptReturn;
        }
    }
    #endregion ToolTipWindow
}
