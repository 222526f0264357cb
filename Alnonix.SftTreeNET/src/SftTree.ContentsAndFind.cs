using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Xml;

using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	/// <summary>
	/// The SftTree class represents the SftTree/NET control, a multi-column tree control for Windows Forms.
	/// </summary>
	public partial class SftTree : AlnonixUserControl, ISupportInitialize, IOwnerControl, IOwningControl
	{
		/// <summary>
		/// Retrieves the contents of the control in an XML document.
		/// </summary>
		/// <param name="SftTreeControl">The SftTree instance.</param>
		/// <param name="contents">Indicates which contents of the control are included in the XML document.</param>
		/// <returns>An XML document containing the contents of the control.</returns>
		[
		Description("The contents of the control in an XML document.")
		]
		public static XmlDocument GetContents(
			SftTree SftTreeControl,
			PersistContentsEnum contents)
		{
			SerializeSupport ss = new SerializeSupport(SftTreeControl.ProductName);

			XmlDocument doc = new XmlDocument();
			// The root is named "xml" because SetContents looks it up by that exact name and
			// rejects a document without it.
			doc.LoadXml("<xml></xml>");

			//	save version and license
			XmlElement elem  = (XmlElement)doc.CreateNode(XmlNodeType.Element, "Information", null);
			elem.SetAttribute("Version", SftTreeControl.ProductVersion);
			elem.SetAttribute("License", SftTreeControl.License);
			// The checksum covers License followed by Version in that order. SetContents
			// recomputes it the same way, so changing either side breaks loading of saved
			// documents.
			long cs = HelperFunctions.CalcChecksum(SftTreeControl.License + SftTreeControl.ProductVersion);
			elem.SetAttribute("LicenseKey", cs.ToString());
			doc.DocumentElement.AppendChild(elem);

			//	save the items
			if ((contents & PersistContentsEnum.ItemsOnly) != 0)
				ss.SaveContents(doc, "Items", typeof(ItemCollectionClass), SftTreeControl.ItemCollection, false);

			//	save the headers
			if ((contents & PersistContentsEnum.HeadersOnly) != 0)
			{
				// This forces Children to return a collection, so an empty header set is still
				// written as a node.
				SftTreeControl.m_HeaderParent._CreateChildren = true;
				ss.SaveContents(doc, "Headers", typeof(ItemCollectionClass), SftTreeControl.m_HeaderParent.Children, false);
			}

			//	save the footers
			if ((contents & PersistContentsEnum.FootersOnly) != 0)
			{
				SftTreeControl.m_FooterParent._CreateChildren = true;
				ss.SaveContents(doc, "Footers", typeof(ItemCollectionClass), SftTreeControl.m_FooterParent.Children, false);
			}

			//	save the control properties
			if ((contents & PersistContentsEnum.Props) != 0)
				ss.SaveContents(doc, "Properties", typeof(SftTree), SftTreeControl, true);

			return doc;
		}

		/// <summary>
		/// Updates the control with data from an XML document.
		/// </summary>
		/// <param name="SftTreeControl">The SftTree instance.</param>
		/// <param name="doc">An XML document containing the control's settings.</param>
		/// <param name="contents">Indicates which contents of the control are updated from the XML document.</param>
		[
		Description("Updates the control with data from an XML document.")
		]
		public static void SetContents(
			SftTree SftTreeControl,
			XmlDocument doc,
			PersistContentsEnum contents)
		{
			string keysaved = "";
			string licensesaved = "";
			string versionsaved = "";

			//	load the version and license
			XmlNode node = doc["xml"];
			// Both structural checks throw ControlException, which callers can tell apart from the
			// FormatException raised for a bad key.
			if (node == null)
				throw new ControlException("Invalid xml document - xml node missing.");

			XmlNode node2 = node["Information"];
			if (node2 == null)
				throw new ControlException("Invalid xml document - Information node missing.");

			XmlAttribute attr = node2.Attributes["Version"];
			if (attr != null)
				versionsaved = attr.Value;

			attr = node2.Attributes["License"];
			if (attr != null)
				licensesaved = attr.Value;

			attr = node2.Attributes["LicenseKey"];
			if (attr != null)
				keysaved = attr.Value;

			//	validate the license and version
			long cs = HelperFunctions.CalcChecksum(licensesaved + versionsaved);
			// A missing or non-numeric LicenseKey attribute makes this conversion throw before any
			// comparison, so such a document never reaches the loading steps below.
			long ks = Convert.ToInt64(keysaved);
			if (ks != cs)
			{
				// The message box is shown before the exception, so the user sees a dialog even
				// when the caller catches the ControlException.
				MessageBox.Show("The xml document containing the tree control settings cannot be loaded.");
				throw new ControlException("The xml document containing the tree control settings cannot be loaded.");
			}

			// The stored license and version are applied before any contents load.
			SftTreeControl.DesignLicense = licensesaved;
			SftTreeControl.DesignVersion = versionsaved;
			SftTreeControl.UsePermitted(true, true);

			// Initializing brackets the whole load. If any load below throws, the flag is left
			// true, because there is no finally block.
			SftTreeControl.Initializing = true;

			//	load the tree properties
			SerializeSupport ss = new SerializeSupport(SftTreeControl.ProductName);
			// Properties load before items, headers and footers, so the collections are rebuilt
			// under the restored settings.
			if ((contents & PersistContentsEnum.Props) != 0)
				ss.LoadContents(doc, "Properties", typeof(SftTree), SftTreeControl);

			//	load the items
			if ((contents & PersistContentsEnum.ItemsOnly) != 0)
			{
				// Clearing first makes the loaded items replace the current ones rather than
				// append to them.
				SftTreeControl.ItemCollection.Clear();
				ss.LoadContents(doc, "Items", typeof(ItemCollectionClass), SftTreeControl.ItemCollection);
			}

			//	load the headers
			if ((contents & PersistContentsEnum.HeadersOnly) != 0)
			{
				// HasChildren is checked first so that the Clear call does not create a collection
				// only to empty it.
				if (SftTreeControl.m_HeaderParent.HasChildren)
					SftTreeControl.m_HeaderParent.Children.Clear();
				// This forces the Children collection to exist, so the loader always has a target,
				// even when the control had no headers before.
				SftTreeControl.m_HeaderParent._CreateChildren = true;
				ss.LoadContents(doc, "Headers", typeof(ItemCollectionClass), SftTreeControl.m_HeaderParent.Children);
			}

			//	load the footers
			if ((contents & PersistContentsEnum.FootersOnly) != 0)
			{
				if (SftTreeControl.m_FooterParent.HasChildren)
					SftTreeControl.m_FooterParent.Children.Clear();
				// Same pattern as the headers: clear only an existing collection, then force the
				// collection to exist for the loader.
				SftTreeControl.m_FooterParent._CreateChildren = true;
				ss.LoadContents(doc, "Footers", typeof(ItemCollectionClass), SftTreeControl.m_FooterParent.Children);
			}

			SftTreeControl.Initializing = false;
		}
		
		/// <summary>
		/// The linear gradient mode used to render the available background
		/// area in cells in the item area.
		/// </summary>
		[
		Category("Appearance"),
		Description("The linear gradient mode used to render the available background area in cells in the item area."),
		DefaultValue(LinearGradientMode.Horizontal),
		SavePropsAttribute()
		]
		public LinearGradientMode LinearGradientMode
		{
			get
			{
				return m_LinearGradientMode;
			}

			set
			{
				if (m_LinearGradientMode == value)
					return;

				// The mode is stored both here and in the gadget description used when items are
				// drawn.
				Gadgets.m_ItemLinearGradientMode = m_LinearGradientMode = value;
				MarkInvalidOutsideIn();

				NotifyPropertyChanged("LinearGradientMode");
			}
		}

		/// <summary>
		/// The sorting indicator position for all cells in the item area.
		/// </summary>
		[
		Category("Layout"),
		Description("The sorting indicator position for all cells in the item area."),
		DefaultValue(SortIndicatorPositionEnum.After),
		SavePropsAttribute()
		]
		public SortIndicatorPositionEnum SortIndicatorPositionDefault
		{
			get
			{
				return m_SortIndicatorPosition;
			}

			set
			{
				if (m_SortIndicatorPosition == value)
					return;
				
				// The position is copied into the owning control's gadget description as well as
				// this field.
				OwningControl.Gadgets.m_ItemSortIndicatorPosition = m_SortIndicatorPosition = value;
				MarkInvalidOutsideIn(true);

				NotifyPropertyChanged("SortIndicatorPositionDefault");
			}
		}

		/// <summary>
		/// Indicates whether Windows themes are used (Windows XP and up).
		/// </summary>
		[
		Category("Appearance"),
		Description("Indicates whether Windows themes are used (Windows XP and up)."),
		DefaultValue(true),
		SavePropsAttribute()
		]
		public new bool UseThemes
		{
			set
			{
				// There is no equality check, so every assignment repaints and raises the
				// notification.
				base.UseThemes = value;
				MarkInvalidOutsideIn(true);

				NotifyPropertyChanged("UseThemes");
			}

			get
			{
				return base.UseThemes;
			}
		}
		
		
		/// <summary>
		/// The default orientation of the parts within cells in the item area.
		/// </summary>
		[
		Category("Layout"),
		Description("The default orientation of the parts within cells in the item area."),
		DefaultValue(OrientationEnum.LeftToRight),
		SavePropsAttribute()
		]
		public OrientationEnum OrientationDefault
		{
			set
			{
				if (m_Orientation == value)
					return;
				
				m_Orientation = value;
				MarkInvalidOutsideIn(true);

				NotifyPropertyChanged("OrientationDefault");
			}

			get
			{
				return m_Orientation;
			}
		}
		
		/// <summary>
		/// The default vertical alignment for parts within cells in the item area.
		/// </summary>
		[
		Category("Layout"),
		Description("The default vertical alignment for parts within cells in the item area."),
		DefaultValue(VAlignmentEnum.Top),
		SavePropsAttribute()
		]
		public VAlignmentEnum VAlignDefault
		{
			set
			{
				if (m_CellRendering.VAlign == value)
					return;

				m_CellRendering.VAlign = value;
				// Vertical alignment is applied to icon parts as well as cells, while
				// HAlignDefault changes only the cell rendering.
				m_IconPartRendering.VAlign = value;
				MarkInvalidOutsideIn();
				
				NotifyPropertyChanged("VAlignDefault");
			}

			get
			{
				return m_CellRendering.VAlign;
			}
		}

		/// <summary>
		/// The default horizontal alignment for parts within cells in the item area.
		/// </summary>
		[
		Category("Layout"),
		Description("The default horizontal alignment for parts within cells in the item area."),
		DefaultValue(HAlignmentEnum.Left),
		SavePropsAttribute()
		]
		public HAlignmentEnum HAlignDefault
		{
			set
			{
				if (m_CellRendering.HAlign == value)
					return;
				
				m_CellRendering.HAlign = value;
				MarkInvalidOutsideIn();
				
				NotifyPropertyChanged("HAlignDefault");
			}

			get
			{
				return m_CellRendering.HAlign;
			}
		}

		/// <summary>
		/// Indicates whether the focus rectangle is shown for the current focus object.
		/// </summary>
		[
		Category("Appearance"),
		Description("Indicates whether the focus rectangle is shown for the current focus object."),
		DefaultValue(true),
		SavePropsAttribute()
		]
		public bool ShowFocusRectangle
		{
			set
			{
				if (m_fShowFocusRectangle == value)
					return;

				m_fShowFocusRectangle = value;
				MarkInvalidOutsideIn();
				
				NotifyPropertyChanged("ShowFocusRectangle");
			}

			get
			{
				return m_fShowFocusRectangle;
			}
		}

		/// <summary>
		/// Indicates whether items are automatically expanded when the mouse cursor hovers
		/// over the item for an extended period of time.
		/// </summary>
		[
		Category("Behavior"),
		Description("Indicates whether items are automatically expanded when the mouse cursor hovers over the item for an extended period of time."),
		DefaultValue(false),
		SavePropsAttribute()
		]
		public bool AutoExpandHover
		{
			set
			{
				if (m_fAutoExpandHover == value)
					return;

				m_fAutoExpandHover = value;
				
				NotifyPropertyChanged("AutoExpandHover");
			}

			get
			{
				return m_fAutoExpandHover;
			}
		}


		/// <summary>
		/// Indicates whether items are automatically expanded during a drag & drop operation,
		/// when the mouse cursor hovers over the item for an extended period of time.
		/// </summary>
		[
		Category("Behavior"),
		Description("Indicates whether items are automatically expanded during a drag &amp; drop operation, when the mouse cursor hovers over the item for an extended period of time."),
		DefaultValue(false),
		SavePropsAttribute()
		]
		public bool AutoExpandDragDrop
		{
			set
			{
				if (m_fAutoExpandDragDrop == value)
					return;

				m_fAutoExpandDragDrop = value;
				
				NotifyPropertyChanged("AutoExpandDragDrop");
			}

			get
			{
				return m_fAutoExpandDragDrop;
			}
		}

		/// <summary>
		/// The area where items may be automatically expanded, when  the mouse cursor
		/// hovers over the item for an extended period of time.
		/// </summary>
		[
		Category("Behavior"),
		Description("The area where items may be automatically expanded, when the mouse cursor hovers over the item for an extended period of time."),
		DefaultValue(AutoExpandAreaEnum.AllColumns),
		SavePropsAttribute()
		]
		public AutoExpandAreaEnum AutoExpandArea
		{
			set
			{
				if (m_AutoExpandArea == value)
					return;

				m_AutoExpandArea = value;
				
				NotifyPropertyChanged("AutoExpandArea");
			}

			get
			{
				return m_AutoExpandArea;
			}
		}

		/// <summary>
		/// Indicates how long the mouse cursor hovers over an item before it is expanded.
		/// </summary>
		[
		Category("Behavior"),
		Description("Indicates how long the mouse cursor hovers over an item before it is expanded."),
		DefaultValue(1000),
		SavePropsAttribute()
		]
		public int DragDropHoverInterval
		{
			set
			{
				if (m_DragDropHoverPopInterval == value)
					return;

				// The equality check runs first, so setting the current value never throws.
				// Otherwise, values below 50 milliseconds are rejected.
				if (value < 50)
					throw new ArgumentOutOfRangeException();

				m_DragDropHoverPopInterval = value;
				// The running timer is updated at once, so a new interval applies to the next
				// hover without recreating the timer.
				m_DragDropHoverTimer.Interval = m_DragDropHoverPopInterval;

				NotifyPropertyChanged("DragDropHoverInterval");
			}

			get
			{
				return m_DragDropHoverPopInterval;
			}
		}

		/// <summary>
		/// The search mode for characters typed by the user.
		/// </summary>
		[
		Category("Behavior"),
		Description("The search mode for characters typed by the user."),
		DefaultValue(CharSearchModeEnum.AllChars),
		SavePropsAttribute()
		]
		public CharSearchModeEnum CharSearchMode
		{
			set
			{
				if (m_CharSearchMode == value)
					return;

				m_CharSearchMode = value;

				NotifyPropertyChanged("CharSearchMode");
			}

			get
			{
				return m_CharSearchMode;
			}
		}

		/// <summary>
		/// The column searched for characters typed by the user.
		/// </summary>
		[
		Category("Behavior"),
		Description("The column searched for characters typed by the user. "),
		DefaultValue(0),
		SavePropsAttribute()
		]
		public int CharSearchDisplayColumn
		{
			set
			{
				if (m_CharSearchDisplayColumn == value)
					return;

				m_CharSearchDisplayColumn = value;

				NotifyPropertyChanged("CharSearchDisplayColumn");
			}

			get
			{
				return m_CharSearchDisplayColumn;
			}
		}

		/// <summary>
		/// Searches the Text property of cells for a matching string.
		/// </summary>
		/// <param name="Text">The string to search for in cell text.</param>
		/// <param name="CompleteMatch">Indicates if the sting must fully match the cell text</param>
		/// <param name="IgnoreCase">Indicates whether case is ignored during the search.</param>
		/// <param name="Wrap">Indicates whether the search wraps around if the begin/end of the tree is encountered.</param>
		/// <param name="StartItem">The item where the search starts.</param>
		/// <param name="ColumnIndex">The column index where the search is performed.</param>
		/// <param name="DepthScan">Indicates whether child items are also searched, or only
		/// siblings.</param>
		/// <param name="VisibleOnly">Indicates whether only visible items are searched.</param>
		/// <returns>The item containing the string.</returns>
		[
		Description("Searches the Text property of cells for a matching string.")
		]
		public ItemClass FindText(
			string Text,
			bool CompleteMatch,
			bool IgnoreCase,
			bool Wrap,
			ItemClass StartItem,
			int ColumnIndex,
			bool DepthScan,
			bool VisibleOnly)
		{
			// An empty search string finds nothing and returns null. A null Text throws on the
			// Length access.
			if (Text.Length <= 0)
				return null;

			// The column index is checked against the control's columns. Items whose Cells list is
			// missing or shorter than the index are skipped, not treated as errors.
			if (ColumnIndex < 0 || ColumnIndex >= Columns.Count)
				throw new ArgumentOutOfRangeException();

			bool wrapped = false;

			ItemClass first = StartItem;
			if (first == null)
				first = ItemCollection.First;

            while (first != null)
			{
				if (first.Cells != null && ColumnIndex < first.Cells.Count)
				{
					if (CompleteMatch)
					{
						if (String.Compare(Text, first.Cells[ColumnIndex].Text, IgnoreCase) == 0)
							return first;
					}
					else
					{
						// The length test guards the prefix comparison. For example, "ab" matches
						// the cell text "abc", but "abcd" is rejected before comparing.
						if (Text.Length <= first.Cells[ColumnIndex].Text.Length &&
							String.Compare(Text, 0, first.Cells[ColumnIndex].Text, 0, Text.Length, IgnoreCase) == 0)
							return first;
					}
				}
				
				// DepthScan walks the whole tree in display order, optionally only through visible
				// items. Without it, only the following siblings of the start item are visited.
				if (DepthScan)
				{
					if (VisibleOnly)
						first = first.NextVisible;
					else
						first = first.Next;
				}
				else
					first = first.NextSibling;

				// Wrapping restarts from the first item of the tree, or from the first sibling of
				// the start item, and stops when the walk comes back to StartItem. A null
				// StartItem never wraps, so the walk ends at the last item.
				if (Wrap)
				{
					// Without wrapping, the search covers only the items from the start item to
					// the end.
					if (first == null && StartItem != null && !wrapped)
					{
						wrapped = true;
						if (DepthScan)
							first = ItemCollection.First;
						else
							first = StartItem.FirstSibling;
					}
					
					if (first == StartItem)
						break;
				}
			}

			return null;
		}
		
		/// <summary>
		/// Searches the TagObjects property of items for an object.
		/// </summary>
		/// <param name="Data">The object to search for.</param>
		/// <param name="Wrap">Indicates whether the search wraps around if the begin/end of the tree is encountered.</param>
		/// <param name="StartItem">The item where the search starts.</param>
		/// <param name="DepthScan">Indicates whether child items are also searched, or only
		/// siblings.</param>
		/// <param name="VisibleOnly">Indicates whether only visible items are searched.</param>
		/// <returns>The item containing the object.</returns>
		[
		Description("Searches the TagObjects property of items for an object.")
		]
		public ItemClass FindItemTagObject(
			object Data,
			bool Wrap,
			ItemClass StartItem,
			bool DepthScan,
			bool VisibleOnly)
		{
			bool wrapped = false;

			ItemClass first = StartItem;
			if (first == null)
				first = ItemCollection.First;

            while (first != null)
			{
				if (first.TagObjects != null)
				{
					foreach (object o in first.TagObjects)
					{
						// Each stored object's Equals is called with Data, so a null element in
						// TagObjects throws, and a null Data never matches a non-null element.
						if (o.Equals(Data))
							return first;
					}
				}

				if (DepthScan)
				{
					if (VisibleOnly)
						first = first.NextVisible;
					else
						first = first.Next;
				}
				else
					first = first.NextSibling;

				if (Wrap)
				{
					if (first == null && StartItem != null && !wrapped)
					{
						wrapped = true;
                        if (DepthScan)
							first = ItemCollection.First;
						else
							first = StartItem.FirstSibling;
					}

					if (first == StartItem)
						break;
				}
			}

			return null;
		}

		/// <summary>
		/// Searches the TagString property of items for a matching string.
		/// </summary>
		/// <param name="Text">The string to search for.</param>
		/// <param name="CompleteMatch">Indicates if the string must fully match the tag string</param>
		/// <param name="IgnoreCase">Indicates whether case is ignored during the search.</param>
		/// <param name="Wrap">Indicates whether the search wraps around if the begin/end of the tree is encountered.</param>
		/// <param name="StartItem">The item where the search starts.</param>
		/// <param name="DepthScan">Indicates whether child items are also searched, or only
		/// siblings.</param>
		/// <param name="VisibleOnly">Indicates whether only visible items are searched.</param>
		/// <returns>The item containing the string.</returns>
		[
		Description("Searches the TagString property of items for a matching string.")
		]
		public ItemClass FindItemTagString(
			string Text,
			bool CompleteMatch,
			bool IgnoreCase,
			bool Wrap,
			ItemClass StartItem,
			bool DepthScan,
			bool VisibleOnly)
		{
			if (Text.Length <= 0)
				return null;

			bool wrapped = false;

			ItemClass first = StartItem;
			if (first == null)
				first = ItemCollection.First;

            while (first != null)
			{
				if (CompleteMatch)
				{
					if (String.Compare(Text, first.TagString, IgnoreCase) == 0)
						return first;
				}
				else
				{
					// The prefix test works as in FindText: the tag string must be at least as
					// long as Text for a partial match.
					if (Text.Length <= first.TagString.Length &&
						String.Compare(Text, 0, first.TagString, 0, Text.Length, IgnoreCase) == 0)
						return first;
				}
		
				if (DepthScan)
				{
					if (VisibleOnly)
						first = first.NextVisible;
					else
						first = first.Next;
				}
				else
					first = first.NextSibling;

				if (Wrap)
				{
					if (first == null && StartItem != null && !wrapped)
					{
						wrapped = true;
						if (DepthScan)
							first = ItemCollection.First;
						else
							first = StartItem.FirstSibling;
					}
					
					if (first == StartItem)
						break;
				}
			}

			return null;
		}
	
	
	
		/// <summary>
		/// Searches the TagObjects property of cells for an object.
		/// </summary>
		/// <param name="Data">The object to search for.</param>
		/// <param name="Wrap">Indicates whether the search wraps around if the begin/end of the tree is encountered.</param>
		/// <param name="StartItem">The item where the search starts.</param>
		/// <param name="ColumnIndex">The column index where the search is performed.</param>
		/// <param name="DepthScan">Indicates whether child items are also searched, or only
		/// siblings.</param>
		/// <param name="VisibleOnly">Indicates whether only visible items are searched.</param>
		/// <returns>The cell containing the object.</returns>
		[
		Description("Searches the TagObjects property of cells for an object.")
		]
		public CellClass FindCellTagObject(
			object Data,
			bool Wrap,
			ItemClass StartItem,
			int ColumnIndex,
			bool DepthScan,
			bool VisibleOnly)
		{
			// The column index must be inside the column range. Items with fewer cells or without
			// cell tag objects are skipped.
			if (ColumnIndex < 0 || ColumnIndex >= Columns.Count)
				throw new ArgumentOutOfRangeException();

			bool wrapped = false;

			ItemClass first = StartItem;
			if (first == null)
				first = ItemCollection.First;

            while (first != null)
			{
				if (first.Cells != null && ColumnIndex < first.Cells.Count
					&& first.Cells[ColumnIndex].TagObjects != null)
				{
					// TagObjects is cast to an object array, so the cell's tag objects must be
					// stored as one.
					foreach (object o in first.Cells[ColumnIndex].TagObjects)
					{
						if (o.Equals(Data))
							return first.Cells[ColumnIndex];
					}
				}
		
				if (DepthScan)
				{
					if (VisibleOnly)
						first = first.NextVisible;
					else
						first = first.Next;
				}
				else
					first = first.NextSibling;

				if (Wrap)
				{
					if (first == null && StartItem != null && !wrapped)
					{
						wrapped = true;
                        if (DepthScan)
                            first = ItemCollection.First;
                        else
                            first = StartItem.FirstSibling;
					}
					
                    if (first == StartItem)
						break;
				}
			}

			return null;
		}

		/// <summary>
		/// Searches the TagString property of cells for a matching string.
		/// </summary>
		/// <param name="Text">The string to search for.</param>
		/// <param name="CompleteMatch">Indicates if the string must fully match the tag string</param>
		/// <param name="IgnoreCase">Indicates whether case is ignored during the search.</param>
		/// <param name="Wrap">Indicates whether the search wraps around if the begin/end of the tree is encountered.</param>
		/// <param name="StartItem">The item where the search starts.</param>
		/// <param name="ColumnIndex">The column index where the search is performed.</param>
		/// <param name="DepthScan">Indicates whether child items are also searched, or only
		/// siblings.</param>
		/// <param name="VisibleOnly">Indicates whether only visible items are searched.</param>
		/// <returns>The cell containing the string.</returns>
		[
		Description("Searches the TagString property of cells for a matching string.")
		]
		public CellClass FindCellTagString(
			string Text,
			bool CompleteMatch,
			bool IgnoreCase,
			bool Wrap,
			ItemClass StartItem,
			int ColumnIndex,
			bool DepthScan,
			bool VisibleOnly)
		{
			if (Text.Length <= 0)
				return null;

			if (ColumnIndex < 0 || ColumnIndex >= Columns.Count)
				throw new ArgumentOutOfRangeException();

			bool wrapped = false;

			ItemClass first = StartItem;
			if (first == null)
				first = ItemCollection.First;

            while (first != null)
			{
				if (first.Cells != null && ColumnIndex < first.Cells.Count)
				{
					if (CompleteMatch)
					{
						if (String.Compare(Text, first.Cells[ColumnIndex].TagString, IgnoreCase) == 0)
							return first.Cells[ColumnIndex];
					}
					else
					{
						// Prefix matching on the cell tag string works like FindText: the search
						// text must not be longer than the tag string.
						if (Text.Length <= first.Cells[ColumnIndex].TagString.Length &&
							String.Compare(Text, 0, first.Cells[ColumnIndex].TagString, 0, Text.Length, IgnoreCase) == 0)
							return first.Cells[ColumnIndex];
					}
				}
				
				if (DepthScan)
				{
					if (VisibleOnly)
						first = first.NextVisible;
					else
						first = first.Next;
				}
				else
					first = first.NextSibling;

				if (Wrap)
				{
					if (first == null && StartItem != null && !wrapped)
					{
						wrapped = true;
						if (DepthScan)
							first = ItemCollection.First;
						else
							first = StartItem.FirstSibling;
					}
					
					if (first == StartItem)
						break;
				}
			}

			return null;
		}
	
	
		internal bool ResizingInEffect
		{
			get
			{
				return m_fResizingInEffect;
			}

			set
			{
				if (m_fResizingInEffect == value)
					return;

				m_fResizingInEffect = value;

				// The resize state is pushed to every renderer, so cells, icons, row headers,
				// headers and footers all draw the same way during a resize.
				m_CellRendering.ResizeInEffect = m_fResizingInEffect;
				m_IconPartRendering.ResizeInEffect = m_fResizingInEffect;
				m_RowHeaderRendering.ResizeInEffect = m_fResizingInEffect;
				m_HeaderRendering.ResizeInEffect = m_fResizingInEffect;
				m_FooterRendering.ResizeInEffect = m_fResizingInEffect;

				OwningControl.MarkInvalidOutsideIn(true);
				// Update forces an immediate repaint instead of waiting for the next paint
				// message, so the resize feedback appears while dragging.
				OwningControl.Update();
			}
		}

		/// <summary>
		/// The interval after which the MouseMoveTimer event occurs.
		/// </summary>
		[
		Category("Behavior"),
		Description("The interval after which the MouseMoveTimer event occurs."),
		DefaultValue(500)
		]
		public int MouseMoveInterval
		{
			set
			{
				// The value is kept by the owner-control helper, not by this class, so the getter
				// reads it back from there.
				m_IOwnerCtrl.MouseMoveInterval = value;
				NotifyPropertyChanged("MouseMoveInterval");
			}
			
			get
			{
				return m_IOwnerCtrl.MouseMoveInterval;
			}
		}

		/// <summary>
		/// Defines the interval after which the MouseMoveHoverTimer event occurs.
		/// </summary>
		[
		Category("Behavior"),
		Description("Defines the interval after which the MouseMoveHoverTimer event occurs."),
		DefaultValue(1000)
		]
		public int MouseHoverInterval
		{
			set
			{
				m_IOwnerCtrl.MouseHoverInterval = value;
				NotifyPropertyChanged("MouseHoverInterval");
			}
			
			get
			{
				return m_IOwnerCtrl.MouseHoverInterval;
			}
		}

		/// <summary>
		/// The instance of the GadgetsClass class that is used to describe gadgets.
		/// </summary>
		[
		Category("Misc"),
		Description("The instance of the GadgetsClass class that is used to describe gadgets."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Editor(typeof(PropertyEditor), typeof(UITypeEditor)),
		SavePropsAttribute()
		]
		public new GadgetsClass Gadgets
		{
			get
			{
				return base.Gadgets;
			}
		}

		/// <summary>
		/// Defines the maximum number of items considered when resizing columns
		/// in response to double-clicking in the column resizing area.
		/// </summary>
		[
		Category("Misc"),
		Description("Defines the maximum number of items considered when resizing columns in response to double-clicking in the column resizing area."),
		DefaultValue(100),
		SavePropsAttribute()
		]
		public int MaxScan
		{
			set
			{
				// Zero is allowed. Negative values are rejected.
				if (value < 0)
					throw new ArgumentOutOfRangeException();

				m_MaxScan = value;

				NotifyPropertyChanged("MaxScan");
			}
			
			get
			{
				return m_MaxScan;
			}
		}
		
		/// <summary>
		/// Defines whether the control accepts and handles the Return key.
		/// </summary>
		[
		Category("Behavior"),
		Description("Defines whether the control accepts and handles the Return key."),
		DefaultValue(true),
		SavePropsAttribute()
		]
		public bool HandleReturn
		{
			set
			{
				// There is no equality check, so the notification is raised even when the value is
				// unchanged.
				m_fHandleReturn = value;

				NotifyPropertyChanged("HandleReturn");
			}
			
			get
			{
				return m_fHandleReturn;
			}
		}
	
		/// <summary>
		/// Ends cell editing.
		/// </summary>
		/// <param name="Validate">Indicates whether the edit is accepted
		/// after a successful call to the EditValidate event.</param>
		/// <returns>true is the editing was ended successfully, false otherwise.</returns>
		[
		Description("Ends cell editing.")
		]
		public bool EndEdit(bool Validate)
		{
			// The public overload always moves the focus back to the tree after editing ends.
			return EndEdit(Validate, true);
		}
		
		internal bool EndEdit(bool Validate, bool CaptureFocus)
		{	
			//	call the EditValidate event and update the cell if requested
			if (Validate && m_EditCell != null && m_EditTree == this)
			{
				// A counter rather than a flag keeps the edit control alive while EditValidate
				// handlers run, including when this code is re-entered from inside a handler.
				// Increment and decrement must stay paired around the call.
				m_fDontKillEditControl++;
				EditValidateEventArgs args;
				args = new EditValidateEventArgs(m_EditCell.OwningItem,
					m_EditCell, m_EditControl);
				CallEditValidate(args);
				m_fDontKillEditControl--;
	
				// A rejected edit returns before EditEnded and before the fields are cleared, so
				// the same cell stays in edit mode.
				if (!args.Valid)
					return false;
			}
	
			//	call the EditEnded event
			if (m_EditCell != null && m_EditTree == this)
			{
				EditEndedEventArgs args;
				args = new EditEndedEventArgs(m_EditCell.OwningItem,
					m_EditCell, m_EditControl, Validate);
				CallEditEnded(args);
			}
			
			//	capture the focus
			if (CaptureFocus)
				Focus();
				
			//	clear member vars
			m_EditCell = null;
			// The edit fields are cleared only after EditEnded has run, so its handlers still see
			// the cell and control being ended.
			m_EditControl = null;
			m_EditTree = null;
			
			return true;
		}

		/// <summary>
		/// Moves the editing focus to the next editable cell.
		/// </summary>
		/// <param name="Direction">The direction of the move.</param>
		/// <returns>true if the move was successful, false otherwise.</returns>
		public bool EditNavigate(
			EditNavigateEnum Direction)
		{
			CellClass origcell;
			
			// Navigation works only while this control owns the active edit. Otherwise it does
			// nothing and returns false.
			if (m_EditTree != this)
				return false;

			origcell = m_EditCell;
				
			if (origcell == null)
				return false;

			EditAllowedEventArgs args;
			// The loop keeps stepping in the same direction from the last candidate until
			// EditAllowed accepts a cell, so disallowed cells are skipped rather than ending
			// navigation. A null from a navigate call ends it with false.
			do
			{
				switch (Direction)
				{
					case EditNavigateEnum.Up:
						origcell = CellNavigateUp(origcell);
						break;
					case EditNavigateEnum.Down:
						origcell = CellNavigateDown(origcell);
						break;
					case EditNavigateEnum.Left:
						origcell = CellNavigateLeft(origcell, true);
						break;
					case EditNavigateEnum.Right:
						origcell = CellNavigateRight(origcell, true);
						break;
					// Home and End rewrite Direction so that, if the first or last cell is not
					// allowed, later passes continue rightward from Home or leftward from End
					// instead of jumping back to the start or end again. Unknown values are
					// treated as Home.
					case EditNavigateEnum.Home:
					default:
						Direction = EditNavigateEnum.Right;
						origcell = CellNavigateHome();
						break;
					case EditNavigateEnum.End:
						Direction = EditNavigateEnum.Left;
						origcell = CellNavigateEnd();
						break;
				}

				if (origcell == null)
					return false;
					
				// Each candidate cell is offered to the owning control's EditAllowed event, which
				// decides whether the loop stops there.
				args = new EditAllowedEventArgs(origcell.OwningItem, origcell);
				OwningControl.CallEditAllowed(args);
			}
			while (!args.Allowed);
	
			// The final result is whatever the chosen cell's Edit call returns, so navigation can
			// still fail at this last step.
			return origcell.Edit();
		}

		internal bool IsEditingActive
		{
			get
			{
				// Editing counts as active whenever an edit cell is set, whichever tree owns it.
				return (m_EditCell != null);
			}
		}

		/// <summary>
		/// Defines the default font used for text displayed by the control.
		/// </summary>
		[
		Category("Appearance"),
		Description("Defines the default font used for text displayed by the control."),
		SavePropsAttribute(),
		AmbientValue(null)
		]
		public override Font Font
		{
			set
			{
				base.Font = value;
				NotifyPropertyChanged("Font");
			}

			get
			{
				return base.Font;
			}
		}

		
		/// <summary>
		/// Occurs when an item, cell or part is clicked.
		/// </summary>
		[Category("Action"),
		Description("Occurs when an item, cell or part is clicked.")]
		public event ItemClickEventHandler ItemClick;

		/// <summary>
		/// Occurs when an item, cell or part is double-clicked.
		/// </summary>
		[Category("Action"),
		Description("Occurs when an item, cell or part is double-clicked.")]
		public event ItemDoubleClickEventHandler ItemDoubleClick;

		/// <summary>
		/// Occurs when an item is expanded, under program control or by the user.
		/// </summary>
		[Category("Behavior"),
		Description("Occurs when an item is expanded, under program control or by the user.")]
		public event ItemExpandedEventHandler ItemExpanded;
		
		/// <summary>
		/// Occurs when an item is collapsed, under program control or by the user.
		/// </summary>
		[Category("Behavior"),
		Description("Occurs when an item is collapsed, under program control or by the user.")]
		public event ItemCollapsedEventHandler ItemCollapsed;
		
		/// <summary>
		/// Occurs when the control is scrolled vertically, under program
		/// control or by the user.
		/// </summary>
		[
		Category("Behavior"),
		Description("Occurs when the control is scrolled vertically, under program control or by the user.")
		]
		public event TopItemChangedEventHandler TopItemChanged;

		/// <summary>
		///  Occurs when the control is scrolled horizontally, under program
		///  control or by the user.
		/// </summary>
		[Category("Behavior"),
		Description("Occurs when the control is scrolled horizontally, under program control or by the user.")]
		public event HorizontalOffsetChangedEventHandler HorizontalOffsetChanged;
		
		/// <summary>
		/// Occurs when the user starts dragging an object.
		/// </summary>
		[Category("Drag Drop"),
		Description("Occurs when the user starts dragging an object.")]
		public event DragDetectedEventHandler DragDetected;
		
		/// <summary>
		/// Occurs when the item or cell selection has changed.
		/// </summary>
		[
		Category("Behavior"),
		Description("Occurs when the item or cell selection has changed.")
		]
		public event SelectionChangedEventHandler SelectionChanged;

		/// <summary>
		/// Occurs when the focus object (an item or cell) changes.
		/// </summary>
		[Category("Focus"),
		Description("Occurs when the focus object (an item or cell) changes.")]
		public event FocusObjectChangedEventHandler FocusObjectChanged;
		
	}
}
