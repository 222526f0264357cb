/*
 * Manages the column set of a SftTree control: a ColumnCollectionClass of ColumnClass objects,
 * conversion between column index and display position, and column add, remove and move operations
 * that also shift the matching cells in header, footer and item rows. Derived values (first and
 * last visible display position, left and right pane width totals) are cached in fields that hold
 * -1 when stale and are recomputed on the next read. A change inside the columns calls
 * MarkInvalidInsideOut, which clears these caches and, unless the owner is initializing, tells the
 * owner; the owner uses MarkInvalidOutsideIn, which only clears the caches. A type description
 * provider and descriptor hide CellClass properties whose UsageAttribute does not match the usage
 * of the cell's row.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
    /// <summary>
    /// Column-wide settings and operations for one SftTree; every instance is bound to a single
    /// owning control passed to the internal constructor, and individual columns are reached
    /// through the indexer or Collection.
    /// </summary>
    [Serializable(), ToolboxItem(false)]
    [Description("An instance of the ColumnsClass class describes attributes that apply to all columns in a SftTree/NET control.")]
    [TypeConverter(typeof(ColumnsClassConverter))]
    [Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
    public class ColumnsClass : IOwningControl, Alnonix.Controls.IOwningControlBase
    {
        /// <summary>
        /// Owning tree, exposed both through the private property and the two explicit interface
        /// implementations so callers of either interface get the same control.
        /// </summary>
        private SftTree m_OwningControl;
        private ColumnCollectionClass m_Cols;

        /// <summary>
        /// Starts with one column, matching DefaultValue(1) on Count; the assignment goes through
        /// the Count setter, so it also invalidates caches and updates headers and footers.
        /// </summary>
        internal ColumnsClass(SftTree owningControl)
        {
            m_OwningControl = owningControl;
            m_Cols = new ColumnCollectionClass(this.OwningControl);
            this.Count = 1;
        }

        #region Control and Sibling Coordination #################################

        [Browsable(false)]
        SftTree IOwningControl.OwningControl
        {
            get { return m_OwningControl; }
        }

        private SftTree OwningControl
        {
            get { return m_OwningControl; }
        }

        [Browsable(false)]
        Alnonix.Controls.AlnonixUserControl Alnonix.Controls.IOwningControlBase.OwningControl
        {
            get { return m_OwningControl; }
        }

        #endregion #################################
        #region Cached Values ################################

        /// <summary>
        /// Cached values below use -1 as "not computed"; any value of zero or more is returned as
        /// is until an invalidation resets it.
        /// </summary>
        private bool m_fLastOpenended = true;
        private int m_FirstDisplayedAndVisible = -1;
        private int m_LastDisplayedAndVisible = -1;
        private int m_LeftTotals = -1;
        private int m_RightTotals = -1;

        /// <summary>
        /// Clears the caches and then propagates the change to the owner with the resize flag;
        /// while the owner is initializing the owner is not notified, so batched changes pay for a
        /// single refresh later.
        /// </summary>
        internal void MarkInvalidInsideOut(bool fResize)
        {
            m_FirstDisplayedAndVisible = -1;
            m_LastDisplayedAndVisible = -1;
            m_LeftTotals = -1;
            m_RightTotals = -1;
            if (OwningControl.Initializing)
            {
                return;
            }
            OwningControl.MarkInvalidOutsideIn(fResize);
        }

        /// <summary>
        /// Called from the owner's side; only clears the caches and does not call back into the
        /// owner, so an owner-driven invalidation cannot loop back.
        /// </summary>
        internal void MarkInvalidOutsideIn(bool fResize)
        {
            m_FirstDisplayedAndVisible = -1;
            m_LastDisplayedAndVisible = -1;
            m_LeftTotals = -1;
            m_RightTotals = -1;
        }

        /// <summary>
        /// Sums _Width along the display chain, following NextDisplayedIndex from colIndex, and
        /// includes endColIndex itself. Example: display order A(30), B(40), C(50): from A to B
        /// gives 30 + 40 = 70. If endColIndex is never met, the sum runs until the chain yields a
        /// negative index; a negative colIndex gives 0.
        /// </summary>
        internal int CalcColumnWidth(int colIndex, int endColIndex)
        {
            int width;
            int x;
            width = 0;
            x = colIndex;
            while (x >= 0)
            {
                ColumnClass curCol;
                curCol = this[x];
                width += curCol._Width;
                if (x == endColIndex)
                {
                    break;
                }
                x = curCol.NextDisplayedIndex;
            }
            return width;
        }

        #endregion #################################
        #region Special Columns ###############################

        /// <summary>
        /// Raw column index of the hierarchy column; -1 or any value outside 0..Count-1 is treated
        /// as "none" by both properties below.
        /// </summary>
        internal int m_HierarchyColumn = -1;

        /// <summary>
        /// Returns the stored index when it is in range, otherwise -1, so a stale value after
        /// columns are removed reads as no hierarchy column.
        /// </summary>
        internal int HierarchyColumnIndex
        {
            get
            {
                if ((m_HierarchyColumn < 0)
                        || (m_HierarchyColumn >= this.Count))
                {
                    return -1;
                }
                return (int)m_HierarchyColumn;
            }
        }

        /// <summary>
        /// Same range check as HierarchyColumnIndex, but returns the display position of that
        /// column rather than its index.
        /// </summary>
        internal int HierarchyColumn
        {
            get
            {
                if ((m_HierarchyColumn < 0)
                        || (m_HierarchyColumn >= this.Count))
                {
                    return -1;
                }
                return (int)this.IndexToPosition(m_HierarchyColumn);
            }
        }

        #endregion #################################
        #region Index shortcuts ##############################

        [Browsable(false), Description("Translates a real column index into the column display position.")]
        public int IndexToPosition(int ColIndex)
        {
            if ((ColIndex < 0) || (ColIndex >= this.Count))
            {
                throw new ArgumentOutOfRangeException();
            }
            return this[ColIndex].Position;
        }

        [Browsable(false), Description("Translates a column display position into the real column index.")]
        public int PositionToIndex(int DisplayPosition)
        {
            if ((DisplayPosition < 0) || (DisplayPosition >= this.Count))
            {
                throw new ArgumentOutOfRangeException();
            }
            return this[DisplayPosition]._IndexByPosition;
        }

        [Browsable(false), Description("The index of the first column in the column collection.")]
        public int FirstIndex
        {
            get
            {
                if (this.Count <= 0)
                {
                    return -1;
                }
                return 0;
            }
        }

        [Browsable(false), Description("The first column in the column collection.")]
        public ColumnClass First
        {
            get
            {
                if (this.Count == 0)
                {
                    return null;
                }
                return this[0];
            }
        }

        [Browsable(false), Description("The first displayed column.")]
        public ColumnClass FirstDisplayed
        {
            // Returns null when FirstDisplayedIndex is -1, which only happens with no columns.
            get
            {
                int idx;
                idx = FirstDisplayedIndex;
                if (idx < 0)
                {
                    return null;
                }
                return this[idx];
            }
        }

        [Browsable(false), Description("The index of the first displayed column.")]
        public int FirstDisplayedIndex
        {
            // The column at display position 0, translated back to its collection index.
            get
            {
                if (this.Count == 0)
                {
                    return -1;
                }
                return this.PositionToIndex(0);
            }
        }

        [Browsable(false), Description("The first displayed column.")]
        public ColumnClass FirstDisplayedAndVisible
        {
            get
            {
                int idx;
                idx = FirstDisplayedAndVisibleIndex;
                if (idx < 0)
                {
                    return null;
                }
                return this[idx];
            }
        }

        [Browsable(false), Description("The index of the first displayed column.")]
        public int FirstDisplayedAndVisibleIndex 
        {
            // The cache holds a display position, not an index, and is translated on each read.
            // Columns with _Width of 0 are skipped as not visible. Example: widths by position [0,
            // 50, 0] cache position 1. If all widths are 0 the cache stays -1, so the scan repeats
            // on every read and -1 is returned.
            get
            {
                if (m_FirstDisplayedAndVisible < 0)
                {
                    int colIdx;
                    for (int displayIdx = 0; displayIdx < this.Count; displayIdx++)
                    {
                        colIdx = PositionToIndex(displayIdx);
                        if (this[colIdx]._Width > 0)
                        {
                            m_FirstDisplayedAndVisible = displayIdx;
                            break;
                        }
                    }
                }
                if (m_FirstDisplayedAndVisible < 0)
                {
                    return -1;
                }
                return PositionToIndex(m_FirstDisplayedAndVisible);
            }
        }

        [Browsable(false), Description("The index of the last column in the column collection.")]
        public int LastIndex
        {
            get
            {
                // With no columns this is -1, which Last below treats as no column.
                return (this.Count - 1);
            }
        }

        [Browsable(false), Description("The last column in the column collection.")]
        public ColumnClass Last
        {
            get
            {
                int idx;
                idx = LastIndex;
                if (idx < 0)
                {
                    return null;
                }
                return this[idx];
            }
        }

        [Browsable(false), Description("The last displayed column.")]
        public ColumnClass LastDisplayed
        {
            get
            {
                int idx;
                idx = LastDisplayedIndex;
                if (idx < 0)
                {
                    return null;
                }
                return this[idx];
            }
        }

        [Browsable(false), Description("The index of the last displayed column.")]
        public int LastDisplayedIndex
        {
            // Collection index of the column at the highest display position, or -1 with no
            // columns.
            get
            {
                if (this.Count == 0)
                {
                    return -1;
                }
                return PositionToIndex((this.Count - 1));
            }
        }

        [Browsable(false), Description("The last displayed column.")]
        public ColumnClass LastDisplayedAndVisible
        {
            get
            {
                int idx;
                idx = LastDisplayedAndVisibleIndex;
                if (idx < 0)
                {
                    return null;
                }
                return this[idx];
            }
        }

        [Browsable(false), Description("The index of the last displayed column.")]
        public int LastDisplayedAndVisibleIndex
        {
            // Mirror of FirstDisplayedAndVisibleIndex scanning from the last position down.
            // Example: widths by position [40, 60, 0] cache position 1. All-zero widths return -1
            // and leave the cache unset.
            get
            {
                if (m_LastDisplayedAndVisible < 0)
                {
                    int colIdx;
                    for (int displayIdx = (this.Count - 1); displayIdx >= 0; displayIdx--)
                    {
                        colIdx = PositionToIndex(displayIdx);
                        if (this[colIdx]._Width > 0)
                        {
                            m_LastDisplayedAndVisible = displayIdx;
                            break;
                        }
                    }
                }
                if (m_LastDisplayedAndVisible < 0)
                {
                    return -1;
                }
                return this.PositionToIndex(m_LastDisplayedAndVisible);
            }
        }

        #endregion #################################
        #region Calculated totals ########################

        /// <summary>
        /// Sums the widths of the first Splitter.Left.Columns display positions. Example: widths by
        /// position [30, 40, 50] with two left columns give 70, which stays cached until an
        /// invalidation; the setter lets callers store a value directly, and -1 forces a recount.
        /// </summary>
        internal int LeftTotals
        {
            get
            {
                int total;
                int displayidx;
                int colidx;
                if (m_LeftTotals >= 0)
                {
                    return m_LeftTotals;
                }
                total = 0;
                for (displayidx = 0; displayidx < OwningControl.Splitter.Left.Columns; displayidx++)
                {
                    colidx = this.PositionToIndex(displayidx);
                    total += this[colidx]._Width;
                }
                return m_LeftTotals = total;
            }
            set { m_LeftTotals = value; }
        }

        /// <summary>
        /// Sums widths from the display position of the right pane's first displayed column through
        /// the last position. Example: widths by position [30, 40, 50] with the right pane starting
        /// at position 1 give 90. If the right pane reports no column (-1), the total is 0 and is
        /// cached as such.
        /// </summary>
        internal int RightTotals
        {
            get
            {
                int total;
                int displayidx;
                int colidx;
                if (m_RightTotals >= 0)
                {
                    return m_RightTotals;
                }
                total = 0;
                colidx = OwningControl.Splitter.Right.FirstDisplayedIndex;
                if (colidx >= 0)
                {
                    for (displayidx = this.IndexToPosition(colidx); displayidx < Count; displayidx++)
                    {
                        colidx = this.PositionToIndex(displayidx);
                        total += this[colidx]._Width;
                    }
                }
                return m_RightTotals = total;
            }
            set { m_RightTotals = value; }
        }

        #endregion #################################
        #region Properties ################################

        [SavePropsAttribute]
        [Description("Indicates whether the last column is open-ended."), Category("Appearance"), DefaultValue(true)]
        public bool LastOpenended
        {
            get { return m_fLastOpenended; }
            // A change is treated as a size change, so caches are cleared and the owner is told to
            // resize.
            set
            {
                if (m_fLastOpenended == value)
                {
                    return;
                }
                m_fLastOpenended = value;
                MarkInvalidInsideOut(true);
            }
        }

        private bool m_fResizable = true;

        [SavePropsAttribute]
        [Description("Indicates whether resizable columns can be resized in the item area."), Category("Behavior"), DefaultValue(true)]
        public bool Resizable
        {
            get { return m_fResizable; }
            // Unlike LastOpenended, a change here does not invalidate anything.
            set
            {
                if (m_fResizable == value)
                {
                    return;
                }
                m_fResizable = value;
            }
        }

        #endregion #################################
        #region Additional Commands #####################

        [Description("Sets the optimal column width of all columns so that the cell contents of all cells can be displayed without being clipped horizontally.")]
        public void MakeOptimal(int MaxScan, bool VisibleOnly, bool Headers, bool Items, bool Footers)
        {
            this.OwningControl.Initializing = true;
            foreach (ColumnClass col in this.Collection)
            {
                col.MakeOptimal(MaxScan, VisibleOnly, Headers, Items, Footers);
            }
            this.OwningControl.Initializing = false;
        }

        [Description("Sets the optimal column width of all columns so that the cell contents of all cells can be displayed without being clipped horizontally.")]
        public void MakeOptimal(int MaxScan, bool VisibleOnly)
        {
            this.OwningControl.Initializing = true;
            foreach (ColumnClass col in this.Collection)
            {
                col.MakeOptimal(MaxScan, VisibleOnly, true, true, true);
            }
            this.OwningControl.Initializing = false;
        }

        #endregion #################################
        #region Columns #####################

        [SavePropsAttribute(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The number of columns."), Category("Misc"), DefaultValue(1)]
        public int Count
        {
            get { return m_Cols.Count; }
            // Resizes the underlying collection, then refreshes caches and rebuilds header and
            // footer rows so they match the new column count.
            set
            {
                m_Cols.Count = value;
                MarkInvalidInsideOut(true);
                OwningControl.Headers.Update();
                OwningControl.Footers.Update();
            }
        }

        [Description("Adds a new column.")]
        public ColumnClass Add()
        {
            this.Count = (this.Count + 1);
            MarkInvalidInsideOut(true);
            return this[(this.Count - 1)];
        }

        [Description("Removes the specified column.")]
        public void RemoveAt(int ColIndex)
        {
            m_Cols.RemoveAt(ColIndex);
            MarkInvalidInsideOut(true);
        }

        [SavePropsAttribute(false), Description("The column collection."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
        public ColumnCollectionClass Collection
        {
            get { return m_Cols; }
        }

        [Browsable(false), Description("The column at the specified index.")]
        public ColumnClass this[int ColIndex]
        {
            get { return m_Cols[ColIndex]; }
            set { m_Cols[ColIndex] = value; }
        }

        #endregion #################################
        #region Multi Columns #####################

        /// <summary>
        /// Initializing is raised for the whole operation, so the invalidation triggered by
        /// RemoveAt does not reach the owner; it is cleared afterwards.
        /// </summary>
        internal void RemoveCompleteAt(int ColIndex)
        {
            OwningControl.Initializing = true;
            // The column's cell is removed from every top-level header, footer and item row before
            // the column itself, so cell indexes stay aligned with column indexes.
            // RemoveAtIgnoreError lets rows that have fewer cells pass without an error. Next walks
            // the rows in tree order, so child rows are visited too.
            for (ItemClass item = SftTree.GetRootItem(OwningControl, UsageLocationEnum.header); item != null; item = item.Next)
            {
                item.Cells.RemoveAtIgnoreError(ColIndex);
            }
            for (ItemClass item = SftTree.GetRootItem(OwningControl, UsageLocationEnum.footer); item != null; item = item.Next)
            {
                item.Cells.RemoveAtIgnoreError(ColIndex);
            }
            for (ItemClass item = SftTree.GetRootItem(OwningControl, UsageLocationEnum.items); item != null; item = item.Next)
            {
                item.Cells.RemoveAtIgnoreError(ColIndex);
            }
            // The column entry goes last, after all cell lists have been shortened.
            this.RemoveAt(ColIndex);
            OwningControl.Initializing = false;
        }

        internal void MoveComplete(int ColIndex, int ToIndex)
        {
            // Moves the cell at ColIndex to ToIndex in every header, footer and item row before
            // moving the column itself, so cell positions keep matching column indexes;
            // Initializing is held true throughout and cleared afterwards.
            OwningControl.Initializing = true;
            for (ItemClass item = SftTree.GetRootItem(OwningControl, UsageLocationEnum.header); item != null; item = item.Next)
            {
                item.Cells.Move(ColIndex, ToIndex);
            }
            for (ItemClass item = SftTree.GetRootItem(OwningControl, UsageLocationEnum.footer); item != null; item = item.Next)
            {
                item.Cells.Move(ColIndex, ToIndex);
            }
            for (ItemClass item = SftTree.GetRootItem(OwningControl, UsageLocationEnum.items); item != null; item = item.Next)
            {
                item.Cells.Move(ColIndex, ToIndex);
            }
            this.Collection.Move(ColIndex, ToIndex);
            OwningControl.Initializing = false;
        }

        #endregion #################################

    }


    /// <summary>
    /// Description provider for CellClass that chains to the existing provider and wraps each
    /// descriptor it returns in a CellTypeDescriptor bound to the requested instance.
    /// </summary>
    internal class CellTypeDescriptorProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Holds the most recently returned descriptor; each GetTypeDescriptor call overwrites it.
        /// </summary>
        private ICustomTypeDescriptor td;

        /// <summary>
        /// Chains to the provider currently registered for CellClass, so default property discovery
        /// still comes from that provider.
        /// </summary>
        public CellTypeDescriptorProvider()
            : this(TypeDescriptor.GetProvider(typeof(CellClass)))
        {
        }

        public CellTypeDescriptorProvider(TypeDescriptionProvider parent)
            : base(parent)
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            td = base.GetTypeDescriptor(objectType, instance);
            td = new CellTypeDescriptor(td, instance);
            return td;
        }
    }

    /// <summary>
    /// Custom descriptor that narrows the property list of one cell to the properties allowed for
    /// the kind of row the cell belongs to.
    /// </summary>
    internal class CellTypeDescriptor : CustomTypeDescriptor
    {
        private CellClass m_Cell;

        /// <summary>
        /// A null instance leaves m_Cell null, and then no filtering is done; this is the case for
        /// type-level queries without an object.
        /// </summary>
        public CellTypeDescriptor(ICustomTypeDescriptor parent, object o)
            : base(parent)
        {
            if (o != null)
            {
                m_Cell = (CellClass)o;
            }
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection pc = base.GetProperties(attributes);
            pc = UpdateProperties(pc);
            return pc;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pc = base.GetProperties();
            pc = UpdateProperties(pc);
            return pc;
        }

        /// <summary>
        /// A property is kept unless one of its UsageAttributes names a usage other than the owning
        /// item's UsageLocation; properties with no UsageAttribute are always kept. Example: for a
        /// cell in a header row, a property marked with the items usage is dropped.
        /// </summary>
        private PropertyDescriptorCollection UpdateProperties(PropertyDescriptorCollection pc)
        {
            if ((object)m_Cell == null)
            {
                return pc;
            }
            UsageLocationEnum usage;
            usage = m_Cell.OwningItem.UsageLocation;
            ArrayList removeProps;
            // Starts as a copy of every descriptor; despite its name, the list ends up holding the
            // properties that are kept.
            removeProps = new ArrayList(pc);
            foreach (PropertyDescriptor pd in pc)
            {
                AttributeCollection attrs = pd.Attributes;
                foreach (Attribute attr in attrs)
                {
                    // The inner break stops at the first mismatching UsageAttribute, because the
                    // property is already removed.
                    if (attr is UsageAttribute)
                    {
                        UsageAttribute ua = (UsageAttribute)attr;
                        if (ua.Usage != usage)
                        {
                            removeProps.Remove(pd);
                            break;
                        }
                    }
                }
            }
            {
                // A new collection is built from the kept descriptors rather than changing the one
                // returned by the base descriptor.
                PropertyDescriptor[] newProps = new PropertyDescriptor[removeProps.Count];
                removeProps.CopyTo(newProps);
                {
                    PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(newProps);
                    return pdc;
                }
            }
        }
    }

}
