/*
 * Builds the multi-column tree control as a container of child windows: left and right item panes,
 * matching header and footer panes, a splitter between the halves, one vertical and two horizontal
 * scroll bars, and five rendering helpers for cells, icons, row headers, headers and footers. The
 * constructor builds these parts while Initializing is raised and forces the window handle to
 * exist. It then names the children, hooks their scroll and mouse events and adds them under
 * suspended layout. Licensing data, the message filter and the in-place edit state are static, so
 * every tree in the process shares them. Dispose stops the timers and ends any edit this tree owns
 * before the base class is disposed. OnSizeChanged invalidates an open-ended last column before
 * repositioning the children.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Alnonix.Controls;



namespace Alnonix.SftTreeNET
{
/// <summary>
/// Represents the SftTreeNET control, a multi-column tree control for Windows Forms
/// </summary>

	[LicenseProvider(typeof(Alnonix_SftTree_LicenseProvider))]
	[Designer(typeof(ControlDesigner))]
	[Description("The SftTree class represents the SftTree/NET control, a multi-column tree control for Windows Forms.")]
	[ToolboxItem(true)]
	[DefaultProperty("ItemCollection")]
	public partial class SftTree : AlnonixUserControl, System.ComponentModel.ISupportInitialize, IOwnerControl, IOwningControl
	{
		// IOwnerControlImplementationClass
		IOwnerControlImplementationClass m_IOwnerCtrl;

		// internal rendering members
		internal PartsRenderingClass m_CellRendering;
		/// <summary>
		/// Separate rendering objects let cells, icon parts, row headers, headers and footers keep
		/// their own font, line count and alignment; the constructor configures each one
		/// differently, for example one line for headers against the MaxLines property for cells.
		/// </summary>
		internal PartsRenderingClass m_IconPartRendering;
		internal PartsRenderingClass m_RowHeaderRendering;
		internal PartsRenderingClass m_HeaderRendering;
		internal PartsRenderingClass m_FooterRendering;

		// needed because Tree's parent is parent of itself
		internal ItemClass m_RootLevelParent;
		/// <summary>
		/// Header and footer rows get their own parent item in the same way as the root level, each
		/// created already expanded in the constructor.
		/// </summary>
		internal ItemClass m_HeaderParent;
		internal ItemClass m_FooterParent;

		// image used to draw expandable items:
		Image m_ItemExpandableImage;
		// image used to draw expanded items:
		Image m_ItemExpandedImage;
		// image used to draw leaf items:
		Image m_ItemLeafImage;
		// size to center images in (if the image is not the same size as specified here, the image may not be drawn in the proper position):
		internal Size m_ItemImageArea = Size.Empty;

		// dimension settings
		DimensionsClass m_Dimensions;

		// button settings
		ButtonsClass m_Buttons;

		// content settings
		ContentsClass m_Contents;

		// row header settings
		RowHeadersClass m_RowHeaders;

		// splitter settings
		SplitterClass m_Splitter;

		// button look
		ButtonLookEnum m_ButtonLook = ButtonLookEnum.ThemedSystem;

		// scroll bar style
		ScrollStyleEnum m_ScrollbarHorizontal;

		// scroll bar style
		ScrollStyleEnum m_ScrollbarVertical;

		// column collection
		ColumnsClass m_Columns;


		// header and footer collections
		HeadersClass m_Headers;
		FootersClass m_Footers;


		// first item showing
		ItemClass m_TopItem;

		// horizontal scrollbar values
		int m_HorizontalOffset;
		/// <summary>
		/// Offset and extent are kept twice, once plain and once with a Right suffix, matching the
		/// two horizontal scroll bars the constructor creates.
		/// </summary>
		int m_HorizontalExtent;
		int m_HorizontalOffsetRight;
		int m_HorizontalExtentRight;

		// display settings
		bool m_AutoRespond = true;
		bool m_SmoothScroll = true;
		bool m_OptimizedRendering = true;

		// selection settings
		SelectableAreaEnum m_SelectableArea;
		SelectionHighlightStyleEnum m_SelectionHighlightStyle = SelectionHighlightStyleEnum.Cells;
		SelectionOutlineStyleEnum m_SelectionOutlineStyle = SelectionOutlineStyleEnum.UsingOutline;
		SelectionStyleEnum m_SelectionStyle;
		bool m_HighlightIcon = true;
		System.Collections.ArrayList m_SelectedObjects = new System.Collections.ArrayList();


		// pop-over items
		object m_FlybyObject;

		// auto scroll settings
		bool m_fAutoScrollLeftPane = true;
		bool m_fAutoScrollOnceUp = true;
		int m_AutoScrollInterval = 100;
		int m_AutoScrollStartInterval = 750;

		// drag drop hover expansion
		int m_DragDropHoverPopInterval = 1000;

		// selection anchor
		ItemClass m_SelAnchorItem;
		CellClass m_SelAnchorCell;

		// range selecetion
		Object m_LastRangeStart;
		Object m_LastRangeEnd;

		// display focus
		object m_FocusObject;

		// drag and drop settings
		object m_DropTarget;
		DragStyleEnum m_DragStyle = DragStyleEnum.Detect;

		// dragging in progress
		AutoScrollDirectionEnum m_AutoScrollDirection;


		int m_MaxLevel;

		// lines shown per cell
		int m_MaxLines = 3;

		// ToolTips
		ToolTipClass m_ToolTip;
		ToolTipClass m_ScrollTip;

		// color settings
		bool m_fFlybyHighlight = true;
		/// <summary>
		/// Color.Empty leaves the base, odd-row and no-focus selection colors unset, unlike the
		/// other colors here, which start from a system or named color.
		/// </summary>
		Color m_EmptyAreaBackColor = SystemColors.Window;
		Color m_BackColor = Color.Empty;
		Color m_BackColorOdd = Color.Empty;
		Color m_BackColorSelected = SystemColors.Highlight;
		Color m_ForeColorSelected = SystemColors.HighlightText;
		Color m_BackColorSelectedNoFocus = Color.Empty;
		Color m_ForeColorSelectedNoFocus = Color.Empty;
		Color m_ForeColor = SystemColors.WindowText;
		Color m_ForeColorOdd = SystemColors.WindowText;
		Color m_GrayText = SystemColors.GrayText;
		Color m_HierarchyAreaColor = SystemColors.Window;
		Color m_GridHorizontalColor = SystemColors.Control;
		Color m_GridVerticalColor = SystemColors.Control;
		GridLinesStyleEnum m_GridLines = GridLinesStyleEnum.Both;
		LinesPenStyleEnum m_GridLinesPen;
		Color m_TreeLineColor = SystemColors.ControlDark;
		TreeLineStyleEnum m_TreeLineStyle = TreeLineStyleEnum.AllLevels;
		LinesPenStyleEnum m_TreeLinesPen;
		Color m_SelectionOutlineBorder = Color.DeepSkyBlue;
		Color m_SelectionInnerBorder = Color.LightBlue;
		Color m_SelectionFill1 = Color.LightBlue;
		Color m_SelectionFill2 = Color.White;
		Color m_SelectionHoverOutlineBorder = Color.DeepSkyBlue;
		Color m_SelectionHoverInnerBorder = Color.LightBlue;
		Color m_SelectionHoverFill1 = Color.LightBlue;
		Color m_SelectionHoverFill2 = Color.White;
		Color m_HoverOutlineBorder = Color.LightBlue;
		Color m_HoverInnerBorder = Color.LightGray;
		Color m_HoverFill1 = Color.LightBlue;
		Color m_HoverFill2 = Color.White;
		HierarchyColorStyleEnum m_HierarchyColorStyle;

		/// <summary>
		/// The defaults are static readonly and shared by every tree; since Color is a struct, each
		/// instance field below holds its own copy and can change without touching the defaults.
		/// </summary>
		static readonly Color ButtonLightLightColorDefault = SystemColors.ControlLightLight;
		static readonly Color ButtonDarkDarkColorDefault = SystemColors.ControlDarkDark;
		static readonly Color ButtonLightColorDefault = SystemColors.ControlLight;
		static readonly Color ButtonDarkColorDefault = SystemColors.ControlDark;
		static readonly Color ButtonFaceColorDefault = SystemColors.ButtonFace;
		Color m_ButtonLightLightColor = ButtonLightLightColorDefault;
		Color m_ButtonDarkDarkColor = ButtonDarkDarkColorDefault;
		Color m_ButtonLightColor = ButtonLightColorDefault;
		Color m_ButtonDarkColor = ButtonDarkColorDefault;
		Color m_ButtonFaceColor = ButtonFaceColorDefault;
		LinearGradientMode m_LinearGradientMode;
		OrientationEnum m_Orientation = OrientationEnum.horizontal;
		SortIndicatorPositionEnum m_SortIndicatorPosition;
		ShowExpandCollapseButtonsEnum m_ShowExpandCollapseButtons = ShowExpandCollapseButtonsEnum.AllLevels;

		bool m_fAutoExpandHover;
		bool m_fAutoExpandDragDrop;
		bool m_fShowFocusRectangle = true;
		AutoExpandAreaEnum m_AutoExpandArea = AutoExpandAreaEnum.AllColumns;

		CharSearchModeEnum m_CharSearchMode = CharSearchModeEnum.AllChars;
		int m_CharSearchDisplayColumn;
		int m_MaxScan = 100;

		bool m_fHandleReturn = true;

		bool m_fResizingInEffect;

		/// <summary>
		/// Despite the f prefix this is a counter, raised and lowered in pairs as in OnSizeChanged,
		/// so nested raises stay balanced.
		/// </summary>
		int m_fSuppressReposition;
		int m_PaintingCounter = 1;

		/// <summary>
		/// Each area is split into a left and right ItemsControlClass; the constructor links every
		/// pair through Partner in both directions.
		/// </summary>
		internal ItemsControlClass m_HeaderLeft;
		internal ItemsControlClass m_HeaderRight;
		internal ItemsControlClass m_FooterLeft;
		internal ItemsControlClass m_FooterRight;
		internal ItemsControlClass m_CoreLeft;
		internal ItemsControlClass m_CoreRight;
		SplitterControlClass m_SplitterControl;

		internal Alnonix.Controls.HScrollBar m_sbHorzL;
		internal Alnonix.Controls.HScrollBar m_sbHorzR;
		internal Alnonix.Controls.VScrollBar m_sbVert;

		/// <summary>
		/// The timers live as long as the tree and are stopped and disposed in Dispose; the
		/// constructor stores the tree in each Tag so a Tick handler can reach it.
		/// </summary>
		System.Windows.Forms.Timer m_AutoScrollTimer = new System.Windows.Forms.Timer();
		System.Windows.Forms.Timer m_AutoScrollOnceTimer = new System.Windows.Forms.Timer();
		internal System.Windows.Forms.Timer m_DragDropHoverTimer = new System.Windows.Forms.Timer();

		Point m_DragDropPoint = new Point();


	// ---------------------------------------------------------------------------
	//	sftTreeNET message filter
	// ---------------------------------------------------------------------------

		internal static SftTreeMessageFilter m_MsgFilter = new SftTreeMessageFilter();


	// ---------------------------------------------------------------------------
	//	edit control
	// ---------------------------------------------------------------------------

		internal static Control m_EditControl = null;
		/// <summary>
		/// Edit state is static, so one edit control, one edited cell and one owning tree are held
		/// for all trees together; Dispose compares m_EditTree with itself before ending an edit.
		/// </summary>
		internal static SftTree m_EditTree = null;
		internal static CellClass m_EditCell = null;
		internal static int m_fDontKillEditControl = 0;


	// ---------------------------------------------------------------------------
	//	character seach mode members
	// ---------------------------------------------------------------------------

		long m_CharSearchModeTickCount;
		string m_CharSearchModePartialString = "";
		int m_fSuppressSelectionChangeEvent;


	// ---------------------------------------------------------------------------
	//	Varibles provides tooltips and scrolltips
	// ---------------------------------------------------------------------------

		CellBaseClass m_LastToolTipCell;
		ItemClass m_LastScrollTipItem;


	// ---------------------------------------------------------------------------
	//	Product licensing info
	// ---------------------------------------------------------------------------

		static string m_strLicense = "";
		/// <summary>
		/// The licensing fields are static and shared by all trees; each constructor refills them
		/// through DetermineLicensingInfo.
		/// </summary>
		static bool m_fValidLicense = false;
		static bool m_fDemoVersion = false;
		static bool m_fDemoExpired = false;
		static DateTime m_DemoDateTime = new DateTime(1900, 1, 1);
		/// <summary>
		/// Starts Unspecified; the RunMode setter accepts only the first value that replaces it.
		/// </summary>
		static ControlRunModeEnum m_fRunMode = ControlRunModeEnum.Unspecified;


	// ---------------------------------------------------------------------------
	//	Constructors and destructors
	// ---------------------------------------------------------------------------

		static SftTree()
		{
			// The static constructor runs once before the first tree is created, so a single
			// message filter serves every tree in the application.
			Application.AddMessageFilter(m_MsgFilter);
		}


		[Description("Initializes a new instance of the SftTree class.")]
		public SftTree()
		{
			// Raised for the whole setup and lowered only after the window handle is created
			// further down.
			Initializing = true;

			OrderLink = "http://www.vendor.example/cgibin/store/v2order.cgi?ACTION=ADDORDER&ITEM_ID=TRN&SEC=1";
			SupportLink = "http://www.vendor.example/treenet_support.shtml";
			HelpFileName = "ms-help://SftTreeNET20Coll_Combined/SftTreeNet20/SftTreeNet20/";
			ProductIcon = Properties.Resources.ProductIcon;
			ProductBitmap = Properties.Resources.ProductBitmap;
			LargeProductBitmap = Properties.Resources.ProductImageLarge;
			LicensingDLL = "SftTree_NetVer_IX86_U_20.dll";
			PathName = "SftTree NET 2.0";

			// This fixed name is replaced by ProductName once Initializing has been lowered.
			Name = "SftTree";
			Size = new Size(300, 200);

			m_IOwnerCtrl = new IOwnerControlImplementationClass(this, true);

			// The left and right panes point at each other through Partner, so either side can
			// reach the other; the same pairing is repeated for headers and footers.
			m_CoreLeft = new ItemsControlClass(this, UsageLocationEnum.items, true);
			m_CoreRight = new ItemsControlClass(this, UsageLocationEnum.items, false);
			m_CoreLeft.Partner = m_CoreRight;
			m_CoreRight.Partner = m_CoreLeft;

			m_SplitterControl = new SplitterControlClass(this);

			m_HeaderLeft = new ItemsControlClass(this, UsageLocationEnum.header, true);
			m_HeaderRight = new ItemsControlClass(this, UsageLocationEnum.header, false);
			m_HeaderLeft.Partner = m_HeaderRight;
			m_HeaderRight.Partner = m_HeaderLeft;

			m_FooterLeft = new ItemsControlClass(this, UsageLocationEnum.footer, true);
			m_FooterRight = new ItemsControlClass(this, UsageLocationEnum.footer, false);
			m_FooterLeft.Partner = m_FooterRight;
			m_FooterRight.Partner = m_FooterLeft;

			m_ToolTip = new ToolTipClass(this, UsageEnum.tooltip);
			m_ScrollTip = new ToolTipClass(this, UsageEnum.scrolltip);

			m_sbVert = new Alnonix.Controls.VScrollBar(this);
			m_sbHorzL = new Alnonix.Controls.HScrollBar(this);
			m_sbHorzR = new Alnonix.Controls.HScrollBar(this);

			// ContainerControl because the tree hosts its panes, splitter and scroll bars as child
			// controls.
			SetStyle(ControlStyles.ContainerControl, true);

			// Both double-buffering styles are switched off; together with UserPaint and
			// AllPaintingInWmPaint, the background erase message is ignored and the control draws
			// everything itself in its paint handling.
			SetStyle(ControlStyles.DoubleBuffer, false);

			SetStyle(ControlStyles.OptimizedDoubleBuffer, false);

			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.UserMouse, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);

			// Every renderer is given the same Gadgets object.
			m_CellRendering = new PartsRenderingClass(this, Gadgets);
			m_IconPartRendering = new PartsRenderingClass(this, Gadgets);
			m_RowHeaderRendering = new PartsRenderingClass(this, Gadgets);
			m_HeaderRendering = new PartsRenderingClass(this, Gadgets);
			m_FooterRendering = new PartsRenderingClass(this, Gadgets);

			m_Buttons = new ButtonsClass(this);
			m_Contents = new ContentsClass(this);
			m_Dimensions = new DimensionsClass(this);
			m_Splitter = new SplitterClass(this);
			m_Headers = new HeadersClass(this);
			m_Footers = new FootersClass(this);
			m_Columns = new ColumnsClass(this);
			m_RowHeaders = new RowHeadersClass(this);

			// Root, header and footer parents are all created with m_fExpanded set, and the header
			// and footer collections are updated only after their parent item exists.
			m_RootLevelParent = new ItemClass(this, UsageLocationEnum.items);
			m_RootLevelParent.m_fExpanded = true;

			m_HeaderParent = new ItemClass(this, UsageLocationEnum.header);
			m_HeaderParent.m_fExpanded = true;
			m_Headers.Update();

			m_FooterParent = new ItemClass(this, UsageLocationEnum.footer);
			m_FooterParent.m_fExpanded = true;
			m_Footers.Update();

			// Cells use the MaxLines property and underline hot text; headers and footers are
			// fixed at one line without underline, and the icon renderer has a zero gap between
			// parts.
			m_CellRendering.DefaultFont = Font;
			m_CellRendering.MaxLines = MaxLines;
			m_CellRendering.UnderlineHot = true;
			m_CellRendering.VAlign = VAlignmentEnum.middle;
			m_CellRendering.HAlign = HAlignmentEnum.left;

			m_HeaderRendering.DefaultFont = this.Font;
			m_HeaderRendering.MaxLines = 1;
			m_HeaderRendering.UnderlineHot = false;
			m_HeaderRendering.VAlign = VAlignmentEnum.middle;
			m_HeaderRendering.HAlign = HAlignmentEnum.left;

			m_FooterRendering.DefaultFont = this.Font;
			m_FooterRendering.MaxLines = 1;
			m_FooterRendering.UnderlineHot = false;
			m_FooterRendering.VAlign = VAlignmentEnum.middle;
			m_FooterRendering.HAlign = HAlignmentEnum.left;

			m_IconPartRendering.DefaultFont = Font;
			m_IconPartRendering.DefaultGapSize = new Size(0, 0);
			m_IconPartRendering.VAlign = VAlignmentEnum.middle;
			m_IconPartRendering.HAlign = HAlignmentEnum.left;

			m_RowHeaderRendering.DefaultFont = Font;
			m_RowHeaderRendering.MaxLines = 1;
			m_RowHeaderRendering.UnderlineHot = true;
			m_RowHeaderRendering.VAlign = VAlignmentEnum.middle;
			m_RowHeaderRendering.HAlign = HAlignmentEnum.left;

			// Handlers are attached once here; only the drag-drop hover timer gets an interval
			// now, 1000 milliseconds taken from m_DragDropHoverPopInterval.
			m_AutoScrollTimer.Tick += new EventHandler(AutoScrollTimerEventProcessor);
			m_AutoScrollTimer.Tag = this;
			m_AutoScrollOnceTimer.Tick += new EventHandler(AutoScrollOnceTimerEventProcessor);
			m_AutoScrollOnceTimer.Tag = this;
			m_DragDropHoverTimer.Tick += new EventHandler(DragDropHoverTimerEventProcessor);
			m_DragDropHoverTimer.Tag = this;
			m_DragDropHoverTimer.Interval = m_DragDropHoverPopInterval;

			// Line colors are passed to static CellClass methods rather than to this instance.
			CellClass.SetGridLineColorHorizontal(m_GridHorizontalColor);
			CellClass.SetGridLineColorVertical(m_GridVerticalColor);
			CellClass.SetTreeLineColor(m_TreeLineColor);

			m_Buttons.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Buttons_PropertyChanged);
			// Called once by hand with an empty property name so the initial button settings take
			// effect as if a property had changed.
			Buttons_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(""));

			// The first column draws the hierarchy by default.
			Columns[0].ShowHierarchy = true;

			InitializeComponent();

			// Reading Handle forces the window to be created now, before Initializing is lowered;
			// the local itself is not used.
			IntPtr handle = Handle;

			Initializing = false;

			// Name and Text both take ProductName, replacing the fixed name given at the top.
			Name = ProductName;

			this.Text = ProductName;

			ComponentSettings = new Alnonix.SftTreeNET.Properties.Settings(this);

			m_CoreLeft.Name = "sftTreeItemsLeft";
			m_CoreLeft.TabIndex = 0;
			m_CoreLeft.Text = "sftTreeItemsLeft";
			m_CoreRight.Name = "sftTreeItemsRight";
			m_CoreRight.TabIndex = 0;
			m_CoreRight.Text = "sftTreeItemsRight";

			m_HeaderLeft.Name = "sftTreeHeaderLeft";
			m_HeaderLeft.TabIndex = 0;
			m_HeaderLeft.Text = "sftTreeHeaderLeft";
			m_HeaderRight.Name = "sftTreeHeaderRight";
			m_HeaderRight.TabIndex = 0;
			m_HeaderRight.Text = "sftTreeHeaderRight";

			m_FooterLeft.Name = "sftTreeFooterLeft";
			m_FooterLeft.TabIndex = 0;
			m_FooterLeft.Text = "sftTreeFooterLeft";
			m_FooterRight.Name = "sftTreeFooterRight";
			m_FooterRight.TabIndex = 0;
			m_FooterRight.Text = "sftTreeFooterRight";

			this.SplitterControl.Name = "sftTreeSplitter";
			this.SplitterControl.TabIndex = 0;
			this.SplitterControl.Text = "sftTreeSplitter";

			this.m_sbVert.Name = "sftTreeVScroll";
			this.m_sbVert.TabIndex = 0;
			this.m_sbVert.Text = "sftTreeVScroll";
			this.m_sbHorzL.Name = "sftTreeHScrollL";
			this.m_sbHorzL.TabIndex = 0;
			this.m_sbHorzL.Text = "sftTreeHScrollL";
			this.m_sbHorzR.Name = "sftTreeHScrollR";
			this.m_sbHorzR.TabIndex = 0;
			this.m_sbHorzR.Text = "sftTreeHScrollR";

			// The vertical bar and both horizontal bars each get the same seven handlers, routed
			// to methods named after that bar.
			this.m_sbVert.Scroll += new ScrollEventHandler(sbVert_Scroll);
			this.m_sbVert.MouseMove += new MouseEventHandler(sbVert_MouseMove);
			this.m_sbVert.MouseWheel += new MouseEventHandler(sbVert_MouseWheel);
			this.m_sbVert.MouseEnter += new EventHandler(sbVert_MouseEnter);
			this.m_sbVert.MouseLeave += new EventHandler(sbVert_MouseLeave);
			this.m_sbVert.MouseHover += new EventHandler(sbVert_MouseHover);
			this.m_sbVert.PreviewKeyDown += new PreviewKeyDownEventHandler(sbVert_PreviewKeyDown);

			this.m_sbHorzL.Scroll += new ScrollEventHandler(sbHorzL_Scroll);
			this.m_sbHorzL.MouseMove += new MouseEventHandler(sbHorzL_MouseMove);
			this.m_sbHorzL.MouseWheel += new MouseEventHandler(sbHorzL_MouseWheel);
			this.m_sbHorzL.MouseEnter += new EventHandler(sbHorzL_MouseEnter);
			this.m_sbHorzL.MouseLeave += new EventHandler(sbHorzL_MouseLeave);
			this.m_sbHorzL.MouseHover += new EventHandler(sbHorzL_MouseHover);
			this.m_sbHorzL.PreviewKeyDown += new PreviewKeyDownEventHandler(sbHorzL_PreviewKeyDown);

			this.m_sbHorzR.Scroll += new ScrollEventHandler(sbHorzR_Scroll);
			this.m_sbHorzR.MouseMove += new MouseEventHandler(sbHorzR_MouseMove);
			this.m_sbHorzR.MouseWheel += new MouseEventHandler(sbHorzR_MouseWheel);
			this.m_sbHorzR.MouseEnter += new EventHandler(sbHorzR_MouseEnter);
			this.m_sbHorzR.MouseLeave += new EventHandler(sbHorzR_MouseLeave);
			this.m_sbHorzR.MouseHover += new EventHandler(sbHorzR_MouseHover);
			this.m_sbHorzR.PreviewKeyDown += new PreviewKeyDownEventHandler(sbHorzR_PreviewKeyDown);			

			// Children are added between SuspendLayout and ResumeLayout(false), which does not
			// force a layout pass. The splitter is added first, so it holds index 0 and sits at
			// the top of the z-order above the panes.
			SuspendLayout();
			this.Controls.Add(SplitterControl);
			this.Controls.Add(m_CoreLeft);
			this.Controls.Add(m_CoreRight);
			this.Controls.Add(m_HeaderLeft);
			this.Controls.Add(m_HeaderRight);
			this.Controls.Add(m_FooterLeft);
			this.Controls.Add(m_FooterRight);
			this.Controls.Add(m_sbHorzL);
			this.Controls.Add(m_sbHorzR);
			this.Controls.Add(m_sbVert);
			ResumeLayout(false);

			// DetermineLicensingInfo writes the five static licensing fields through ref;
			// LicenseManager.Validate then throws a LicenseException when the provider named in
			// the class attribute grants no license, which aborts construction.
			DetermineLicensingInfo(ref m_strLicense, ref m_fValidLicense, ref m_fDemoVersion, ref m_fDemoExpired, ref m_DemoDateTime);
			m_License = (AlnonixLicense)System.ComponentModel.LicenseManager.Validate(typeof(SftTree), this);
		}


	// ---------------------------------------------------------------------------
	//	IOwningControl implementation
	// ---------------------------------------------------------------------------

		[Browsable(false)]
		SftTree IOwningControl.OwningControl
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Both this private property and the explicit interface member return the tree itself.
		/// </summary>
		private SftTree OwningControl
		{
			get
			{
				return this;
			}
		}


	// ---------------------------------------------------------------------------
	//	Public event handlers
	// ---------------------------------------------------------------------------

		// ItemClick ... FocusObjectChanged are field-like events (SftTree.ContentsAndFind.cs); the events of
		// SftTree.Events.cs are stored in the fields below.
		ShowToolTipEventHandler m_ShowToolTip;
		ShowScrollTipEventHandler m_ShowScrollTip;
		ColumnResizedEventHandler m_ColumnResized;
		HeaderHeightChangedEventHandler m_HeaderHeightChanged;
		FooterHeightChangedEventHandler m_FooterHeightChanged;

		CheckBoxEventHandler m_CheckBox;
		RadioButtonEventHandler m_RadioButton;
		HeaderClickedEventHandler m_HeaderClicked;
		FooterClickedEventHandler m_FooterClicked;
		HeaderDoubleClickedEventHandler m_HeaderDoubleClicked;
		FooterDoubleClickedEventHandler m_FooterDoubleClicked;
		SplitterOffsetChangedEventHandler m_SplitterOffsetChanged;
		ColumnReorderedEventHandler m_ColumnReordered;
		ItemRemovedEventHandler m_ItemRemoved;

		System.Windows.Forms.MouseEventHandler m_MouseDown;
		System.Windows.Forms.MouseEventHandler m_MouseUp;
		System.Windows.Forms.MouseEventHandler m_MouseMove;
		System.EventHandler m_MouseEnter;
		System.EventHandler m_MouseLeave;

		System.Windows.Forms.MouseEventHandler m_MouseWheel;

		System.EventHandler m_Click;
		System.EventHandler m_DoubleClick;
		System.EventHandler m_MouseHover;
		System.EventHandler m_MouseMoveTimer;
		System.EventHandler m_MouseMoveHoverTimer;

		System.Windows.Forms.MouseEventHandler m_MouseClick;
		System.Windows.Forms.MouseEventHandler m_MouseDoubleClick;


	// ---------------------------------------------------------------------------
	//	Private supporting members
	// ---------------------------------------------------------------------------

		void Buttons_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Calls MarkInvalidOutsideIn for every change, since the event arguments are not
			// inspected.
			MarkInvalidOutsideIn();
		}




		[Description("Cleans up any resources being used.")]
		protected override void Dispose(bool disposing)
		{
			// Runs on both disposal paths, including finalization, unlike the timer clean-up
			// below.
			m_IOwnerCtrl.StopTimers();
			if (disposing)
			{
				// The tree's own edit and its timers end here, on the thread that owns them, and
				// not on the finalizer thread. The edit state is shared by all trees.
				if (m_EditTree == this)
					this.EndEdit(false, false);

				// Each timer is stopped before it is disposed, so no further Tick reaches a
				// handler of a tree being torn down.
				m_AutoScrollTimer.Stop();
				m_AutoScrollTimer.Dispose();

				m_AutoScrollOnceTimer.Stop();
				m_AutoScrollOnceTimer.Dispose();

				m_DragDropHoverTimer.Stop();
				m_DragDropHoverTimer.Dispose();

				// Settings are saved only on explicit disposal and only when SaveSettings is on; a
				// finalized tree saves nothing.
				if (SaveSettings)
				{
					SaveComponentSettings();
				}
			}

			// The base class is disposed last, after the tree's own timers and edit state have
			// been dealt with.
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
		}


		[Category("Product")]
		[Description("The product's license number.")]
		public override string License
		{
			get
			{
				// Static, so every tree reports the same license string.
				return m_strLicense;
			}
		}


		internal override bool DemoVersion
		{
			get
			{
				return m_fDemoVersion;
			}
		}


		internal override bool DemoExpired
		{
			get
			{
				return m_fDemoExpired;
			}
		}


		internal override DateTime DemoDateTime
		{
			get
			{
				return m_DemoDateTime;
			}
		}


		internal override ControlRunModeEnum RunMode
		{
			get
			{
				return m_fRunMode;
			}
			set
			{
				// Only the first value other than Unspecified sticks, for all trees at once:
				// setting A and then B leaves RunMode at A. Setting Unspecified leaves it open for
				// a later value.
				if (m_fRunMode == ControlRunModeEnum.Unspecified)
				{
					m_fRunMode = value;
				}
			}
		}


		/// <summary>
		/// On a size change, an open-ended last column is invalidated from the inside out, and then
		/// the child windows are repositioned once.
		/// </summary>
		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);

			// Raised around the invalidation and lowered again before RepositionChildWindows is
			// called at the end.
			++m_fSuppressReposition;

			// With Columns null or no open-ended last column, nothing is invalidated and only the
			// repositioning runs.
			if (Columns != null && Columns.LastOpenended)
			{
				MarkInvalidInsideOut(true);
			}

			base.OnSizeChanged(e);

			--m_fSuppressReposition;

			RepositionChildWindows();
		}
	}
}
