using System;
using System.Drawing;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	/// <summary>Provides data for the CheckBoxClicked and RadioButtonClicked events.</summary>
	public class PartEventArgs : EventArgs
	{
		private ItemClass m_Item; private CellClass m_Cell; private RowHeaderClass m_RowHeader; private GenericPartClass m_Part;
		public PartEventArgs(ItemClass item, CellClass cell, RowHeaderClass rowHeader, GenericPartClass part)
		{
			m_Item = item; m_Cell = cell; m_RowHeader = rowHeader; m_Part = part;
		}
		/// <summary>The item containing the part.</summary>
		public ItemClass Item { get { return m_Item; } }
		/// <summary>The cell containing the part (null if the part is in a row header).</summary>
		public CellClass Cell { get { return m_Cell; } }
		/// <summary>The row header containing the part (null if the part is in a cell).</summary>
		public RowHeaderClass RowHeader { get { return m_RowHeader; } }
		/// <summary>The part that was clicked.</summary>
		public GenericPartClass Part { get { return m_Part; } }
	}

	/// <summary>Provides data for the HeaderClicked and HeaderDoubleClicked events.</summary>
	public class HeaderClickedEventArgs : EventArgs
	{
		private CellBaseClass m_Cell;
		public HeaderClickedEventArgs(CellBaseClass cell) { m_Cell = cell; }
		/// <summary>The header cell (a CellClass or a RowHeaderClass) that was clicked.</summary>
		public CellBaseClass Cell { get { return m_Cell; } }
	}

	/// <summary>Provides data for the FooterClicked and FooterDoubleClicked events.</summary>
	public class FooterClickedEventArgs : EventArgs
	{
		private CellBaseClass m_Cell;
		public FooterClickedEventArgs(CellBaseClass cell) { m_Cell = cell; }
		/// <summary>The footer cell (a CellClass or a RowHeaderClass) that was clicked.</summary>
		public CellBaseClass Cell { get { return m_Cell; } }
	}

	/// <summary>Provides data for the ItemClick and ItemDoubleClick events.</summary>
	public class ItemClickEventArgs : EventArgs
	{
		private UsageLocationEnum m_Usage; private ItemClickAreaEnum m_Area; private ItemClass m_Item;
		private CellClass m_Cell; private GenericPartClass m_Part; private MouseEventArgs m_MouseEv;
		private bool m_fHandled;
		public ItemClickEventArgs(UsageLocationEnum usage, ItemClickAreaEnum area, ItemClass item, CellClass cell, GenericPartClass part, MouseEventArgs mouse)
		{
			m_Usage = usage; m_Area = area; m_Item = item; m_Cell = cell; m_Part = part; m_MouseEv = mouse;
		}
		/// <summary>The usage location (items, header or footer) of the item.</summary>
		public UsageLocationEnum Usage { get { return m_Usage; } }
		/// <summary>The area of the item that was clicked.</summary>
		public ItemClickAreaEnum Area { get { return m_Area; } }
		/// <summary>The item that was clicked (null for the empty area).</summary>
		public ItemClass Item { get { return m_Item; } }
		/// <summary>The cell that was clicked, if any.</summary>
		public CellClass Cell { get { return m_Cell; } }
		/// <summary>The part that was clicked, if any.</summary>
		public GenericPartClass Part { get { return m_Part; } }
		/// <summary>The mouse event that caused the click (null if caused by the keyboard).</summary>
		public MouseEventArgs MouseEv { get { return m_MouseEv; } }
		/// <summary>Set to true to suppress the default processing.</summary>
		public bool Handled { get { return m_fHandled; } set { m_fHandled = value; } }
	}

	/// <summary>Provides data for the DragDetected event.</summary>
	public class DragDetectedEventArgs : EventArgs
	{
		private ItemClickAreaEnum m_Area; private ItemClass m_Item; private RowHeaderClass m_RowHeader;
		private CellClass m_Cell; private GenericPartClass m_Part; private MouseEventArgs m_MouseEv;
		private bool m_fHandled;
		public DragDetectedEventArgs(ItemClickAreaEnum area, ItemClass item, RowHeaderClass rowHeader, CellClass cell, GenericPartClass part, MouseEventArgs mouse)
		{
			m_Area = area; m_Item = item; m_RowHeader = rowHeader; m_Cell = cell; m_Part = part; m_MouseEv = mouse;
		}
		public ItemClickAreaEnum Area { get { return m_Area; } }
		public ItemClass Item { get { return m_Item; } }
		public RowHeaderClass RowHeader { get { return m_RowHeader; } }
		public CellClass Cell { get { return m_Cell; } }
		public GenericPartClass Part { get { return m_Part; } }
		public MouseEventArgs MouseEv { get { return m_MouseEv; } }
		/// <summary>Set to true when the application has started a drag and drop operation.</summary>
		public bool Handled { get { return m_fHandled; } set { m_fHandled = value; } }
	}

	/// <summary>Provides data for the ShowToolTip and ShowScrollTip events.</summary>
	public class ToolTipEventArgs : EventArgs
	{
		private CellClass m_Cell; private RowHeaderClass m_RowHeader; private UsageLocationEnum m_Usage;
		private ToolTipAppearanceEnum m_Style; private string m_Title; private ToolTipIcon m_Icon; private string m_Text;
		public ToolTipEventArgs(CellClass cell, RowHeaderClass rowHeader, UsageLocationEnum usage, ToolTipAppearanceEnum style, string title, ToolTipIcon icon, string text)
		{
			m_Cell = cell; m_RowHeader = rowHeader; m_Usage = usage; m_Style = style; m_Title = title; m_Icon = icon; m_Text = text;
		}
		public CellClass Cell { get { return m_Cell; } }
		public RowHeaderClass RowHeader { get { return m_RowHeader; } }
		public UsageLocationEnum Usage { get { return m_Usage; } }
		public ToolTipAppearanceEnum ToolTipStyle { get { return m_Style; } set { m_Style = value; } }
		public string ToolTipTitle { get { return m_Title; } set { m_Title = value; } }
		public ToolTipIcon ToolTipIcon { get { return m_Icon; } set { m_Icon = value; } }
		/// <summary>The text shown; an empty string suppresses the tooltip.</summary>
		public string ToolTipText { get { return m_Text; } set { m_Text = value; } }
	}

	/// <summary>Provides data for the ColumnResized event.</summary>
	public class ColumnResizedEventArgs : EventArgs
	{
		private int m_ColumnIndex; private bool m_fFinal;
		public ColumnResizedEventArgs(int columnIndex, bool final) { m_ColumnIndex = columnIndex; m_fFinal = final; }
		public int ColumnIndex { get { return m_ColumnIndex; } }
		/// <summary>False while the column is being resized, true once resizing has ended.</summary>
		public bool Final { get { return m_fFinal; } }
	}

	/// <summary>Provides data for the ColumnReordered event.</summary>
	public class ColumnReorderedEventArgs : EventArgs
	{
		private int m_ColumnIndex;
		public ColumnReorderedEventArgs(int columnIndex) { m_ColumnIndex = columnIndex; }
		public int ColumnIndex { get { return m_ColumnIndex; } }
	}

	/// <summary>Provides data for the HorizontalOffsetChanged event.</summary>
	public class HorizontalOffsetChangedEventArgs : EventArgs
	{
		private bool m_fLeftPane;
		public HorizontalOffsetChangedEventArgs(bool leftPane) { m_fLeftPane = leftPane; }
		/// <summary>True if the left pane was scrolled, false for the right pane.</summary>
		public bool LeftPane { get { return m_fLeftPane; } }
	}

	/// <summary>Provides data for the ItemRemoved event (raised before the item is removed).</summary>
	public class ItemRemovedEventArgs : EventArgs
	{
		private ItemClass m_Item;
		public ItemRemovedEventArgs(ItemClass item) { m_Item = item; }
		public ItemClass Item { get { return m_Item; } }
	}

	/// <summary>Provides data for the ItemExpanded event.</summary>
	public class ItemExpandedEventArgs : EventArgs
	{
		private ItemClass m_Item;
		public ItemExpandedEventArgs(ItemClass item) { m_Item = item; }
		public ItemClass Item { get { return m_Item; } }
	}

	/// <summary>Provides data for the ItemCollapsed event.</summary>
	public class ItemCollapsedEventArgs : EventArgs
	{
		private ItemClass m_Item;
		public ItemCollapsedEventArgs(ItemClass item) { m_Item = item; }
		public ItemClass Item { get { return m_Item; } }
	}

	/// <summary>Provides data for the EditAllowed event.</summary>
	public class EditAllowedEventArgs : EventArgs
	{
		private ItemClass m_Item; private CellClass m_Cell; private bool m_fAllowed = true;
		public EditAllowedEventArgs(ItemClass item, CellClass cell) { m_Item = item; m_Cell = cell; }
		public ItemClass Item { get { return m_Item; } }
		public CellClass Cell { get { return m_Cell; } }
		/// <summary>Set to false to prevent editing the cell.</summary>
		public bool Allowed { get { return m_fAllowed; } set { m_fAllowed = value; } }
	}

	/// <summary>Provides data for the EditSetup event.</summary>
	public class EditSetupEventArgs : EventArgs
	{
		private ItemClass m_Item; private CellClass m_Cell; private Rectangle m_CellRect; private Control m_EditControl;
		public EditSetupEventArgs(ItemClass item, CellClass cell, Rectangle cellRect) { m_Item = item; m_Cell = cell; m_CellRect = cellRect; }
		public ItemClass Item { get { return m_Item; } }
		public CellClass Cell { get { return m_Cell; } }
		/// <summary>The visible cell rectangle, in client coordinates.</summary>
		public Rectangle CellRect { get { return m_CellRect; } }
		/// <summary>The control used to edit the cell; null cancels editing.</summary>
		public Control EditControl { get { return m_EditControl; } set { m_EditControl = value; } }
	}

	/// <summary>Provides data for the EditValidate event.</summary>
	public class EditValidateEventArgs : EventArgs
	{
		private ItemClass m_Item; private CellClass m_Cell; private Control m_EditControl; private bool m_fValid = true;
		public EditValidateEventArgs(ItemClass item, CellClass cell, Control editControl) { m_Item = item; m_Cell = cell; m_EditControl = editControl; }
		public ItemClass Item { get { return m_Item; } }
		public CellClass Cell { get { return m_Cell; } }
		public Control EditControl { get { return m_EditControl; } }
		/// <summary>Set to false to reject the edited value; the cell stays in edit mode.</summary>
		public bool Valid { get { return m_fValid; } set { m_fValid = value; } }
	}

	/// <summary>Provides data for the EditEnded event.</summary>
	public class EditEndedEventArgs : EventArgs
	{
		private ItemClass m_Item; private CellClass m_Cell; private Control m_EditControl; private bool m_fValidated;
		public EditEndedEventArgs(ItemClass item, CellClass cell, Control editControl, bool validated) { m_Item = item; m_Cell = cell; m_EditControl = editControl; m_fValidated = validated; }
		public ItemClass Item { get { return m_Item; } }
		public CellClass Cell { get { return m_Cell; } }
		public Control EditControl { get { return m_EditControl; } }
		/// <summary>True if the edited value was validated.</summary>
		public bool Validated { get { return m_fValidated; } }
	}

	/// <summary>Provides data for the EditClickOutside event.</summary>
	public class EditClickOutsideEventArgs : EventArgs
	{
		private ItemClass m_Item; private CellClass m_Cell; private Control m_EditControl; private string m_ClassName; private Message m_Msg;
		private bool m_fEndEditing = true;
		public EditClickOutsideEventArgs(ItemClass item, CellClass cell, Control editControl, string className, Message msg)
		{
			m_Item = item; m_Cell = cell; m_EditControl = editControl; m_ClassName = className; m_Msg = msg;
		}
		public ItemClass Item { get { return m_Item; } }
		public CellClass Cell { get { return m_Cell; } }
		public Control EditControl { get { return m_EditControl; } }
		/// <summary>The window class name of the window that was clicked.</summary>
		public string ClassName { get { return m_ClassName; } }
		public Message Msg { get { return m_Msg; } }
		/// <summary>Set to false to keep editing.</summary>
		public bool EndEditing { get { return m_fEndEditing; } set { m_fEndEditing = value; } }
	}
}
