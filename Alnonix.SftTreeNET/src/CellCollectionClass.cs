using System;
using System.ComponentModel;
using System.Collections;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
    /// <summary>
    /// An instance of the CellCollectionClass class represents all cells managed by one item.
    /// </summary>
    [ToolboxItem(false)]
    [Description("An instance of the CellCollectionClass class represents all cells managed by one item.")]
    public class CellCollectionClass : CollectionBase, IOwningControl, IOwningControlBase
    {

        #region "Constructor Methods"

        internal CellCollectionClass(SftTree owningControl, ItemClass owningItem)
        {
            this.m_OwningControl = owningControl;
            this.m_OwningItem = owningItem;
        }

        [NonSerialized()]
        private SftTree m_OwningControl;
        [NonSerialized()]
        private ItemClass m_OwningItem;
        #endregion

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
            get { return this.OwningControl; }
        }
        #endregion

        #region "Public Members"
        internal ItemClass OwningItem
        {
            get { return this.m_OwningItem; }
        }
        private int IndexOf(CellClass col)
        {
            return base.List.IndexOf(col);
        }
        /// <summary>
        /// Out-of-range indexes are ignored silently. RemoveAt wraps this method with a check that
        /// throws.
        /// </summary>
        internal void RemoveAtIgnoreError(int ColIndex)
        {
            if (ColIndex < 0 || ColIndex >= this.Count)
            {
                return;
            }

            base.List.RemoveAt(ColIndex);

            // Each cell's _ColumnIndex must match its slot, so the cells after the removed one are
            // renumbered.
            for (int i = 0; i < base.List.Count; i++)
            {
                CellClass cell = this[i];
                cell._ColumnIndex = i;
            }

            // Removing a cell changes the item's size, so the item is marked for relayout.
            this.OwningItem.MarkInvalidInsideOut(true);
        }

        internal void RemoveAt(int ColIndex)
        {
            if (ColIndex < 0 || ColIndex >= this.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            this.RemoveAtIgnoreError(ColIndex);
        }

        /// <summary>
        /// Adds a new cell to the cell collection.
        /// </summary>
        /// <returns>A cell.</returns>
        [Description("Adds a new cell to the cell collection.")]
        public CellClass Add()
        {
            // Growing by one creates the new cell with its index and then relayouts the item.
            this.Count += 1;
            return this[this.Count - 1];
        }

        /// <summary>
        /// The cell at the specified <paramref name="ColIndex">column index</paramref>.
        /// </summary>
        /// <value>A cell.</value>
        /// <remarks>If you access this property for a column index
        /// beyond what was available in this collection then
        /// the required cell object is created automatically. This also adjusts the total number
        /// of cells in this collection so that now the required column index is the last one in the collection.</remarks>
        [Browsable(false)]
        [Description("The cell at the specified column index.")]
        public CellClass this[int ColIndex]
        {
            get
            {
                if (ColIndex < 0)
                {
                    throw new IndexOutOfRangeException();
                }
                // Reading past the end grows the collection up to ColIndex with new cells, so a
                // getter call can change Count and the item layout.
                if (ColIndex >= this.Count)
                {
                    this.Count = ColIndex + 1;
                }
                return (CellClass)base.List[ColIndex];
            }
        }

        /// <summary>
        /// The number of cells contained in this cell collection.
        /// </summary>
        /// <value>An integer value.</value>
        [DefaultValue(0)]
        [Description("The number of cells contained in this cell collection.")]
        [Category("Layout")]
        public int Count
        {
            get { return base.List.Count; }
            set
            {
                // Zero is allowed. An item may have no cells, unlike the column collection.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }

                if (base.List.Count == value)
                {
                    return;
                }

                while (base.List.Count > value)
                {
                    base.List.RemoveAt(base.List.Count - 1);
                }


                while (base.List.Count < value)
                {
                    int i;
                    i = base.List.Count;
                    CellClass cell;
                    // Each new cell is created with its final slot index, so no renumbering is
                    // needed after appending.
                    cell = new CellClass(this.OwningControl, this.OwningItem, i, false);
                    base.List.Add(cell);
                }
                this.OwningItem.MarkInvalidInsideOut(true);
            }
        }


        /// <summary>
        /// Removes all cells from this cell collection.
        /// </summary>
        /// <remarks>
        /// Use this function when you are doing a bulk update of cell information in an
        /// item that only has a few cells, because it will save time. You can simply clear the
        /// cell collection and then add all cells, without comparing.
        /// If there are numerous cells and you must or wish to update only a small portion of such,
        /// then you should not use this method, because it would cause waste of time and resources.
        /// </remarks>
        [Description("Removes all cells from this cell collection.")]
        public new void Clear()
        {
            // The base Clear removes every cell. The item is marked for relayout afterwards.
            base.Clear();
            this.OwningItem.MarkInvalidInsideOut(true);
        }

        /// <summary>
        /// The number of cells this cell collection can hold (<see cref="CollectionBase.Capacity">CollectionBase</see>).
        /// </summary>
        [Alnonix.Controls.SavePropsAttribute(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int Capacity
        {
            get { return base.Capacity; }
            set { base.Capacity = value; }
        }

        internal void Insert(int ColIndex, CellClass cell)
        {
            if (ColIndex < 0 || ColIndex > this.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            // This never runs, because ColIndex <= Count was checked above.
            while (ColIndex > base.List.Count)
            {
                int i;
                i = base.List.Count;
                CellClass cell2;
                cell2 = new CellClass(this.OwningControl, this.OwningItem, i, false);
                base.List.Add(cell2);
            }

            if (ColIndex == base.List.Count)
            {
                base.List.Add(cell);
            }
            else
            {
                base.List.Insert(ColIndex, cell);
            }

            // Every cell is renumbered because an insert shifts all later slots.
            for (int i = 0; i < base.List.Count; i++)
            {
                CellClass cell2 = this[i];
                cell2._ColumnIndex = i;
            }
            this.OwningItem.MarkInvalidInsideOut(true);
        }

        internal void Move(int ColIndex, int ToIndex)
        {
            if (ColIndex < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            if (ColIndex >= this.Count)
            {
                return;
            }

            CellClass cell;
            cell = this[ColIndex];
            this.RemoveAt(ColIndex);
            // Same adjustment as in the column Move. The slots after the removed cell shift down
            // before reinserting.
            if (ColIndex < ToIndex)
            {
                ToIndex--;
            }
            this.Insert(ToIndex, cell);
        }
        #endregion
    }
}
