using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	/// <summary>
	/// An instance of the FootersClass class describes attributes that
	/// apply to all footers in a SftTree/NET control.
	/// </summary>
	[Description("An instance of the FootersClass class describes attributes that apply to all footers in a SftTree/NET control.")]
	[ToolboxItem(false)]
	[TypeConverterAttribute(typeof(FootersClassConverter))]
	[System.ComponentModel.Editor(typeof(PropertyEditor),typeof(System.Drawing.Design.UITypeEditor))]
	public class FootersClass : INotifyPropertyChanged, IOwningControl, IOwningControlBase
	{
		#region Constants

		// The default color used to draw the lighted edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain only)
		private static readonly Color ButtonLightLightColorDefault = SystemColors.ControlLightLight;
		// The default color used to draw the dark edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain only)
		private static readonly Color ButtonDarkDarkColorDefault = SystemColors.ControlDarkDark;
		// The default color used to draw the highlighted edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain only)
		private static readonly Color ButtonLightColorDefault = SystemColors.ControlLight;
		// The default color used to draw the slightly dark edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain and BackgroundAppearanceEnum.HeaderEmptyArea only)
		private static readonly Color ButtonDarkColorDefault = SystemColors.ControlDark;
		// The default color used to draw the face of a column footer button (BackgroundAppearanceEnum.ButtonPlain only)
		private static readonly Color ButtonFaceColorDefault = SystemColors.ButtonFace;

		#endregion

		#region Construction and Destruction

		internal FootersClass(SftTree owningControl)
		{
			m_OwningControl = owningControl;
		}

		#endregion

		#region Internal data

		SftTree m_OwningControl;

		CellClass m_LastClicked;
		int m_Rows = 1;
		ButtonBehaviorEnum m_Behavior = ButtonBehaviorEnum.BounceBack;
		CellClass m_PressedCell;
		BackgroundAppearanceEnum m_Appearance = BackgroundAppearanceEnum.ButtonPlain;
		Color m_BackColor = SystemColors.ButtonFace;
		Color m_BackColorSelected = SystemColors.ButtonFace;
		Color m_ForeColor = SystemColors.ControlText;
		Color m_ForeColorSelected = SystemColors.ControlText;
		Color m_GrayText = SystemColors.GrayText;
		int m_ClickedRow = -1;
		int m_ClickedColumn = -1;
		bool m_fReorderable = true;
		bool m_fResizable = true;
		Color m_ButtonLightLightColor = ButtonLightLightColorDefault;
		Color m_ButtonDarkDarkColor = ButtonDarkDarkColorDefault;
		Color m_ButtonLightColor = ButtonLightColorDefault;
		Color m_ButtonDarkColor = ButtonDarkColorDefault;
		Color m_ButtonFaceColor = ButtonFaceColorDefault;
		LinearGradientMode m_LinearGradientMode = LinearGradientMode.Horizontal;
		SortIndicatorPositionEnum m_SortIndicatorPosition = SortIndicatorPositionEnum.Text;
		bool m_fShowToolTips = true;
		bool m_fFlybyHighlight = false;
		int m_MaxLines = 1;
		OrientationEnum m_Orientation = OrientationEnum.Horizontal;
		int m_PartsLeftEdge = 2;
		int m_PartsRightEdge = 2;
		int m_PartsTopEdge = 1;
		int m_PartsBottomEdge = 1;

		Size m_GapBetweenParts = new Size(2,2);

		bool m_MergeWithNextDefault = false;
		bool m_MergeWithLowerDefault = false;
		bool m_AllowMergeFromPreviousDefault = false;
		bool m_AllowMergeFromUpperDefault = false;

		#endregion

		#region Owning control support

		// as IOwningControl.OwningControl
		/// <summary>
		/// The control owning this instance.
		/// </summary>
		#if !DEBUG
			[ Browsable(false) ]
		#endif
		SftTree IOwningControl.OwningControl
		{
			get
			{
				return m_OwningControl;
			}
		}

		// as internal
		SftTree OwningControl
		{
			get { return m_OwningControl; }
		}

		#region IOwningControl Members

		#if !DEBUG
			[ Browsable(false) ]
		#endif
		AlnonixUserControl IOwningControlBase.OwningControl
		{
			get { return m_OwningControl; }
		}

		#endregion

		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Occurs when a property of a FootersClass instance is modified.
		/// </summary>
		#if !DEBUG
			[ Browsable(false) ]
		#endif
		[ Description("Occurs when a property of a FootersClass instance is modified.") ]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		// Notify of property changed
		private void NotifyPropertyChanged(string property)
		{
			// Any members must exist
			if (PropertyChanged != null)
			{
				// Notify property changed
				PropertyChanged(this,new System.ComponentModel.PropertyChangedEventArgs(property));
			}
		}

		#endregion

		#region Internal support functions

		// Mark the control to be invalidated and relayouted
		internal void MarkInvalidInsideOut(bool fResize)
		{
			if (OwningControl.Initializing)
				return;

			OwningControl.m_FooterLeft.MarkInvalidInsideOut(fResize);
			if (fResize)
				OwningControl.m_FooterRight.MarkInvalidInsideOut(fResize);
		}

		internal void Update()
		{
			if (OwningControl.m_FooterParent == null)
				return;

			LastClicked = null;
			ClickedRow = -1;
			ClickedColumn = -1;

			// Calculate schema extents
			int nSchemaCols = m_OwningControl.Columns.Count;

			OwningControl.Initializing = true;

			// First delete extra rows
			while (OwningControl.m_FooterParent.HasChildren && OwningControl.m_FooterParent.Children.Count > m_Rows)
			{
				OwningControl.m_FooterParent.Children.RemoveAt(OwningControl.m_FooterParent.Children.Count - 1);
			}

			// Then insert new ones
			if (m_Rows > 0)
			{
				OwningControl.m_FooterParent._CreateChildren = true;
				while (OwningControl.m_FooterParent.Children.Count < m_Rows)
				{
					ItemClass newrow = OwningControl.m_FooterParent.Children.Add(UsageLocationEnum.footer);
					foreach (CellClass cell in newrow.Cells)
					{
						cell.Text = "";
					}
				}
			}

			// Then put number of columns to match the schema
			{
				if (OwningControl.m_FooterParent.HasChildren)
				{
					foreach (ItemClass row in OwningControl.m_FooterParent.Children)
					{
						while (row.Cells.Count > nSchemaCols)
						{
							row.Cells.RemoveAt(row.Cells.Count - 1);
						}
						while (row.Cells.Count < nSchemaCols)
						{
							CellClass newc = row.Cells.Add();
							newc.Text = "";
						}
					}
				}
			}

			OwningControl.Initializing = false;
		}

		#endregion

		// as an indexer [int]
		/// <summary>
		/// The row with the specified index.
		/// </summary>
		internal ItemClass this[int RowIndex]
		{
			get
			{
				if (!OwningControl.m_FooterParent.HasChildren)
					throw new ArgumentOutOfRangeException();
				return OwningControl.m_FooterParent.Children[RowIndex];
			}
		}

		// as an indexer [int,int]
		/// <summary>
		/// The cell with the specified zero-based row index and zero-based column index.
		/// </summary>
		#if !DEBUG
			[ Browsable(false) ]
		#endif
		[ Description("The cell with the specified zero-based row index and zero-based column index.") ]
		public CellClass this[int RowIndex, int ColIndex]
		{
			get 
			{
				if (!OwningControl.m_FooterParent.HasChildren)
					throw new ArgumentOutOfRangeException();
				return OwningControl.m_FooterParent.Children[RowIndex, ColIndex];
			}
		}


		/// <summary>
		/// The array of row headers available in the footer area.
		/// </summary>
		#if !DEBUG
			[ Browsable(false) ]
		#endif
		[ Description("The array of row headers available in the footer area.") ]
		public RowHeaderClass[] RowHeaders
		{
			get
			{
				RowHeaderClass[] re = new RowHeaderClass[Rows];
				int n = 0;
				if (OwningControl.m_FooterParent.HasChildren)
				{
					foreach (ItemClass row in OwningControl.m_FooterParent.Children)
					{
						re[n++] = row.RowHeader;
					}
				}
				return re;
			}
		}

		// as Rows
		/// <summary>
		/// The number of rows in the footer area.
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(1) ]
		[ Description("The number of rows in the footer area.") ]
		[ SavePropsAttribute ]
		public int Rows
		{
			get
			{
				if (!OwningControl.m_FooterParent.HasChildren)
					return 0;
				return m_Rows = OwningControl.m_FooterParent.Children.Count;
			}
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException();
				m_Rows = value;
				Update();
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("Rows");
			}
		}

		/// <summary>
		/// Removes the row at the specified index.
		/// </summary>
		/// <param name="ColIndex"></param>
		[ Description("Removes the row at the specified index.") ]
		public void RemoveAt(int ColIndex)
		{
			if (!OwningControl.m_FooterParent.HasChildren)
				throw new ArgumentOutOfRangeException();
			OwningControl.m_FooterParent.Children.RemoveAt(ColIndex);
			MarkInvalidInsideOut(true);
		}

		// as Behavior
		/// <summary>
		/// The behavior of the cells in the footer area when clicked.
		/// </summary>
		[ Category("Behavior") ]
		[ DefaultValue(ButtonBehaviorEnum.BounceBack) ]
		[ Description("The behavior of the cells in the footer area when clicked.") ]
		[ SavePropsAttribute ]
		public ButtonBehaviorEnum Behavior
		{
			get { return m_Behavior;	}
			set	
			{	
				if (m_Behavior == value)
					return;
				m_Behavior = value;
				ClearSelections();

				NotifyPropertyChanged("Behavior");
			}
		}

		// Update selections
		internal void ClearSelections()
		{
			Pressed = null;
			if (OwningControl.m_FooterParent.HasChildren)
			{
				foreach (ItemClass row in OwningControl.m_FooterParent.Children)
				{
					foreach (CellClass cell in row.Cells)
					{
						cell._SetSelection(false);
					}
				}
			}
		}

		/// <summary>
		/// The cell in the column footer area that is currently pressed.
		/// </summary>
		#if !DEBUG
			[ Browsable(false) ]
		#endif
		[ Description("The cell in the column footer area that is currently pressed.") ]
		public CellClass Pressed
		{
			get { return m_PressedCell;	}
			internal set { m_PressedCell = value; }
		}

		// as Font
		/// <summary>
		/// The default font for column footers.
		/// </summary>
		[ Category("Appearance") ]
		[ AmbientValue(null) ]
		[ Description("The default font for column footers.") ]
		[ SavePropsAttribute ]
		public Font Font
		{
			get { return OwningControl.m_FooterRendering.DefaultFont;	}
			set
			{	
				if (OwningControl.m_FooterRendering.DefaultFont == value)
					return;

				if (value == null)
					OwningControl.m_FooterRendering.DefaultFont = OwningControl.Font;
				else
					OwningControl.m_FooterRendering.DefaultFont = value;
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("Font");
			}
		}

		internal bool ShouldSerializeFont()
		{
			return ((Font != OwningControl.Font));
		}

		private void ResetFont()
		{
			Font = OwningControl.Font;
		}

		// as AppearanceDefault
		/// <summary>
		/// The default background appearance of all column footers.
		/// </summary>
		[ Category("Appearance") ]
		[ DefaultValue(BackgroundAppearanceEnum.ButtonPlain) ]
		[ Description("The default background appearance of all column footers.") ]
		[ SavePropsAttribute ]
		public BackgroundAppearanceEnum AppearanceDefault
		{
			get { return m_Appearance;	}
			set
			{	
				if (m_Appearance == value)
					return;
				m_Appearance = value;
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("AppearanceDefault");
			}
		}

		// as BackColor
		/// <summary>
		/// The default background color for all column footers that are not selected.
		/// </summary>
		[ Category("Appearance") ]
		[DefaultValue(typeof(System.Drawing.Color), "ButtonFace" ) ]
		[ Description("The default background color for all column footers that are not selected.") ]
		[ SavePropsAttribute ]
		public Color BackColor
		{
			get { return m_BackColor;	}
			set
			{	
				if (m_BackColor == value)
					return;
				m_BackColor = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("BackColor");
			}
		}

		// as BackColorSelected
		/// <summary>
		/// The default background color for all column footers that are selected.
		/// </summary>
		[ Category("Appearance") ]
		[DefaultValue(typeof(System.Drawing.Color), "ButtonFace" ) ]
		[ Description("The default background color for all column footers that are selected.") ]
		[ SavePropsAttribute ]
		public Color BackColorSelected
		{
			get { return m_BackColorSelected;	}
			set
			{	
				if (m_BackColorSelected == value)
					return;
				m_BackColorSelected = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("BackColorSelected");
			}
		}

		// as ForeColor
		/// <summary>
		/// The default foreground color for all column footers that are not selected.
		/// </summary>
		[ Category("Appearance") ]
		[DefaultValue(typeof(System.Drawing.Color), "ControlText" ) ]
		[ Description("The default foreground color for all column footers that are not selected.") ]
		[ SavePropsAttribute ]
		public Color ForeColor
		{
			get { return m_ForeColor;	}
			set
			{	
				if (m_ForeColor == value)
					return;
				m_ForeColor = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("ForeColor");
			}
		}

		// as ForeColorSelected
		/// <summary>
		/// The default foreground color for all column footers that are selected.
		/// </summary>
		[ Category("Appearance") ]
		[DefaultValue(typeof(System.Drawing.Color), "ControlText" ) ]
		[ Description("The default foreground color for all column footers that are selected.") ]
		[ SavePropsAttribute ]
		public Color ForeColorSelected
		{
			get { return m_ForeColorSelected;	}
			set
			{	
				if (m_ForeColorSelected == value)
					return;
				m_ForeColorSelected = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("ForeColorSelected");
			}
		}

		// as GrayText
		/// <summary>
		/// The foreground color for all column footers that are disabled.
		/// </summary>
		[ Category("Appearance") ]
		[DefaultValue(typeof(System.Drawing.Color), "GrayText" ) ]
		[ Description("The foreground color for all column footers that are disabled.") ]
		[ SavePropsAttribute ]
		public Color GrayText
		{
			get { return m_GrayText;	}
			set
			{	
				if (m_GrayText == value)
					return;
				m_GrayText = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("GrayText");
			}
		}

		/// <summary>
		/// The cell in the column footer area that was last pressed.
		/// </summary>
		#if !DEBUG
			[ Browsable(false) ]
		#endif
		[ Description("The cell in the column footer area that was last pressed.") ]
		public CellClass LastClicked
		{
			get { return m_LastClicked;	}
			internal set	{	m_LastClicked = value;	}
		}

		/// <summary>
		/// The row index of the cell in the column footer area that was last pressed.
		/// </summary>
		#if !DEBUG
			[ Browsable(false) ]
		#endif
		[ Description("The row index of the cell in the column footer area that was last pressed.") ]
		public int ClickedRow
		{
			get { return m_ClickedRow;	}
			internal set {	m_ClickedRow = value;	}
		}

		/// <summary>
		/// The column index of the cell in the column footer area that was last pressed.
		/// </summary>
		#if !DEBUG
			[ Browsable(false) ]
		#endif
		[ Description("The column index of the cell in the column footer area that was last pressed.") ]
		public int ClickedColumn
		{
			get { return m_ClickedColumn; }
			internal set { m_ClickedColumn = value; }
		}

		// as Reorderable
		/// <summary>
		/// Indicates whether columns are reorderable using column footers.
		/// </summary>
		[ Category("Behavior") ]
		[ DefaultValue(true) ]
		[ Description("Indicates whether columns are reorderable using column footers.") ]
		[ SavePropsAttribute ]
		public bool Reorderable
		{
			get { return m_fReorderable;	}
			set
			{	
				if (m_fReorderable == value)
					return;
				m_fReorderable = value;

				NotifyPropertyChanged("Reorderable");
			}
		}

		// as Resizable
		/// <summary>
		/// Indicates whether columns are resizable using column footers.
		/// </summary>
		[ Category("Behavior") ]
		[ DefaultValue(true) ]
		[ Description("Indicates whether columns are resizable using column footers.") ]
		[ SavePropsAttribute ]
		public bool Resizable
		{
			get { return m_fResizable;	}
			set
			{	
				if (m_fResizable == value)
					return;
				m_fResizable = value;

				NotifyPropertyChanged("Resizable");
			}
		}

		// as Visible
		/// <summary>
		/// Indicates whether column footers and the footer area are visible.
		/// </summary>
		[ Category("Appearance") ]
		[ DefaultValue(true) ]
		[ Description("Indicates whether column footers and the footer area are visible.") ]
		[ SavePropsAttribute ]
		public bool Visible
		{
			get { return OwningControl.m_FooterLeft.Visible; }
			set
			{
				OwningControl.m_FooterLeft.Enabled = OwningControl.m_FooterLeft.Visible = value;
				OwningControl.m_FooterRight.Enabled = OwningControl.m_FooterRight.Visible = value;
				OwningControl.RepositionChildWindows();

				NotifyPropertyChanged("Visible");
			}
		}

		// as Height
		/// <summary>
		/// The height of the footer area.
		/// </summary>
		#if !DEBUG
			[ Browsable(false) ]
		#endif
		[ Description("The height of the footer area.") ]
		public int Height
		{
			get
			{
				return OwningControl.m_FooterLeft.Height;
			}
		}

		// as Size
		/// <summary>
		/// The size of the footer area.
		/// </summary>
		#if !DEBUG
			[ Browsable(false) ]
		#endif
		[ Description("The size of the footer area.") ]
		public Size Size
		{
			get
			{
				return new Size(OwningControl.ClientRectangle.Width, OwningControl.m_FooterLeft.Height);
			}
		}

		// as ButtonLightColor
		/// <summary>
		/// The color used to draw the lighted edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain only).
		/// </summary>
		[ Category("Appearance") ]
		[DefaultValue(typeof(System.Drawing.Color), "ControlLight" ) ]
		[ Description("The color used to draw the lighted edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain only).") ]
		[ SavePropsAttribute ]
		public Color ButtonLightColor
		{
			get { return m_ButtonLightColor; }
			set
			{
				if (m_ButtonLightColor == value)
					return;

				OwningControl.Gadgets.m_FooterButtonLightColor = m_ButtonLightColor = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("ButtonLightColor");
			}
		}

		private bool ShouldSerializeButtonLightColor()
		{
			return (ButtonLightColor != ButtonLightColorDefault);
		}

		// as ButtonLightLightColor
		/// <summary>
		/// The color used to draw the highlighted edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain only).
		/// </summary>
		[ Category("Appearance") ]
		[DefaultValue(typeof(System.Drawing.Color), "ControlLightLight" ) ]
		[ Description("The color used to draw the highlighted edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain only).") ]
		[ SavePropsAttribute ]
		public Color ButtonLightLightColor
		{
			get { return m_ButtonLightLightColor; }
			set
			{
				if (m_ButtonLightLightColor == value)
					return;

				OwningControl.Gadgets.m_FooterButtonLightLightColor = m_ButtonLightLightColor = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("ButtonLightLightColor");
			}
		}

		private bool ShouldSerializeButtonLightLightColor()
		{
			return (ButtonLightLightColor != ButtonLightLightColorDefault);
		}

		// as ButtonDarkDarkColor
		/// <summary>
		/// The color used to draw the dark edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain only).
		/// </summary>
		[ Category("Appearance") ]
		[DefaultValue(typeof(System.Drawing.Color), "ControlDarkDark" ) ]
		[ Description("The color used to draw the dark edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain only).") ]
		[ SavePropsAttribute ]
		public Color ButtonDarkDarkColor
		{
			get { return m_ButtonDarkDarkColor; }
			set
			{
				if (m_ButtonDarkDarkColor == value)
					return;

				OwningControl.Gadgets.m_FooterButtonDarkDarkColor = m_ButtonDarkDarkColor = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("ButtonDarkDarkColor");
			}
		}

		private bool ShouldSerializeButtonDarkDarkColor()
		{
			return (ButtonDarkDarkColor != ButtonDarkDarkColorDefault);
		}

		// as ButtonDarkColor
		/// <summary>
		/// The color used to draw the slightly dark edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain and BackgroundAppearanceEnum.HeaderEmptyArea only).
		/// </summary>
		[ Category("Appearance") ]
		[DefaultValue(typeof(System.Drawing.Color), "ControlDark" ) ]
		[ Description("The color used to draw the slightly dark edge of a column footer button (BackgroundAppearanceEnum.ButtonPlain and BackgroundAppearanceEnum.HeaderEmptyArea only).") ]
		[ SavePropsAttribute ]
		public Color ButtonDarkColor
		{
			get { return m_ButtonDarkColor; }
			set
			{
				if (m_ButtonDarkColor == value)
					return;

				OwningControl.Gadgets.m_FooterButtonDarkColor = m_ButtonDarkColor = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("ButtonDarkColor");
			}
		}

		private bool ShouldSerializeButtonDarkColor()
		{
			return (ButtonDarkColor != ButtonDarkColorDefault);
		}

		// as ButtonFaceColor
		/// <summary>
		/// The color used to draw the face of a column footer button (BackgroundAppearanceEnum.ButtonPlain only).
		/// </summary>
		[ Category("Appearance") ]
		[DefaultValue(typeof(System.Drawing.Color), "ButtonFace" ) ]
		[ Description("The color used to draw the face of a column footer button (BackgroundAppearanceEnum.ButtonPlain only).") ]
		[ SavePropsAttribute ]
		public Color ButtonFaceColor
		{
			get { return m_ButtonFaceColor; }
			set
			{
				if (m_ButtonFaceColor == value)
					return;

				OwningControl.Gadgets.m_FooterButtonFaceColor = m_ButtonFaceColor = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("ButtonFaceColor");
			}
		}

		private bool ShouldSerializeButtonFaceColor()
		{
			return (ButtonFaceColor != ButtonFaceColorDefault);
		}

		// as LinearGradientMode
		/// <summary>
		/// The linear gradient mode used to render the available background area in cells in the column footer area.
		/// </summary>
		[ Category("Appearance") ]
		[ DefaultValue(LinearGradientMode.Horizontal) ]
		[ Description("The linear gradient mode used to render the available background area in cells in the column footer area.") ]
		[ SavePropsAttribute ]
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

				OwningControl.Gadgets.m_FooterLinearGradientMode = m_LinearGradientMode = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("LinearGradientMode");
			}
		}

		// as SortIndicatorPositionDefault
		/// <summary>
		/// The sorting indicator position for all column footers.
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(SortIndicatorPositionEnum.Text) ]
		[ Description("The sorting indicator position for all column footers.") ]
		[ SavePropsAttribute ]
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

				OwningControl.Gadgets.m_FooterSortIndicatorPosition = m_SortIndicatorPosition = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("SortIndicatorPositionDefault");
			}
		}

		// as ShowToolTips
		/// <summary>
		/// Indicates whether tooltips are shown for column footers.
		/// </summary>
		[ Category("Behavior") ]
		[ DefaultValue(true) ]
		[ Description("Indicates whether tooltips are shown for column footers.") ]
		[ SavePropsAttribute ]
		public bool ShowToolTips
		{
			get { return m_fShowToolTips;	}
			set
			{	
				if (m_fShowToolTips == value)
					return;
				m_fShowToolTips = value;

				NotifyPropertyChanged("ShowToolTips");
			}
		}

		// as FlybyHighlight
		/// <summary>
		/// Indicates whether column footers are highlighted as the mouse cursor moves over a column footer.
		/// </summary>
		[ Category("Behavior") ]
		[ DefaultValue(false) ]
		[ Description("Indicates whether column footers are highlighted as the mouse cursor moves over a column footer.") ]
		[ SavePropsAttribute ]
		public bool FlybyHighlight
		{
			get { return m_fFlybyHighlight;	}
			set
			{	
				if (m_fFlybyHighlight == value)
					return;
				m_fFlybyHighlight = value;

				OwningControl.m_FooterRendering.UnderlineHot = value;
				MarkInvalidInsideOut(false);

				NotifyPropertyChanged("FlybyHighlight");
			}
		}

		// as MaxLines
		/// <summary>
		/// The maximum number of text lines to be displayed by column footers.
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(1) ]
		[ Description("The maximum number of text lines to be displayed by column footers.") ]
		[ SavePropsAttribute ]
		public int MaxLines
		{
			get { return m_MaxLines; }
			set
			{
				if (value < 0)
					value = 0;

				if (m_MaxLines == value)
					return;
				m_MaxLines = value;

				OwningControl.m_FooterRendering.MaxLines = value;
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("MaxLines");
			}
		}

		/// <summary>
		/// Moves the specified column footer row up by one row.
		/// </summary>
		/// <param name="RowIndex"></param>
		[ Description("Moves the specified column footer row up by one row.") ]
		public void MoveUp(int RowIndex)
		{
			if (RowIndex <= 0 || RowIndex >= Rows)
				throw new ArgumentOutOfRangeException();
			ItemClass row = OwningControl.m_FooterParent.Children[RowIndex];
			OwningControl.m_FooterParent.Children.RemoveAt(RowIndex);
			OwningControl.m_FooterParent.Children.InsertItem(row, RowIndex - 1);
		}

		/// <summary>
		/// Moves the specified column footer row down by one row.
		/// </summary>
		/// <param name="RowIndex"></param>
		[ Description("Moves the specified column footer row down by one row.") ]
		public void MoveDown(int RowIndex)
		{
			if (RowIndex < 0 || RowIndex >= Rows - 1)
				throw new ArgumentOutOfRangeException();
			ItemClass row = OwningControl.m_FooterParent.Children[RowIndex];
			OwningControl.m_FooterParent.Children.RemoveAt(RowIndex);
			OwningControl.m_FooterParent.Children.InsertItem(row, RowIndex + 1);
		}

		// as OrientationDefault
		/// <summary>
		/// The default orientation of the parts within cells in column footers.
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(OrientationEnum.Horizontal) ]
		[ Description("The default orientation of the parts within cells in column footers.") ]
		[ SavePropsAttribute ]
		public OrientationEnum OrientationDefault
		{
			get { return m_Orientation;	}
			set
			{	
				if (m_Orientation == value)
					return;
				m_Orientation = value;
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("OrientationDefault");
			}
		}

		// as VAlignDefault
		/// <summary>
		/// The default vertical alignment for parts within cells in column footers.
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(VAlignmentEnum.Center) ]
		[ Description("The default vertical alignment for parts within cells in column footers.") ]
		[ SavePropsAttribute ]
		public VAlignmentEnum VAlignDefault
		{
			get { return OwningControl.m_FooterRendering.VAlign; }
			set
			{
				if (OwningControl.m_FooterRendering.VAlign == value)
					return;
				OwningControl.m_FooterRendering.VAlign = value;
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("VAlignDefault");
			}
		}

		// as HAlignDefault
		/// <summary>
		/// The default horizontal alignment for parts within cells in column footers.
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(HAlignmentEnum.Left) ]
		[ Description("The default horizontal alignment for parts within cells in column footers.") ]
		[ SavePropsAttribute ]
		public HAlignmentEnum HAlignDefault
		{
			get { return OwningControl.m_FooterRendering.HAlign; }
			set
			{
				if (OwningControl.m_FooterRendering.HAlign == value)
					return;
				OwningControl.m_FooterRendering.HAlign = value;
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("HAlignDefault");
			}
		}

		// as MergeWithNextDefault
		/// <summary>
		/// The default value for the CellBaseClass.MergeWithNext property for cells in column footers, whether cells are eligible to merge with the next adjacent cell.
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(false) ]
		[ Description("The default value for the CellBaseClass.MergeWithNext property for cells in column footers, whether cells are eligible to merge with the next adjacent cell.") ]
		[ SavePropsAttribute ]
		public bool MergeWithNextDefault
		{
			get
			{
				return m_MergeWithNextDefault;
			}
			set
			{
				if (m_MergeWithNextDefault == value)
					return;

				m_MergeWithNextDefault = value;
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("MergeWithNextDefault");
			}
		}

		// as MergeWithLowerDefault
		/// <summary>
		/// The default value for the CellBaseClass.MergeWithLower property for cells in column footers, whether cells are eligible to merge with cells below, in the same column.
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(false) ]
		[ Description("The default value for the CellBaseClass.MergeWithLower property for cells in column footers, whether cells are eligible to merge with cells below, in the same column.") ]
		[ SavePropsAttribute ]
		public bool MergeWithLowerDefault
		{
			get
			{
				return m_MergeWithLowerDefault;
			}
			set
			{
				if (m_MergeWithLowerDefault == value)
					return;

				m_MergeWithLowerDefault = value;
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("MergeWithLowerDefault");
			}
		}

		// as AllowMergeFromPreviousDefault
		/// <summary>
		/// The default value for the CellBaseClass.AllowMergeFromPrevious property for cells in column footers, whether cells allow merging with cells in the previous column.
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(false) ]
		[ Description("The default value for the CellBaseClass.AllowMergeFromPrevious property for cells in column footers, whether cells allow merging with cells in the previous column.") ]
		[ SavePropsAttribute ]
		public bool AllowMergeFromPreviousDefault
		{
			get
			{
				return m_AllowMergeFromPreviousDefault;
			}
			set
			{
				if (m_AllowMergeFromPreviousDefault == value)
					return;

				m_AllowMergeFromPreviousDefault = value;
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("AllowMergeFromPreviousDefault");
			}
		}

		// as AllowMergeFromUpperDefault
		/// <summary>
		/// The default value for the CellBaseClass.AllowMergeFromUpper property for cells in column footers, whether cells are eligible to be used for cell merging by cells above.
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(false) ]
		[ Description("The default value for the CellBaseClass.AllowMergeFromUpper property for cells in column footers, whether cells are eligible to be used for cell merging by cells above.") ]
		[ SavePropsAttribute ]
		public bool AllowMergeFromUpperDefault
		{
			get
			{
				return m_AllowMergeFromUpperDefault;
			}
			set
			{
				if (m_AllowMergeFromUpperDefault == value)
					return;

				m_AllowMergeFromUpperDefault = value;
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("AllowMergeFromUpperDefault");
			}
		}

		// as PartsLeftEdge
		/// <summary>
		/// The left edge gap for cells in the column footer area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(2) ]
		[ Description("The left edge gap for cells in the column footer area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).") ]
		[ SavePropsAttribute ]
		public int PartsLeftEdge
		{
			get { return m_PartsLeftEdge; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException();
				m_PartsLeftEdge = value;
				OwningControl.m_FooterRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("PartsLeftEdge");
			}
		}

		// as PartsRightEdge
		/// <summary>
		/// The right edge gap for cells in the column footer area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(2) ]
		[ Description("The right edge gap for cells in the column footer area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).") ]
		[ SavePropsAttribute ]
		public int PartsRightEdge
		{
			get { return m_PartsRightEdge; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException();
				m_PartsRightEdge = value;
				OwningControl.m_FooterRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("PartsRightEdge");
			}
		}

		// as PartsTopEdge
		/// <summary>
		/// The top edge gap for cells in the column footer area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(1) ]
		[ Description("The top edge gap for cells in the column footer area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).") ]
		[ SavePropsAttribute ]
		public int PartsTopEdge
		{
			get { return m_PartsTopEdge; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException();
				m_PartsTopEdge = value;
				OwningControl.m_FooterRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("PartsTopEdge");
			}
		}

		// as PartsBottomEdge
		/// <summary>
		/// The bottom edge gap for cells in the column footer area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).
		/// </summary>
		[ Category("Layout") ]
		[ DefaultValue(1) ]
		[ Description("The bottom edge gap for cells in the column footer area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).") ]
		[ SavePropsAttribute ]
		public int PartsBottomEdge
		{
			get { return m_PartsBottomEdge; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException();
				m_PartsBottomEdge = value;
				OwningControl.m_FooterRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("PartsBottomEdge");
			}
		}

		// as GapBetweenParts
		/// <summary>
		/// The gap between parts within one cell in the column footer area.
		/// </summary>
		[ Category("Layout") ]
		[DefaultValue(typeof(System.Drawing.Size), "2,2" ) ]
		[ Description("The gap between parts within one cell in the column footer area.") ]
		[ SavePropsAttribute ]
		public Size GapBetweenParts
		{
			get { return m_GapBetweenParts;	}
			set	
			{	
				if (value.Width < 0 || value.Height < 0)
					throw new ArgumentOutOfRangeException();
				m_GapBetweenParts = value;
				OwningControl.m_FooterRendering.DefaultGapSize = m_GapBetweenParts;
				MarkInvalidInsideOut(true);

				NotifyPropertyChanged("GapBetweenParts");
			}
		}

		// Set sort status of all footer cells
		/// <summary>
		/// Sets the sort status of all cells in the footer area.
		/// </summary>
		/// <param name="status">The sort status to be set for all cells in the footer area.</param>
		public void SetSortStatus(SortStatusEnum status)
		{
			// Set footer sorting indicators
			for (int r = 0;r < Rows;r++)
			{
				ItemClass row = this[r];
				for (int c = 0;c < row.Cells.Count;c++)
				{
					row.Cells[c].SortStatus = status;
				}
			}
		}

		/// <summary>
		/// Determines the cell given a point in the column footer area.
		/// </summary>
		/// <param name="searchPoint">The point at which to determine the cell, in coordinates relative to the upper left corner of this SftTree/NET control.</param>
		/// <param name="fReal">true to return the real cell. false to return the master cell.</param>
		/// <returns>The cell at the point specified.</returns>
		[ Description("Determines the cell given a point in the column footer area.") ]
		public CellClass CellFromPoint(Point searchPoint, bool fReal)
		{
			Point searchPointScreen = OwningControl.PointToScreen(searchPoint);

			// Test footer left first
			Point searchPointFooterLeft = OwningControl.m_FooterLeft.PointToClient(searchPointScreen);
			Rectangle rect = OwningControl.m_FooterLeft.ClientRectangle;
			if (rect.Contains(searchPointFooterLeft))
			{
				return OwningControl.m_FooterLeft.CellFromPoint(searchPointFooterLeft, fReal);
			}

			// Test footer right, if it exists
			if (OwningControl.Splitter.Visible)
			{
				Point searchPointFooterRight = OwningControl.PointToScreen(searchPoint);
				searchPointFooterRight = OwningControl.m_FooterRight.PointToClient(searchPointFooterRight);
				if (OwningControl.m_FooterRight.ClientRectangle.Contains(searchPointFooterRight))
				{
					return OwningControl.m_FooterRight.CellFromPoint(searchPointFooterRight, fReal);
				}
			}

			return null;
		}
	}
}
