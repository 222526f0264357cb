/*
 * Keeps the ordered list of a tree control's columns and three numbers on each column: _Index
 * (slot in the list), _Position (display position) and _IndexByPosition (a reverse lookup from
 * display position to list slot). Each changing method edits the underlying list first and then
 * calls FixIndex, FixPosition and/or FixIndexByPosition to bring those numbers back in line. The
 * collection is kept at one column or more: the constructor sets Count to 1, Count rejects values
 * below 1, RemoveAt refuses to drop the last column and Clear throws. Add, AddRange and the
 * indexer setter accept only columns with no owning control and bind them with UpdateOwner;
 * columns that are replaced or removed are released with UpdateOwner(null). Move is the exception:
 * it removes a column without releasing it and then reinserts it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
    /// <summary>
    /// An instance of the ColumnCollectionClass class represents a collection of all defined columns in a SftTree/NET control.
    /// </summary>
    [Serializable]
    [ToolboxItem(false)]
    [Description("An instance of the ColumnCollectionClass class represents a collection of all defined columns in a SftTree/NET control.")]
    [Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
    public class ColumnCollectionClass : CollectionBase, IOwningControl, IOwningControlBase
    {
        /// <summary>
        /// Not serialized with the collection, so a deserialized instance has no owner until one is
        /// assigned.
        /// </summary>
        [NonSerialized()]
        private SftTree m_OwningControl;

        internal ColumnCollectionClass(SftTree OwningControl)
            : base()
        {
            this.m_OwningControl = OwningControl;
            // Goes through the Count setter, which creates one default column bound to the
            // control.
            this.Count = 1;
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

        #region Public members
        /// <summary>
        /// This function is not supported. Use <see cref="ColumnCollectionClass.Count">Columns.Count</see> to remove all but one columns from the collection.
        /// </summary>
        [Description("The ColumnCollectionClass does not support the Clear method, use Columns.Count instead.")]
        public new void Clear()
        {
            // Emptying the collection would break the one-column minimum, so this always throws;
            // shrink with Count instead.
            throw new ControlException("The ColumnCollectionClass does not support the Clear method, use Columns.Count instead.");
        }

        internal int IndexOf(ColumnClass col)
        {
            return base.List.IndexOf(col);
        }

        /// <summary>
        /// For each list slot i, writes i into the column stored at slot col.Position. The column
        /// in slot p then holds the list index of the column shown at display position p. Example:
        /// list [A(pos 1), B(pos 0)] gives B._IndexByPosition = 0 and A._IndexByPosition = 1. Every
        /// Position must lie in 0..Count-1, or the indexer throws.
        /// </summary>
        internal void FixIndexByPosition()
        {
            for (int i = 0; i < base.List.Count; i++)
            {
                ColumnClass col = this[i];
                this[col.Position]._IndexByPosition = i;
            }
        }
        /// <summary>
        /// Renumbers list indices to match the current list order after an insert, remove or
        /// replace.
        /// </summary>
        internal void FixIndex()
        {
            for (int i = 0; i < base.List.Count; i++)
            {
                ColumnClass col = this[i];
                col._Index = i;
            }
        }
        /// <summary>
        /// Resets display positions to list order, which discards any column reordering.
        /// </summary>
        internal void FixPosition()
        {
            for (int i = 0; i < base.List.Count; i++)
            {
                ColumnClass col = this[i];
                col._Position = i;
            }
        }

        /// <summary>
        /// Adds the specified column to the column collection.
        /// </summary>
        /// <param name="Col">A column instance.</param>
        /// <remarks>After the column has been added to the collection, this instance of the ColumnClass class is no longer update-able.</remarks>
        [Description("Adds the specified column to the column collection.")]
        public void Add(ColumnClass Col)
        {

            if (Col.OwningControl != null)
            {
                throw new ControlException("This column is already part of a control.");
            }

            // A new column goes last both in the list and on screen.
            Col._Position = Col._Index = base.List.Count;
            base.List.Add(Col);
            Col.UpdateOwner(this.OwningControl);
            this.FixIndexByPosition();
        }

        /// <summary>
        /// Adds an array containing one or several columns to the column collection.
        /// </summary>
        /// <param name="ColumnArray">An array containing one or several column instances.</param>
        /// <remarks>After the columns have been added to the collection, the instances of the ColumnClass class are no longer update-able.
        /// This function clears the current collection before importing the columns in the array.</remarks>
        [Description("Adds the specified columns to the column collection.")]
        public void AddRange(ColumnClass[] ColumnArray)
        {
            int i;

            if (ColumnArray == null)
            {
                throw new ArgumentNullException();
            }
            if (ColumnArray.Length <= 0)
            {
                throw new ControlException("At least one column is required.");
            }

            // Ownership of all columns is checked before any position is validated.
            foreach (ColumnClass col in ColumnArray)
            {
                if (col.OwningControl != null)
                {
                    throw new ControlException("One column is already part of a control.");
                }
            }

            i = 0;
            foreach (ColumnClass col in ColumnArray)
            {
                // A negative PositionLoad means no position was given, so the column's array index
                // is used. Example: PositionLoad [-1, 2, -1] becomes [0, 2, 2], and the duplicate
                // check throws on the third column.
                if (col.PositionLoad < 0)
                {
                    col.PositionLoad = i;
                }
                if (col.PositionLoad >= ColumnArray.Length)
                {
                    throw new ControlException("A column specifies a display position outside the valid range.");
                }
                // Always true once a negative PositionLoad is replaced above. Each column is
                // compared with every other column, so the cost grows with the square of the
                // array length.
                if (col.PositionLoad >= 0)
                {
                    foreach (ColumnClass col2 in ColumnArray)
                    {
                        if (col != col2)
                        {
                            if (col.PositionLoad == col2.PositionLoad)
                            {
                                throw new ControlException("Some columns specify the same display position, which is not allowed.");
                            }
                        }
                    }
                }
                i = i + 1;
            }

            // Shrinking releases surplus columns through RemoveAt. Growing adds placeholder
            // columns, which the loop below then replaces.
            this.Count = ColumnArray.Length;

            for (i = 0; i < ColumnArray.Length; i++)
            {
                // The indexer setter releases whatever column is in the slot and binds the array
                // column in its place.
                this[i] = ColumnArray[i];
            }

            // Index and position are first reset to array order so that every slot has a valid
            // position before PositionLoad is applied.
            this.FixIndex();
            this.FixPosition();

            for (i = 0; i < ColumnArray.Length; i++)
            {
                // PositionLoad is applied only after all columns are in place. These values were
                // checked above to be unique and within 0..Count-1.
                this[i]._Position = this[i].PositionLoad;
            }

            this.FixIndexByPosition();
        }

        /// <summary>
        /// Move passes fReleaseFromControl false so the column stays bound to the control while it
        /// is reinserted.
        /// </summary>
        internal void RemoveAt(int ColIndex, bool fReleaseFromControl)
        {
            if (ColIndex < 0 || ColIndex >= this.Count)
            {
                throw new ArgumentOutOfRangeException();
            }
            if (this.Count <= 1)
            {
                throw new ControlException("It is not possible to remove the only remaining column.");
            }

            ColumnClass col = this[ColIndex];
            // The position is captured before removal so the remaining positions can be closed up
            // around it.
            int colPosition = col.Position;

            if (fReleaseFromControl)
            {
                col.UpdateOwner(null);
            }

            base.List.RemoveAt(ColIndex);


            // Columns shown after the removed one move left by one, keeping positions contiguous.
            // Example: positions [0, 1, 2] with the column at 1 removed leave [0, 2], which
            // becomes [0, 1].
            for (int i = 0; i < base.List.Count; i++)
            {
                col = this[i];
                col._Index = i;
                if (col.Position >= colPosition)
                {
                    col._Position = this[i].Position - 1;
                }
            }

            this.FixIndexByPosition();
        }
        internal void RemoveAt(int ColIndex)
        {
            this.RemoveAt(ColIndex, true);
        }

        /// <summary>
        /// The column at the specified <paramref name="ColIndex">index</paramref>.
        /// </summary>
        /// <value>A column.</value>
        [Browsable(false)]
        [Description("The column at the specified index.")]
        public ColumnClass this[int ColIndex]
        {
            get
            {
                if (ColIndex < 0 || ColIndex >= this.Count)
                {
                    throw new IndexOutOfRangeException();
                }
                return (ColumnClass)base.List[ColIndex];
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                if (value.OwningControl != null)
                {
                    throw new ControlException("This column is already part of a control.");
                }
                if (ColIndex < 0 || ColIndex >= this.Count)
                {
                    throw new IndexOutOfRangeException();
                }
                // The replacement takes over the old column's display position, so the on-screen
                // order does not change.
                int pos = this[ColIndex].Position;
                this[ColIndex].UpdateOwner(null);
                base.List[ColIndex] = (object)value;
                value.UpdateOwner(this.OwningControl);
                value._Position = pos;
                this.FixIndex();
                this.FixIndexByPosition();
            }
        }

        /// <summary>
        /// The number of columns contained in this column collection.
        /// </summary>
        /// <value>An integer value.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int Count
        {
            get { return base.List.Count; }
            set
            {
                // Zero columns is not allowed, matching the guard in RemoveAt.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException();
                }

                if (base.List.Count == value)
                {
                    return;
                }

                while (base.List.Count > value)
                {
                    // Removes from the end of the list; each removal releases the column and
                    // renumbers positions.
                    this.RemoveAt(base.List.Count - 1);
                }


                while (base.List.Count < value)
                {
                    ColumnClass col;
                    // New columns are bound to the control at construction and placed last in
                    // display order.
                    col = new ColumnClass(this.OwningControl);
                    col._Position = base.List.Count;
                    base.List.Add(col);
                }


                this.FixIndex();
                this.FixIndexByPosition();
            }
        }

        internal void Insert(int ColIndex, ColumnClass col)
        {
            // ColIndex may equal Count, which appends.
            if (ColIndex < 0 || ColIndex > this.Count)
            {
                throw new ArgumentOutOfRangeException();
            }
            while (ColIndex > base.List.Count)
            {
                base.List.Add(new ColumnClass(this.OwningControl));
            }

            // Display positions are reset to list order before inserting, so any earlier column
            // reordering is lost.
            this.FixIndex();
            this.FixPosition();
            this.FixIndexByPosition();

            if (ColIndex == base.List.Count)
            {
                base.List.Add(col);
            }
            else
            {
                // Insert does not change ownership; it relies on the column already being bound to
                // the control.
                base.List.Insert(ColIndex, col);
            }

            // After inserting, list order becomes display order again and the reverse lookup is
            // rebuilt.
            this.FixIndex();
            this.FixPosition();
            this.FixIndexByPosition();
        }

        internal void Move(int ColIndex, int ToIndex)
        {
            if (ColIndex < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            // A source index past the end is ignored without an error.
            if (ColIndex >= this.Count)
            {
                return;
            }

            ColumnClass col = this[ColIndex];
            this.RemoveAt(ColIndex, false);
            if (ColIndex < ToIndex)
            {
                // Removal shifted later slots left by one. Example: with 4 columns, moving 1 to 3
                // inserts at 2, which places the column before the column originally at slot 3.
                ToIndex--;
            }
            this.Insert(ToIndex, col);
        }
        #endregion
    }
}
