/*
 * Holds the designer-visible property surface of the SftTree control and a few helper methods.
 * Most setters store a private field, call MarkInvalidOutsideIn to schedule a repaint, and raise
 * NotifyPropertyChanged with the property's name. Some setters also copy the value into static
 * state on CellClass or Gadgets, where other drawing code reads it. GetDimensions builds a
 * dimensions strategy object and routes it to the pane control that contains the target (left or
 * right, and header, items or footer), then returns the rectangle held in that strategy.
 * RecalcHorizontalExtent splits the displayed column range between the two panes depending on
 * whether the splitter is visible.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing.Design;
using Alnonix.Controls;
using System.ComponentModel.Design;
using Alnonix.SftTreeNET.Properties;

namespace Alnonix.SftTreeNET
{
    public partial class SftTree : AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl
    {

        #region properties

        /// <summary>
        /// Read-only: the control owns the ToolTipClass instance. Content serialization makes the
        /// designer write that instance's own properties rather than assign a new object, which is
        /// why no setter is needed.
        /// </summary>
        [Category("Misc")]
        [Description("The control's ToolTipClass instance defining scrolltips.")]
        [Editor(typeof(PropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [SavePropsAttribute()]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolTipClass ScrollTip
        {
            get
            {
                return m_ScrollTip;
            }
        }

        #region misc functionality

        /// <summary>
        /// Public entry point limited to CellBaseClass arguments. The real work, including the
        /// dispatch on the argument's runtime type, happens in GetDimensions.
        /// </summary>
        public Rectangle GetDimension(CellBaseClass Cell)
        {
            return GetDimensions(Cell);
        }

        /// <summary>
        /// Accepts a pane control, a RowHeaderClass or a CellClass. It picks the pane whose
        /// StrategyRoutine should measure the object, records that pane as the strategy's
        /// ContainingControl, runs the routine, and returns sc.rDimensions. For any other object,
        /// or when no branch matches, the rectangle comes back as StrategyDimensions left it,
        /// because no routine has written to it.
        /// </summary>
        internal Rectangle GetDimensions(object o)
        {
            Graphics g;
            StrategyClass sc;
            UsageLocationEnum usageLocation;
            bool fLeftPane;
            RowHeaderClass rh;
            CellClass c;

            // Reading Handle forces the window handle to exist. The Graphics created here is
            // disposed on both return paths.
            g = Graphics.FromHwnd(this.Handle);
            // The strategy object carries both the measuring context and the result slot,
            // rDimensions. Each pane's StrategyRoutine receives this same object, so the result is
            // read from it afterwards rather than returned by the routine.
            sc = StrategyClass.StrategyDimensions(g, this, o);
            // The object is one of the six pane controls itself. A right-hand pane is matched only
            // while the splitter is visible. If the splitter is hidden, the right pane falls
            // through every branch and no routine runs.
            if (o is ItemsControlClass)
            {
                if (o == this.m_CoreLeft)
                {
                    // ContainingControl is set before StrategyRoutine is called, so the routine
                    // runs with the strategy already naming the pane it is measuring.
                    sc.ContainingControl = this.m_CoreLeft;
                    m_CoreLeft.StrategyRoutine(sc);
                }
                else if (Splitter.Visible && o == this.m_CoreRight)
                {
                    sc.ContainingControl = this.m_CoreRight;
                    m_CoreRight.StrategyRoutine(sc);
                }
                else if (o == this.m_HeaderLeft)
                {
                    sc.ContainingControl = this.m_HeaderLeft;
                    m_HeaderLeft.StrategyRoutine(sc);
                }
                else if (Splitter.Visible && o == this.m_HeaderRight)
                {
                    sc.ContainingControl = this.m_HeaderRight;
                    m_HeaderRight.StrategyRoutine(sc);
                }
                else if (o == this.m_FooterLeft)
                {
                    sc.ContainingControl = m_FooterLeft;
                    m_FooterLeft.StrategyRoutine(sc);
                }
                else if (Splitter.Visible && o == this.m_FooterRight)
                {
                    sc.ContainingControl = m_FooterRight;
                    m_FooterRight.StrategyRoutine(sc);
                }
            }
            else
            {
                // Both the row header and the cell branches first work out two things: the row
                // area (header, items or footer), taken from the owning item's UsageLocation, and
                // which side of the splitter the object sits on.
                if (o is RowHeaderClass)
                {
                    rh = (RowHeaderClass)o;
                    usageLocation = rh.OwningItem.UsageLocation;
                    // Row headers are placed in the left pane unconditionally, whatever the
                    // splitter state.
                    fLeftPane = true; //always in left pane
                }
                else if (o is CellClass)
                {
                    c = (CellClass)o;
                    usageLocation = c.OwningItem.UsageLocation;
                    // For cells the side comes only from the cell's InLeftPane flag.
                    // Splitter.Visible is not consulted here, unlike in the pane-control branch
                    // above.
                    fLeftPane = c.InLeftPane;
                }
                else
                {
                    // An unsupported type is released early. The method returns the strategy's
                    // initial rectangle without running any pane routine.
                    g.Dispose();
                    return sc.rDimensions;
                }
                // Pairs the row area with the side to pick one of the six panes. For example, a
                // cell whose item has UsageLocation footer and InLeftPane false is measured by
                // m_FooterRight.
                switch (usageLocation)
                {
                    case UsageLocationEnum.header:
                        if (fLeftPane)
                        {
                            sc.ContainingControl = m_HeaderLeft;
                            m_HeaderLeft.StrategyRoutine(sc);
                        }
                        else
                        {
                            sc.ContainingControl = m_HeaderRight;
                            m_HeaderRight.StrategyRoutine(sc);
                        }
                        break;
                    case UsageLocationEnum.footer:
                        if (fLeftPane)
                        {
                            sc.ContainingControl = m_FooterLeft;
                            m_FooterLeft.StrategyRoutine(sc);
                        }
                        else
                        {
                            sc.ContainingControl = m_FooterRight;
                            m_FooterRight.StrategyRoutine(sc);
                        }
                        break;
                    case UsageLocationEnum.items:
                        if (fLeftPane)
                        {
                            sc.ContainingControl = m_CoreLeft;
                            m_CoreLeft.StrategyRoutine(sc);
                        }
                        else
                        {
                            sc.ContainingControl = m_CoreRight;
                            m_CoreRight.StrategyRoutine(sc);
                        }
                        break;
                    // Any other UsageLocation value runs no routine, so the rectangle stays as
                    // StrategyDimensions produced it.
                    default:
                        break;
                }

            }

            // Disposing here covers every path that reached the switch and the pane-control
            // branch.
            g.Dispose();
            return sc.rDimensions;

        }
        
        /// <summary>
        /// Recomputes HorizontalExtent for the left pane and HorizontalExtentRight for the right
        /// pane. Each value is whatever Columns.CalcColumnWidth returns for an index range of
        /// displayed columns.
        /// </summary>
        [Description("Recalculates the optimal horizontal scrolling extent.")]
        public void RecalcHorizontalExtent()
        {
            int extent;
            int firstcolumn; int lastcolumn;

            // With a split view, the displayed columns are divided at the splitter. The left
            // pane's range runs from the first displayed column to the left side's last displayed
            // index. The right pane's range runs from the right side's first displayed index to
            // the last displayed column.
            if (Splitter.Visible)
            {
                extent = 0;
                firstcolumn = Columns.FirstDisplayedIndex;
                lastcolumn = Splitter.Left.LastDisplayedIndex;
                extent = Columns.CalcColumnWidth(firstcolumn, lastcolumn);
                HorizontalExtent = extent;

                // For example, if Splitter.Right.FirstDisplayedIndex is 3 and
                // Columns.LastDisplayedIndex is 6, the right pane's extent is CalcColumnWidth(3,
                // 6).
                firstcolumn = Splitter.Right.FirstDisplayedIndex;
                lastcolumn = Columns.LastDisplayedIndex;
                extent = Columns.CalcColumnWidth(firstcolumn, lastcolumn);
                HorizontalExtentRight = extent;
            }
            else
            {
                // Without a split, the left pane covers the whole displayed range.
                int extentLeft = 0;
                firstcolumn = Columns.FirstDisplayedIndex;
                lastcolumn = Columns.LastDisplayedIndex;
                extentLeft = Columns.CalcColumnWidth(firstcolumn, lastcolumn);

                HorizontalExtent = extentLeft;
                // The right extent is reset to 0 so that no width left over from an earlier split
                // state remains.
                HorizontalExtentRight = 0;

            }

        }
        #endregion

        #region misc

        /// <summary>
        /// Both paths show the dialog modally and dispose it once ShowDialog returns. At design
        /// time a PropertyForm variant is shown. At run time an AboutForm is constructed with false
        /// as its second argument.
        /// </summary>
        [Description("Displays the product's About box.")]
        public void AboutBox()
        {
            if (DesignMode)
            {
                PropertyForm form = PropertyForm.AboutBox(this);
                form.ShowDialog();
                form.Dispose();
                return;
            }
            else
            {
                AboutForm form = new AboutForm(this, false);
                form.ShowDialog();
                form.Dispose();
                return;
            }
        }

        /// <summary>
        /// Shows the same AboutForm modally, but constructs it with true as the second argument,
        /// unlike the run-time path of the parameterless overload.
        /// </summary>
        internal void AboutBox(bool fDesignerInfo)
        {
            AboutForm form = new AboutForm(this, true);
            form.ShowDialog();
            form.Dispose();
        }

        #endregion

        #region appearance
        /// <summary>
        /// This setter and several others below return early when the value is unchanged. In that
        /// case they skip both the repaint request and the change notification.
        /// </summary>
        [DefaultValue(typeof(Color), "Window")]
        [Category("Appearance")]
        [Description("The background color of the empty area in the item area.")]
        [SavePropsAttribute()]
        public Color EmptyAreaBackColor
        {
            get
            {
                return m_EmptyAreaBackColor;
            }
            set
            {
                if (m_EmptyAreaBackColor == value) return;
                m_EmptyAreaBackColor = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("EmptyAreaBackColor");
            }
        }
        /// <summary>
        /// Overrides Control.BackColor but keeps the value in the private m_BackColor. This setter
        /// never assigns base.BackColor.
        /// </summary>
        [Category("Appearance")]
        [Description("The default background color for items in the item area.")]
        [DefaultValue(typeof(Color), "")]
        [SavePropsAttribute()]
        public override Color BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                if (m_BackColor == value) return;
                m_BackColor = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("BackColor");
            }
        }
        /// <summary>
        /// No equality check: every assignment, even of the current color, requests a repaint and
        /// raises the notification. Several setters that follow behave the same way.
        /// </summary>
        [Category("Appearance")]
        [Description("The default foreground color for items in the item area.")]
        [DefaultValue(typeof(Color), "WindowText")]
        [SavePropsAttribute()]
        public override Color ForeColor
        {
            get
            {
                return m_ForeColor;
            }
            set
            {
                m_ForeColor = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ForeColor");
            }
        }
        /// <summary>
        /// Selected-item colors. BackColorSelectedNoFocus and ForeColorSelectedNoFocus below are
        /// the variants used when the control lacks focus.
        /// </summary>
        [Category("Appearance")]
        [Description("The default background color for items in the item area that are selected.")]
        [DefaultValue(typeof(Color), "Highlight")]
        [SavePropsAttribute()]
        public Color BackColorSelected
        {
            get
            {
                return m_BackColorSelected;
            }
            set
            {
                m_BackColorSelected = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("BackColorSelected");
            }
        }
        [Category("Appearance")]
        [Description("The default foreground color for items in the item area that are selected.")]
        [DefaultValue(typeof(Color), "HighlightText")]
        [SavePropsAttribute()]
        public Color ForeColorSelected
        {
            get
            {
                return m_ForeColorSelected;
            }
            set
            {
                m_ForeColorSelected = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ForeColorSelected");
            }
        }
        [Category("Appearance")]
        [Description("The default background color for items in the item area that are selected, when the control does not have the input focus.")]
        [DefaultValue(typeof(Color), "")]
        [SavePropsAttribute()]
        public Color BackColorSelectedNoFocus
        {
            get
            {
                return m_BackColorSelectedNoFocus;
            }
            set
            {
                m_BackColorSelectedNoFocus = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("BackColorSelectedNoFocus");
            }
        }
        [Category("Appearance")]
        [Description("The default foreground color for items in the item area that are selected, when the control does not have the input focus.")]
        [DefaultValue(typeof(Color), "")]
        [SavePropsAttribute()]
        public Color ForeColorSelectedNoFocus
        {
            get
            {
                return m_ForeColorSelectedNoFocus;
            }
            set
            {
                m_ForeColorSelectedNoFocus = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ForeColorSelectedNoFocus");
            }
        }
        /// <summary>
        /// Colors for odd-numbered items. Like the neighbouring setters, it stores the value,
        /// requests a repaint and notifies, without comparing against the old value.
        /// </summary>
        [Category("Appearance")]
        [Description("The default background color for items in the item area (odd numbered items).")]
        [DefaultValue(typeof(Color), "")]
        [SavePropsAttribute()]
        public Color BackColorOdd
        {
            get
            {
                return m_BackColorOdd;
            }
            set
            {
                m_BackColorOdd = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("BackColorOdd");
            }
        }
        [Category("Appearance")]
        [Description("The default foreground color for items in the item area (odd numbered items).")]
        [DefaultValue(typeof(Color), "WindowText")]
        [SavePropsAttribute()]
        public Color ForeColorOdd
        {
            get
            {
                return m_ForeColorOdd;
            }
            set
            {
                m_ForeColorOdd = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ForeColorOdd");
            }
        }
        /// <summary>
        /// Despite its name this is a control property, kept in m_GrayText. It is not the system
        /// GrayText color, although that is its declared default.
        /// </summary>
        [Category("Appearance")]
        [Description("The default foreground color for items in the item area that are disabled.")]
        [DefaultValue(typeof(Color), "GrayText")]
        [SavePropsAttribute()]
        public Color GrayText
        {
            get
            {
                return m_GrayText;
            }
            set
            {
                m_GrayText = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("GrayText");
            }
        }
        /// <summary>
        /// Besides storing the field, the setter passes the color to CellClass's static setter.
        /// </summary>
        [Category("Appearance")]
        [Description("The color used for horizontal grid lines.")]
        [DefaultValue(typeof(Color), "Control")]
        [SavePropsAttribute()]
        public Color GridHorizontalColor
        {
            get
            {
                return m_GridHorizontalColor;
            }
            set
            {
                m_GridHorizontalColor = value;
                // SetGridLineColorHorizontal is called on the type, not on an instance. It runs
                // before MarkInvalidOutsideIn, so the new color has been handed over before the
                // repaint is requested.
                CellClass.SetGridLineColorHorizontal(m_GridHorizontalColor);
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("GridHorizontalColor");
            }
        }
        [Category("Appearance")]
        [Description("The color used for vertical grid lines.")]
        [DefaultValue(typeof(Color), "Control")]
        [SavePropsAttribute()]
        public Color GridVerticalColor
        {
            get
            {
                return m_GridVerticalColor;
            }
            set
            {
                m_GridVerticalColor = value;
                // Same static hand-off as the horizontal grid color, here for vertical lines.
                CellClass.SetGridLineColorVertical(m_GridVerticalColor);
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("GridVerticalColor");
            }
        }
        [Category("Appearance")]
        [Description("The background color of the hierarchy area.")]
        [DefaultValue(typeof(Color), "Window")]
        [SavePropsAttribute()]
        public Color HierarchyAreaColor
        {
            get
            {
                return m_HierarchyAreaColor;
            }
            set
            {
                m_HierarchyAreaColor = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("HierarchyAreaColor");
            }
        }
        /// <summary>
        /// Chooses which grid lines cells draw. The line pen and colors are separate properties:
        /// GridLinesPen, GridHorizontalColor and GridVerticalColor.
        /// </summary>
        [Category("Appearance")]
        [Description("The grid lines style for all cells in the tree control.")]
        [DefaultValue(GridLinesStyleEnum.Both)]
        [SavePropsAttribute()]
        public GridLinesStyleEnum GridLines
        {
            get
            {
                return m_GridLines;
            }
            set
            {
                m_GridLines = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("GridLines");
            }
        }

        /// <summary>
        /// Internal flag with no designer attributes. Its setter repaints but raises no
        /// NotifyPropertyChanged, so property-change listeners never see it change.
        /// </summary>
        bool m_GridLinesRaw;
        internal bool GridLinesRaw
        {
            get
            {
                return m_GridLinesRaw;
            }
            set
            {
                m_GridLinesRaw = value;
                MarkInvalidOutsideIn();
            }
        }
        [Category("Appearance")]
        [Description("The pen style used to draw grid lines.")]
        [DefaultValue(LinesPenStyleEnum.Solid)]
        [SavePropsAttribute()]
        public LinesPenStyleEnum GridLinesPen
        {
            get
            {
                return m_GridLinesPen;
            }
            set
            {
                m_GridLinesPen = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("GridLinesPen");
            }
        }
        [Category("Appearance")]
        [Description("The pen style used to draw tree lines.")]
        [DefaultValue(LinesPenStyleEnum.Solid)]
        [SavePropsAttribute()]
        public LinesPenStyleEnum TreeLinesPen
        {
            get
            {
                return m_TreeLinesPen;
            }
            set
            {
                m_TreeLinesPen = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("TreeLinesPen");
            }
        }
        [Category("Appearance")]
        [Description("The color used for tree lines. ")]
        [DefaultValue(typeof(Color), "ControlDark")]
        [SavePropsAttribute()]
        public Color TreeLineColor
        {
            get
            {
                return m_TreeLineColor;
            }
            set
            {
                m_TreeLineColor = value;
                // Tree line color is also pushed into CellClass through a static setter before the
                // repaint is requested.
                CellClass.SetTreeLineColor(m_TreeLineColor);
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("TreeLineColor");
            }
        }
        [Category("Appearance")]
        [Description("Indicates how tree lines are displayed.")]
        [DefaultValue(TreeLineStyleEnum.AllLevels)]
        [SavePropsAttribute()]
        public TreeLineStyleEnum TreeLineStyle
        {
            get
            {
                return m_TreeLineStyle;
            }
            set
            {
                m_TreeLineStyle = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("TreeLineStyle");
            }
        }
        /// <summary>
        /// Guarded like the other enum and color setters: the same value returns without a repaint
        /// or notification.
        /// </summary>
        [Category("Appearance")]
        [Description("Indicates whether the hierachy area, in the hierarchy column, inherits the cell's background color.")]
        [DefaultValue(HierarchyColorStyleEnum.Inherit)]
        [SavePropsAttribute()]
        public HierarchyColorStyleEnum HierarchyColorStyle
        {
            get
            {
                return m_HierarchyColorStyle;
            }
            set
            {
                if (m_HierarchyColorStyle == value) return;
                m_HierarchyColorStyle = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("HierarchyColorStyle");
            }
        }
        /// <summary>
        /// This property begins a group of twelve outline colors: four for the selection, four for
        /// hovering over a selected item, and four for hovering over an unselected item. Each group
        /// has an outer border, an inner border, and a pair of gradient fill colors. All twelve
        /// setters follow the same sequence: compare, store, repaint, notify.
        /// </summary>
        [Category("Appearance")]
        [Description("The outer border of the selection outline.")]
        [DefaultValue(typeof(Color), "DeepSkyBlue")]
        [SavePropsAttribute()]
        public Color SelectionOutlineBorder
        {
            get
            {
                return m_SelectionOutlineBorder;
            }
            set
            {
                if (m_SelectionOutlineBorder == value) return;
                m_SelectionOutlineBorder = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("SelectionOutlineBorder");
            }
        }
        [Category("Appearance")]
        [Description("The inner border of the selection outline.")]
        [DefaultValue(typeof(Color), "LightBlue")]
        [SavePropsAttribute()]
        public Color SelectionInnerBorder
        {
            get
            {
                return m_SelectionInnerBorder;
            }
            set
            {
                if (m_SelectionInnerBorder == value) return;
                m_SelectionInnerBorder = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("SelectionInnerBorder");
            }
        }
        [Category("Appearance")]
        [Description("The starting color of the vertical gradient fill used for the selection outline.")]
        [DefaultValue(typeof(Color), "LightBlue")]
        [SavePropsAttribute()]
        public Color SelectionFill1
        {
            get
            {
                return m_SelectionFill1;
            }
            set
            {
                if (m_SelectionFill1 == value) return;
                m_SelectionFill1 = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("SelectionFill1");
            }
        }
        [Category("Appearance")]
        [Description("The ending color of the vertical gradient fill used for the selection outline.")]
        [DefaultValue(typeof(Color), "White")]
        [SavePropsAttribute()]
        public Color SelectionFill2
        {
            get
            {
                return m_SelectionFill2;
            }
            set
            {
                if (m_SelectionFill2 == value) return;
                m_SelectionFill2 = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("SelectionFill2");
            }
        }
        /// <summary>
        /// Hover variants of the selection colors, applied when the mouse is over a selected item
        /// or cell.
        /// </summary>
        [Category("Appearance")]
        [Description("The outer border of the flyby highlighting outline of a selected item or cell.")]
        [DefaultValue(typeof(Color), "DeepSkyBlue")]
        [SavePropsAttribute()]
        public Color SelectionHoverOutlineBorder
        {
            get
            {
                return m_SelectionHoverOutlineBorder;
            }
            set
            {
                if (m_SelectionHoverOutlineBorder == value) return;
                m_SelectionHoverOutlineBorder = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("SelectionHoverOutlineBorder");
            }
        }
        [Category("Appearance")]
        [Description("The inner border of the flyby highlighting outline of a selected item or cell.")]
        [DefaultValue(typeof(Color), "LightBlue")]
        [SavePropsAttribute()]
        public Color SelectionHoverInnerBorder
        {
            get
            {
                return m_SelectionHoverInnerBorder;
            }
            set
            {
                if (m_SelectionHoverInnerBorder == value) return;
                m_SelectionHoverInnerBorder = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("SelectionHoverInnerBorder");
            }
        }
        [Category("Appearance")]
        [Description("The starting color of the vertical gradient fill used for the flyby highlighting outline of a selected item or cell.")]
        [DefaultValue(typeof(Color), "LightBlue")]
        [SavePropsAttribute()]
        public Color SelectionHoverFill1
        {
            get
            {
                return m_SelectionHoverFill1;
            }
            set
            {
                if (m_SelectionHoverFill1 == value) return;
                m_SelectionHoverFill1 = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("SelectionHoverFill1");
            }
        }
        [Category("Appearance")]
        [Description("The ending color of the vertical gradient fill used for the flyby highlighting outline of a selected item or cell.")]
        [DefaultValue(typeof(Color), "White")]
        [SavePropsAttribute()]
        public Color SelectionHoverFill2
        {
            get
            {
                return m_SelectionHoverFill2;
            }
            set
            {
                if (m_SelectionHoverFill2 == value) return;
                m_SelectionHoverFill2 = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("SelectionHoverFill2");
            }
        }
        /// <summary>
        /// Hover colors for items that are not selected.
        /// </summary>
        [Category("Appearance")]
        [Description("The outer border of the flyby highlighting outline of an item that is not selected.")]
        [DefaultValue(typeof(Color), "LightBlue")]
        [SavePropsAttribute()]
        public Color HoverOutlineBorder
        {
            get
            {
                return m_HoverOutlineBorder;
            }
            set
            {
                if (m_HoverOutlineBorder == value) return;
                m_HoverOutlineBorder = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("HoverOutlineBorder");
            }
        }
        [Category("Appearance")]
        [Description("The inner border of the flyby highlighting outline of an item that is not selected.")]
        [DefaultValue(typeof(Color), "LightGray")]
        [SavePropsAttribute()]
        public Color HoverInnerBorder
        {
            get
            {
                return m_HoverInnerBorder;
            }
            set
            {
                if (m_HoverInnerBorder == value) return;
                m_HoverInnerBorder = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("HoverInnerBorder");
            }
        }
        [Category("Appearance")]
        [Description("The starting color of the vertical gradient fill used for the flyby highlighting outline of an item that is not selected.")]
        [DefaultValue(typeof(Color), "LightBlue")]
        [SavePropsAttribute()]
        public Color HoverFill1
        {
            get
            {
                return m_HoverFill1;
            }
            set
            {
                if (m_HoverFill1 == value) return;
                m_HoverFill1 = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("HoverFill1");
            }
        }
        [Category("Appearance")]
        [Description("The ending color of the vertical gradient fill used for the flyby highlighting outline of an item that is not selected.")]
        [DefaultValue(typeof(Color), "White")]
        [SavePropsAttribute()]
        public Color HoverFill2
        {
            get
            {
                return m_HoverFill2;
            }
            set
            {
                if (m_HoverFill2 == value) return;
                m_HoverFill2 = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("HoverFill2");
            }
        }
        #endregion

        #region behavior
        /// <summary>
        /// Turning flyby highlighting on or off also drives cell rendering.
        /// </summary>
        [Category("Behavior")]
        [Description("Indicates whether items in the item area are highlighted as the mouse cursor moves over cells.")]
        [DefaultValue(true)]
        [SavePropsAttribute()]
        public bool FlybyHighlight
        {
            get
            {
                return m_fFlybyHighlight;
            }
            set
            {
                if (m_fFlybyHighlight == value) return;
                m_fFlybyHighlight = value;
                // Mirrors the flag into the cell renderer's UnderlineHot setting, so hot-tracking
                // underlines follow FlybyHighlight.
                m_CellRendering.UnderlineHot = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("FlybyHighlight");
            }
        }
        /// <summary>
        /// Hidden from the property grid and IntelliSense, yet marked Visible for designer
        /// serialization so the tree's contents are still written out. SavePropsAttribute(false)
        /// opts it out of the SavePropsAttribute handling that the other properties use.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Misc")]
        [Description("The instance of the ContentsClass class that is used to serialize the contents of the tree control.")]
        [SavePropsAttribute(false)]
        public ContentsClass Contents
        {
            get
            {
                return m_Contents;
            }
            set
            {
                // Detaches the previous ContentsClass by clearing its back-reference, so the old
                // object no longer points at this control.
                if (m_Contents != null) m_Contents.m_OwningControl = null;
                m_Contents = value;
                // The new value must not be null: this line dereferences it to set the owner
                // back-reference.
                m_Contents.m_OwningControl = this;
                // Update is called only after m_OwningControl points at this control, and before
                // the change notification is raised.
                m_Contents.Update();
                NotifyPropertyChanged("Contents");
            }
        }

        /// <summary>
        /// Narrows the base class's ComponentSettings to this assembly's Properties.Settings type.
        /// Hidden from designer serialization. The getter's cast throws InvalidCastException if the
        /// base holds an object of another settings type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Properties.Settings ComponentSettings
        {
            get
            {
                return (Properties.Settings)base.ComponentSettings;
            }
            private set
            {
                base.ComponentSettings = value;
            }
        }
        /// <summary>
        /// The five button-edge colors that follow each write their value twice: into the instance
        /// field and into a matching Gadgets field. Drawing code that reads Gadgets therefore sees
        /// the same color.
        /// </summary>
        [Category("Appearance")]
        [Description("The color used to draw the lighted edge of a button in the item area (BackgroundAppearanceEnum.ButtonPlain only).")]
        [DefaultValue(typeof(Color), "ControlLight")]
        [SavePropsAttribute()]
        public Color ButtonLightColor
        {
            get
            {
                return m_ButtonLightColor;
            }
            set
            {
                if (m_ButtonLightColor == value) return;
                // Chained assignment: m_ButtonLightColor receives the value first, and that result
                // is stored into Gadgets.m_ItemButtonLightColor.
                Gadgets.m_ItemButtonLightColor = m_ButtonLightColor = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ButtonLightColor");
            }
        }
        /// <summary>
        /// WinForms' ShouldSerializeX convention: the designer calls this private method to decide
        /// whether to persist the property. The comparison is against ButtonLightColorDefault
        /// rather than the DefaultValue attribute.
        /// </summary>
        private bool ShouldSerializeButtonLightColor()
        {
            return ButtonLightColor != ButtonLightColorDefault;
        }
        [Category("Appearance")]
        [Description("The color used to draw the highlighted edge of a button in the item area (BackgroundAppearanceEnum.ButtonPlain only).")]
        [DefaultValue(typeof(Color), "ControlLightLight")]
        [SavePropsAttribute()]
        public Color ButtonLightLightColor
        {
            get
            {
                return m_ButtonLightLightColor;
            }
            set
            {
                if (m_ButtonLightLightColor == value) return;
                Gadgets.m_ItemButtonLightLightColor = m_ButtonLightLightColor = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ButtonLightLightColor");
            }
        }
        /// <summary>
        /// Same designer check for ButtonLightLightColor: serialized only when it differs from
        /// ButtonLightLightColorDefault.
        /// </summary>
        private bool ShouldSerializeButtonLightLightColor()
        {
            return ButtonLightLightColor != ButtonLightLightColorDefault;
        }
        [Category("Appearance")]
        [Description("The color used to draw the dark edge of a button in the item area (BackgroundAppearanceEnum.ButtonPlain only).")]
        [DefaultValue(typeof(Color), "ControlDarkDark")]
        [SavePropsAttribute()]
        public Color ButtonDarkDarkColor
        {
            get
            {
                return m_ButtonDarkDarkColor;
            }
            set
            {
                if (m_ButtonDarkDarkColor == value) return;
                Gadgets.m_ItemButtonDarkDarkColor = m_ButtonDarkDarkColor = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ButtonDarkDarkColor");
            }
        }
        /// <summary>
        /// Same designer check for ButtonDarkDarkColor, compared with ButtonDarkDarkColorDefault.
        /// </summary>
        private bool ShouldSerializeButtonDarkDarkColor()
        {
            return ButtonDarkDarkColor != ButtonDarkDarkColorDefault;
        }
        /// <summary>
        /// Unlike the other button colors, this one is also used for
        /// BackgroundAppearanceEnum.HeaderEmptyArea. It is still mirrored into
        /// Gadgets.m_ItemButtonDarkColor.
        /// </summary>
        [Category("Appearance")]
        [Description("The color used to draw the slightly dark edge of a button in the item area (BackgroundAppearanceEnum.ButtonPlain and BackgroundAppearanceEnum.HeaderEmptyArea only).")]
        [DefaultValue(typeof(Color), "ControlDark")]
        [SavePropsAttribute()]
        public Color ButtonDarkColor
        {
            get
            {
                return m_ButtonDarkColor;
            }
            set
            {
                if (m_ButtonDarkColor == value) return;
                Gadgets.m_ItemButtonDarkColor = m_ButtonDarkColor = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ButtonDarkColor");
            }
        }
        /// <summary>
        /// Same designer check for ButtonDarkColor, compared with ButtonDarkColorDefault.
        /// </summary>
        private bool ShouldSerializeButtonDarkColor()
        {
            return ButtonDarkColor != ButtonDarkColorDefault;
        }
        [Category("Appearance")]
        [Description("The color used to draw the face of a button in the item area (BackgroundAppearanceEnum.ButtonPlain only).")]
        [DefaultValue(typeof(Color), "ButtonFace")]
        [SavePropsAttribute()]
        public Color ButtonFaceColor
        {
            get
            {
                return m_ButtonFaceColor;
            }
            set
            {
                if (m_ButtonFaceColor == value) return;
                Gadgets.m_ItemButtonFaceColor = m_ButtonFaceColor = value;
                MarkInvalidOutsideIn();
                NotifyPropertyChanged("ButtonFaceColor");
            }
        }
        /// <summary>
        /// Same designer check for ButtonFaceColor, compared with ButtonFaceColorDefault.
        /// </summary>
        private bool ShouldSerializeButtonFaceColor()
        {
            return ButtonFaceColor != ButtonFaceColorDefault;
        }
        #endregion

        #endregion

    }

}
