/*
 * Lays out the tree control's child parts and routes events to them: left and right item panes,
 * headers, footers, the splitter and three scroll bars. Layout runs through
 * RepositionChildWindows, which reads the rectangles the splitter has computed, places every part
 * and then refreshes the scroll bars. OnLayout, enabling changes and full invalidations with
 * resizing all lead there. Invalidation goes outside-in to each child while a suppress counter
 * defers their repositioning, and a painting counter rises on each invalidation and font change.
 * Hit testing offers a point to the parts in a fixed order, focus loss clears transient hover,
 * capture, tooltip and auto-scroll state, and the scroll bar handlers turn scroll events into
 * item-based or pixel-offset scrolling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using IDataObject = System.Windows.Forms.IDataObject;
using LayoutEventArgs = System.Windows.Forms.LayoutEventArgs;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using PreviewKeyDownEventArgs = System.Windows.Forms.PreviewKeyDownEventArgs;
using ScrollEventArgs = System.Windows.Forms.ScrollEventArgs;
using System.Windows.Forms;
using System.Diagnostics;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
  /// <summary>
  /// The SftTree class represents the SftTree/NET control, a multi-column
  /// tree control for Windows Forms.
  /// </summary>

  public partial class SftTree : Alnonix.Controls.AlnonixUserControl, ISupportInitialize, Alnonix.Controls.IOwnerControl, IOwningControl
  {
    /// <summary>
    /// Windows message number for the non-client hit test, which WndProc handles so the parent
    /// form's sizing grip can receive the mouse.
    /// </summary>
    private const int WM_NCHITTEST = 0x0084;

    #region properties

    /// <summary>
    /// The control's ColumnsClass instance describing all columns.
    /// </summary>

    [Description("The control's ColumnsClass instance describing all columns.")]
    [SavePropsAttribute]
    [Category("Misc"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ColumnsClass Columns { get { return m_Columns; } }

    /// <summary>
    /// Returns the SplitterControlClass instance for the control.
    /// </summary>

    internal SplitterControlClass SplitterControl { get { return m_SplitterControl; } }

    /// <summary>
    /// The control's HeadersClass instance describing all headers.
    /// </summary>

    [Description("The control's HeadersClass instance describing all headers.")]
    [SavePropsAttribute]
    [Category("Misc"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public HeadersClass Headers { get { return m_Headers; } }

    /// <summary>
    /// The control's FootersClass instance describing all footers.
    /// </summary>

    [Description("The control's FootersClass instance describing all footers.")]
    [SavePropsAttribute]
    [Category("Misc"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public FootersClass Footers { get { return m_Footers; } }

    #endregion

    #region Overridden onXXX functions and methods

    /// <summary>
    /// Places headers, item panes, footers, scroll bars and splitter using the rectangles computed
    /// by the splitter, then refreshes scroll bar ranges. It does nothing during initialization,
    /// while m_fSuppressReposition is above zero, or while a resize is in effect.
    /// </summary>
    internal void RepositionChildWindows()
    {
      if (Initializing)
        return;

      // The counter is positive while MarkInvalidOutsideIn walks the children, so repositioning
      // they cause is skipped; one reposition follows afterwards in InvalidateThis.
      if (m_fSuppressReposition > 0 || ResizingInEffect) return;

      // Suspending layout keeps each size and location assignment below from raising OnLayout and
      // re-entering this method; ResumeLayout(false) ends it without forcing another layout pass.
      SuspendLayout();

      Rectangle rectCoreLeft = Splitter.Left.ItemsArea;
      Rectangle rectCoreRight = Splitter.Right.ItemsArea;
      Rectangle rectSplitter = Splitter.Area;

      // Headers take the width of their pane and sit at the top of the client area; their height
      // is left unchanged.
      m_HeaderLeft.Width = rectCoreLeft.Width;
      m_HeaderLeft.Location = new Point(rectCoreLeft.X, ClientRectangle.Location.Y);
      m_HeaderRight.Width = rectCoreRight.Width;
      m_HeaderRight.Location = new Point(rectCoreRight.X, ClientRectangle.Location.Y);

      m_CoreLeft.Size = rectCoreLeft.Size;
      m_CoreLeft.Location = rectCoreLeft.Location;
      m_CoreRight.Size = rectCoreRight.Size;
      m_CoreRight.Location = rectCoreRight.Location;

      // The right pane is shown and enabled only when the splitter is in use, so a single-pane
      // tree has no second pane.
      m_CoreRight.Enabled = m_CoreRight.Visible = Splitter.Visible;

      Rectangle rc = ClientRectangle;

      int height = rc.Height;

      // The vertical bar stops above the horizontal bar to leave the bottom-right corner free; a
      // 300 pixel client with a 17 pixel horizontal bar gives a 283 pixel vertical bar.
      if (m_sbHorzL.Visible)
        height -= m_sbHorzL.Height;

      m_sbVert.Height = height;
      m_sbVert.Location = new Point(ClientRectangle.Right - m_sbVert.Width, 0);

      m_sbHorzL.Width = rectCoreLeft.Width;
      // Each horizontal bar sits at the client bottom under its own pane, so the two panes scroll
      // sideways independently.
      m_sbHorzL.Location = new Point(rectCoreLeft.Left, ClientRectangle.Height - m_sbHorzL.Height);

      m_sbHorzR.Width = rectCoreRight.Width;
      m_sbHorzR.Location = new Point(rectCoreRight.Left, ClientRectangle.Height - m_sbHorzL.Height);

      m_FooterLeft.Width = rectCoreLeft.Width;
      // Footers start at the bottom edge of their pane's items area.
      m_FooterLeft.Location = new Point(rectCoreLeft.X, rectCoreLeft.Bottom);
      m_FooterRight.Width = rectCoreRight.Width;
      m_FooterRight.Location = new Point(rectCoreRight.X, rectCoreRight.Bottom);

      // Hiding comes before and showing after the resize and move, so the splitter control only
      // appears once it has its new bounds.
      if (!Splitter.Visible)
        SplitterControl.Enabled = SplitterControl.Visible = false;

      SplitterControl.Size = rectSplitter.Size;
      SplitterControl.Location = rectSplitter.Location;

      if (Splitter.Visible)
        SplitterControl.Enabled = SplitterControl.Visible = true;

      ResumeLayout(false);

      // Scroll bar ranges depend on the new pane sizes, so they are refreshed after layout
      // resumes.
      UpdateVerticalScrollbar();
      UpdateHorizontalScrollbars();
    }

    /// <summary>
    /// Offers a point to each part in turn and returns true as soon as one part's routine handles
    /// it, false if none does. The order is splitter, left header, left pane and left footer, then,
    /// only while the splitter is visible, right pane, right header and right footer; disabled
    /// parts are skipped.
    /// </summary>
    internal bool StrategyRoutine(StrategyClass strat)
    {
      // The point arrives in this control's client coordinates and is saved because strat.pt is
      // overwritten for every part; each conversion must start from the saved value.
      Point pt = strat.pt;

      // Trying the splitter first gives it precedence over any part that overlaps it.
      if (SplitterControl.Enabled)
      {
        strat.pt = SplitterControl.PointToClient(PointToScreen(pt));
        strat.ContainingControl = SplitterControl;

        if (SplitterControl.StrategyRoutine(strat))
          return true;
      }

      if (m_HeaderLeft.Enabled)
      {
        strat.pt = m_HeaderLeft.PointToClient(PointToScreen(pt));
        strat.ContainingControl = m_HeaderLeft;

        if (m_HeaderLeft.StrategyRoutine(strat))
          return true;
      }

      if (m_CoreLeft.Enabled)
      {
        strat.pt = m_CoreLeft.PointToClient(PointToScreen(pt));
        strat.ContainingControl = m_CoreLeft;

        if (m_CoreLeft.StrategyRoutine(strat))
          return true;
      }

      if (m_FooterLeft.Enabled)
      {
        strat.pt = m_FooterLeft.PointToClient(PointToScreen(pt));
        strat.ContainingControl = m_FooterLeft;

        if (m_FooterLeft.StrategyRoutine(strat))
        {
          return true;
        }
      }

      // Right-side parts are considered only with the splitter visible, matching
      // RepositionChildWindows, which hides the right pane otherwise.
      if (Splitter.Visible)
      {
        if (m_CoreRight.Enabled)
        {
          strat.pt = m_CoreRight.PointToClient(PointToScreen(pt));
          strat.ContainingControl = m_CoreRight;

          if (m_CoreRight.StrategyRoutine(strat))
            return true;
        }

        if (m_HeaderRight.Enabled)
        {
          strat.pt = m_HeaderRight.PointToClient(PointToScreen(pt));
          strat.ContainingControl = m_HeaderRight;

          if (m_HeaderRight.StrategyRoutine(strat))
            return true;
        }

        if (m_FooterRight.Enabled)
        {
          strat.pt = m_FooterRight.PointToClient(PointToScreen(pt));
          strat.ContainingControl = m_FooterRight;

          if (m_FooterRight.StrategyRoutine(strat))
          {
            return true;
          }
        }
      }

      // When no part handles the point, strat.pt and strat.ContainingControl may keep the values
      // of the last part tried rather than the original point.
      return false;
    }

    /// <summary>
    /// Forces a full invalidation with resizing; while Initializing is set, MarkInvalidOutsideIn
    /// and RepositionChildWindows return early, so the work they skipped is done here.
    /// </summary>
    internal override void InitializationComplete()
    {
      // AfterInitialization
      MarkInvalidOutsideIn(true);
    }

    /// <summary>
    /// Called after the control has been added to another container.
    /// </summary>

    [Description("Called after the control has been added to another container.")]
    protected override void InitLayout()
    {
      // Only in the designer does it try to load a helper assembly from the common program files
      // folder and call its reference-checking methods through reflection.
      if (DesignMode)
      {
        Assembly alnonix_designhelper = null;
        try
        {
          string DesignerAssemblyLocation =
          System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) +
          @"\Alnonix\Alnonix.Controls\Alnonix.DesignHelper.dll";

          // Any load failure, such as a missing file, is caught and leaves the helper null, so
          // design work goes on without it.
          alnonix_designhelper = Assembly.LoadFrom(DesignerAssemblyLocation);
        }
        catch (Exception)
        {
          alnonix_designhelper = null;
        }

        if (alnonix_designhelper != null)
        {
          // Check if the types exist
          Type et = alnonix_designhelper.GetType("Alnonix.DesignHelper.ReferenceManager");
          if (et != null)
          {
            // Each method is looked up by its exact parameter types and invoked as static, with a
            // null target, only if found, so a helper lacking either method is tolerated.
            MethodInfo mi = et.GetMethod("Check", new Type[] { typeof(string[]), typeof(string[]) });
            if (mi != null)
              mi.Invoke(null, new object[] { new string[] { "Alnonix.SftTreeNET" }, new string[] { "Alnonix.Controls" } });

            MethodInfo sv = et.GetMethod("SetSpecificVersion", new Type[] { typeof(string[]), typeof(bool) });
            if (sv != null)
              sv.Invoke(null, new object[] { new string[] { "Alnonix.SftTreeNET", "Alnonix.Controls" }, false });
          }
        }
      }

      // After the designer step, base layout runs in every mode and then everything is invalidated
      // with resizing.
      base.InitLayout();
      MarkInvalidOutsideIn(true);
    }

    /// <summary>
    /// Raises the Layout event.
    /// </summary>

    [Description("Raises the Layout event.")]
    protected override void OnLayout(LayoutEventArgs e)
    {
      base.OnLayout(e);
      // Every layout pass ends by repositioning the child parts.
      RepositionChildWindows();
    }

    /// <summary>
    /// Raises the FontChanged event.
    /// </summary>

    [Description("Raises the FontChanged event.")]
    protected override void OnFontChanged(EventArgs e)
    {
      // Header, footer, icon and row header renderings follow the control's font only while their
      // default font still equals the cell rendering's by ==; these checks must come before the
      // cell rendering is updated, which would otherwise break the comparison.
      if (m_HeaderRendering.DefaultFont == m_CellRendering.DefaultFont)
        m_HeaderRendering.DefaultFont = Font;

      if (m_FooterRendering.DefaultFont == m_CellRendering.DefaultFont)
        m_FooterRendering.DefaultFont = Font;

      if (m_IconPartRendering.DefaultFont == m_CellRendering.DefaultFont)
        m_IconPartRendering.DefaultFont = Font;

      if (m_RowHeaderRendering.DefaultFont == m_CellRendering.DefaultFont)
        m_RowHeaderRendering.DefaultFont = Font;

      m_CellRendering.DefaultFont = Font;
      // Raising the painting counter records the font change for anything that compares
      // PaintingCounter.
      m_PaintingCounter++;
      MarkInvalidOutsideIn();
      base.OnFontChanged(e);
    }

    /// <summary>
    /// Raises the Invalidated event.
    /// </summary>

    [Description("Raises the Invalidated event.")]
    protected override void OnInvalidated(InvalidateEventArgs e)
    {
      // Look at this to see what regions need repainting

      if (e.InvalidRect.Contains(new Rectangle(m_HeaderLeft.Location, m_HeaderLeft.Size)))
        m_HeaderLeft.Invalidate();
      // A child is invalidated only if the invalid rectangle fully contains its bounds, so partly
      // covered children are not invalidated here; right-side parts are checked only while
      // visible.
      if (m_HeaderRight.Visible)
        if (e.InvalidRect.Contains(new Rectangle(m_HeaderRight.Location, m_HeaderRight.Size)))
          m_HeaderRight.Invalidate();

      if (e.InvalidRect.Contains(new Rectangle(m_FooterLeft.Location, m_FooterLeft.Size)))
        m_FooterLeft.Invalidate();
      if (m_FooterRight.Visible)
        if (e.InvalidRect.Contains(new Rectangle(m_FooterRight.Location, m_FooterRight.Size)))
          m_FooterRight.Invalidate();

      // First (left) tree control
      if (e.InvalidRect.Contains(new Rectangle(m_CoreLeft.Location, m_CoreLeft.Size)))
        m_CoreLeft.Invalidate();
      // Second tree control
      if (m_CoreRight.Visible && e.InvalidRect.Contains(new Rectangle(m_CoreRight.Location, m_CoreRight.Size)))
        m_CoreRight.Invalidate();

      base.OnInvalidated(e);
    }

    /// <summary>
    /// Raises the PaintBackground event.
    /// </summary>

    [Description("Raises the PaintBackground event.")]
    protected override void OnPaintBackground(PaintEventArgs e)
    {
      base.OnPaintBackground(e);
      // The square under the sizing grip is excluded from background painting so the grip drawn
      // there by the form is not painted over.
      ClipSizingGrip(e.Graphics);
    }

    /// <summary>
    /// Raises the EnabledChanged event.
    /// </summary>

    [Description("Raises the EnabledChanged event.")]
    protected override void OnEnabledChanged(EventArgs e)
    {
      // Repositioning runs UpdateVerticalScrollbar, which disables the vertical bar whenever the
      // control is disabled, so its state follows Enabled.
      HoverState.ClearHoverObject();
      MarkInvalidOutsideIn();
      RepositionChildWindows();
      base.OnEnabledChanged(e);
    }

    /// <summary>
    /// Raises the MouseCaptureChanged event.
    /// </summary>

    [Description("Raises the MouseCaptureChanged event.")]
    protected override void OnMouseCaptureChanged(EventArgs e)
    {
      // Any captured object is dropped whenever capture changes, including when capture moves to
      // another window.
      CaptureState.ClearCaptureObject();

      base.OnMouseCaptureChanged(e);
    }

    /// <summary>
    /// Raises the LostFocus event.
    /// </summary>

    [Description("Raises the LostFocus event.")]
    protected override void OnLostFocus(EventArgs e)
    {
      CancelMode();

      // An edit in progress survives focus loss while m_fDontKillEditControl is above zero;
      // otherwise it is ended.
      if (m_fDontKillEditControl <= 0)
        EndEdit(false, false);
      HideToolTip(true);
      AutoScrollOff();
      AutoScrollOnceOff();
      CaptureState.ClearCaptureObject();
      HoverState.ClearHoverObject();
      FlybyObject = null;

      // With more than 10 selected objects the whole control is repainted instead of each
      // selection; 11 selected objects trigger a full repaint, 10 are invalidated one by one.
      if (SelectedObjects.Count > 10)
        MarkInvalidOutsideIn();
      else
        InvalidateSelections();

      base.OnLostFocus(e);
    }

    /// <summary>
    /// Raises the GotFocus event.
    /// </summary>

    [Description("Raises the GotFocus event.")]
    protected override void OnGotFocus(EventArgs e)
    {
      // Same threshold as on focus loss, so selections are repainted for the new focus state.
      if (SelectedObjects.Count > 10)
        MarkInvalidOutsideIn();
      else
        InvalidateSelections();

      base.OnGotFocus(e);
    }

    /// <summary>
    /// Raises the PreviewKeyDown event.
    /// </summary>

    [Description("Raises the PreviewKeyDown event.")]
    protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
    {
      // Matching is on the exact KeyData, so a key with modifiers such as Shift+Up falls to the
      // default branch and the base handling. Navigation keys always count as input keys, Tab only
      // when TabStop is false, Return only when HandleReturn is set.
      switch (e.KeyData)
      {
        case System.Windows.Forms.Keys.Space:
        case System.Windows.Forms.Keys.PageUp:
        case System.Windows.Forms.Keys.PageDown:
        case System.Windows.Forms.Keys.End:
        case System.Windows.Forms.Keys.Home:
        case System.Windows.Forms.Keys.Left:
        case System.Windows.Forms.Keys.Up:
        case System.Windows.Forms.Keys.Right:
        case System.Windows.Forms.Keys.Down:
          e.IsInputKey = true;
          return;
        case System.Windows.Forms.Keys.Tab:
          e.IsInputKey = ! TabStop;
          return;
        case System.Windows.Forms.Keys.Return:
          e.IsInputKey = HandleReturn;
          return;
        default:
          break;
      }

      base.OnPreviewKeyDown(e);
    }

    /// <summary>
    /// Raises the BackgroundImageChanged event.
    /// </summary>

    [Description("Raises the BackgroundImageChanged event.")]
    protected override void OnBackgroundImageChanged(EventArgs e)
    {
      // Any background image change repaints the control and all its parts.
      MarkInvalidOutsideIn();
    }

    /// <summary>
    /// Raises the BackgroundImageLayoutChanged event.
    /// </summary>

    [Description("Raises the BackgroundImageLayoutChanged event.")]
    protected override void OnBackgroundImageLayoutChanged(EventArgs e)
    {
      // A background layout change needs the same full repaint.
      MarkInvalidOutsideIn();
    }

    #endregion

    #region IOwnerControl methods

    /// <summary>
    /// When the mouse leaves, the flyby object is cleared and the tooltip hidden.
    /// </summary>
    void Alnonix.Controls.IOwnerControl.LeavingControl()
    {
      FlybyObject = null;
      HideToolTip(true);
    }

    /// <summary>
    /// Timer pops are forwarded to the control's handlers with this control as sender.
    /// </summary>
    void Alnonix.Controls.IOwnerControl.MouseMoveTimerPop(EventArgs e)
    {
      HandleMouseMoveTimerEvent(this, e);
    }

    void Alnonix.Controls.IOwnerControl.MouseMoveHoverTimerPop(EventArgs e)
    {
      HandleMouseMoveHoverTimerEvent(this, e);
    }

    #endregion

    #region Event Handlers for the scroll bars

    /// <summary>
    /// The vertical bar counts in visible item indices, as set by UpdateVerticalScrollbar; page,
    /// line, home and end events call item-based scroll methods rather than using se.NewValue, and
    /// each hides the scroll tip.
    /// </summary>
    private void sbVert_Scroll(object sender, ScrollEventArgs se)
    {
      HideToolTip(true);
      switch (se.Type)
      {
        case ScrollEventType.LargeIncrement:
          HideScrollTip();
          ScrollNextPage();
          break;
        case ScrollEventType.LargeDecrement:
          HideScrollTip();
          ScrollPreviousPage();
          break;
        case ScrollEventType.First:
          HideScrollTip();
          ScrollHome();
          break;
        case ScrollEventType.Last:
          HideScrollTip();
          ScrollEnd();
          break;
        case ScrollEventType.EndScroll:
          HideScrollTip();
          break;
        case ScrollEventType.SmallIncrement:
          HideScrollTip();
          ScrollDown();
          break;
        case ScrollEventType.SmallDecrement:
          HideScrollTip();
          ScrollUp();
          break;
        case ScrollEventType.ThumbPosition:
          HideScrollTip();
          break;
        case ScrollEventType.ThumbTrack:
          {
            // While the thumb is dragged, NewValue is a visible index: dragging to 40 makes the
            // item whose visible index is 40 the top item, and a value at or beyond
            // ItemCollection.TotalItems scrolls to the end instead.
            int newValue = se.NewValue;

            if (newValue >= ItemCollection.TotalItems)
              ScrollEnd();
            else
            {
              ItemClass item = FromVisibleIndex(newValue);
              if (item != null)
                TopItem = item;
            }

            // The scroll tip is shown only while the bar is both enabled and visible.
            if (m_sbVert.Enabled && m_sbVert.Visible)
              ShowScrolltip();

            break;
          }
        default:
          break;
      }
    }

    /// <summary>
    /// Mouse events on a scroll bar go to the shared subcontrol implementation and are then raised
    /// on this control; moving over a bar clears the flyby object.
    /// </summary>
    private void sbVert_MouseMove(object sender, MouseEventArgs e)
    {
      FlybyObject = null;
      ISubControlImplementationClass.OnMouseMove(m_sbVert, this, e);

      base.OnMouseMove(e);
    }

    private void sbVert_MouseWheel(object sender, MouseEventArgs e)
    {
      ISubControlImplementationClass.OnMouseWheel(m_sbVert, this, e);

      base.OnMouseWheel(e);
    }

    private void sbVert_MouseEnter(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseEnter(m_sbVert, this, e);
      base.OnMouseEnter(e);
    }

    private void sbVert_MouseLeave(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseLeave(m_sbVert, this, e);
      base.OnMouseLeave(e);
    }

    private void sbVert_MouseHover(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseHover(m_sbVert, this, e);
      base.OnMouseHover(e);
    }

    /// <summary>
    /// Keys pressed while a scroll bar has focus are never treated as its input keys.
    /// </summary>
    private void sbVert_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      e.IsInputKey = false;
    }

    private void sbHorzL_Scroll(object sender, ScrollEventArgs se)
    {
      HideToolTip(true);

      // The left bar sets the pixel offset directly, and events that leave the value unchanged are
      // ignored.
      if (se.OldValue == se.NewValue)
        return;

      int newValue = se.NewValue;

      HorizontalOffset = newValue;
    }

    private void sbHorzL_MouseMove(object sender, MouseEventArgs e)
    {
      FlybyObject = null;
      ISubControlImplementationClass.OnMouseMove(m_sbHorzL, this, e);

      base.OnMouseMove(e);
    }

    private void sbHorzL_MouseWheel(object sender, MouseEventArgs e)
    {
      ISubControlImplementationClass.OnMouseWheel(m_sbHorzL, this, e);
      base.OnMouseWheel(e);
    }

    private void sbHorzL_MouseEnter(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseEnter(m_sbHorzL, this, e);
      base.OnMouseEnter(e);
    }

    private void sbHorzL_MouseLeave(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseLeave(m_sbHorzL, this, e);
      base.OnMouseLeave(e);
    }

    private void sbHorzL_MouseHover(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseHover(m_sbHorzL, this, e);
      base.OnMouseHover(e);
    }

    private void sbHorzL_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      e.IsInputKey = false;
    }

    /// <summary>
    /// The right bar sets the right pane's offset on every scroll event, without an unchanged-value
    /// check.
    /// </summary>
    private void sbHorzR_Scroll(object sender, ScrollEventArgs se)
    {
      HideToolTip(true);
      int newValue = se.NewValue;

      HorizontalOffsetRight = newValue;
    }

    private void sbHorzR_MouseMove(object sender, MouseEventArgs e)
    {
      FlybyObject = null;
      ISubControlImplementationClass.OnMouseMove(m_sbHorzR, this, e);
      base.OnMouseMove(e);
    }

    private void sbHorzR_MouseWheel(object sender, MouseEventArgs e)
    {
      ISubControlImplementationClass.OnMouseWheel(m_sbHorzR, this, e);
      base.OnMouseWheel(e);
    }

    private void sbHorzR_MouseEnter(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseEnter(m_sbHorzR, this, e);
      base.OnMouseEnter(e);
    }

    private void sbHorzR_MouseLeave(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseLeave(m_sbHorzR, this, e);
      base.OnMouseLeave(e);
    }

    private void sbHorzR_MouseHover(object sender, EventArgs e)
    {
      ISubControlImplementationClass.OnMouseHover(m_sbHorzR, this, e);
      base.OnMouseHover(e);
    }

    private void sbHorzR_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      e.IsInputKey = false;
    }
    #endregion

    #region Auxiliary functions

    /// <summary>
    /// True only when the left horizontal and vertical bars are both visible, the nearest Form
    /// ancestor shows a sizing grip, and this control's bottom-right corner meets the form's client
    /// bottom-right corner on screen. With SizeGripStyle.Auto the grip counts only for Sizable or
    /// SizableToolWindow borders.
    /// </summary>
    private bool ParentHasSizingGrip
    {
      get
      {
        if ( ! m_sbHorzL.Visible || ! m_sbVert.Visible)
          return false;

        // Look for first form ancestor that's ancestor of us
        Form form = null;
        for (Control parent = this.Parent; parent != null; parent = parent.Parent)
        {
          form = parent as Form;
          if (form != null)
            break;
        }

        if (form == null)
          return false;

        if (form.SizeGripStyle == SizeGripStyle.Hide)
          return false;
        else if (form.SizeGripStyle == SizeGripStyle.Auto)
        {
          if (form.FormBorderStyle != FormBorderStyle.Sizable &&
            form.FormBorderStyle != FormBorderStyle.SizableToolWindow)
            return false;
        }
        else if (form.SizeGripStyle != SizeGripStyle.Show)
          return false;

        // Check if we are in the window's lower right corner

        Point pointForm = new Point(form.ClientRectangle.Right, form.ClientRectangle.Bottom);
        Point pointChild = new Point(this.Size.Width, this.Size.Height);

        // Both corners are compared in screen coordinates because the form and this control have
        // different client origins.
        pointForm = form.PointToScreen(pointForm);
        pointChild = this.PointToScreen(pointChild);

        if (pointForm != pointChild)
          return false;

        return true;		// Ma, we have a sizing grip
      }
    }

    /// <summary>
    /// Excludes the corner square, as wide as the vertical bar and as tall as the horizontal bar,
    /// from later drawing with this Graphics.
    /// </summary>
    private void ClipSizingGrip(Graphics g)
    {
      if (ParentHasSizingGrip)
      {
        Rectangle rcSizingGrip = new Rectangle(this.ClientRectangle.Right - m_sbVert.Width,
          this.ClientRectangle.Bottom - m_sbHorzL.Height, m_sbVert.Width, m_sbHorzL.Height);

        g.ExcludeClip(rcSizingGrip);
      }
    }
    #endregion

    #region Overridden wndProc

    /// <summary>
    /// Processes Windows messages.
    /// </summary>

    [Description("Processes Windows messages.")]
    protected override void WndProc(ref System.Windows.Forms.Message m)
    {
      if (m.Msg == WM_NCHITTEST)
      {
        // In the designer the default hit testing is kept.
        if (DesignMode)
        {
          base.WndProc(ref m);
          return;
        }

        // Look for cursor being inside of our sizing grip if our parent supports sizing grips
        Point pt = new Point(m.LParam.ToInt32());
        // For this message LParam carries the cursor in screen coordinates packed into one value,
        // which the Point(int) constructor splits into x and y; the corner square is therefore
        // converted to screen coordinates before the test.
        Rectangle rcSizingGrip = new Rectangle(this.ClientRectangle.Right - m_sbVert.Width, this.ClientRectangle.Bottom - m_sbHorzL.Height, m_sbVert.Width, m_sbHorzL.Height);
        rcSizingGrip = this.RectangleToScreen(rcSizingGrip);

        if (rcSizingGrip.Contains(pt))
        {
          // Answering HTTRANSPARENT passes the hit test to the window underneath, so the form's
          // sizing grip gets the mouse in that square.
          m.Result = (IntPtr)Alnonix.Controls.NativeMethods.HTTRANSPARENT;
          return;
        }
        else
        {
          base.WndProc (ref m);
          return;
        }
      }
      else
        base.WndProc(ref m);
    }
    #endregion

    #region Various screen appearance methods

    /// <summary>
    /// Causes the control to redraw the invalidated regions within its client area.
    /// </summary>

    [Description("Causes the control to redraw the invalidated regions within its client area.")]
    public override void Update()
    {
      // Forces pending paints on this control and then on every child part, including right-side
      // parts that may be hidden.
      base.Update();

      m_CoreLeft.Update();
      m_CoreRight.Update();

      m_HeaderLeft.Update();
      m_HeaderRight.Update();

      m_FooterLeft.Update();
      m_FooterRight.Update();

      m_SplitterControl.Update();
    }

    private void InvalidateThis(bool fResize)
    {
      // Only the resize case does work here; this control was already invalidated by the base call
      // in MarkInvalidOutsideIn.
      if (fResize)
        RepositionChildWindows();
    }

    /// <summary>
    /// Invalidates this control, then every child part and the columns, passing fResize down, with
    /// the splitter and right-side parts only while the splitter is visible. m_fSuppressReposition
    /// is raised around the child calls so their repositioning is deferred, and one reposition
    /// follows only if fResize is true, as from InitLayout, but not from a font change.
    /// </summary>
    internal override void MarkInvalidOutsideIn(bool fResize)
    {
      if (Initializing)
        return;

      base.MarkInvalidOutsideIn();
      m_PaintingCounter++;
      m_fSuppressReposition++;

      // Propagate Invalidate down the hierarchy
      m_CoreLeft.MarkInvalidOutsideIn(fResize);
      m_HeaderLeft.MarkInvalidOutsideIn(fResize);
      m_FooterLeft.MarkInvalidOutsideIn(fResize);
      m_Columns.MarkInvalidOutsideIn(fResize);

      if (Splitter.Visible)
      {
        SplitterControl.Invalidate();

        m_CoreRight.MarkInvalidOutsideIn(fResize);
        m_HeaderRight.MarkInvalidOutsideIn(fResize);
        m_FooterRight.MarkInvalidOutsideIn(fResize);
      }

      m_fSuppressReposition--;
      InvalidateThis(fResize);
    }

    internal override void MarkInvalidOutsideIn()
    {
      MarkInvalidOutsideIn(false);
    }

    internal override void MarkInvalidInsideOut(bool fResize)
    {
      if (Initializing)
        return;

      // Inside-out invalidation only raises the painting counter and hands the rest to the base
      // class.
      m_PaintingCounter++;
      base.MarkInvalidInsideOut(fResize);
    }

    internal override void MarkInvalidInsideOut()
    {
      MarkInvalidInsideOut(false);
    }

    /// <summary>
    /// Exposes the counter raised by each invalidation and font change.
    /// </summary>
    internal int PaintingCounter { get { return m_PaintingCounter; } }

    /// <summary>
    /// Sets the vertical bar's visibility, enabled state and range in visible item indices. The
    /// Hidden style always hides and disables it; when the top item is the first item and nothing
    /// follows the bottom item, the whole tree fits, so the bar is disabled and, in Conditional
    /// style, also hidden.
    /// </summary>
    internal void UpdateVerticalScrollbar()
    {
      if (Initializing)
        return;

      if (this.ScrollbarVertical == ScrollStyleEnum.Hidden)
      {
        // Never show it
        m_sbVert.Visible = false;
        m_sbVert.Enabled = false;
        return;
      }

      bool fShow = true;
      bool fEnable = true;

      if (TopItem == FirstItem)
      {
        ItemClass item = BottomItem;
        if (item == null || item.NextVisible == null)
        {
          // Whole tree is visible

          fEnable = false;		// Always need to display it inactive

          if (this.ScrollbarVertical == ScrollStyleEnum.Conditional)
            fShow = false;
        }
      }

      // One visible item per small step and one page of visible items per large step.
      m_sbVert.SmallChange = 1;

      int visibleIndexTopItem = 0;
      int visibleItemsPage = 1;

      if (TopItem != null)
      {
        visibleIndexTopItem = TopItem.VisibleIndex;

        ItemClass itemBottom = BottomItem;
        int visibleIndexBottomItem = itemBottom.VisibleIndex;
        // The page size is the count of visible items from top to bottom: top index 10 and bottom
        // index 29 give 20, and Math.Max keeps it at least 1.
        visibleItemsPage = Math.Max(1, visibleIndexBottomItem - visibleIndexTopItem + 1);
      }

      m_sbVert.LargeChange = visibleItemsPage;
      m_sbVert.Minimum = 0;
      // The maximum covers both the last visible item and a full page starting at the top item, so
      // the current value stays reachable: with 50 visible items, top index 45 and a page of 20,
      // the maximum is max(64, 49) = 64, and 64 - 20 + 1 = 45.
      m_sbVert.Maximum = Math.Max(visibleIndexTopItem + visibleItemsPage-1, m_RootLevelParent.TotalVisibleCount-1);
      m_sbVert.Value = Math.Max(0, visibleIndexTopItem);

      // Repositioning only when visibility flips stops the recursion, since RepositionChildWindows
      // calls this method again and the second call finds visibility already matching.
      if (m_sbVert.Visible != fShow)
      {
        m_sbVert.Visible = fShow;
        RepositionChildWindows();
      }

      // The bar is disabled whenever the control is, whatever the tree's extent.
      m_sbVert.Enabled = (Enabled == false) ? false : fEnable;

      // A bar that can't be used shows no scroll tip.
      if ( ! m_sbVert.Enabled || ! m_sbVert.Visible)
        HideScrollTip();
    }
    #endregion
  }
}
