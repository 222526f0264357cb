/*
 * Represents one column of a SftTree. It holds the column's layout, behavior and default cell
 * appearance settings, and sends visible changes to the owning tree through MarkInvalidOutsideIn.
 * A column built with a public constructor has no owner; the internal constructor or UpdateOwner
 * attaches one. Nearly every public accessor calls NeedsOwner first and throws ControlException
 * while the column has no owner. Width, Position and pane membership are read against state held
 * by the owner's Columns collection and Splitter, so Width can stretch the last column of a pane
 * and setting Position renumbers all sibling columns. Offset, ScrollIntoView and the optimal-width
 * methods build on those values to place the column in pixels within its pane.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	/// <summary>Provides the column in a SftTree/NET control.</summary>
	[Serializable()]
	[Description("An instance of the ColumnClass class represents one individual column in a SftTree/NET control.")]
	[TypeConverter(typeof(ColumnConverter))]
	public class ColumnClass : IOwningControl, IOwningControlBase
	{
		/// <summary>
		/// Owning tree; null for columns made with the public constructors until UpdateOwner
		/// assigns one.
		/// </summary>
		private SftTree m_OwningControl;

        /// <summary>Initializes a new instance of the ColumnClass class.</summary>
        [Description("Initializes a new instance of the ColumnClass class.")]
        public ColumnClass(int Width, int Position, bool Resizable, bool Reorderable, bool KeepPosition, int MinWidth, int MaxWidth, bool MergeWithNextDefault, bool MergeWithLowerDefault, bool AllowMergeFromPreviousDefault, bool AllowMergeFromUpperDefault, bool ShowToolTips, bool ShowHierarchy, System.Drawing.Color BackColor, System.Drawing.Color ForeColor, System.Drawing.Color BackColorSelected, System.Drawing.Color ForeColorSelected, GridLinesOptStyleEnum GridLinesStyle)
        {
            // Fields are assigned directly, not through the properties, so no owner is needed here
            // and the setters' clamping and invalidation are not applied. Width, MinWidth and
            // MaxWidth must be non-negative.
            if (Width < 0)
                throw new System.ArgumentOutOfRangeException("Width");
            m_Width = Width;
            // Position may be -1. It is stored in m_PositionLoad, not m_Position, so the display
            // position keeps its -1 default here.
            if (Position < -1)
                throw new System.ArgumentOutOfRangeException("Position");
            m_PositionLoad = Position;
            m_fResizable = Resizable;
            m_fReorderable = Reorderable;
            m_fKeepPosition = KeepPosition;
            if (MinWidth < 0)
                throw new System.ArgumentOutOfRangeException("MinWidth");
            m_MinWidth = MinWidth;
            if (MaxWidth < 0)
                throw new System.ArgumentOutOfRangeException("MaxWidth");
            m_MaxWidth = MaxWidth;
            m_MergeWithNextDefault = MergeWithNextDefault;
            m_MergeWithLowerDefault = MergeWithLowerDefault;
            m_AllowMergeFromPreviousDefault = AllowMergeFromPreviousDefault;
            m_AllowMergeFromUpperDefault = AllowMergeFromUpperDefault;
            m_fToolTips = ShowToolTips;
            m_fHierarchy = ShowHierarchy;
            m_BackColor = BackColor;
            m_ForeColor = ForeColor;
            m_BackColorSelected = BackColorSelected;
            m_ForeColorSelected = ForeColorSelected;
            m_GridLines = GridLinesStyle;
        }

		/// <summary>Initializes a new instance of the ColumnClass class.</summary>
		[Description("Initializes a new instance of the ColumnClass class.")]
		public ColumnClass()
		{
        }
		/// <summary>
		/// Creates a column already attached to a tree, with every setting at its field default.
		/// </summary>
		internal ColumnClass(SftTree OwningControl)
		{
			m_OwningControl = OwningControl;
        }
		/// <summary>
		/// Attaches or replaces the owning tree and keeps the column's settings; accessors guarded
		/// by NeedsOwner work once a non-null tree is given.
		/// </summary>
		internal void UpdateOwner(SftTree owningControl)
		{
			m_OwningControl = owningControl;
        }

		/// <summary>
		/// Both interface implementations and the internal property return the same
		/// m_OwningControl; Browsable(false) keeps them out of the property grid.
		/// </summary>
		[Browsable(false)]
		SftTree IOwningControl.OwningControl
        {
			get { return m_OwningControl; }
		}
		internal SftTree OwningControl
		{
			get { return m_OwningControl; }
		}
		[Browsable(false)]
		Alnonix.Controls.AlnonixUserControl Alnonix.Controls.IOwningControlBase.OwningControl
		{
			get { return m_OwningControl; }
		}
		/// <summary>
		/// Called first by nearly every public member, so using a column with no owner fails here
		/// with ControlException rather than with a null dereference further in.
		/// </summary>
		private void NeedsOwner()
		{
			if (OwningControl == null)
				throw new ControlException("The column object is not part of a control");
		}

		/// <summary>
		/// Width as set by the user, default 100; the Width getter may report more for the last
		/// column of a pane.
		/// </summary>
		private int m_Width = 100;
        /// <summary>The real width of the column.</summary>
        [Browsable(false)]
		[Description("The real width of the column.")]
		public int _Width
        {
            get
            {
                // Returns the stored width without the extra space that the Width getter can add.
                NeedsOwner();
                return m_Width;
            }
        }
        /// <summary>The column's width, adjusting for open-ended columns.</summary>
        [SavePropsAttribute()]
		[DefaultValue(100)]
		[Category("Layout")]
		[Description("The column's width, adjusting for open-ended columns.")]
		public int Width
        {
            get
            {
                NeedsOwner();
                // Only the last visible column of a pane is stretched. The left-pane case applies
                // when the splitter is visible or the last column is open-ended; the second case
                // applies only when the last column is open-ended. The extra space is never
                // negative. Example: left area 500, row headers 40, HorizontalExtent 300,
                // HorizontalOffset 0 and a stored width of 100 give 100 + max(0, 500 - 40 - 300) =
                // 260.
                if (IsLastDisplayedAndVisibleInLeftPane)
                {
                    // last column in left pane
                    if (OwningControl.Splitter.Visible || OwningControl.Columns.LastOpenended)
                        return m_Width + Math.Max(0, OwningControl.Splitter.Left.Area.Width - OwningControl.RowHeaders.Width - (OwningControl.HorizontalExtent - OwningControl.HorizontalOffset));
                }
                else if (OwningControl.Columns.LastOpenended && IsLastDisplayedAndVisible)
                {
                    // last visible column in right pane
                    return m_Width + Math.Max(0, OwningControl.Splitter.Right.Area.Width - (OwningControl.HorizontalExtentRight - OwningControl.HorizontalOffsetRight));
                }
                return m_Width;
            }
            set
            {
                NeedsOwner();
                // The equality test runs before clamping. Assigning -5 to a column of width 0
                // returns early; otherwise a negative value becomes 0.
                if (m_Width == value)
                    return;
                value = Math.Max(0, value);
                // The cached extent and pane total are adjusted by the difference instead of being
                // recomputed. Growing from 100 to 150 subtracts -50, which adds 50. A zero extent
                // or a negative total is not touched.
                int old = m_Width;
                m_Width = Math.Max(0, value);
                // InLeftPane picks the pair of cached values that belongs to this column: the left
                // extent and LeftTotals, or the right extent and RightTotals.
                if (InLeftPane)
                {
                    if (OwningControl.HorizontalExtent != 0)
                        OwningControl.HorizontalExtent -= old - value;
                    if (OwningControl.Columns.LeftTotals >= 0)
                        OwningControl.Columns.LeftTotals -= old - value;
                }
                else
                {
                    if (OwningControl.HorizontalExtentRight != 0)
                        OwningControl.HorizontalExtentRight -= old - value;
                    if (OwningControl.Columns.RightTotals >= 0)
                        OwningControl.Columns.RightTotals -= old - value;
                }
				// Width, position, merge defaults and grid lines pass true here; color and
				// hierarchy changes pass false.
				OwningControl.MarkInvalidOutsideIn(true);
            }
        }

		/// <summary>
		/// Index in the column collection; -1 until it is assigned through the internal _Index
		/// setter.
		/// </summary>
		int m_Index = -1;
        /// <summary>The column's zero-based index in the column collection.</summary>
        [Browsable(false)]
		[Description("The column's zero-based index in the column collection.")]
		public int Index
        {
            get
            {
                NeedsOwner();
                return m_Index;
            }
        }
        /// <summary>
        /// Write-only, so only code in this assembly can change the value that Index reports.
        /// </summary>
        internal int _Index
        {
            set { m_Index = value; }
        }

		/// <summary>
		/// Starts at -1; the Position setter calls Collection.FixIndexByPosition after it renumbers
		/// positions.
		/// </summary>
		internal int _IndexByPosition = -1;

		/// <summary>
		/// Position given to the constructor (-1 or greater), kept apart from m_Position and
		/// exposed through PositionLoad.
		/// </summary>
		private int m_PositionLoad = -1;
		/// <summary>
		/// Current display position; -1 means the column has not been placed.
		/// </summary>
		private int m_Position = -1;
        /// <summary>The column's zero-based display position, used to visually reorder columns.</summary>
        [SavePropsAttribute(false)]
		[Description("The column's zero-based display position, used to visually reorder columns.")]
		[Category("Layout")]
		[Browsable(false)]
		public int Position
        {
            get
            {
                NeedsOwner();
                return m_Position;
            }
            set
            {
                NeedsOwner();
                if (m_Position == value)
                    return;
                // Only positions inside the current column count are accepted, so a move never
                // widens the range of positions in use.
                if (value < 0 || value >= OwningControl.Columns.Count)
                    throw new ArgumentOutOfRangeException("Position", "The Position property must be >= 0 and < Columns.Count.");
                // The move runs in two passes over all columns. This column is first set to -1 so
                // that neither pass touches it. The first pass closes the gap at the old position
                // by shifting later columns down, and the second opens a slot at the new position
                // by shifting columns at or after it up. Example with positions 0 to 3, moving the
                // column at 1 to 3: the first pass turns 2 and 3 into 1 and 2, the second finds
                // nothing at or above 3, and the column takes 3.
                int oldvalue = m_Position;
                m_Position = -1;
                // A column that had no position yet (-1) leaves no gap to close, so only the
                // second pass runs.
                if (oldvalue >= 0)
                {
                    foreach (ColumnClass column in OwningControl.Columns.Collection)
                    {
                        if (column.m_Position >= oldvalue)
                            column.m_Position--;
                    }
                }
                foreach (ColumnClass column in OwningControl.Columns.Collection)
                {
                    if (column.m_Position >= value)
                        column.m_Position++;
                }
                _Position = value;
                // Called only after every m_Position holds its final value.
                OwningControl.Columns.Collection.FixIndexByPosition();
                OwningControl.MarkInvalidOutsideIn(true);
            }
        }
        /// <summary>
        /// Designer serialization hook: Position is written only when it differs from Index, that
        /// is, when the column has been moved.
        /// </summary>
        private bool ShouldSerializePosition()
        {
            return (Position != Index);
        }
        /// <summary>
        /// Designer reset hook. Assigning Index goes through the Position setter, so the other
        /// columns are renumbered as well.
        /// </summary>
        private void ResetPosition()
        {
            Position = Index;
        }
        /// <summary>
        /// Internal access to the position given at construction; it can be read and written
        /// without an owner.
        /// </summary>
        internal int PositionLoad
        {
            get { return m_PositionLoad; }
            set { m_PositionLoad = value; }
        }
        /// <summary>
        /// Sets m_Position directly and skips the range check and renumbering done by the public
        /// setter.
        /// </summary>
        internal int _Position
        {
            set { m_Position = value; }
        }
		/// <summary>Indicates whether this column is located in the left pane.</summary>
		[Browsable(false)]
		[Description("Indicates whether this column is located in the left pane.")]
		public bool InLeftPane
		{
			get
            {
                NeedsOwner();
                // With the splitter hidden, every column counts as left pane. Otherwise the
                // display position is compared with the left pane's column count: with
                // Splitter.Left.Columns 2, positions 0 and 1 are left and 2 onward are right.
                if (OwningControl.Splitter.Visible)
                {
                    int position = OwningControl.Columns.IndexToPosition(Index);
                    if (position >= OwningControl.Splitter.Left.Columns)
                        return false;
                }
                return true;
			}
		}

		/// <summary>
		/// Only one column carries this flag at a time; the setter keeps it that way.
		/// </summary>
		private bool m_fHierarchy = false;
		/// <summary>Indicates whether this column displays hierarchy information (tree lines, expand/collapse buttons, item image).</summary>
		[Category("Appearance")]
		[SavePropsAttribute]
		[Description("Indicates whether this column displays hierarchy information (tree lines, expand/collapse buttons, item image).")]
		[DefaultValue(false)]
		public bool ShowHierarchy
		{
			get {
                NeedsOwner();
                return m_fHierarchy; }
			set
			{
                NeedsOwner();
                if (m_fHierarchy == value)
					return;
				// The other columns are cleared through the field directly, so their setters do
				// not run and only one invalidation is requested.
				if (value)
				{
					// force hierarchy off in all other columns, as only one column can display hierarchy information
					for (int i = 0; i < OwningControl.Columns.Count; i++)
						OwningControl.Columns[i].m_fHierarchy = false;
				}
				m_fHierarchy = value;
                // The collection's hierarchy column index is set to this column's Index whichever
                // value was assigned.
                OwningControl.Columns.m_HierarchyColumn = Index;
				OwningControl.MarkInvalidOutsideIn(false);
			}
		}

		/// <summary>Indicates whether this column is the first column displayed in the left pane.</summary>
		[Browsable(false)]
		[Description("Indicates whether this column is the first column displayed in the left pane.")]
		public bool IsFirstDisplayed
        {
            get
            {
                NeedsOwner();
                // The IsFirst and IsLast properties compare Index with an index cached by the
                // Columns collection or a splitter pane, so each result follows those cached
                // indexes.
                return Index == OwningControl.Columns.FirstDisplayedIndex;
            }
        }
		/// <summary>Indicates whether this column is the first displayed column with a width greater than 0 in the left pane.</summary>
		[Browsable(false)]
		[Description("Indicates whether this column is the first displayed column with a width greater than 0 in the left pane.")]
		public bool IsFirstDisplayedAndVisible
		{
			get
            {
                NeedsOwner();
                return Index == OwningControl.Columns.FirstDisplayedAndVisibleIndex;
			}
        }
		/// <summary>Indicates whether this column is the first column displayed in the right pane.</summary>
		[Browsable(false)]
		[Description("Indicates whether this column is the first column displayed in the right pane.")]
		public bool IsFirstDisplayedInRightPane
        {
            get
            {
                NeedsOwner();
                // Compared with the right splitter pane's first displayed index.
                return Index == OwningControl.Splitter.Right.FirstDisplayedIndex;
            }
        }
		/// <summary>Indicates whether this column is the first displayed column with a width greater than 0 in the right pane.</summary>
		[Description("Indicates whether this column is the first displayed column with a width greater than 0 in the right pane.")]
		[Browsable(false)]
		public bool IsFirstDisplayedAndVisibleInRightPane
		{
			get
            {
                NeedsOwner();
                return Index == OwningControl.Splitter.Right.FirstDisplayedIndex;
			}
        }
		/// <summary>Indicates whether this column is the last column displayed in the right pane.</summary>
		[Browsable(false)]
		[Description("Indicates whether this column is the last column displayed in the right pane.")]
		public bool IsLastDisplayed
        {
            get
            {
                NeedsOwner();
                // Uses the Columns collection's last displayed index; IsLastDisplayedInLeftPane
                // uses the left splitter pane's instead.
                return Index == OwningControl.Columns.LastDisplayedIndex;
            }
        }
		/// <summary>Indicates whether this column is the last displayed column with a width greater than 0 in the right pane.</summary>
		[Description("Indicates whether this column is the last displayed column with a width greater than 0 in the right pane.")]
		[Browsable(false)]
		public bool IsLastDisplayedAndVisible
		{
			get
            {
                NeedsOwner();
                return Index == OwningControl.Columns.LastDisplayedAndVisibleIndex;
			}
        }
		/// <summary>Indicates whether this column is the last column displayed in the left pane.</summary>
		[Description("Indicates whether this column is the last column displayed in the left pane.")]
		[Browsable(false)]
		public bool IsLastDisplayedInLeftPane
        {
            get
            {
                NeedsOwner();
                return Index == OwningControl.Splitter.Left.LastDisplayedIndex;
            }
        }
		/// <summary>Indicates whether this column is the last displayed column with a width greater than 0 in the left pane.</summary>
		[Browsable(false)]
		[Description("Indicates whether this column is the last displayed column with a width greater than 0 in the left pane.")]
		public bool IsLastDisplayedAndVisibleInLeftPane
		{
			get
            {
                NeedsOwner();
                return Index == OwningControl.Splitter.Left.LastDisplayedAndVisibleIndex;
			}
        }

		private bool m_fResizable = true;
		/// <summary>Indicates whether this column is resizable.</summary>
		[SavePropsAttribute]
		[Description("Indicates whether this column is resizable.")]
		[Category("Behavior")]
		[DefaultValue(true)]
        public bool Resizable
        {
            get
            {
                NeedsOwner();
                return m_fResizable;
            }
            // Stores the flag only; nothing is invalidated.
            set
            {
                NeedsOwner();
                if (m_fResizable == value)
                    return;
                m_fResizable = value;
            }
        }
        /// <summary>
        /// Resizability as the control applies it. A column that is not Resizable never is. When
        /// the last column is open-ended, the last visible column is not resizable either, because
        /// its Width is stretched by the getter above.
        /// </summary>
        internal bool EvaluatedResizable
        {
            get
            {
                if (!Resizable)
                    return false;
                if (OwningControl.Columns.LastOpenended)
                {
                    if (IsLastDisplayedAndVisibleInLeftPane)
                        return false;
                    else if (IsLastDisplayedAndVisible)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Reorderable defaults to true; its setter stores the flag without invalidating.
        /// </summary>
        private bool m_fReorderable = true;
		/// <summary>Indicates whether this column is reorderable.</summary>
		[SavePropsAttribute]
		[Description("Indicates whether this column is reorderable.")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool Reorderable
        {
            get
            {
                NeedsOwner();
                return m_fReorderable;
            }
            set
            {
                NeedsOwner();
                if (m_fReorderable == value)
                    return;
                m_fReorderable = value;
            }
        }

        /// <summary>
        /// Defaults to false; its setter stores the flag without invalidating.
        /// </summary>
        private bool m_fKeepPosition = false;
		/// <summary>Indicates whether this column must remain in its current position and cannot be reordered.</summary>
		[SavePropsAttribute]
		[Description("Indicates whether this column must remain in its current position and cannot be reordered.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool KeepPosition
        {
            get
            {
                NeedsOwner();
                return m_fKeepPosition;
            }
            set
            {
                NeedsOwner();
                if (m_fKeepPosition == value)
                    return;
                m_fKeepPosition = value;
            }
        }

		/// <summary>The next displayed column.</summary>
		[Browsable(false)]
		[Description("The next displayed column.")]
		public ColumnClass NextDisplayed
        {
            get
            {
                NeedsOwner();
                int index = NextDisplayedIndex;
                // NextDisplayedIndex reports -1 when there is no next column, which becomes null
                // here.
                if (index < 0)
                    return null;
                return OwningControl.Columns[index];
            }
        }
		/// <summary>The zero-based index of the next displayed column.</summary>
		[Browsable(false)]
		[Description("The zero-based index of the next displayed column.")]
		public int NextDisplayedIndex
        {
            get
            {
                NeedsOwner();
                // Adds one to Position and maps the result back to a collection index. Example:
                // Position 2 of 3 columns gives 3, which is out of range, so the result is -1.
                int position = Position;
                position++;
                if (position >= OwningControl.Columns.Count)
                    return -1;
                return OwningControl.Columns.PositionToIndex(position);
            }
        }
		/// <summary>The previous displayed column.</summary>
		[Browsable(false)]
		[Description("The previous displayed column.")]
		public ColumnClass PreviousDisplayed
        {
            get
            {
                NeedsOwner();
                int index = PreviousDisplayedIndex;
                if (index < 0)
                    return null;
                return OwningControl.Columns[index];
            }
        }
		/// <summary>The zero-based index of the previous displayed column.</summary>
		[Browsable(false)]
		[Description("The zero-based index of the previous displayed column.")]
		public int PreviousDisplayedIndex
        {
            get
            {
                NeedsOwner();
                // Mirror of NextDisplayedIndex: Position 0 gives -1; otherwise the index of the
                // column one position earlier.
                int position = Position;
                position--;
                if (position < 0)
                    return -1;
                return OwningControl.Columns.PositionToIndex(position);
            }
        }

		private int m_MinWidth = 0;
		/// <summary>The minimum width of the column while the user resizes the column.</summary>
		[SavePropsAttribute]
		[Description("The minimum width of the column while the user resizes the column.")]
		[Category("Layout")]
		[DefaultValue(0)]
		public int MinWidth
        {
            get
            {
                NeedsOwner();
                return m_MinWidth;
            }
            set
            {
                NeedsOwner();
                // Clamped to 0 and, when a maximum is set, to MaxWidth. With MaxWidth 50,
                // assigning 80 stores 50; with MaxWidth 0 there is no upper limit.
                value = Math.Max(0, value);
                if (MaxWidth > 0)
                    value = Math.Min(value, MaxWidth);
                if (m_MinWidth == value)
                    return;
                m_MinWidth = value;
            }
        }

		private int m_MaxWidth = 0;
		/// <summary>The maximum width of the column while the user resizes the column.</summary>
		[SavePropsAttribute]
		[Description("The maximum width of the column while the user resizes the column.")]
		[Category("Layout")]
		[DefaultValue(0)]
		public int MaxWidth
        {
            get
            {
                NeedsOwner();
                return m_MaxWidth;
            }
            set
            {
                NeedsOwner();
                value = Math.Max(0, value);
                // A positive MaxWidth is raised to at least MinWidth; 0 stays, meaning no maximum.
                if (value > 0)
                    value = Math.Max(value, MinWidth);
                if (m_MaxWidth == value)
                    return;
                m_MaxWidth = value;
            }
        }

		private bool m_MergeWithNextDefault = false;
		/// <summary>The CellBaseClass.MergeWithNext property default for cells in this column, whether cells in this column merge with cells in the next column.</summary>
		[SavePropsAttribute]
		[Description("The CellBaseClass.MergeWithNext property default for cells in this column, whether cells in this column merge with cells in the next column.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool MergeWithNextDefault
        {
            get
            {
                NeedsOwner();
                return m_MergeWithNextDefault;
            }
            set
            {
                NeedsOwner();
                if (m_MergeWithNextDefault == value)
                    return;
                m_MergeWithNextDefault = value;
				// Each of the four merge-default setters invalidates with true when its value
				// changes.
				OwningControl.MarkInvalidOutsideIn(true);
			}
        }

		private bool m_MergeWithLowerDefault = false;
		/// <summary>The CellBaseClass.MergeWithLower property default for cells in this column, whether cells in this column merge with cells below, in the same column.</summary>
		[SavePropsAttribute]
		[Description("The CellBaseClass.MergeWithLower property default for cells in this column, whether cells in this column merge with cells below, in the same column.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool MergeWithLowerDefault
        {
            get
            {
                NeedsOwner();
                return m_MergeWithLowerDefault;
            }
            set
            {
                NeedsOwner();
                if (m_MergeWithLowerDefault == value)
                    return;
                m_MergeWithLowerDefault = value;
				OwningControl.MarkInvalidOutsideIn(true);
			}
        }

		private bool m_AllowMergeFromPreviousDefault = false;
		/// <summary>The CellBaseClass.AllowMergeFromPrevious property default for cells in this column, whether cells in this column allow merging with cells in the previous column.</summary>
		[SavePropsAttribute]
		[Description("The CellBaseClass.AllowMergeFromPrevious property default for cells in this column, whether cells in this column allow merging with cells in the previous column.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool AllowMergeFromPreviousDefault
        {
            get
            {
                NeedsOwner();
                return m_AllowMergeFromPreviousDefault;
            }
            set
            {
                NeedsOwner();
                if (m_AllowMergeFromPreviousDefault == value)
                    return;
                m_AllowMergeFromPreviousDefault = value;
				OwningControl.MarkInvalidOutsideIn(true);
			}
        }

		private bool m_AllowMergeFromUpperDefault = false;
		/// <summary>The CellBaseClass.AllowMergeFromUpper property default for cells in this column, whether cells in this column allow merging with cells above, in the same column.</summary>
		[SavePropsAttribute]
		[Description("The CellBaseClass.AllowMergeFromUpper property default for cells in this column, whether cells in this column allow merging with cells above, in the same column.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool AllowMergeFromUpperDefault
        {
            get
            {
                NeedsOwner();
                return m_AllowMergeFromUpperDefault;
            }
            set
            {
                NeedsOwner();
                if (m_AllowMergeFromUpperDefault == value)
                    return;
                m_AllowMergeFromUpperDefault = value;
				OwningControl.MarkInvalidOutsideIn(true);
			}
        }

		/// <summary>
		/// Tooltips are on by default; the setter does not invalidate.
		/// </summary>
		private bool m_fToolTips = true;
		/// <summary>Indicates whether tooltips are shown for cells in this column's item area.</summary>
		[SavePropsAttribute]
		[Description("Indicates whether tooltips are shown for cells in this column's item area.")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool ShowToolTips
        {
            get
            {
                NeedsOwner();
                return m_fToolTips;
            }
            set
            {
                NeedsOwner();
                if (m_fToolTips == value)
                    return;
                m_fToolTips = value;
            }
        }

		/// <summary>Sets the column's optimal width so that the cell contents in this column can be displayed without being clipped horizontally. </summary>
		[Description("Sets the column's optimal width so that the cell contents in this column can be displayed without being clipped horizontally. ")]
		public void MakeOptimal(int MaxScan, bool VisibleOnly, bool Headers, bool Items, bool Footers)
		{
            NeedsOwner();
            // The measured width goes through the Width setter, so extents, totals and
            // invalidation are updated as for any width change.
            Width = GetOptimalWidth(MaxScan, VisibleOnly, Headers, Items, Footers);
        }
		/// <summary>Sets the column's optimal width so that the cell contents in this column can be displayed without being clipped horizontally. </summary>
		[Description("Sets the column's optimal width so that the cell contents in this column can be displayed without being clipped horizontally. ")]
		public void MakeOptimal(int MaxScan, bool VisibleOnly)
		{
            NeedsOwner();
            // Short form that measures headers, items and footers.
            Width = GetOptimalWidth(MaxScan, VisibleOnly, true, true, true);
        }
		/// <summary>Calculates the column's optimal width so that the cell contents in this column can be displayed without being clipped horizontally. </summary>
		[Description("Calculates the column's optimal width so that the cell contents in this column can be displayed without being clipped horizontally. ")]
		public int GetOptimalWidth(int MaxScan, bool VisibleOnly, bool Headers, bool Items, bool Footers)
		{
            NeedsOwner();
            // A MaxScan of 0 means no limit in CalcWidth; negative values are rejected.
            if (MaxScan < 0)
                throw new ArgumentOutOfRangeException("MaxScan", "The MaxScan argument must be >= 0.");
            OwningControl.MarkInvalidOutsideIn(true);
            // Text is measured with a Graphics for the desktop window. It is disposed after the
            // three passes.
            System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(Alnonix.Controls.NativeMethods.GetDesktopWindow());
			// Starts at 0, so with all three flags false or no rows to measure the result is 1
			// after the final increment.
			int nWidth = 0;

			// Header and footer rows are measured from their first child with no limit, following
			// NextVisible. Items start at TopItem with the caller's MaxScan and VisibleOnly. The
			// result is the widest of the three.
			if (Headers && OwningControl.m_HeaderParent.HasChildren)
				nWidth = Math.Max(this.CalcWidth(g, OwningControl.m_HeaderParent.Children.First, 0, true), nWidth);

            if (Items)
                nWidth = Math.Max(this.CalcWidth(g, OwningControl.TopItem, MaxScan, VisibleOnly), nWidth);
            
            if (Footers && OwningControl.m_FooterParent.HasChildren)
            	nWidth = Math.Max(this.CalcWidth(g, OwningControl.m_FooterParent.Children.First, 0, true), nWidth);

            g.Dispose();
			nWidth++; // add one for rounding errors
			return nWidth;
        }
		/// <summary>
		/// Walks the item chain from item, measuring this column's cell in each item, and returns
		/// the largest width; a null item gives 0.
		/// </summary>
		internal int CalcWidth(System.Drawing.Graphics g, ItemClass item, int MaxScan, bool VisibleOnly)
		{
			int nWidth = 0;
			// MaxScan counts items visited, including items whose cells are skipped. With MaxScan
			// 3 the test sees 3, 2 and 1, measures three items, and stops on reaching 0. MaxScan 0
			// turns the limit off.
			bool limitScan = MaxScan != 0;
			while (item != null)
			{
				if (limitScan)
				{
					if (MaxScan-- <= 0)
						break;
				}
				CellClass cell = item.Cells[Index];
				// Cells with WidthIgnore set, cells marked subordinate, and cells with a next
				// subordinate cell are not measured, so they never widen the column.
				if (!cell.WidthIgnore && !cell.IsSubordinate && cell.NextSubordinateCell == null)
				{
					// BestDimensions receives int.MaxValue as its second argument; only the
					// returned Width is used.
					System.Drawing.Size size = cell.BestDimensions(g, int.MaxValue);
                    if (nWidth < size.Width)
                        nWidth = size.Width;
                }
                // VisibleOnly follows NextVisible instead of Next.
                if (VisibleOnly)
                    item = item.NextVisible;
                else
                    item = item.Next;
			}
			return nWidth;
        }
		/// <summary>
		/// Pixel distance from the start of this column's pane to the column's left edge. It walks
		/// columns in display order from the pane's first displayed column and sums their Width
		/// until this column is reached. Example: columns of 80 and 120 before it give 200.
		/// </summary>
		internal int Offset
		{
			get
			{
                NeedsOwner();
                int offsetLeft = 0;
                if (InLeftPane)
                {
                    int position = OwningControl.Columns.FirstDisplayedIndex;
                    while (position >= 0)
                    {
                        ColumnClass column = OwningControl.Columns[position];
                        if (Index == position)
                            break;
                        // Uses Width, not _Width, so a stretched column counts at its stretched
                        // size.
                        offsetLeft += column.Width;
                        // The walk also ends at the pane's last column; the sum up to that point
                        // is then returned.
                        if (column.IsLastDisplayedInLeftPane)
                            break;
                        position = column.NextDisplayedIndex;
                    }
                    return offsetLeft;
                }
                else
                {
                    // In the right pane the walk starts at the right pane's first displayed column
                    // and ends at the last displayed column overall.
                    int position = OwningControl.Splitter.Right.FirstDisplayedIndex;
                    while (position >= 0)
                    {
                        ColumnClass column = OwningControl.Columns[position];
                        if (Index == position)
                            break;
                        offsetLeft += column.Width;
                        if (column.IsLastDisplayed)
                            break;
                        position = column.NextDisplayedIndex;
                    }
                    return offsetLeft;
                }
            }
        }

		/// <summary>Horizontally scrolls the column into view so it is displayed in the control's client area.</summary>
		[Description("Horizontally scrolls the column into view so it is displayed in the control's client area.")]
		public void ScrollIntoView()
		{
            NeedsOwner();
            // A column already fully inside the view matches neither test in its branch, so the
            // offset stays unchanged.
            if (InLeftPane)
            {
                // The left pane's visible area excludes the row headers, so their width is taken
                // off the client rectangle.
                System.Drawing.Rectangle rcClient = OwningControl.m_CoreLeft.ClientRectangle;
                rcClient.X += OwningControl.RowHeaders.Width;
                rcClient.Width -= OwningControl.RowHeaders.Width;
                int OffsetLeft = Offset;

                // A column that starts left of the view is scrolled so that its left edge meets
                // the view's left edge.
                if (OwningControl.HorizontalOffset > OffsetLeft)
                {
                    OwningControl.HorizontalOffset = OffsetLeft;
                    return;
                }
                else if (OwningControl.HorizontalOffset + rcClient.Width <= OffsetLeft + Width)
                {
                    // A column reaching the right edge is scrolled so its right edge meets the
                    // view's right edge; a column wider than the view gets its left edge aligned
                    // instead. Example: view 300, offset 0, column at 250 with width 100 gives 250
                    // - 300 + 100 = 50; with width 400 it gives 250 - 300 + 300 = 250.
                    OwningControl.HorizontalOffset = OffsetLeft - rcClient.Width + System.Math.Min(rcClient.Width, Width);
                    return;
                }
            }
            else
            {
                // Same rules with HorizontalOffsetRight and the right core's client area, with no
                // row header width deducted.
                System.Drawing.Rectangle rcClient = OwningControl.m_CoreRight.ClientRectangle;
                int OffsetLeft = Offset;

                if (OwningControl.HorizontalOffsetRight > OffsetLeft)
                {
                    OwningControl.HorizontalOffsetRight = OffsetLeft;
                    return;
                }
                else if (OwningControl.HorizontalOffsetRight + rcClient.Width <= OffsetLeft + Width)
                {
                    OwningControl.HorizontalOffsetRight = OffsetLeft - rcClient.Width + System.Math.Min(rcClient.Width, Width);
                }
            }
        }

		/// <summary>The column's default background color for cells in the item area that are not selected.</summary>
		[SavePropsAttribute]
		[Description("The column's default background color for cells in the item area that are not selected.")]
		[Category("Appearance")]
		[DefaultValue(typeof(System.Drawing.Color), "")]
		public System.Drawing.Color BackColor
        {
            get
            {
                NeedsOwner();
                return m_BackColor;
            }
            set
            {
                NeedsOwner();
                if (m_BackColor == value)
                    return;
                m_BackColor = value;
				OwningControl.MarkInvalidOutsideIn(false);
            }
        }
        /// <summary>
        /// Color.Empty means no column default, and ShouldSerializeBackColor then skips writing the
        /// value; the other three colors follow the same rule.
        /// </summary>
        private System.Drawing.Color m_BackColor = System.Drawing.Color.Empty;
        private bool ShouldSerializeBackColor()
        {
            return (m_BackColor != System.Drawing.Color.Empty);
        }

		/// <summary>The column's default foreground color for cells in the item area that are not selected.</summary>
		[SavePropsAttribute]
		[Category("Appearance")]
		[Description("The column's default foreground color for cells in the item area that are not selected.")]
		[DefaultValue(typeof(System.Drawing.Color), "")]
		public System.Drawing.Color ForeColor
        {
            get
            {
                NeedsOwner();
                return m_ForeColor;
            }
            set
            {
                NeedsOwner();
                if (m_ForeColor == value)
                    return;
                m_ForeColor = value;
				OwningControl.MarkInvalidOutsideIn(false);
            }
        }
        private System.Drawing.Color m_ForeColor = System.Drawing.Color.Empty;
        private bool ShouldSerializeForeColor()
        {
            return (m_ForeColor != System.Drawing.Color.Empty);
        }

		/// <summary>The column's default background color for cells in the item area that are selected.</summary>
		[Description("The column's default background color for cells in the item area that are selected.")]
		[SavePropsAttribute]
		[Category("Appearance")]
		[DefaultValue(typeof(System.Drawing.Color), "")]
		public System.Drawing.Color BackColorSelected
        {
            get
            {
                NeedsOwner();
                return m_BackColorSelected;
            }
            set
            {
                NeedsOwner();
                if (m_BackColorSelected == value)
                    return;
                m_BackColorSelected = value;
				OwningControl.MarkInvalidOutsideIn(false);
            }
        }
        private System.Drawing.Color m_BackColorSelected = System.Drawing.Color.Empty;
        private bool ShouldSerializeBackColorSelected()
        {
            return (m_BackColorSelected != System.Drawing.Color.Empty);
        }

		/// <summary>The column's default foreground color for cells in the item area that are selected.</summary>
		[Description("The column's default foreground color for cells in the item area that are selected.")]
		[SavePropsAttribute]
		[DefaultValue(typeof(System.Drawing.Color), "")]
		[Category("Appearance")]
		public System.Drawing.Color ForeColorSelected
        {
            get
            {
                NeedsOwner();
                return m_ForeColorSelected;
            }
            set
            {
                NeedsOwner();
                if (m_ForeColorSelected == value)
                    return;
                m_ForeColorSelected = value;
				OwningControl.MarkInvalidOutsideIn(false);
            }
        }
        private System.Drawing.Color m_ForeColorSelected = System.Drawing.Color.Empty;
		private bool ShouldSerializeForeColorSelected()
        {
            return (m_ForeColorSelected != System.Drawing.Color.Empty);
        }

        /// <summary>
        /// The default style is GridLinesOptStyleEnum.Default.
        /// </summary>
        private GridLinesOptStyleEnum m_GridLines = GridLinesOptStyleEnum.Default;
		/// <summary>The default grid lines style for cells in this column's item area.</summary>
		[SavePropsAttribute]
		[Usage(UsageLocationEnum.items)]
		[Description("The default grid lines style for cells in this column's item area.")]
		[Category("Appearance")]
		[DefaultValue(GridLinesOptStyleEnum.Default)]
		public GridLinesOptStyleEnum GridLines
        {
            get { return m_GridLines; }
            // This setter has no equality check, so every assignment invalidates the control.
            set
            {
                m_GridLines = value;
				OwningControl.MarkInvalidOutsideIn(true);
            }
        }

	}
}
