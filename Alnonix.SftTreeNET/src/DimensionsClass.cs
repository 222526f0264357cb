using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
    /// <summary>
    /// Shows a fixed label in the property grid instead of a value list, while the properties stay
    /// expandable.
    /// </summary>
    class DimensionsClassConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return "(DimensionsClass)";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    ///   An instance of the DimensionsClass class describes various dimensions, object sizes,
    ///   distances in a SftTree/NET control.
    /// </summary>
    [Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
    [Description("An instance of the DimensionsClass class describes various dimensions, object sizes, distances in a SftTree/NET control.")]
    [ToolboxItem(false)]
    [TypeConverter(typeof(DimensionsClassConverter))]
    public class DimensionsClass : INotifyPropertyChanged, IOwningControl, IOwningControlBase
    {
        [NonSerialized()]
        private SftTree m_OwningControl;

        private int m_ItemMinHeight;
        private int m_ItemMaxHeight;

        /// <summary>
        /// Default spacings, in pixels. Each setter rejects negative values.
        /// </summary>
        private int m_BeforeIconPart = 1;
        private int m_AfterIconPart = 1;
        private int m_AboveIconPart = 1;
        private int m_BelowIconPart = 1;
        private int m_PartsLeftEdge = 2;
        private int m_PartsRightEdge = 2;
        private int m_PartsTopEdge = 1;
        private int m_PartsBottomEdge = 1;
        private Size m_GapBetweenParts = new Size(2, 2);
        private Size m_TightOutlineGap = new Size(2, 2);
        private int m_LevelIndent = 16;
        private int m_MinimumAroundButton = 2;
        private int m_AutoVScrollMargin = 20;
        private int m_AutoHScrollMargin = 20;
        private int m_ResizeMargin = 2;
        private int m_SortIndicatorGap = 3;

        internal DimensionsClass(SftTree owningControl)
        {
            this.m_OwningControl = owningControl;
        }

        #region "Interface IOwningControl Implementation"
        [Browsable(false)]
        SftTree IOwningControl.OwningControl
        {
            get { return this.m_OwningControl; }
        }
        private SftTree OwningControl
        {
            get { return this.m_OwningControl; }
        }
        [Browsable(false)]
        AlnonixUserControl IOwningControlBase.OwningControl
        {
            get { return this.m_OwningControl; }
        }
        #endregion

        #region "Interface INotifyPropertyChanged Implementation"

        /// <summary>Occurs when a property of a DimensionsClass instance is modified.</summary>
        [Browsable(false)]
        [Description("Occurs when a property of a DimensionsClass instance is modified.")]
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion

        #region "Public Members"
        /// <summary>
        ///  Defines a spare gap left of an item's image,
        ///  used to calculate an item's total width/height.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 1.</value>
        [DefaultValue(1)]
        [Description("The gap to the left of the item image.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int BeforeIconPart
        {
            get { return this.m_BeforeIconPart; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_BeforeIconPart = value;
                // All four icon edges are passed together, so the other three current values are
                // sent unchanged.
                this.OwningControl.m_IconPartRendering.SetEdges(this.BeforeIconPart, this.AboveIconPart, this.AfterIconPart, this.BelowIconPart);
                // Any change here alters item sizes, so the control layout is invalidated. This
                // line and SetEdges require an owning control.
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("BeforeIconPart");
            }
        }
        /// <summary>
        ///  Defines a spare gap right of an item's image,
        ///  used to calculate an item's total width/height.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 1.</value>
        [DefaultValue(1)]
        [Description("The gap to the right of the item image.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int AfterIconPart
        {
            get { return this.m_AfterIconPart; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_AfterIconPart = value;
                this.OwningControl.m_IconPartRendering.SetEdges(this.BeforeIconPart, this.AboveIconPart, this.AfterIconPart, this.BelowIconPart);
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("AfterIconPart");
            }
        }
        /// <summary>
        ///  Defines a spare gap above an item's image,
        ///  used to calculate an item's total width/height.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 1.</value>
        [DefaultValue(1)]
        [Description("The gap above the item image.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int AboveIconPart
        {
            get { return this.m_AboveIconPart; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_AboveIconPart = value;
                this.OwningControl.m_IconPartRendering.SetEdges(this.BeforeIconPart, this.AboveIconPart, this.AfterIconPart, this.BelowIconPart);
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("AboveIconPart");
            }
        }
        /// <summary>
        ///  Defines a spare gap below an item's image,
        ///  used to calculate an item's total width/height.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 1.</value>
        [DefaultValue(1)]
        [Description("The gap below the item image.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int BelowIconPart
        {
            get { return this.m_BelowIconPart; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_BelowIconPart = value;
                this.OwningControl.m_IconPartRendering.SetEdges(this.BeforeIconPart, this.AboveIconPart, this.AfterIconPart, this.BelowIconPart);
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("BelowIconPart");
            }
        }

        /// <summary>
        ///  Defines spare space left of parts added to cells within an item area,
        ///  used to calculate an item's total width/height.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 2.</value>
        [DefaultValue(2)]
        [Description("The left edge gap for cells in the item area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int PartsLeftEdge
        {
            get { return this.m_PartsLeftEdge; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_PartsLeftEdge = value;
                // The cell edge setters keep the rendering in step. Their change notifications use
                // the names BeforeParts, AfterParts, AboveParts and BelowParts, not the property
                // names.
                this.OwningControl.m_CellRendering.SetEdges(this.PartsLeftEdge, this.PartsTopEdge, this.PartsRightEdge, this.PartsBottomEdge);
                this.OwningControl.MarkInvalidOutsideIn(true);
                // Listeners must watch for "BeforeParts", not "PartsLeftEdge".
                this.NotifyPropertyChanged("BeforeParts");
            }
        }
        /// <summary>
        ///  Defines spare space right of parts added to cells within an item area,
        ///  used to calculate an item's total width/height.
        /// </summary>
        /// <value>Type: Integer. Value greater or equal zero. Default value 2.</value>
        [DefaultValue(2)]
        [Description("The right edge gap for cells in the item area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int PartsRightEdge
        {
            get { return this.m_PartsRightEdge; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_PartsRightEdge = value;
                this.OwningControl.m_CellRendering.SetEdges(this.PartsLeftEdge, this.PartsTopEdge, this.PartsRightEdge, this.PartsBottomEdge);
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("AfterParts");
            }
        }
        /// <summary>
        ///  Defines spare space above parts added to cells within an item area,
        ///  used to calculate an item's total width/height.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 1.</value>
        [DefaultValue(1)]
        [Description("The top edge gap for cells in the item area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int PartsTopEdge
        {
            get { return this.m_PartsTopEdge; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_PartsTopEdge = value;
                this.OwningControl.m_CellRendering.SetEdges(this.PartsLeftEdge, this.PartsTopEdge, this.PartsRightEdge, this.PartsBottomEdge);
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("AboveParts");
            }
        }
        /// <summary>
        ///  Defines spare space below parts added to cells within an item area,
        ///  used to calculate an item's total width/height.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 1.</value>
        [DefaultValue(1)]
        [Description("The bottom edge gap for cells in the item area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int PartsBottomEdge
        {
            get { return this.m_PartsBottomEdge; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_PartsBottomEdge = value;
                this.OwningControl.m_CellRendering.SetEdges(this.PartsLeftEdge, this.PartsTopEdge, this.PartsRightEdge, this.PartsBottomEdge);
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("BelowParts");
            }
        }
        /// <summary>
        ///  Defines the horizontal and vertical space between parts
        ///  added to cells within an item area.
        /// </summary>
        /// <value>Type: Size. Width and height greater than or equal zero.
        /// Default value: (2, 2).</value>
        [DefaultValue(typeof(Size), "2, 2")]
        [Description("The gap between parts within cells in the item area.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public Size GapBetweenParts
        {
            get { return this.m_GapBetweenParts; }
            set
            {
                // Both dimensions are checked. A negative width or height is rejected before
                // anything is stored.
                if (value.Width < 0 || value.Height < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_GapBetweenParts = value;
                // Cell rendering uses this as its default gap between parts.
                this.OwningControl.m_CellRendering.DefaultGapSize = this.m_GapBetweenParts;
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("GapBetweenParts");
            }
        }
        /// <summary>
        ///  Defines the spare space between the parts and the outline when drawing
        ///	 a selection highlight around a hierarchy's parts only.
        /// </summary>
        /// <value>Type: Size. Width and height greater than or equal zero.
        /// Default value: (2, 2).</value>
        [DefaultValue(typeof(Size), "2, 2")]
        [Description("The gap between parts and the outline when SelectionHighlightStyle is defined as SelectionHighlightStyleEnum.HierarchyPartsOnlyTight or SelectionHighlightStyleEnum.HierarchyPartsOnlyLoose.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public Size TightOutlineGap
        {
            get { return this.m_TightOutlineGap; }
            set
            {
                if (value.Width < 0 || value.Height < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_TightOutlineGap = value;
                // Only the layout is invalidated. No rendering object takes this value.
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("TightOutlineGap");
            }
        }
        /// <summary>
        /// Defines the indentation of an item for each level.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero. Default value: 16.
        /// (Pixels)</value>
        [DefaultValue(16)]
        [Description("The indentation for item levels.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int LevelIndent
        {
            get { return this.m_LevelIndent; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_LevelIndent = value;
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("LevelIndent");
            }
        }
        /// <summary>
        ///  Defines the minimum space around an expand/collapse button.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 2.</value>
        [DefaultValue(2)]
        [Description("The minimum gap around expand/collapse buttons. ")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int MinimumAroundButton
        {
            get { return this.m_MinimumAroundButton; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_MinimumAroundButton = value;
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("MinimumAroundButton");
            }
        }
        /// <summary>
        ///  Defines the minimum height of an item.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 0.</value>
        [DefaultValue(0)]
        [Description("The minimum height of each item.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int ItemMinHeight
        {
            // The default is 0. No check ties this value to ItemMaxHeight.
            get { return this.m_ItemMinHeight; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_ItemMinHeight = value;
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("ItemMinHeight");
            }
        }
        /// <summary>
        ///  Defines the maximum height of an item.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 0.</value>
        [DefaultValue(0)]
        [Description("The maximum height of each item.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int ItemMaxHeight
        {
            get { return this.m_ItemMaxHeight; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                this.m_ItemMaxHeight = value;
                this.OwningControl.MarkInvalidOutsideIn(true);
                this.NotifyPropertyChanged("ItemMaxHeight");
            }
        }
        /// <summary>
        ///  Defines the margin width at the top and bottom borders of the item area,
        ///  triggering automatic up/down scrolling during a drag &amp; drop operation.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 20.</value>
        [DefaultValue(20)]
        [Description("The height of the area at the top and bottom of the control's item area where vertical scrolling starts during a drag &amp; drop operation.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int AutoVScrollMargin
        {
            get { return this.m_AutoVScrollMargin; }
            set
            {
                if ((value < 0))
                {
                    throw new ArgumentOutOfRangeException();
                }
                // The drag scroll margins and ResizeMargin are read only during mouse handling.
                // They skip notification when unchanged and never invalidate the layout.
                if (this.m_AutoVScrollMargin == value)
                {
                    return;
                }
                this.m_AutoVScrollMargin = value;
                this.NotifyPropertyChanged("AutoVScrollMargin");
            }
        }
        /// <summary>
        ///  Defines the margin width at the left and right borders of the item area,
        ///  triggering automatic left/right scrolling during a drag &amp; drop operation.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 20.</value>
        [DefaultValue(20)]
        [Description("The width of the area at the left and right of the control's item area where horizontal scrolling starts during a drag &amp; drop operation.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int AutoHScrollMargin
        {
            get { return this.m_AutoHScrollMargin; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (this.m_AutoHScrollMargin == value)
                {
                    return;
                }
                this.m_AutoHScrollMargin = value;
                this.NotifyPropertyChanged("AutoHScrollMargin");
            }
        }
        /// <summary>
        ///  Defines the width of the border at the left and right border of a column's interior area within which
        ///  you can drag the mouse to resize the column.
        /// </summary>
        /// <value>Type: Integer. Greater than or equal zero.
        /// Default value: 2.</value>
        [DefaultValue(2)]
        [Description("The width of the area to the left and right of the column boundary where column resizing can be initiated.")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int ResizeMargin
        {
            get { return this.m_ResizeMargin; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (this.m_ResizeMargin == value)
                {
                    return;
                }
                this.m_ResizeMargin = value;
                this.NotifyPropertyChanged("ResizeMargin");
            }
        }
        /// <summary>
        /// Defines the gap between the right edge of the cell and the sorting indicator.
        /// </summary>
        /// <remarks>This property has no visible effect if the sorting indicator in cell is defined
        /// to be in the center, instead of the right.</remarks>
        [DefaultValue(3)]
        [Description("The gap between the right edge of the cell and the sorting indicator (SortIndicatorPositionEnum.Side only).")]
        [Category("Layout")]
        [SavePropsAttribute()]
        public int SortIndicatorGap
        {
            get { return this.m_SortIndicatorGap; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                if (this.m_SortIndicatorGap == value)
                {
                    return;
                }
                // The value is copied into the gadgets as well, so sort indicator drawing sees it
                // without reading this class.
                this.OwningControl.Gadgets.m_SortIndicatorGap = this.m_SortIndicatorGap = value;
                this.NotifyPropertyChanged("SortIndicatorGap");
            }
        }
        #endregion
    }
}
