using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	#region "LeftPane Class"
	// ----------------------
	/// <summary>
	/// An instance of the LeftPane class represents the left pane in a SftTree/NET control
	/// </summary>
	[TypeConverter(typeof(LeftPaneConverter)), Description("An instance of the LeftPane class represents the left pane in a SftTree/NET control."), ToolboxItem(false)]
	public class LeftPane
	{
		#region Declarations
		/// <summary>
		/// Only the left pane stores a column count. The right pane derives its count from this
		/// one, so the two panes always split the full column set between them.
		/// </summary>
		private readonly SftTree m_OwningControl;
		private readonly SplitterClass m_Splitter;
		private int m_Columns = 0;
		#endregion
		#region Constructor and Properties
		/// <summary>
		/// Both panes share one splitter. That splitter's visibility decides whether the control is
		/// split at all.
		/// </summary>
		internal LeftPane(SftTree OwningControl, SplitterClass splitter)
		{
			// save member variables
			m_OwningControl = OwningControl;
			m_Splitter = splitter;
		} // Pane
		
		internal SplitterClass Splitter
		{
			get	{ return m_Splitter; }
		} // Splitter
		
		internal SftTree OwningControl
		{
			get	{ return m_OwningControl; }
		} // OwningControl
		
		#endregion
		#region PropertyChanged Event
		/// <summary>
		/// Occurs when a property of a LeftPane instance is modified
		/// </summary>
		[Description("Occurs when a property of a LeftPane instance is modified."), Browsable(false)]
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
		#region NotifyPropertyChanged - helper routine
		/// <summary>
		/// The event is raised only from the Columns setter, and only when the value actually
		/// changes.
		/// </summary>
		private void NotifyPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			} // if
		} // NotifyPropertyChanged
		#endregion
		#region Area
		/// <summary>
		/// The area of the left pane
		/// </summary>
		[Description("The area of the left pane."), Browsable(false)]
		public Rectangle Area
		{
			// When split, the pane spans from x = 0 to the splitter offset, and the vertical
			// scrollbar belongs to the right pane. When not split, this pane is the whole client
			// area, so it gives up the vertical scrollbar width itself. For example, a client 400
			// wide with a 17-wide vertical scrollbar gives an unsplit width of 383.
			get
			{
				Rectangle r;
				if (Splitter.Visible)
				{
					r = new Rectangle(0,0,Splitter.Offset, Splitter.OwningControl.ClientRectangle.Height);
				} // if
				else
				{
					r = Splitter.OwningControl.ClientRectangle;
					if (Splitter.OwningControl.m_sbVert.Visible)
					{
						r.Width -= OwningControl.m_sbVert.Width;
					} // if
				} // else

				// The left horizontal scrollbar sits below the pane in both layouts, so it is
				// subtracted whether or not the control is split.
				if (Splitter.OwningControl.m_sbHorzL.Visible)
				{
					r.Height -= OwningControl.m_sbHorzL.Height;
				} // if 
				return r;
			} // get
		} // Area
		#endregion
		#region ItemsArea
		/// <summary>
		/// The area of the item area in the left pane
		/// </summary>
		[Description("The area of the item area in the left pane."), Browsable(false)]
		public Rectangle ItemsArea
		{
			// A header moves the top down and shrinks the height. A footer only shrinks the
			// height, because it sits at the bottom.
			get
			{
				Rectangle r = Area;

				if (Splitter.OwningControl.m_HeaderLeft.Visible)
				{
					r.Y += Splitter.OwningControl.m_HeaderLeft.Height;
					r.Height -= Splitter.OwningControl.m_HeaderLeft.Height;
				} // if

				if (Splitter.OwningControl.m_FooterLeft.Visible)
				{
					r.Height -= Splitter.OwningControl.m_FooterLeft.Height;
				} // if 

				return r;
			} // get
		} // ItemsArea
		#endregion

		#region Columns
		/// <summary>
		/// Gets or sets the number of columns in the left pane
		/// </summary>
		/// <remarks>
		/// If splitting is inhibited or disabled on the SftTree object the ownig this left pane, the number of columns returned is the total number of columns in the tree, which can be obtained by querying Columns.Count
		/// </remarks>
		[SavePropsAttribute(), Category("Layout"), Description("The number of columns displayed in the left pane.")]
		public int Columns
		{
			// The stored count may exceed the real column count, for example after columns are
			// removed, so the getter clamps it. When not split, every column belongs to the left
			// pane and the stored value is ignored.
			get
			{
				int cc = OwningControl.Columns.Count;
				if (!Splitter.Visible)
				{
					return cc;
				} // if
				return Math.Min(m_Columns, cc);
			} // get
			set
			{
				// An unchanged value returns early, so no repaint is done and no PropertyChanged
				// is raised.
				if (m_Columns == value)
				{
					return;
				} // if
				// Zero is allowed and means the left pane shows no columns. Values larger than the
				// column count are accepted and clamped on read.
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException();
				} // if
				m_Columns = value;
				// Changing the split moves columns between panes, so the layout is invalidated
				// before listeners are notified.
				OwningControl.MarkInvalidOutsideIn(true);
				NotifyPropertyChanged("Columns");
			} // set
		} // Columns
		/// <summary>
		/// The count is persisted only while the splitter is visible and the count is non-zero.
		/// Otherwise the getter ignores it or it is the default.
		/// </summary>
		private bool ShouldSerializeColumns()
		{
			return (Splitter.Visible && m_Columns != 0);
		} // ShouldSerializeColumns
		#endregion
		#region FirstDisplayed
		/// <summary>
		/// Gets the first displayed column in the left pane
		/// </summary>
		internal ColumnClass FirstDisplayed
		{
			get
			{
				int index = FirstDisplayedIndex;
				if (index < 0)
				{
					return null;
				} // if
				return OwningControl.Columns[index];
			} // get
		} // FirstDisplayed
		#endregion
		#region FirstDisplayedIndex
		/// <summary>
		/// Gets the index of the first displayed column in the left pane
		/// </summary>
		internal int FirstDisplayedIndex
		{
			get
			{
				// When not split, the pane shows what the whole column collection shows.
				if (!Splitter.Visible)
				{
					return OwningControl.Columns.FirstDisplayedIndex;
				} // if
				if (Columns == 0)
				{
					return -1;
				} // if
				// The left pane always starts at display position 0. PositionToIndex maps display
				// order to the collection index.
				return OwningControl.Columns.PositionToIndex(0);
			} // get
		} // FirstDisplayedIndex
		#endregion
		#region LastDisplayed
		/// <summary>
		/// Gets the last displayed column in the left pane
		/// </summary>
		internal ColumnClass LastDisplayed
		{
			get
			{
				int index = LastDisplayedIndex;
				if (index < 0)
				{
					return null;
				} // if
				return OwningControl.Columns[index];
			} // get
		} // LastDisplayed
		#endregion
		#region LastDisplayedIndex
		/// <summary>
		/// Gets the index of the last displayed column in the left pane
		/// </summary>
		internal int LastDisplayedIndex
		{
			get
			{
				if (!Splitter.Visible)
				{
					return OwningControl.Columns.LastDisplayedIndex;
				} // if
				if (Columns == 0)
				{
					return -1;
				} // if
				// The last left column sits at display position Columns - 1. Columns is already
				// clamped, so this stays in range.
				return OwningControl.Columns.PositionToIndex(Columns - 1);
			} // get
		} // LastDisplayedIndex
		#endregion

		#region LastDisplayedAndVisibleIndex
		/// <summary>
		/// Gets the index of the last displayed and visible column in the left pane
		/// </summary>
		internal int LastDisplayedAndVisibleIndex
		{
			get
			{
				if (!Splitter.Visible)
				{
					return OwningControl.Columns.LastDisplayedAndVisibleIndex;
				} // if
				if (Columns == 0)
				{
					return -1;
				} // if
				// Scans display positions from right to left, skipping zero-width columns. It
				// returns -1 if every left column has zero width.
				for (int spos = Columns - 1; spos >= 0; spos--)
				{
					int columnindex = OwningControl.Columns.PositionToIndex(spos);
					ColumnClass column = OwningControl.Columns[columnindex];
					if (column._Width > 0)
					{
						return columnindex;
					} // if
				} // for
				return -1;
			} // get
		} // LastDisplayedAndVisibleIndex
		#endregion
	} // LeftPane
	#endregion
	#region "RightPane Class"
	// -----------------------
	/// <summary>
	/// An instance of the RightPane class represents the right pane in a SftTree/NET control
	/// </summary>
	[TypeConverter(typeof(RightPaneConverter)), Description("An instance of the RightPane class represents the right pane in a SftTree/NET control."), ToolboxItem(false)]
	public class RightPane
	{
		#region Declarations
		private readonly SftTree m_OwningControl;
		private readonly SplitterClass m_Splitter;
		#endregion
		#region Constructor and Properties
		internal RightPane(SftTree OwningControl, SplitterClass splitter)
		{
			// save member variables
			m_OwningControl = OwningControl;
			m_Splitter = splitter;
		} // Pane
		
		internal SplitterClass Splitter
		{
			get	{ return m_Splitter; }
		} // Splitter
		
		internal SftTree OwningControl
		{
			get	{ return m_OwningControl; }
		} // OwningControl
		
		#endregion
		#region Area
		/// <summary>
		/// Area occupied by the right pane
		/// </summary>
		[Description("The area of the right pane."), Browsable(false)]
		public Rectangle Area
		{
			get
			{
				// When not split, the right pane does not exist and its area is Rectangle.Empty.
				Rectangle r = Rectangle.Empty;
				if (Splitter.Visible)
				{
					// The pane starts after the splitter bar. For example, with a client width of
					// 500, an offset of 200 and a splitter width of 4, the pane has x = 204 and
					// width 296, before the vertical scrollbar is subtracted.
					int l = Splitter.Offset + Splitter.Width;
					r = new Rectangle(l, 0, Splitter.OwningControl.ClientRectangle.Width - l, Splitter.OwningControl.ClientRectangle.Height);
					if (Splitter.OwningControl.m_sbHorzR.Visible)
					{
						r.Height -= OwningControl.m_sbHorzR.Height;
					} // if
					if (Splitter.OwningControl.m_sbVert.Visible)
					{
						r.Width -= OwningControl.m_sbVert.Width;
					} // if
				} // if
				return r;
			} // get
		} // Area
		#endregion
		#region ItemsArea
		/// <summary>
		/// Area occupied by items in the right pane
		/// </summary>
		[Description("The area of the item area in the right pane."), Browsable(false)]
		public Rectangle ItemsArea
		{
			get
			{
				Rectangle r = Area;

				if (Splitter.OwningControl.m_HeaderRight.Visible)
				{
					r.Y += Splitter.OwningControl.m_HeaderRight.Height;
					r.Height -= Splitter.OwningControl.m_HeaderRight.Height;
				} // if

				if (Splitter.OwningControl.m_FooterRight.Visible)
				{
					r.Height -= Splitter.OwningControl.m_FooterRight.Height;
				} // if 

				return r;
			} // get
		} // ItemsArea
		#endregion
		#region properties
		/// <summary>
		/// The number of columns in the right pane
		/// </summary>
		[Description("The number of columns displayed in the right pane."), Browsable(true)]
		public int Columns
		{
			// The left pane's count is clamped to the total, so the result is never negative. When
			// not split, it is 0, because the left pane then reports every column.
			get
			{
				// get count
				int cc = OwningControl.Columns.Count;
				// get left pane columns
				int lc = Splitter.Left.Columns;
				// return the difference
				int dif = cc - lc;
				return dif;
			} // get
		} // Columns
		#endregion
		#region LastDisplayed
		/// <summary>
		/// Gets the last displayed column in the right pane.
		/// </summary>
		internal ColumnClass LastDisplayed
		{
			get
			{
				int index = LastDisplayedIndex;
				if (index < 0)
				{
					return null;
				} // if
				return OwningControl.Columns[index];
			} // get
		} // LastDisplayed
		#endregion
		#region LastDisplayedIndex
		/// <summary>
		/// Gets the index of the last displayed column in the right pane
		/// </summary>
		internal int LastDisplayedIndex
		{
			get
			{
				if (!Splitter.Visible ||Columns == 0)
				{
					return -1;
				} // if
				// The right pane always ends at the last display position of the whole collection.
				return OwningControl.Columns.PositionToIndex(OwningControl.Columns.Count - 1);
			} // get
		} // LastDisplayedIndex
		#endregion
		#region FirstDisplayed
		/// <summary>
		/// Gets the first displayed column in the right pane
		/// </summary>
		internal ColumnClass FirstDisplayed
		{
			get
			{
				int index = FirstDisplayedIndex;
				if (index < 0)
				{
					return null;
				} // if
				return OwningControl.Columns[index];
			} // get
		} // FirstDisplayed
		#endregion
		#region FirstDisplayedIndex
		/// <summary>
		/// Gets the index of the first displayed column in the right pane
		/// </summary>
		internal int FirstDisplayedIndex
		{
			get
			{
				if (!Splitter.Visible || Columns == 0)
				{
					return -1;
				} // if
				// The right pane begins at the display position that immediately follows the last
				// left-pane column.
				return OwningControl.Columns.PositionToIndex(Splitter.Left.Columns);
			} // get
		} // FirstDisplayedIndex
		#endregion

		#region FirstDisplayedAndVisibleIndex
		/// <summary>
		/// Gets the index of the first displayed and visible column in the right pane
		/// </summary>
		internal int FirstDisplayedAndVisibleIndex
		{
			get
			{
				if (!Splitter.Visible || Columns == 0)
				{
					return -1;
				} // if
				// Scans from left to right through the right pane's positions for the first column
				// with a width greater than zero. It returns -1 if none has one.
				for (int spos = Splitter.Left.Columns; spos < OwningControl.Columns.Count; spos++)
				{
					int columnindex = OwningControl.Columns.PositionToIndex(spos);
					ColumnClass column = OwningControl.Columns[columnindex];
					if (column._Width > 0)
					{
						return columnindex;
					} // if
				} // for
				return -1;
			} // get
		} // FirstDisplayedAndVisibleIndex
		#endregion
	} // RightPane
	#endregion
}
