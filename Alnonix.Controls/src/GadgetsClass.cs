/*
 * Measures and paints the parts drawn inside cells: check boxes, radio buttons, drop-down and push
 * buttons, progress bars, header backgrounds and sort arrows. Each entry point first resolves
 * Default and themed appearance values against the owner's UseThemes flag and visual-style
 * support. It then hands off to a helper that draws with the visual-style renderers, with
 * ControlPaint, or with bitmaps that the static constructor loads once for all instances. Extent
 * methods grow a content rectangle to the outer size a part needs, while content and draw methods
 * shrink an outer rectangle to what is left for text, so a cell can be sized before it is painted.
 * Setters invalidate the owning control, then raise PropertyChanged.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;


namespace Alnonix.Controls
{
	/// <summary>
	/// Holds per-control appearance settings for cell parts and the measuring and painting logic
	/// that uses them. The bitmaps are static and shared by every instance, while the settings and
	/// the owner link belong to each instance. ToolboxItem(false) keeps the class off the designer
	/// toolbox.
	/// </summary>
	[ToolboxItem(false)]
	[TypeConverter(typeof(GadgetsClassConverter))]
	[Description("An instance of the GadgetsClass class describes basic attributes of parts used in cells, such as checkboxes, buttons, etc.")]
	public class GadgetsClass: INotifyPropertyChanged, IOwningControlBase
	{
		
		#region === Navigation Region ===
		
		//	1:	EVENTS
		//	2:	CONSTRUCTION/TERMINATION
		//	3:	PUBLIC PROPERTIES
		//	??:	PUBLIC STATIC FUNCTIONS
		//	4:	PUBLIC INSTANCE FUNCTIONS
		//	5:	PRIVATE INSTANCE FUNCTIONS
		//	6:	EVENT HANDLERS
		
		#region === REGION 1: EVENTS (6) ===
				
		#region --- SUB-REGION 1.1: ACTION EVENTS (0) ---
		
		#endregion --- SUB-REGION 1.1: ACTION EVENTS ---
		
		#region --- SUB-REGION 1.2: NOTIFICATON EVENTS (1) ---

		private PropertyChangedEventHandler PropertyChangedEvent;
		/// <summary>
		/// The explicit add and remove accessors store handlers in the private PropertyChangedEvent
		/// delegate field. MethodImplOptions.Synchronized makes each accessor lock on this
		/// instance, so two threads subscribing at once do not lose a handler through the
		/// read-combine-write of the delegate field.
		/// </summary>
		[Description("Occurs when a property of the GadgetsClass object is modified.")]
		[Browsable(false)]
		public event PropertyChangedEventHandler PropertyChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				PropertyChangedEvent += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				PropertyChangedEvent -= value;
			}
		} //	public event PropertyChangedEventHandler PropertyChanged

		/// <summary>
		/// Raises PropertyChanged with this object as sender and the given property name; nothing
		/// happens when no handler is attached. Each setter calls it only after the value has
		/// actually changed.
		/// </summary>
		private void NotifyPropertyChanged(string property)
		{
			if (PropertyChangedEvent != null)
			{
				PropertyChangedEvent(this, new PropertyChangedEventArgs(property));
			} //	if (PropertyChangedEvent != null)
		} //	private void NotifyPropertyChanged(string property)
	
		#endregion --- SUB-REGION 1.2: NOTIFICATON EVENTS ---
		
		#region --- SUB-REGION 1.3: TRIGGER EVENTS (0) ---
		
		#endregion --- SUB-REGION 1.3: TRIGGER EVENTS ---
		
		#endregion === REGION 1: EVENTS ===
		
		#region === REGION 2: CONSTRUCTION/TERMINATION (1) ===
		
		/// <summary>
		/// Namespace prefix for the image resources; the static constructor passes it to
		/// SetResources, which appends the dot that separates it from each file name.
		/// </summary>
		private const string ResourceLocation = "Alnonix.Controls.Images";
		
		/// <summary>
		/// Only code in this assembly can create an instance, and it must pass a non-null owner:
		/// every setter calls OwningControl.MarkInvalidOutsideIn, and every FixThemedStyle call
		/// reads the owner's UseThemes flag.
		/// </summary>
		internal GadgetsClass(AlnonixUserControl OwningControl)
		{
			m_OwningControl = OwningControl;
		} //	internal GadgetsClass(AlnonixUserControl OwningControl)
		
		/// <summary>
		/// Explicit interface implementation, so the owner is reachable from outside only through
		/// an IOwningControlBase reference; it returns the same field as the private OwningControl
		/// property.
		/// </summary>
		[Description("The control owning this object.")]
		AlnonixUserControl IOwningControlBase.OwningControl
		{
			get
			{
				return m_OwningControl;
			} //	get
		} //	AlnonixUserControl IOwningControlBase.OwningControl
		
		/// <summary>
		/// Private shortcut the setters use to invalidate the owner.
		/// </summary>
		[Browsable(false)]
		private AlnonixUserControl OwningControl
		{
			get
			{
				return m_OwningControl;
			} //	get
		} //	private AlnonixUserControl OwningControl
		
		/// <summary>
		/// Set once by the constructor and never reassigned in this class.
		/// </summary>
		private AlnonixUserControl m_OwningControl;
		
		/// <summary>
		/// Type-wide defaults captured from SystemColors when the type is initialized. The
		/// ShouldSerialize methods compare the current colors against these, and the matching
		/// public color fields start out with them.
		/// </summary>
		private static readonly Color ButtonLightLightColorDefault = SystemColors.ControlLightLight;
		private static readonly Color ButtonDarkDarkColorDefault = SystemColors.ControlDarkDark;
		private static readonly Color ButtonLightColorDefault = SystemColors.ControlLight;
		private static readonly Color ButtonDarkColorDefault = SystemColors.ControlDark;
		private static readonly Color ButtonFaceColorDefault = SystemColors.ButtonFace;
		private static readonly Color ButtonGrayTextDefault = SystemColors.GrayText;
		
		/// <summary>
		/// Gradient direction for each cell usage (item, row header, header, footer), read by
		/// FillBackground when a background has both a start and an end color. They are internal,
		/// so other classes in the assembly can set them; all start as Horizontal.
		/// </summary>
		internal LinearGradientMode m_ItemLinearGradientMode = LinearGradientMode.Horizontal;
		internal LinearGradientMode m_RowHeaderLinearGradientMode = LinearGradientMode.Horizontal;
		internal LinearGradientMode m_HeaderLinearGradientMode = LinearGradientMode.Horizontal;
		internal LinearGradientMode m_FooterLinearGradientMode = LinearGradientMode.Horizontal;

		/// <summary>
		/// Bitmaps for every themed-appearance part state. They are static, so all instances share
		/// them. They hold null until SetResources runs, which the static constructor does before
		/// any instance exists.
		/// </summary>
		static private Image m_CheckBoxUnchecked = null;
		static private Image m_CheckBoxUncheckedHot = null;
		static private Image m_CheckBoxUncheckedPressed = null;
		static private Image m_CheckBoxUncheckedDis = null;
		static private Image m_CheckBoxChecked = null;
		static private Image m_CheckBoxCheckedHot = null;
		static private Image m_CheckBoxCheckedPressed = null;
		static private Image m_CheckBoxCheckedDis = null;
		static private Image m_CheckBoxMixed = null;
		static private Image m_CheckBoxMixedHot = null;
		static private Image m_CheckBoxMixedPressed = null;
		static private Image m_CheckBoxMixedDis = null;
		static private Image m_RadioButtonUnchecked = null;
		static private Image m_RadioButtonUncheckedHot = null;
		static private Image m_RadioButtonUncheckedPressed = null;
		static private Image m_RadioButtonUncheckedDis = null;
		static private Image m_RadioButtonChecked = null;
		static private Image m_RadioButtonCheckedHot = null;
		static private Image m_RadioButtonCheckedPressed = null;
		static private Image m_RadioButtonCheckedDis = null;
		static private Image m_DropDownButton = null;
		static private Image m_DropDownButtonHot = null;
		static private Image m_DropDownButtonPressed = null;
		static private Image m_DropDownButtonDis = null;
		static private Image m_DropDownArrow = null;
		static private Image m_DropDownArrowHot = null;
		static private Image m_DropDownArrowPressed = null;
		static private Image m_DropDownArrowDis = null;
		static private Image m_Button = null;
		static private Image m_ButtonHot = null;
		static private Image m_ButtonPressed = null;
		static private Image m_ButtonDis = null;
		/// <summary>
		/// Size of each corner that DrawThemedImage keeps unstretched when it slices a button
		/// bitmap; header bitmaps use the same 5 by 5 value, written inline.
		/// </summary>
		static private readonly Size m_ButtonCorner = new Size(5, 5);
		static private Image m_Header = null;
		static private Image m_HeaderHot = null;
		static private Image m_HeaderPressed = null;
		static private Image m_HeaderDis = null;
		static private Image m_HeaderEmpty = null;
		static private Image m_ProgressBarChunk = null;
		static private Image m_SortIndicatorAscending = null;
		static private Image m_SortIndicatorDescending = null;
		
		/// <summary>
		/// Resource prefix with its trailing dot, kept from the most recent SetResources call.
		/// </summary>
		static private string m_Resources = null;
		
		/// <summary>
		/// Loads the default bitmap set once per application domain, before the first instance is
		/// created or any static member is used.
		/// </summary>
		static GadgetsClass()
		{
			SetResources(ResourceLocation);
		} //	static GadgetsClass()

		
		#endregion === REGION 2: CONSTRUCTION/TERMINATION ===
		
		#region === REGION 3: PUBLIC PROPERTIES (22) ===
		
		/// <summary>
		/// The appearance setters share one pattern. An equal value returns at once, with no
		/// repaint and no event. Otherwise the field is stored, the owner is invalidated and
		/// PropertyChanged is raised, in that order, so a handler that reads the property sees the
		/// new value. The stored value is resolved again on every measure or draw call, so the
		/// renderer used follows later changes to UseThemes.
		/// </summary>
		private GadgetAppearanceEnum m_CheckBoxAppearance = GadgetAppearanceEnum.ThemedSystem;
		[SaveProps]
		[DefaultValue(GadgetAppearanceEnum.ThemedSystem)]
		[Description("The appearance of all checkboxes.")]
		public GadgetAppearanceEnum CheckBoxAppearance
		{
			get
			{
				return m_CheckBoxAppearance;
			} //	get
			set
			{
				// Returning early on an unchanged value avoids a needless repaint and a change
				// event for no change.
				if (m_CheckBoxAppearance == value)
				{
					return;
				}
				
				m_CheckBoxAppearance = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("CheckBoxAppearance");
			} //	set
		} //	public GadgetAppearanceEnum CheckBoxAppearance
		
		/// <summary>
		/// Read by GetRadioButtonSize and DrawRadioButton. ThemedAppearance draws the radiobutton
		/// bitmaps, while Plain and System fall through to ControlPaint.
		/// </summary>
		private GadgetAppearanceEnum m_RadioButtonAppearance = GadgetAppearanceEnum.ThemedSystem;
		[SaveProps]
		[DefaultValue(GadgetAppearanceEnum.ThemedSystem)]
		[Description("The appearance of all radiobuttons.")]
		public GadgetAppearanceEnum RadioButtonAppearance
		{
			get
			{
				return m_RadioButtonAppearance;
			} //	get
			set
			{
				if (m_RadioButtonAppearance == value)
				{
					return;
				}
				
				m_RadioButtonAppearance = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("RadioButtonAppearance");
			} //	set
		} //	public GadgetAppearanceEnum RadioButtonAppearance
		
		/// <summary>
		/// Read by GetSortIndicatorSize and DrawSortIndicator. Even with themes on, a theme that
		/// has no sort-arrow part falls back to the bitmap arrows.
		/// </summary>
		private GadgetAppearanceEnum m_SortIndicatorAppearance = GadgetAppearanceEnum.ThemedSystem;
		[SaveProps]
		[DefaultValue(GadgetAppearanceEnum.ThemedSystem)]
		[Description("The appearance of all sorting indicators.")]
		public GadgetAppearanceEnum SortIndicatorAppearance
		{
			get
			{
				return m_SortIndicatorAppearance;
			} //	get
			set
			{
				if (m_SortIndicatorAppearance == value)
				{
					return;
				}
				
				m_SortIndicatorAppearance = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("SortIndicatorAppearance");
			} //	set
		} //	public GadgetAppearanceEnum SortIndicatorAppearance
		
		/// <summary>
		/// Used when DrawButton, GetButtonExtent or GetButtonContent is passed
		/// GadgetAppearanceEnum.Default; any other per-call appearance overrides it.
		/// </summary>
		private GadgetAppearanceEnum m_ButtonAppearanceDefault = GadgetAppearanceEnum.ThemedSystem;
		[SaveProps]
		[DefaultValue(GadgetAppearanceEnum.ThemedSystem)]
		[Description("The default appearance of all buttons.")]
		public GadgetAppearanceEnum ButtonAppearanceDefault
		{
			get
			{
				return m_ButtonAppearanceDefault;
			} //	get
			set
			{
				if (m_ButtonAppearanceDefault == value)
				{
					return;
				}
				
				m_ButtonAppearanceDefault = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("ButtonAppearanceDefault");
			} //	set
		} //	public GadgetAppearanceEnum ButtonAppearanceDefault
		
		/// <summary>
		/// Substituted for Default by GetDropDownButtonSize and DrawDropDownButton before theme
		/// resolution. If this property is itself Default, FixThemedStyle then turns it into
		/// ThemedSystem or System.
		/// </summary>
		private GadgetAppearanceEnum m_DropDownButtonAppearanceDefault = GadgetAppearanceEnum.ThemedSystem;
		[SaveProps]
		[DefaultValue(GadgetAppearanceEnum.ThemedSystem)]
		[Description("The default appearance of all dropdown buttons.")]
		public GadgetAppearanceEnum DropDownButtonAppearanceDefault
		{
			get
			{
				return m_DropDownButtonAppearanceDefault;
			} //	get
			set
			{
				if (m_DropDownButtonAppearanceDefault == value)
				{
					return;
				}
				
				m_DropDownButtonAppearanceDefault = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("DropDownButtonAppearanceDefault");
			} //	set
		} //	public GadgetAppearanceEnum DropDownButtonAppearanceDefault
		
		/// <summary>
		/// Substituted for Default by DrawProgressBar; System and Plain both draw the flat filled
		/// bar.
		/// </summary>
		private GadgetAppearanceEnum m_ProgressBarAppearanceDefault = GadgetAppearanceEnum.ThemedSystem;
		[SaveProps]
		[DefaultValue(GadgetAppearanceEnum.ThemedSystem)]
		[Description("The default appearance of all progressbars.")]
		public GadgetAppearanceEnum ProgressBarAppearanceDefault
		{
			get
			{
				return m_ProgressBarAppearanceDefault;
			} //	get
			set
			{
				if (m_ProgressBarAppearanceDefault == value)
				{
					return;
				}
				
				m_ProgressBarAppearanceDefault = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("ProgressBarAppearanceDefault");
			} //	set
		} //	public GadgetAppearanceEnum ProgressBarAppearanceDefault
		
		/// <summary>
		/// Padding removed from the header content rectangle, in width and height, and added back
		/// by the extent methods. Both the ThemedSystem and the ThemedAppearance header paths apply
		/// it. The default 2, 3 makes content 2 pixels narrower and 3 pixels shorter than the base
		/// rectangle.
		/// </summary>
		private Size m_ThemedHeaderAdjustmentSize = new Size(2, 3);
		[SaveProps]
		[DefaultValue(typeof(Size), "2, 3")]
		[Description("Additional filler space around the contents of a header (BackgroundAppearanceEnum.ThemedSystemHeader only).")]
		public Size ThemedHeaderAdjustmentSize
		{
			get
			{
				return m_ThemedHeaderAdjustmentSize;
			} //	get
			set
			{
				if (m_ThemedHeaderAdjustmentSize == value)
				{
					return;
				}
				
				m_ThemedHeaderAdjustmentSize = value;
				// Passes true to MarkInvalidOutsideIn, unlike the color and appearance setters.
				// This value changes the rectangles that the extent and content methods return,
				// not only how parts look.
				OwningControl.MarkInvalidOutsideIn(true);
				NotifyPropertyChanged("ThemedHeaderAdjustmentSize");
			} //	set
		} //	public Size ThemedHeaderAdjustmentSize
		
		/// <summary>
		/// Offset of header content inside the header area. Content methods move X and Y by it and
		/// shrink width and height by the same amounts, so the right and bottom edges stay put;
		/// extent methods do the reverse. Example: an offset of (2, 1) turns content (10, 5, 80,
		/// 20) into (12, 6, 78, 19) before the size padding is applied.
		/// </summary>
		private Point m_ThemedHeaderAdjustmentLocation = new Point(0, 0);
		[SaveProps]
		[DefaultValue(typeof(Point), "0,0")]
		[Description("The position (or offset) of the cell contents relative to the top left corner of the cell area.")]
		public Point ThemedHeaderAdjustmentLocation
		{
			get
			{
				return m_ThemedHeaderAdjustmentLocation;
			} //	get
			set
			{
				if (m_ThemedHeaderAdjustmentLocation == value)
				{
					return;
				}
				
				m_ThemedHeaderAdjustmentLocation = value;
				OwningControl.MarkInvalidOutsideIn(true);
				NotifyPropertyChanged("ThemedHeaderAdjustmentLocation");
			} //	set
		} //	public Point ThemedHeaderAdjustmentLocation
		
		/// <summary>
		/// These public colors are read only by the Plain push-button path, through the
		/// parameterless GetColors. Backgrounds drawn as ButtonPlain use the per-usage internal
		/// fields further down instead.
		/// </summary>
		private Color m_ButtonLightColor = ButtonLightColorDefault;
		[SaveProps]
		[DefaultValue(typeof(Color), "ControlLight")]
		[Description("The color used to draw the lighted edge of a button part (GadgetAppearanceEnum.Plain only).")]
		public Color ButtonLightColor
		{
			get
			{
				return m_ButtonLightColor;
			} //	get
			set
			{
				if (m_ButtonLightColor == value)
				{
					return;
				}
				
				m_ButtonLightColor = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("ButtonLightColor");
			} //	set
		} //	public Color ButtonLightColor
		/// <summary>
		/// Designer serialization hook found by name: the color is written only when it differs
		/// from the SystemColors value captured at type load. Each color property below follows the
		/// same pattern.
		/// </summary>
		private bool ShouldSerializeButtonLightColor()
		{
			return (ButtonLightColor != ButtonLightColorDefault);
		} //	private bool ShouldSerializeButtonLightColor()
		
		/// <summary>
		/// Highlight edge color, handed to HelperFunctions.DrawButtonOutline as LightLight for
		/// Plain buttons.
		/// </summary>
		private Color m_ButtonLightLightColor = ButtonLightLightColorDefault;
		[SaveProps]
		[DefaultValue(typeof(Color), "ControlLightLight")]
		[Description("The color used to draw the highlighted edge of a button (GadgetAppearanceEnum.Plain only).")]
		public Color ButtonLightLightColor
		{
			get
			{
				return m_ButtonLightLightColor;
			} //	get
			set
			{
				if (m_ButtonLightLightColor == value)
				{
					return;
				}
				
				m_ButtonLightLightColor = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("ButtonLightLightColor");
			} //	set
		} //	public Color ButtonLightLightColor
		private bool ShouldSerializeButtonLightLightColor()
		{
			return (ButtonLightLightColor != ButtonLightLightColorDefault);
		} //	private bool ShouldSerializeButtonLightLightColor()
		
		/// <summary>
		/// Darkest outline color, passed as DarkDark to the outline helper for Plain buttons.
		/// </summary>
		private Color m_ButtonDarkDarkColor = ButtonDarkDarkColorDefault;
		[SaveProps]
		[DefaultValue(typeof(Color), "ControlDarkDark")]
		[Description("The color used to draw the dark edge of a button (GadgetAppearanceEnum.Plain only).")]
		public Color ButtonDarkDarkColor
		{
			get
			{
				return m_ButtonDarkDarkColor;
			} //	get
			set
			{
				if (m_ButtonDarkDarkColor == value)
				{
					return;
				}
				
				m_ButtonDarkDarkColor = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("ButtonDarkDarkColor");
			} //	set
		} //	public Color ButtonDarkDarkColor
		private bool ShouldSerializeButtonDarkDarkColor()
		{
			return (ButtonDarkDarkColor != ButtonDarkDarkColorDefault);
		} //	private bool ShouldSerializeButtonDarkDarkColor()
		
		/// <summary>
		/// Passed as Dark to the outline helper for Plain buttons.
		/// </summary>
		private Color m_ButtonDarkColor = ButtonDarkColorDefault;
		[SaveProps]
		[DefaultValue(typeof(Color), "ControlDark")]
		[Description("The color used to draw the slightly dark edge of a button (GadgetAppearanceEnum.Plain only).")]
		public Color ButtonDarkColor
		{
			get
			{
				return m_ButtonDarkColor;
			} //	get
			set
			{
				if (m_ButtonDarkColor == value)
				{
					return;
				}
				
				m_ButtonDarkColor = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("ButtonDarkColor");
			} //	set
		} //	public Color ButtonDarkColor
		private bool ShouldSerializeButtonDarkColor()
		{
			return (ButtonDarkColor != ButtonDarkColorDefault);
		} //	private bool ShouldSerializeButtonDarkColor()
		
		/// <summary>
		/// Fills the inner area of a Plain button after its 2-pixel outline is drawn.
		/// </summary>
		private Color m_ButtonFaceColor = ButtonFaceColorDefault;
		[SaveProps]
		[DefaultValue(typeof(Color), "ButtonFace")]
		[Description("The color used to draw the face of a button (GadgetAppearanceEnum.Plain only).")]
		public Color ButtonFaceColor
		{
			get
			{
				return m_ButtonFaceColor;
			} //	get
			set
			{
				if (m_ButtonFaceColor == value)
				{
					return;
				}
				
				m_ButtonFaceColor = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("ButtonFaceColor");
			} //	set
		} //	public Color ButtonFaceColor
		private bool ShouldSerializeButtonFaceColor()
		{
			return (ButtonFaceColor != ButtonFaceColorDefault);
		} //	private bool ShouldSerializeButtonFaceColor()
		
		/// <summary>
		/// Kept with the button colors, and serialized like them when it differs from
		/// SystemColors.GrayText.
		/// </summary>
		private Color m_ButtonGrayText = ButtonGrayTextDefault;
		[SaveProps]
		[DefaultValue(typeof(Color), "GrayText")]
		[Description("The color used to draw the text of a button if it is disabled.")]
		public Color ButtonGrayText
		{
			get
			{
				return m_ButtonGrayText;
			} //	get
			set
			{
				if (m_ButtonGrayText == value)
				{
					return;
				}
				
				m_ButtonGrayText = value;
				OwningControl.MarkInvalidOutsideIn();
				NotifyPropertyChanged("ButtonGrayText");
			} //	set
		} //	public Color ButtonGrayText
		private bool ShouldSerializeButtonGrayText()
		{
			return (ButtonGrayText != ButtonGrayTextDefault);
		} //	private bool ShouldSerializeButtonGrayText()
		
		/// <summary>
		/// Sort arrow placement for each usage. They are internal so other classes can set them. A
		/// Default value is resolved by FixSortIndicatorPosition inside the extent, content and
		/// drawing methods.
		/// </summary>
		internal SortIndicatorPositionEnum m_ItemSortIndicatorPosition = SortIndicatorPositionEnum.Default;
		internal SortIndicatorPositionEnum m_RowHeaderSortIndicatorPosition = SortIndicatorPositionEnum.Default;
		internal SortIndicatorPositionEnum m_HeaderSortIndicatorPosition = SortIndicatorPositionEnum.Default;
		internal SortIndicatorPositionEnum m_FooterSortIndicatorPosition = SortIndicatorPositionEnum.Default;
		
		/// <summary>
		/// Button colors for each usage, read by GetColors(usage) for ButtonPlain backgrounds.
		/// There is one set each for items, row headers, headers and footers. All start at the
		/// matching SystemColors and are separate from the public Button*Color properties.
		/// </summary>
		internal Color m_ItemButtonLightLightColor = SystemColors.ControlLightLight;
		internal Color m_ItemButtonDarkDarkColor = SystemColors.ControlDarkDark;
		internal Color m_ItemButtonLightColor = SystemColors.ControlLight;
		internal Color m_ItemButtonDarkColor = SystemColors.ControlDark;
		internal Color m_ItemButtonFaceColor = SystemColors.ButtonFace;
		
		internal Color m_RowHeaderButtonLightLightColor = SystemColors.ControlLightLight;
		internal Color m_RowHeaderButtonDarkDarkColor = SystemColors.ControlDarkDark;
		internal Color m_RowHeaderButtonLightColor = SystemColors.ControlLight;
		internal Color m_RowHeaderButtonDarkColor = SystemColors.ControlDark;
		internal Color m_RowHeaderButtonFaceColor = SystemColors.ButtonFace;
		
		internal Color m_HeaderButtonLightLightColor = SystemColors.ControlLightLight;
		internal Color m_HeaderButtonDarkDarkColor = SystemColors.ControlDarkDark;
		internal Color m_HeaderButtonLightColor = SystemColors.ControlLight;
		internal Color m_HeaderButtonDarkColor = SystemColors.ControlDark;
		internal Color m_HeaderButtonFaceColor = SystemColors.ButtonFace;
		
		internal Color m_FooterButtonLightLightColor = SystemColors.ControlLightLight;
		internal Color m_FooterButtonDarkDarkColor = SystemColors.ControlDarkDark;
		internal Color m_FooterButtonLightColor = SystemColors.ControlLight;
		internal Color m_FooterButtonDarkColor = SystemColors.ControlDark;
		internal Color m_FooterButtonFaceColor = SystemColors.ButtonFace;
		
		/// <summary>
		/// Pixels left on both sides of a Side sort arrow, so a Side arrow costs twice the gap plus
		/// the arrow width. With the default 5 and a 9-pixel arrow, that is 19 pixels of width.
		/// </summary>
		internal int m_SortIndicatorGap = 5;

		#endregion === REGION 3: PUBLIC PROPERTIES ===
		
		#region === REGION ??: PUBLIC STATIC FUNCTIONS (1) ===
		
		/// <summary>
		/// Replaces every shared bitmap with ones read under the given prefix, which affects all
		/// instances at once; it does not invalidate any control. Each name is the prefix, a dot,
		/// then the file name, loaded through HelperFunctions.LoadBitmap.
		/// </summary>
		internal static void SetResources(string s)
		{
			// The dot is added here, so callers pass the prefix without one.
			m_Resources = s + ".";
			
			// Checkbox set: the off, on and unkn files fill the Unchecked, Checked and Mixed
			// fields, each in normal, hot, pressed and disabled variants.
			m_CheckBoxUnchecked = HelperFunctions.LoadBitmap(m_Resources + "checkbox_off_normal.png");
			m_CheckBoxUncheckedHot = HelperFunctions.LoadBitmap(m_Resources + "checkbox_off_hot.png");
			m_CheckBoxUncheckedPressed = HelperFunctions.LoadBitmap(m_Resources + "checkbox_off_pressed.png");
			m_CheckBoxUncheckedDis = HelperFunctions.LoadBitmap(m_Resources + "checkbox_off_disabled.png");
			m_CheckBoxChecked = HelperFunctions.LoadBitmap(m_Resources + "checkbox_on_normal.png");
			m_CheckBoxCheckedHot = HelperFunctions.LoadBitmap(m_Resources + "checkbox_on_hot.png");
			m_CheckBoxCheckedPressed = HelperFunctions.LoadBitmap(m_Resources + "checkbox_on_pressed.png");
			m_CheckBoxCheckedDis = HelperFunctions.LoadBitmap(m_Resources + "checkbox_on_disabled.png");
			m_CheckBoxMixed = HelperFunctions.LoadBitmap(m_Resources + "checkbox_unkn_normal.png");
			m_CheckBoxMixedHot = HelperFunctions.LoadBitmap(m_Resources + "checkbox_unkn_hot.png");
			m_CheckBoxMixedPressed = HelperFunctions.LoadBitmap(m_Resources + "checkbox_unkn_pressed.png");
			m_CheckBoxMixedDis = HelperFunctions.LoadBitmap(m_Resources + "checkbox_unkn_disabled.png");
			
			m_RadioButtonUnchecked = HelperFunctions.LoadBitmap(m_Resources + "radiobutton_off_normal.png");
			m_RadioButtonUncheckedHot = HelperFunctions.LoadBitmap(m_Resources + "radiobutton_off_hot.png");
			m_RadioButtonUncheckedPressed = HelperFunctions.LoadBitmap(m_Resources + "radiobutton_off_pressed.png");
			m_RadioButtonUncheckedDis = HelperFunctions.LoadBitmap(m_Resources + "radiobutton_off_disabled.png");
			m_RadioButtonChecked = HelperFunctions.LoadBitmap(m_Resources + "radiobutton_on_normal.png");
			m_RadioButtonCheckedHot = HelperFunctions.LoadBitmap(m_Resources + "radiobutton_on_hot.png");
			m_RadioButtonCheckedPressed = HelperFunctions.LoadBitmap(m_Resources + "radiobutton_on_pressed.png");
			m_RadioButtonCheckedDis = HelperFunctions.LoadBitmap(m_Resources + "radiobutton_on_disabled.png");
			
			// A drop-down part is drawn as two layers: a button face stretched over the part
			// rectangle and an arrow image centered on it.
			m_DropDownButton = HelperFunctions.LoadBitmap(m_Resources + "dropdown_normal.png");
			m_DropDownButtonHot = HelperFunctions.LoadBitmap(m_Resources + "dropdown_hot.png");
			m_DropDownButtonPressed = HelperFunctions.LoadBitmap(m_Resources + "dropdown_pressed.png");
			m_DropDownButtonDis = HelperFunctions.LoadBitmap(m_Resources + "dropdown_disabled.png");
			m_DropDownArrow = HelperFunctions.LoadBitmap(m_Resources + "dropdownarrow_normal.gif");
			m_DropDownArrowHot = HelperFunctions.LoadBitmap(m_Resources + "dropdownarrow_hot.gif");
			m_DropDownArrowPressed = HelperFunctions.LoadBitmap(m_Resources + "dropdownarrow_pressed.gif");
			m_DropDownArrowDis = HelperFunctions.LoadBitmap(m_Resources + "dropdownarrow_disabled.gif");
			
			m_Button = HelperFunctions.LoadBitmap(m_Resources + "button_normal.png");
			m_ButtonHot = HelperFunctions.LoadBitmap(m_Resources + "button_hot.png");
			m_ButtonPressed = HelperFunctions.LoadBitmap(m_Resources + "button_pressed.png");
			m_ButtonDis = HelperFunctions.LoadBitmap(m_Resources + "button_disabled.png");

			// Header bitmaps are sliced by DrawThemedImage; header_background is the bitmap for
			// the ThemedAppearanceHeaderEmptyArea style.
			m_Header = HelperFunctions.LoadBitmap(m_Resources + "header_normal.png");
			m_HeaderHot = HelperFunctions.LoadBitmap(m_Resources + "header_hot.png");
			m_HeaderPressed = HelperFunctions.LoadBitmap(m_Resources + "header_pressed.png");
			m_HeaderDis = HelperFunctions.LoadBitmap(m_Resources + "header_disabled.png");
			m_HeaderEmpty = HelperFunctions.LoadBitmap(m_Resources + "header_background.png");
			
			// A single progress chunk, tiled across the filled width by
			// DrawProgressBar_ThemedAppearance.
			m_ProgressBarChunk = HelperFunctions.LoadBitmap(m_Resources + "ProgressBarChunk.gif");
			
			// Bitmap arrows. Their size also serves as the sort indicator size for every
			// non-themed style.
			m_SortIndicatorAscending = HelperFunctions.LoadBitmap(m_Resources + "sort_ascending.png");
			m_SortIndicatorDescending = HelperFunctions.LoadBitmap(m_Resources + "sort_descending.png");
		} //	internal static void SetResources(string s)

		#endregion === REGION ??: PUBLIC STATIC FUNCTIONS ===
		
		#region === REGION 4: PUBLIC INSTANCE FUNCTIONS (5) ===
		
			#region --- SUB-REGION 4.1: INHERITED FUNCTION OVERRIDES (0) ---
		
			#endregion --- SUB-REGION 4.1: INHERITED FUNCTION OVERRIDES ---
			
			#region --- SUB-REGION 4.?: IXmlPropertyPersistence FUNCTIONS (0) ---

			#endregion --- SUB-REGION 4.?: IXmlPropertyPersistence FUNCTIONS ---
			
			#region --- SUB-REGION 4.?: ICloneable FUNCTIONS (0) ---

			#endregion --- SUB-REGION 4.?: ICloneable FUNCTIONS ---
			
			#region --- SUB-REGION 4.?: IComparable FUNCTIONS (0) ---

			#endregion --- SUB-REGION 4.?: IComparable FUNCTIONS ---
			
	
			#region --- SUB-REGION 4.2: INTERFACE FUNCTIONS (0) ---
			
			#endregion --- SUB-REGION 4.2: INTERFACE FUNCTIONS ---
			
			#region --- SUB-REGION 4.3: NEW FUNCTIONS (0) ---

			#endregion --- SUB-REGION 4.3: NEW FUNCTIONS ---
			
			#region --- SUB-REGION 4.4: MISCELANEOUS FUNCTIONS ---

			/// <summary>
			/// Resolves ThemedSystem and Default to a concrete appearance on each call. The result
			/// is ThemedSystem only when the owner has UseThemes on and visual styles are
			/// supported, and System otherwise. Plain, System and ThemedAppearance pass through
			/// unchanged, since they draw with ControlPaint or bitmaps rather than the visual-style
			/// renderer.
			/// </summary>
			private GadgetAppearanceEnum FixThemedStyle(GadgetAppearanceEnum style)
			{
				if (style == GadgetAppearanceEnum.ThemedSystem || style == GadgetAppearanceEnum.Default)
				{
					if (!m_OwningControl.UseThemes || !VisualStyleRenderer.IsSupported)
					{
						style = GadgetAppearanceEnum.System;
					}
					else
					{
						style = GadgetAppearanceEnum.ThemedSystem;
					}
				}
				return style;
			} //	private GadgetAppearanceEnum FixThemedStyle(GadgetAppearanceEnum style)

			/// <summary>
			/// Background version of the same resolution. The three ThemedSystemHeader styles and
			/// Default become ButtonPlain when themes are off or unsupported, so an empty-area
			/// header also turns into a plain button. With themes on, Default becomes
			/// ThemedSystemHeader and the others are kept. Clean, ButtonPlain and the
			/// ThemedAppearance styles are never changed.
			/// </summary>
			private BackgroundAppearanceEnum FixThemedStyle(BackgroundAppearanceEnum style)
			{
				if (style == BackgroundAppearanceEnum.ThemedSystemHeader ||
				    style == BackgroundAppearanceEnum.ThemedSystemHeaderNeverPressed ||
				    style == BackgroundAppearanceEnum.ThemedSystemHeaderEmptyArea ||
				    style == BackgroundAppearanceEnum.Default
				   )
				{
					if (!m_OwningControl.UseThemes || !VisualStyleRenderer.IsSupported)
					{
						style = BackgroundAppearanceEnum.ButtonPlain;
					}
					else
					{
						if (style == BackgroundAppearanceEnum.Default)
						{
							style = BackgroundAppearanceEnum.ThemedSystemHeader;
						}
					}
				}
				return style;
			} //	private BackgroundAppearanceEnum FixThemedStyle(BackgroundAppearanceEnum style)
			
			/// <summary>
			/// Grows a content rectangle to the outer rectangle a background needs, the inverse of
			/// GetBackgroundContent, so a cell can be sized from its text. The style's border is
			/// added first, then room for the sort arrow; Clean adds nothing. Example for
			/// ButtonPlain with no arrow: content (10, 10, 50, 20) becomes (8, 8, 55, 24).
			/// </summary>
			internal Rectangle GetBackgroundExtent(Graphics g, BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Rectangle rArea)
			{
				// Only Default is resolved; an explicit Above or Side is kept whatever the OS.
				if (SortPos == SortIndicatorPositionEnum.Default)
				{
					SortPos = FixSortIndicatorPosition(SortPos);
				}
				// After this call Default can no longer appear, which is why the switch below has
				// no Default case.
				style = FixThemedStyle(style);
				
				switch (style)
				{
					case BackgroundAppearanceEnum.Clean:
					{
						break;
					} //	case BackgroundAppearanceEnum.Clean:
					
					case BackgroundAppearanceEnum.ButtonPlain:
					// The NeverPressed variants get the same border size as their pressed-capable
					// styles.
					case BackgroundAppearanceEnum.ButtonPlainNeverPressed:
					{
						rArea = GetBackgroundExtent_ButtonPlain(g, rArea);
						break;
					} //	case BackgroundAppearanceEnum.ButtonPlain:
					
					case BackgroundAppearanceEnum.ThemedSystemHeader:
					case BackgroundAppearanceEnum.ThemedSystemHeaderNeverPressed:
					{
						rArea = GetBackgroundExtent_ThemedSystemHeader(g, rArea);
						break;
					} //	case BackgroundAppearanceEnum.ThemedSystemHeader:
					
					case BackgroundAppearanceEnum.ThemedSystemHeaderEmptyArea:
					{
						rArea = GetBackgroundExtent_ThemedSystemHeaderEmptyArea(g, rArea);
						break;
					} //	case BackgroundAppearanceEnum.ThemedSystemHeaderEmptyArea:
					
					case BackgroundAppearanceEnum.ThemedAppearanceHeader:
					case BackgroundAppearanceEnum.ThemedAppearanceHeaderNeverPressed:
					{
						rArea = GetBackgroundExtent_ThemedAppearanceHeader(g, rArea);
						break;
					} //	case BackgroundAppearanceEnum.ThemedAppearanceHeader:
					
					case BackgroundAppearanceEnum.ThemedAppearanceHeaderEmptyArea:
					{
						rArea = GetBackgroundExtent_ThemedAppearanceHeaderEmptyArea(g, rArea);
						break;
					} //	case BackgroundAppearanceEnum.ThemedAppearanceHeaderEmptyArea:
					
				} //	switch (style)
				
				// Above leaves the width alone and moves the top up by the arrow height, so the
				// arrow sits over the content. For example, a 7-pixel arrow turns Y 10, Height 20
				// into Y 3, Height 27.
				if (SortPos == SortIndicatorPositionEnum.Above)
				{
					Size sSortIndicator = GetSortIndicatorSize(g);
					rArea.Height += sSortIndicator.Height;
					rArea.Y -= sSortIndicator.Height;
				}
				else
				if (SortPos == SortIndicatorPositionEnum.Side)
				{
					// Side adds the arrow plus a gap on each side to the width and leaves X alone,
					// so the arrow goes at the right.
					Size sSortIndicator = GetSortIndicatorSize(g);
					rArea.Width += (m_SortIndicatorGap + sSortIndicator.Width + m_SortIndicatorGap);
				}
				return rArea;
			} //	internal Rectangle GetBackgroundExtent(Graphics g, BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Rectangle rArea)
			
			/// <summary>
			/// The Plain button border is 2 pixels all round plus one extra column. That column
			/// pays for the 1-pixel right shift applied when pressed. Outer (8, 8, 55, 24) shrinks
			/// to (10, 10, 51, 20), and when pressed to (11, 10, 50, 20), the original 50 width.
			/// </summary>
			internal Rectangle GetBackgroundExtent_ButtonPlain(Graphics g, Rectangle rArea)
			{
				rArea.Inflate(2, 2);
				rArea.Width += 1;
				return rArea;
			} //	internal Rectangle GetBackgroundExtent_ButtonPlain(Graphics g, Rectangle rArea)
			
			/// <summary>
			/// Picks the header theme part: ItemLeft for the first column and ItemRight for the
			/// last, each only when the current theme defines it, and the plain Item part
			/// otherwise. First wins when both flags are set. Disabled headers use the Normal
			/// state, and pressed takes precedence over hot.
			/// </summary>
			private static VisualStyleElement GetBackgroundElement_ThemedSystemHeader(bool fFirst, bool fLast, bool fEnabled, bool fPressed, bool fHot)
			{
				if (fFirst && VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.ItemLeft.Normal))
				{
					if (!fEnabled)
					{
						return VisualStyleElement.Header.ItemLeft.Normal;
					}
					else
					{
						if (fPressed)
						{
							return VisualStyleElement.Header.ItemLeft.Pressed;
						}
						else
						{
							if (fHot)
							{
								return VisualStyleElement.Header.ItemLeft.Hot;
							}
							else
							{
								return VisualStyleElement.Header.ItemLeft.Normal;
							}
						} //	if (fPressed)
					} //	if (!fEnabled)
				}
				else
				if (fLast && VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.ItemRight.Normal))
				{
					if (!fEnabled)
					{
						return VisualStyleElement.Header.ItemRight.Normal;
					}
					else
					{
						if (fPressed)
						{
							return VisualStyleElement.Header.ItemRight.Pressed;
						}
						else
						{
							if (fHot)
							{
								return VisualStyleElement.Header.ItemRight.Hot;
							}
							else
							{
								return VisualStyleElement.Header.ItemRight.Normal;
							}
						} //	if (fPressed)
					} //	if (!fEnabled)
				}
				else
				{
					if (!fEnabled)
					{
						return VisualStyleElement.Header.Item.Normal;
					}
					else
					{
						if (fPressed)
						{
							return VisualStyleElement.Header.Item.Pressed;
						}
						else
						{
							if (fHot)
							{
								return VisualStyleElement.Header.Item.Hot;
							}
							else
							{
								return VisualStyleElement.Header.Item.Normal;
							}
						} //	if (fPressed)
					} //	if (!fEnabled)
				} //	if (fFirst && VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.ItemLeft.Normal))
			} //	private static VisualStyleElement GetBackgroundElement_ThemedSystemHeader(bool fFirst, bool fLast, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Measures with the pressed Item part whatever the real state, then widens the theme's
			/// extent by the adjustment offset and padding, undoing what
			/// GetBackgroundContent_ThemedSystemHeader subtracts. With the default offset 0, 0 and
			/// padding 2, 3, the theme extent grows by 2 in width and 3 in height.
			/// </summary>
			internal Rectangle GetBackgroundExtent_ThemedSystemHeader(Graphics g, Rectangle rArea)
			{
				VisualStyleElement Element = GetBackgroundElement_ThemedSystemHeader(false, false, true, true, false);
				VisualStyleRenderer Renderer = new VisualStyleRenderer(Element);
				Rectangle rContent = Renderer.GetBackgroundExtent(g, rArea);
				rContent.X -= m_ThemedHeaderAdjustmentLocation.X;
				rContent.Y -= m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Width += m_ThemedHeaderAdjustmentLocation.X;
				rContent.Width += m_ThemedHeaderAdjustmentSize.Width;
				rContent.Height += m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Height += m_ThemedHeaderAdjustmentSize.Height;
				return rContent;
			} //	internal Rectangle GetBackgroundExtent_ThemedSystemHeader(Graphics g, Rectangle rArea)
			
			/// <summary>
			/// The empty header area grows by 1 pixel on every side; for example, (10, 10, 50, 20)
			/// becomes (9, 9, 52, 22).
			/// </summary>
			internal Rectangle GetBackgroundExtent_ThemedSystemHeaderEmptyArea(Graphics g, Rectangle rArea)
			{
				rArea.Inflate(1, 1);
				return rArea;
			} //	internal Rectangle GetBackgroundExtent_ThemedSystemHeaderEmptyArea(Graphics g, Rectangle rArea)
			
			/// <summary>
			/// Bitmap header: 3 pixels of horizontal margin on each side and none vertically, then
			/// the same offset and padding reversal as the themed header. Example with defaults:
			/// (10, 10, 50, 20) inflates to (7, 10, 56, 20), then becomes (7, 10, 58, 23).
			/// </summary>
			internal Rectangle GetBackgroundExtent_ThemedAppearanceHeader(Graphics g, Rectangle rArea)
			{
				Rectangle rContent = rArea;
				rContent.Inflate(3, 0);
				
				rContent.X -= m_ThemedHeaderAdjustmentLocation.X;
				rContent.Y -= m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Width += m_ThemedHeaderAdjustmentLocation.X;
				rContent.Width += m_ThemedHeaderAdjustmentSize.Width;
				rContent.Height += m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Height += m_ThemedHeaderAdjustmentSize.Height;
				return rContent;
			} //	internal Rectangle GetBackgroundExtent_ThemedAppearanceHeader(Graphics g, Rectangle rArea)
			
			/// <summary>
			/// Same 1-pixel growth as the system empty area.
			/// </summary>
			internal Rectangle GetBackgroundExtent_ThemedAppearanceHeaderEmptyArea(Graphics g, Rectangle rArea)
			{
				rArea.Inflate(1, 1);
				return rArea;
			} //	internal Rectangle GetBackgroundExtent_ThemedAppearanceHeaderEmptyArea(Graphics g, Rectangle rArea)
			
			/// <summary>
			/// Shrinks an outer background rectangle to the space left for text. It uses the same
			/// style and sort resolution as GetBackgroundExtent, so the two stay paired. The
			/// NeverPressed styles call the shared helpers with pressed forced false, so their
			/// content never shifts. The arrow space is cut off after the border, matching the
			/// layout DrawBackgroundSortIndicator produces.
			/// </summary>
			internal Rectangle GetBackgroundContent(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			{
				if (SortPos == SortIndicatorPositionEnum.Default)
				{
					SortPos = FixSortIndicatorPosition(SortPos);
				}
				style = FixThemedStyle(style);
				
				switch(style)
				{
					// Default cannot reach here after FixThemedStyle, and any unlisted value is
					// treated as Clean: the whole area is content.
					case BackgroundAppearanceEnum.Default:
					case BackgroundAppearanceEnum.Clean:
					default:
					{
						rArea = GetBackgroundContent_Clean(style, SortPos, g, rArea, fFirst, fLast, fPressed, fHot);
						break;
					} //	case BackgroundAppearanceEnum.Default:
					
					case BackgroundAppearanceEnum.ButtonPlain:
					{
						rArea = GetBackgroundContent_ButtonPlain(style, SortPos, g, rArea, fFirst, fLast, fPressed, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ButtonPlain:
					
					case BackgroundAppearanceEnum.ButtonPlainNeverPressed:
					{
						rArea = GetBackgroundContent_ButtonPlain(style, SortPos, g, rArea, fFirst, fLast, false, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ButtonPlainNeverPressed:
					
					case BackgroundAppearanceEnum.ThemedSystemHeader:
					{
						rArea = GetBackgroundContent_ThemedSystemHeader(style, SortPos, g, rArea, fFirst, fLast, fPressed, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedSystemHeader:
					
					case BackgroundAppearanceEnum.ThemedSystemHeaderEmptyArea:
					{
						rArea = GetBackgroundContent_ThemedSystemHeaderEmptyArea(style, SortPos, g, rArea, fFirst, fLast, fPressed, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedSystemHeaderEmptyArea:
					
					case BackgroundAppearanceEnum.ThemedSystemHeaderNeverPressed:
					{
						rArea = GetBackgroundContent_ThemedSystemHeader(style, SortPos, g, rArea, fFirst, fLast, false, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedSystemHeaderNeverPressed:
					
					case BackgroundAppearanceEnum.ThemedAppearanceHeader:
					{
						rArea = GetBackgroundContent_ThemedAppearanceHeader(style, SortPos, g, rArea, fFirst, fLast, fPressed, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedAppearanceHeader:
					
					case BackgroundAppearanceEnum.ThemedAppearanceHeaderEmptyArea:
					{
						rArea = GetBackgroundContent_ThemedAppearanceHeaderEmptyArea(style, SortPos, g, rArea, fFirst, fLast, fPressed, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedAppearanceHeaderEmptyArea:
					
					case BackgroundAppearanceEnum.ThemedAppearanceHeaderNeverPressed:
					{
						rArea = GetBackgroundContent_ThemedAppearanceHeader(style, SortPos, g, rArea, fFirst, fLast, false, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedAppearanceHeaderNeverPressed:
					
				} //	switch(style)
				
				// Above: a top strip of the arrow's height is reserved, and content starts below
				// it.
				if (SortPos == SortIndicatorPositionEnum.Above)
				{
					Size sSortIndicator = GetSortIndicatorSize(g);
					rArea.Y += sSortIndicator.Height;
					rArea.Height -= sSortIndicator.Height;
				}
				else
				if (SortPos == SortIndicatorPositionEnum.Side)
				{
					Size sSortIndicator = GetSortIndicatorSize(g);
					rArea.Width -= (m_SortIndicatorGap + sSortIndicator.Width + m_SortIndicatorGap);
				}
				return rArea;
			} //	internal Rectangle GetBackgroundContent(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			
			/// <summary>
			/// Clean has no border, so the whole area is content.
			/// </summary>
			private Rectangle GetBackgroundContent_Clean(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			{
				return rArea;
			} //	private Rectangle GetBackgroundContent_Clean(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			
			/// <summary>
			/// Returns the inner area after the 2-pixel border. When pressed, the left edge moves 1
			/// pixel right while the right edge stays, matching the shift
			/// DrawBackground_ButtonPlain applies.
			/// </summary>
			private Rectangle GetBackgroundContent_ButtonPlain(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			{
				rArea.Inflate(-2, -2);
				if (fPressed)
				{
					rArea.X += 1;
					rArea.Width -= 1;
				}
				return rArea;
			} //	private Rectangle GetBackgroundContent_ButtonPlain(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			
			/// <summary>
			/// Asks the theme for the content rectangle of the actual header part (first, last,
			/// pressed, hot), then applies the adjustment offset and padding and the 1-pixel
			/// pressed shift. With defaults, an unpressed theme content of (5, 3, 90, 18) becomes
			/// (5, 3, 88, 15).
			/// </summary>
			private Rectangle GetBackgroundContent_ThemedSystemHeader(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			{
				VisualStyleElement Element = GetBackgroundElement_ThemedSystemHeader(fFirst, fLast, true, fPressed, fHot);
				VisualStyleRenderer Renderer = new VisualStyleRenderer(Element);
				Rectangle rContent = Renderer.GetBackgroundContentRectangle(g, rArea);
				rContent.X += m_ThemedHeaderAdjustmentLocation.X;
				rContent.Y += m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Width -= m_ThemedHeaderAdjustmentLocation.X;
				rContent.Width -= m_ThemedHeaderAdjustmentSize.Width;
				rContent.Height -= m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Height -= m_ThemedHeaderAdjustmentSize.Height;
				if (fPressed)
				{
					rContent.X += 1;
					rContent.Width -= 1;
				}
				return rContent;
			} //	private Rectangle GetBackgroundContent_ThemedSystemHeader(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			
			/// <summary>
			/// Nothing inside an empty header area holds content, so the rectangle is passed back
			/// unchanged.
			/// </summary>
			private Rectangle GetBackgroundContent_ThemedSystemHeaderEmptyArea(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			{
				return rArea;
			} //	private Rectangle GetBackgroundContent_ThemedSystemHeaderEmptyArea(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			
			/// <summary>
			/// Mirror of GetBackgroundExtent_ThemedAppearanceHeader: 3 pixels off each side, then
			/// the offset and padding, then the pressed shift. Example with defaults: (7, 10, 58,
			/// 23) becomes (10, 10, 52, 23), then (10, 10, 50, 20), the rectangle the extent
			/// started from.
			/// </summary>
			private Rectangle GetBackgroundContent_ThemedAppearanceHeader(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			{
				Rectangle rContent = rArea;
				rContent.Inflate(-3, 0);
				
				rContent.X += m_ThemedHeaderAdjustmentLocation.X;
				rContent.Y += m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Width -= m_ThemedHeaderAdjustmentLocation.X;
				rContent.Width -= m_ThemedHeaderAdjustmentSize.Width;
				rContent.Height -= m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Height -= m_ThemedHeaderAdjustmentSize.Height;
				if (fPressed)
				{
					rContent.X += 1;
					rContent.Width -= 1;
				}
				return rContent;
			} //	private Rectangle GetBackgroundContent_ThemedAppearanceHeader(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			
			/// <summary>
			/// Returns the empty area as it is.
			/// </summary>
			private Rectangle GetBackgroundContent_ThemedAppearanceHeaderEmptyArea(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			{
				return rArea;
			} //	private Rectangle GetBackgroundContent_ThemedAppearanceHeaderEmptyArea(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fFirst, bool fLast, bool fPressed, bool fHot)
			
			/// <summary>
			/// Paints a complete cell background. The style's border and fill come first; the sort
			/// arrow is then placed inside the content rectangle that first step returns, so the
			/// arrow sits within the border. The result is the area left for text after both steps.
			/// </summary>
			internal Rectangle DrawBackground(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot, SortStatusEnum SortStatus)
			{
				rArea = DrawBackgroundOnly(style, g, rArea, usage, fFirst, fLast, bgColor, bgColorEnd, fEnabled, fPressed, fHot);
				rArea = DrawBackgroundSortIndicator(SortPos, g, rArea, fEnabled, fHot, SortStatus);
				
				return rArea;
			} //	internal Rectangle DrawBackground(BackgroundAppearanceEnum style, SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot, SortStatusEnum SortStatus)
			
			/// <summary>
			/// Draws only the style's border and fill and returns the content rectangle, for
			/// callers that place the sort arrow themselves with DrawBackgroundSortIndicator.
			/// Empty-area and NeverPressed styles are drawn with pressed forced false.
			/// </summary>
			internal Rectangle DrawBackgroundOnly(BackgroundAppearanceEnum style, Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			{
				style = FixThemedStyle(style);
				
				switch(style)
				{
					// Unlisted values are treated like Clean and only fill the color.
					case BackgroundAppearanceEnum.Default:
					case BackgroundAppearanceEnum.Clean:
					default:
					{
						rArea = DrawBackground_Clean(g, rArea, usage, fFirst, fLast, bgColor, bgColorEnd, fEnabled, fPressed, fHot);
						break;
					} //	case BackgroundAppearanceEnum.Default:
					
					case BackgroundAppearanceEnum.ButtonPlain:
					{
						rArea = DrawBackground_ButtonPlain(g, rArea, usage, fFirst, fLast, bgColor, bgColorEnd, fEnabled, fPressed, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ButtonPlain:
					
					case BackgroundAppearanceEnum.ButtonPlainNeverPressed:
					{
						rArea = DrawBackground_ButtonPlain(g, rArea, usage, fFirst, fLast, bgColor, bgColorEnd, fEnabled, false, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ButtonPlainNeverPressed:
					
					case BackgroundAppearanceEnum.ThemedSystemHeader:
					{
						rArea = DrawBackground_ThemedSystemHeader(g, rArea, usage, fFirst, fLast, bgColor, bgColorEnd, fEnabled, fPressed, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedSystemHeader:
					
					case BackgroundAppearanceEnum.ThemedSystemHeaderEmptyArea:
					{
						rArea = DrawBackground_ThemedSystemHeaderEmptyArea(g, rArea, usage, fFirst, fLast, bgColor, bgColorEnd, fEnabled, false, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedSystemHeaderEmptyArea:

					case BackgroundAppearanceEnum.ThemedSystemHeaderNeverPressed:
					{
						rArea = DrawBackground_ThemedSystemHeader(g, rArea, usage, fFirst, fLast, bgColor, bgColorEnd, fEnabled, false, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedSystemHeaderNeverPressed:
					
					case BackgroundAppearanceEnum.ThemedAppearanceHeader:
					{
						rArea = DrawBackground_ThemedAppearanceHeader(g, rArea, usage, fFirst, fLast, bgColor, bgColorEnd, fEnabled, fPressed, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedAppearanceHeader:
					
					case BackgroundAppearanceEnum.ThemedAppearanceHeaderEmptyArea:
					{
						rArea = DrawBackground_ThemedAppearanceHeaderEmptyArea(g, rArea, usage, fFirst, fLast, bgColor, bgColorEnd, fEnabled, false, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedAppearanceHeaderEmptyArea:
					
					case BackgroundAppearanceEnum.ThemedAppearanceHeaderNeverPressed:
					{
						rArea = DrawBackground_ThemedAppearanceHeader(g, rArea, usage, fFirst, fLast, bgColor, bgColorEnd, fEnabled, false, fHot);
						break;
					} //	case BackgroundAppearanceEnum.ThemedAppearanceHeaderNeverPressed:
					
				} //	switch(style)
				
				return rArea;
			} //	internal Rectangle DrawBackgroundOnly(BackgroundAppearanceEnum style, Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Draws the arrow within a content rectangle and returns what is left, using the same
			/// geometry as GetBackgroundContent. Space is reserved even when SortStatus is
			/// Unspecified: DrawSortIndicator then draws nothing, but this method still trims, so a
			/// column keeps the same layout whether or not it is sorted.
			/// </summary>
			internal Rectangle DrawBackgroundSortIndicator(SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fEnabled, bool fHot, SortStatusEnum SortStatus)
			{
				if (SortPos == SortIndicatorPositionEnum.Default)
				{
					SortPos = FixSortIndicatorPosition(SortPos);
				}
				if (SortPos == SortIndicatorPositionEnum.Above)
				{
					Size sSortIndicator = GetSortIndicatorSize(g);
					// Centered horizontally at the top. Integer division puts an odd leftover
					// pixel on the right: width 60 and a 9-pixel arrow give X + 25.
					Point ptSortIndicator = new Point(rArea.X + ((rArea.Width - sSortIndicator.Width) / 2), rArea.Y);
					DrawSortIndicator(g, ptSortIndicator, SortStatus, fEnabled, fHot);
					rArea.Y += sSortIndicator.Height;
					rArea.Height -= sSortIndicator.Height;
				}
				else
				if (SortPos == SortIndicatorPositionEnum.Side)
				{
					Size sSortIndicator = GetSortIndicatorSize(g);
					// Right-aligned one gap in from the right edge and centered vertically: Right
					// 100, gap 5 and width 9 give X 86.
					Point ptSortIndicator = new Point(rArea.Right - m_SortIndicatorGap - sSortIndicator.Width, rArea.Y + ((rArea.Height - sSortIndicator.Height) / 2));
					DrawSortIndicator(g, ptSortIndicator, SortStatus, fEnabled, fHot);
					// The width is trimmed by gap + arrow + gap from the right, the same as
					// GetBackgroundContent, so the two Side paths give the same content rectangle.
					rArea.Width -= (m_SortIndicatorGap + sSortIndicator.Width + m_SortIndicatorGap);
				}
				return rArea;
			} //	internal Rectangle DrawBackgroundSortIndicator(SortIndicatorPositionEnum SortPos, Graphics g, Rectangle rArea, bool fEnabled, bool fHot, SortStatusEnum SortStatus)

			/// <summary>
			/// Chooses where a Default sort arrow goes from the running OS: Above on the Windows NT
			/// family from major version 6 on, and Side elsewhere. The argument is not read; every
			/// caller in this class passes only Default. The check runs on every call.
			/// </summary>
			private SortIndicatorPositionEnum FixSortIndicatorPosition(SortIndicatorPositionEnum SortIndicatorPosition)
			{
				if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6 && Environment.OSVersion.Version.Minor >= 0)
				{
					return SortIndicatorPositionEnum.Above;
				}
				else
				{
					return SortIndicatorPositionEnum.Side;
				}
			} //	private SortIndicatorPositionEnum FixSortIndicatorPosition(SortIndicatorPositionEnum SortIndicatorPosition)
			
			/// <summary>
			/// Returns the five button colors for a usage, used by ButtonPlain backgrounds. Any
			/// usage value not listed gets the item colors.
			/// </summary>
			private void GetColors(GadgetUsageEnum usage, out Color LightLight, out Color Light, out Color DarkDark, out Color Dark, out Color Face)
			{
				switch(usage)
				{
					case GadgetUsageEnum.itemUse:
					default:
					{
						LightLight = m_ItemButtonLightLightColor;
						Light = m_ItemButtonLightColor;
						DarkDark = m_ItemButtonDarkDarkColor;
						Dark = m_ItemButtonDarkColor;
						Face = m_ItemButtonFaceColor;
						break;
					} //	case GadgetUsageEnum.itemUse:
					
					case GadgetUsageEnum.headerUse:
					{
						LightLight = m_HeaderButtonLightLightColor;
						Light = m_HeaderButtonLightColor;
						DarkDark = m_HeaderButtonDarkDarkColor;
						Dark = m_HeaderButtonDarkColor;
						Face = m_HeaderButtonFaceColor;
						break;
					} //	case GadgetUsageEnum.headerUse:
					
					case GadgetUsageEnum.footerUse:
					{
						LightLight = m_FooterButtonLightLightColor;
						Light = m_FooterButtonLightColor;
						DarkDark = m_FooterButtonDarkDarkColor;
						Dark = m_FooterButtonDarkColor;
						Face = m_FooterButtonFaceColor;
						break;
					} //	case GadgetUsageEnum.footerUse:
					
					case GadgetUsageEnum.rowHeaderUse:
					{
						LightLight = m_RowHeaderButtonLightLightColor;
						Light = m_RowHeaderButtonLightColor;
						DarkDark = m_RowHeaderButtonDarkDarkColor;
						Dark = m_RowHeaderButtonDarkColor;
						Face = m_RowHeaderButtonFaceColor;
						break;
					} //	case GadgetUsageEnum.rowHeaderUse:
					
				} //	switch(usage)
			} //	private void GetColors(GadgetUsageEnum usage, out Color LightLight, out Color Light, out Color DarkDark, out Color Dark, out Color Face)
			
			/// <summary>
			/// Fills rArea with a solid or a gradient brush. Nothing is drawn when bgColor is
			/// empty; a solid brush is used when only bgColorEnd is empty; otherwise a linear
			/// gradient runs from bgColor to bgColorEnd in the direction set for this usage. The
			/// brush is disposed after the single fill.
			/// </summary>
			private void FillBackground(Graphics g, Rectangle rArea, GadgetUsageEnum usage, Color bgColor, Color bgColorEnd)
			{
				if (bgColor.IsEmpty)
				{
					return;
				}
				
				Brush b;
				if (bgColorEnd.IsEmpty)
				{
					b = new SolidBrush(bgColor);
				}
				else
				{
					LinearGradientMode LGM;
					switch(usage)
					{
						case GadgetUsageEnum.itemUse:
						default:
						{
							LGM = m_ItemLinearGradientMode;
							break;
						} //	case GadgetUsageEnum.itemUse:
						
						case GadgetUsageEnum.headerUse:
						{
							LGM = m_HeaderLinearGradientMode;
							break;
						} //	case GadgetUsageEnum.headerUse:
						
						case GadgetUsageEnum.footerUse:
						{
							LGM = m_FooterLinearGradientMode;
							break;
						} //	case GadgetUsageEnum.footerUse:
						
						case GadgetUsageEnum.rowHeaderUse:
						{
							LGM = m_RowHeaderLinearGradientMode;
							break;
						} //	case GadgetUsageEnum.rowHeaderUse:
						
					} //	switch(usage)
					
					// For gradients, both the brush bounds and the filled rectangle are widened
					// one pixel to the left; the solid path fills rArea exactly.
					rArea.X -= 1;
					rArea.Width += 1;
					b = new LinearGradientBrush(rArea, bgColor, bgColorEnd, LGM);
				} //	if (bgColorEnd.IsEmpty)
				
				g.FillRectangle(b, rArea);
				b.Dispose();
			} //	private void FillBackground(Graphics g, Rectangle rArea, GadgetUsageEnum usage, Color bgColor, Color bgColorEnd)
			
			/// <summary>
			/// FillBackground already ignores an empty bgColor, so this check only skips the call.
			/// The area is returned whole, since Clean has no border.
			/// </summary>
			private Rectangle DrawBackground_Clean(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			{
				if (!bgColor.IsEmpty)
				{
					FillBackground(g, rArea, usage, bgColor, bgColorEnd);
				}
				return rArea;
			} //	private Rectangle DrawBackground_Clean(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)

			/// <summary>
			/// Plain bordered background. The outline helper draws the border in the usage's
			/// colors, and the area 2 pixels in is filled with bgColor or its gradient. When
			/// bgColor is empty, the usage's face color is used, so the face is never left
			/// unfilled. The fill happens before the pressed shift and so covers the whole inner
			/// area.
			/// </summary>
			private Rectangle DrawBackground_ButtonPlain(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			{
				Color LightLight, Light, DarkDark, Dark, Face;
				GetColors(usage, out LightLight, out Light, out DarkDark, out Dark, out Face);
				HelperFunctions.DrawButtonOutline(g, rArea, LightLight, Light, DarkDark, Dark, Face, fPressed);
				rArea.Inflate(-2, -2);
				if (bgColor.IsEmpty)
				{
					FillBackground(g, rArea, usage, Face, Color.Empty);
				}
				else
				{
					FillBackground(g, rArea, usage, bgColor, bgColorEnd);
				}
				if (fPressed)
				{
					rArea.X += 1;
					rArea.Width -= 1;
				}
				return rArea;
			} //	private Rectangle DrawBackground_ButtonPlain(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Draws the themed header part for the real state, then returns the theme's content
			/// rectangle with the adjustment offset and padding applied.
			/// </summary>
			private Rectangle DrawBackground_ThemedSystemHeader(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			{
				VisualStyleElement Element = GetBackgroundElement_ThemedSystemHeader(fFirst, fLast, fEnabled, fPressed, fHot);
				VisualStyleRenderer Renderer = new VisualStyleRenderer(Element);
				Renderer.DrawBackground(g, rArea);
				Rectangle rContent = Renderer.GetBackgroundContentRectangle(g, rArea);
				rContent.X += m_ThemedHeaderAdjustmentLocation.X;
				rContent.Y += m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Width -= m_ThemedHeaderAdjustmentLocation.X;
				rContent.Width -= m_ThemedHeaderAdjustmentSize.Width;
				rContent.Height -= m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Height -= m_ThemedHeaderAdjustmentSize.Height;
				return rContent;
			} //	private Rectangle DrawBackground_ThemedSystemHeader(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// The empty area is drawn as if it were the last header item: ItemRight when the theme
			/// defines it, Item otherwise. It is always unpressed and never hot; only fEnabled is
			/// honored.
			/// </summary>
			private Rectangle DrawBackground_ThemedSystemHeaderEmptyArea(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			{
				VisualStyleElement Element = GetBackgroundElement_ThemedSystemHeader(false, true, fEnabled, false, false);
				VisualStyleRenderer Renderer = new VisualStyleRenderer(Element);
				Renderer.DrawBackground(g, rArea);
				Rectangle rContent = Renderer.GetBackgroundContentRectangle(g, rArea);
				rContent.X += m_ThemedHeaderAdjustmentLocation.X;
				rContent.Y += m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Width -= m_ThemedHeaderAdjustmentLocation.X;
				rContent.Width -= m_ThemedHeaderAdjustmentSize.Width;
				rContent.Height -= m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Height -= m_ThemedHeaderAdjustmentSize.Height;
				return rContent;
			} //	private Rectangle DrawBackground_ThemedSystemHeaderEmptyArea(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Bitmap header: disabled wins, then pressed, then hot, and otherwise the normal
			/// image. The image is drawn with 5-pixel corners kept and its edges stretched, and the
			/// content is 3 pixels in on each side with the offset and padding applied.
			/// </summary>
			private Rectangle DrawBackground_ThemedAppearanceHeader(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			{
				Image imgDraw = m_Header;
				if (!fEnabled)
				{
					imgDraw = m_HeaderDis;
				}
				else
				{
					if (fPressed)
					{
						imgDraw = m_HeaderPressed;
					}
					else
					{
						if (fHot)
						{
							imgDraw = m_HeaderHot;
						} //	if (fHot)
					} //	if (fPressed)
				} //	if (!fEnabled)
				DrawThemedImage(g, rArea, imgDraw, new Size(5, 5));
				
				Rectangle rContent = rArea;
				rContent.Inflate(-3, 0);
				
				rContent.X += m_ThemedHeaderAdjustmentLocation.X;
				rContent.Y += m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Width -= m_ThemedHeaderAdjustmentLocation.X;
				rContent.Width -= m_ThemedHeaderAdjustmentSize.Width;
				rContent.Height -= m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Height -= m_ThemedHeaderAdjustmentSize.Height;
				return rContent;
			} //	private Rectangle DrawBackground_ThemedAppearanceHeader(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// The empty-area bitmap is drawn regardless of state, with the same content margins as
			/// a header cell.
			/// </summary>
			private Rectangle DrawBackground_ThemedAppearanceHeaderEmptyArea(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			{
				DrawThemedImage(g, rArea, m_HeaderEmpty, new Size(5, 5));
				
				Rectangle rContent = rArea;
				rContent.Inflate(-3, 0);
				
				rContent.X += m_ThemedHeaderAdjustmentLocation.X;
				rContent.Y += m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Width -= m_ThemedHeaderAdjustmentLocation.X;
				rContent.Width -= m_ThemedHeaderAdjustmentSize.Width;
				rContent.Height -= m_ThemedHeaderAdjustmentLocation.Y;
				rContent.Height -= m_ThemedHeaderAdjustmentSize.Height;
				return rContent;
			} //	private Rectangle DrawBackground_ThemedAppearanceHeaderEmptyArea(Graphics g, Rectangle rArea, GadgetUsageEnum usage, bool fFirst, bool fLast, Color bgColor, Color bgColorEnd, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Glyph size for the current checkbox appearance: the unchecked bitmap's size for
			/// ThemedAppearance, the theme's glyph size for ThemedSystem, and a fixed 13 by 13 for
			/// anything else, such as System or Plain.
			/// </summary>
			internal Size GetCheckBoxSize(System.Drawing.Graphics g)
			{
				GadgetAppearanceEnum Appearance = FixThemedStyle(m_CheckBoxAppearance);
				switch(Appearance)
				{
					case GadgetAppearanceEnum.ThemedAppearance:
					{
						return m_CheckBoxUnchecked.Size;
					} //	case GadgetAppearanceEnum.ThemedAppearance:
					
					case GadgetAppearanceEnum.ThemedSystem:
					{
						return CheckBoxRenderer.GetGlyphSize(g, System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
					} //	case GadgetAppearanceEnum.ThemedSystem:
					
					default:
					{
						return new Size(13, 13);
					} //	default:
					
				} //	switch(Appearance)
			} //	internal Size GetCheckBoxSize(System.Drawing.Graphics g)
			
			/// <summary>
			/// Draws a checkbox glyph with its top-left corner at pt. The appearance is resolved
			/// against the theme state on each call, so size and drawing agree as long as that
			/// state does not change between the two calls.
			/// </summary>
			internal void DrawCheckBox(System.Drawing.Graphics g, Point pt, CheckBoxStateEnum state, bool fEnabled, bool fHot)
			{
				GadgetAppearanceEnum Appearance = FixThemedStyle(m_CheckBoxAppearance);
				switch(Appearance)
				{
					case GadgetAppearanceEnum.ThemedAppearance:
					{
						DrawCheckBox_ThemedAppearance(g, pt, state, fEnabled, fHot);
						break;
					} //	case GadgetAppearanceEnum.ThemedAppearance:
					
					case GadgetAppearanceEnum.ThemedSystem:
					{
						DrawCheckBox_ThemedSystem(g, pt, state, fEnabled, fHot);
						break;
					} //	case GadgetAppearanceEnum.ThemedSystem:
					
					default:
					{
						DrawCheckBox_Plain(g, pt, state, fEnabled, fHot);
						break;
					} //	default:
					
				} //	switch(Appearance)
			} //	internal void DrawCheckBox(System.Drawing.Graphics g, Point pt, CheckBoxStateEnum state, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Picks the bitmap for the state and the enabled and hot flags. Disabled takes the
			/// disabled image whatever the hot flag; any state value not listed is drawn as
			/// Checked.
			/// </summary>
			private void DrawCheckBox_ThemedAppearance(System.Drawing.Graphics g, Point pt, CheckBoxStateEnum state, bool fEnabled, bool fHot)
			{
				Image imgDraw = null;
				switch(state)
				{
					case CheckBoxStateEnum.Unchecked:
					{
						if (fEnabled)
						{
							imgDraw = fHot ? m_CheckBoxUncheckedHot : m_CheckBoxUnchecked;
						}
						else
						{
							imgDraw = m_CheckBoxUncheckedDis;
						} //	if (fEnabled)
						
						break;
					} //	case CheckBoxStateEnum.Unchecked:
					
					case CheckBoxStateEnum.Checked:
					default:
					{
						if (fEnabled)
						{
							imgDraw = fHot ? m_CheckBoxCheckedHot : m_CheckBoxChecked;
						}
						else
						{
							imgDraw = m_CheckBoxCheckedDis;
						} //	if (fEnabled)
						break;
					} //	case CheckBoxStateEnum.Checked:
					
					case CheckBoxStateEnum.Indeterminate:
					{
						if (fEnabled)
						{
							imgDraw = fHot ? m_CheckBoxMixedHot : m_CheckBoxMixed;
						}
						else
						{
							imgDraw = m_CheckBoxMixedDis;
						} //	if (fEnabled)
						break;
					} //	case CheckBoxStateEnum.Indeterminate:
					
				} //	switch(state)
				
				// Drawn unscaled at pt; GetCheckBoxSize reports the unchecked bitmap's size for
				// this appearance.
				g.DrawImageUnscaled(imgDraw, pt);
			} //	private void DrawCheckBox_ThemedAppearance(System.Drawing.Graphics g, Point pt, CheckBoxStateEnum state, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Maps the state to the renderer's CheckBoxState: disabled overrides hot, and unlisted
			/// states draw as checked.
			/// </summary>
			private void DrawCheckBox_ThemedSystem(System.Drawing.Graphics g, Point pt, CheckBoxStateEnum state, bool fEnabled, bool fHot)
			{
				CheckBoxState style;
				switch(state)
				{
					case CheckBoxStateEnum.Unchecked:
					{
						if (fEnabled)
						{
							style = fHot ? CheckBoxState.UncheckedHot : CheckBoxState.UncheckedNormal;
						}
						else
						{
							style = CheckBoxState.UncheckedDisabled;
						} //	if (fEnabled)
						
						break;
					} //	case CheckBoxStateEnum.Unchecked:
					
					case CheckBoxStateEnum.Checked:
					default:
					{
						if (fEnabled)
						{
							style = fHot ? CheckBoxState.CheckedHot : CheckBoxState.CheckedNormal;
						}
						else
						{
							style = CheckBoxState.CheckedDisabled;
						} //	if (fEnabled)
						break;
					} //	case CheckBoxStateEnum.Checked:
					
					case CheckBoxStateEnum.Indeterminate:
					{
						if (fEnabled)
						{
							style = fHot ? CheckBoxState.MixedHot : CheckBoxState.MixedNormal;
						}
						else
						{
							style = CheckBoxState.MixedDisabled;
						} //	if (fEnabled)
						break;
					} //	case CheckBoxStateEnum.Indeterminate:
					
				} //	switch(state)
				
				CheckBoxRenderer.DrawCheckBox(g, pt, style);
			} //	private void DrawCheckBox_ThemedSystem(System.Drawing.Graphics g, Point pt, CheckBoxStateEnum state, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Classic ControlPaint checkbox in the size GetCheckBoxSize gives; that resolves the
			/// same appearance that led here, so it is 13 by 13. fHot has no effect. An
			/// indeterminate box is drawn with DrawMixedCheckBox using the Checked flag, combined
			/// with Inactive when disabled.
			/// </summary>
			private void DrawCheckBox_Plain(System.Drawing.Graphics g, Point pt, CheckBoxStateEnum state, bool fEnabled, bool fHot)
			{
				ButtonState plainstate;
				switch(state)
				{
				case CheckBoxStateEnum.Unchecked:
					{
						if (fEnabled)
						{
							plainstate = ButtonState.Normal;
						}
						else
						{
							plainstate = ButtonState.Inactive;
						} //		if (fEnabled)
						
						ControlPaint.DrawCheckBox(g, new Rectangle(pt, GetCheckBoxSize(g)), plainstate);
						break;
					} //	case CheckBoxStateEnum.Unchecked:
					
					case CheckBoxStateEnum.Checked:
					default:
					{
						if (fEnabled)
						{
							plainstate = ButtonState.Checked;
						}
						else
						{
							plainstate = ButtonState.Checked | ButtonState.Inactive;
						} //		if (fEnabled)
						
						ControlPaint.DrawCheckBox(g, new Rectangle(pt, GetCheckBoxSize(g)), plainstate);
						break;
					} //	case CheckBoxStateEnum.Checked:
					
					case CheckBoxStateEnum.Indeterminate:
					{
						if (fEnabled)
						{
							plainstate = ButtonState.Checked;
						}
						else
						{
							plainstate = ButtonState.Checked | ButtonState.Inactive;
						} //		if (fEnabled)
						
						ControlPaint.DrawMixedCheckBox(g, new Rectangle(pt, GetCheckBoxSize(g)), plainstate);
						break;
					} //	case CheckBoxStateEnum.Indeterminate:
					
				} //	switch(state)
			} //	private void DrawCheckBox_Plain(System.Drawing.Graphics g, Point pt, CheckBoxStateEnum state, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Same rules as GetCheckBoxSize, using the radiobutton appearance and bitmaps.
			/// </summary>
			internal Size GetRadioButtonSize(System.Drawing.Graphics g)
			{
				GadgetAppearanceEnum Appearance = FixThemedStyle(m_RadioButtonAppearance);
				switch(Appearance)
				{
					case GadgetAppearanceEnum.ThemedAppearance:
					{
						return m_RadioButtonUnchecked.Size;
					} //	case GadgetAppearanceEnum.ThemedAppearance:
					
					case GadgetAppearanceEnum.ThemedSystem:
					{
						return RadioButtonRenderer.GetGlyphSize(g, System.Windows.Forms.VisualStyles.RadioButtonState.CheckedNormal);
					} //	case GadgetAppearanceEnum.ThemedSystem:
					
					default:
					{
						return new Size(13, 13);
					} //	default:
					
				} //	switch(Appearance)
			} //	internal Size GetRadioButtonSize(System.Drawing.Graphics g)
			
			/// <summary>
			/// Draws a radiobutton glyph at pt, dispatched like DrawCheckBox; radiobuttons have no
			/// indeterminate state.
			/// </summary>
			internal void DrawRadioButton(System.Drawing.Graphics g, Point pt, RadioButtonStateEnum state, bool fEnabled, bool fHot)
			{
				GadgetAppearanceEnum Appearance = FixThemedStyle(m_RadioButtonAppearance);
				switch(Appearance)
				{
					case GadgetAppearanceEnum.ThemedAppearance:
					{
						DrawRadioButton_ThemedAppearance(g, pt, state, fEnabled, fHot);
						break;
					} //	case GadgetAppearanceEnum.ThemedAppearance:
					
					case GadgetAppearanceEnum.ThemedSystem:
					{
						DrawRadioButton_ThemedSystem(g, pt, state, fEnabled, fHot);
						break;
					} //	case GadgetAppearanceEnum.ThemedSystem:
					
					default:
					{
						DrawRadioButton_Plain(g, pt, state, fEnabled, fHot);
						break;
					} //	default:
					
				} //	switch(Appearance)
			} //	internal void DrawRadioButton(System.Drawing.Graphics g, Point pt, RadioButtonStateEnum state, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Chooses the radiobutton bitmap: hot or normal when enabled, disabled otherwise.
			/// Unlisted states draw as Checked.
			/// </summary>
			private void DrawRadioButton_ThemedAppearance(System.Drawing.Graphics g, Point pt, RadioButtonStateEnum state, bool fEnabled, bool fHot)
			{
				Image imgDraw = null;
				switch(state)
				{
					case RadioButtonStateEnum.Unchecked:
					{
						if (fEnabled)
						{
							imgDraw = fHot ? m_RadioButtonUncheckedHot : m_RadioButtonUnchecked;
						}
						else
						{
							imgDraw = m_RadioButtonUncheckedDis;
						} //	if (fEnabled)
						
						break;
					} //	case RadioButtonStateEnum.Unchecked:
					
					case RadioButtonStateEnum.Checked:
					default:
					{
						if (fEnabled)
						{
							imgDraw = fHot ? m_RadioButtonCheckedHot : m_RadioButtonChecked;
						}
						else
						{
							imgDraw = m_RadioButtonCheckedDis;
						} //	if (fEnabled)
						break;
					} //	case RadioButtonStateEnum.Checked:
					
				} //	switch(state)
				
				g.DrawImageUnscaled(imgDraw, pt);
			} //	private void DrawRadioButton_ThemedAppearance(System.Drawing.Graphics g, Point pt, RadioButtonStateEnum state, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Maps to RadioButtonState with the same precedence as the checkbox: disabled first,
			/// then hot.
			/// </summary>
			private void DrawRadioButton_ThemedSystem(System.Drawing.Graphics g, Point pt, RadioButtonStateEnum state, bool fEnabled, bool fHot)
			{
				System.Windows.Forms.VisualStyles.RadioButtonState style;
				switch(state)
				{
					case RadioButtonStateEnum.Unchecked:
					{
						if (fEnabled)
						{
							style = fHot ? System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedHot : System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedNormal;
						}
						else
						{
							style = System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedDisabled;
						} //	if (fEnabled)
						
						break;
					} //	case RadioButtonStateEnum.Unchecked:
					
					case RadioButtonStateEnum.Checked:
					default:
					{
						if (fEnabled)
						{
							style = fHot ? System.Windows.Forms.VisualStyles.RadioButtonState.CheckedHot : System.Windows.Forms.VisualStyles.RadioButtonState.CheckedNormal;
						}
						else
						{
							style = System.Windows.Forms.VisualStyles.RadioButtonState.CheckedDisabled;
						} //	if (fEnabled)
						break;
					} //	case RadioButtonStateEnum.Checked:
					
				} //	switch(state)
				
				RadioButtonRenderer.DrawRadioButton(g, pt, style);
			} //	private void DrawRadioButton_ThemedSystem(System.Drawing.Graphics g, Point pt, RadioButtonStateEnum state, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Classic radiobutton via ControlPaint. The state flags are built first and drawn once
			/// in the 13 by 13 size that GetRadioButtonSize returns for this path; hot is ignored.
			/// </summary>
			private void DrawRadioButton_Plain(System.Drawing.Graphics g, Point pt, RadioButtonStateEnum state, bool fEnabled, bool fHot)
			{
				ButtonState plainstate;
				switch(state)
				{
					case RadioButtonStateEnum.Unchecked:
					{
						if (fEnabled)
						{
							plainstate = ButtonState.Normal;
						}
						else
						{
							plainstate = ButtonState.Inactive;
						} //		if (fEnabled)
						
						break;
					} //	case RadioButtonStateEnum.Unchecked:
					
					case RadioButtonStateEnum.Checked:
					default:
					{
						if (fEnabled)
						{
							plainstate = ButtonState.Checked;
						}
						else
						{
							plainstate = ButtonState.Checked | ButtonState.Inactive;
						} //		if (fEnabled)
						break;
					} //	case RadioButtonStateEnum.Checked:
					
				} //	switch(state)
				
				ControlPaint.DrawRadioButton(g, new Rectangle(pt, GetRadioButtonSize(g)), plainstate);
			} //	private void DrawRadioButton_Plain(System.Drawing.Graphics g, Point pt, RadioButtonStateEnum state, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Size of a drop-down button. Every appearance returns the system vertical scroll bar
			/// width by the horizontal scroll bar height, so neither the Default substitution nor
			/// theme resolution changes the result.
			/// </summary>
			internal Size GetDropDownButtonSize(System.Drawing.Graphics g, GadgetAppearanceEnum Appearance)
			{
				if (Appearance == GadgetAppearanceEnum.Default)
				{
					Appearance = DropDownButtonAppearanceDefault;
				}
				
				Appearance = FixThemedStyle(Appearance);
				switch(Appearance)
				{
					case GadgetAppearanceEnum.ThemedAppearance:
					{
						return new Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight);
					} //	case GadgetAppearanceEnum.ThemedAppearance:
					
					case GadgetAppearanceEnum.ThemedSystem:
					{
						return new Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight);
					} //	case GadgetAppearanceEnum.ThemedSystem:
					
					default:
					{
						return new Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight);
					} //	default:
					
				} //	switch(Appearance)
			} //	internal Size GetDropDownButtonSize(System.Drawing.Graphics g, GadgetAppearanceEnum Appearance)

			/// <summary>
			/// Draws a drop-down button filling rPart. Default is replaced by
			/// DropDownButtonAppearanceDefault before theme resolution, so a per-cell appearance
			/// can still override the control-wide setting.
			/// </summary>
			internal void DrawDropDownButton(System.Drawing.Graphics g, Rectangle rPart, GadgetAppearanceEnum Appearance, bool fPressed, bool fEnabled, bool fHot)
			{
				if (Appearance == GadgetAppearanceEnum.Default)
				{
					Appearance = DropDownButtonAppearanceDefault;
				}
				
				Appearance = FixThemedStyle(Appearance);
				switch(Appearance)
				{
					case GadgetAppearanceEnum.ThemedAppearance:
					{
						DrawDropDownButton_ThemedAppearance(g, rPart, fPressed, fEnabled, fHot);
						break;
					} //	case GadgetAppearanceEnum.ThemedAppearance:
					
					case GadgetAppearanceEnum.ThemedSystem:
					{
						DrawDropDownButton_ThemedSystem(g, rPart, fPressed, fEnabled, fHot);
						break;
					} //	case GadgetAppearanceEnum.ThemedSystem:
					
					default:
					{
						DrawDropDownButton_Plain(g, rPart, fPressed, fEnabled, fHot);
						break;
					} //	default:
					
				} //	switch(Appearance)
			} //	internal void DrawDropDownButton(System.Drawing.Graphics g, Rectangle rPart, GadgetAppearanceEnum Appearance, bool fPressed, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Two layers: the state's button image stretched over rPart, then the state's arrow
			/// drawn from a point that centers it. Disabled overrides pressed, which overrides hot.
			/// Example: a 17 by 20 part and a 7 by 4 arrow put the arrow at X + 5, Y + 8.
			/// </summary>
			private void DrawDropDownButton_ThemedAppearance(System.Drawing.Graphics g, Rectangle rPart, bool fPressed, bool fEnabled, bool fHot)
			{
				Image imgButton = null;
				Image imgArrow = null;
				if (!fEnabled)
				{
					imgButton = m_DropDownButtonDis;
					imgArrow = m_DropDownArrowDis;
				}
				else
				if (fPressed)
				{
					imgButton = m_DropDownButtonPressed;
					imgArrow = m_DropDownArrowPressed;
				}
				else
				if (fHot)
				{
					imgButton = m_DropDownButtonHot;
					imgArrow = m_DropDownArrowHot;
				}
				else
				{
					imgButton = m_DropDownButton;
					imgArrow = m_DropDownArrow;
				} //	if (!fEnabled)
				
				g.DrawImage(imgButton, rPart);
				
				Point ptArrow = new Point();
				ptArrow.X = rPart.X + ((rPart.Width - imgArrow.Width) / 2);
				ptArrow.Y = rPart.Y + ((rPart.Height - imgArrow.Height) / 2);
				g.DrawImage(imgArrow, ptArrow);
			} //	private void DrawDropDownButton_ThemedAppearance(System.Drawing.Graphics g, Rectangle rPart, bool fPressed, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Maps the flags to ComboBoxState with the same precedence and lets ComboBoxRenderer
			/// draw the button. This path is reached only after FixThemedStyle has confirmed
			/// visual-style support, which ComboBoxRenderer needs.
			/// </summary>
			private void DrawDropDownButton_ThemedSystem(System.Drawing.Graphics g, Rectangle rPart, bool fPressed, bool fEnabled, bool fHot)
			{
				ComboBoxState state;
				if (!fEnabled)
				{
					state = ComboBoxState.Disabled;
				}
				else
				if (fPressed)
				{
					state = ComboBoxState.Pressed;
				}
				else
				if (fHot)
				{
					state = ComboBoxState.Hot;
				}
				else
				{
					state = ComboBoxState.Normal;
				} //	if (!fEnabled)
				
				ComboBoxRenderer.DrawDropDownButton(g, rPart, state);
			} //	private void DrawDropDownButton_ThemedSystem(System.Drawing.Graphics g, Rectangle rPart, bool fPressed, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Classic combo button: only pressed changes the look, enabled and hot are ignored,
			/// and nothing is drawn when rPart has no width or height.
			/// </summary>
			private void DrawDropDownButton_Plain(System.Drawing.Graphics g, Rectangle rPart, bool fPressed, bool fEnabled, bool fHot)
			{
				ButtonState state;
				if (fPressed)
				{
					state = ButtonState.Pushed;
				}
				else
				{
					state = ButtonState.Normal;
				} //	if (fPressed)
				
				if (rPart.Width > 0 && rPart.Height > 0)
				{
					ControlPaint.DrawComboButton(g, rPart, state);
				} //	if (rPart.Width > 0 && rPart.Height > 0)
			} //	private void DrawDropDownButton_Plain(System.Drawing.Graphics g, Rectangle rPart, bool fPressed, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Grows a button content rectangle to the outer rectangle the chosen appearance needs,
			/// the inverse of GetButtonContent. Default takes ButtonAppearanceDefault, and then the
			/// theme is resolved. Plain and System add 2 pixels all round plus one column,
			/// ThemedAppearance adds 3 pixels all round, and themed buttons ask the theme.
			/// </summary>
			internal Rectangle GetButtonExtent(System.Drawing.Graphics g, GadgetAppearanceEnum style, Rectangle rArea)
			{
				if (style == GadgetAppearanceEnum.Default)
				{
					style = ButtonAppearanceDefault;
				}
				
				style = FixThemedStyle(style);
				switch(style)
				{
					case GadgetAppearanceEnum.Plain:
					{
						return GetButtonExtent_Simple(g, rArea);
					} //	case GadgetAppearanceEnum.Plain:
					
					case GadgetAppearanceEnum.System:
					{
						return GetButtonExtent_System(g, rArea);
					} //	case GadgetAppearanceEnum.System:
					
					case GadgetAppearanceEnum.ThemedAppearance:
					{
						return GetButtonExtent_ThemedAppearance(g, rArea);
					} //	case GadgetAppearanceEnum.ThemedAppearance:
					
					default:
					{
						return GetButtonExtent_Themed(g, rArea);
					} //	default:
					
				} //	switch(style)
			} //	internal Rectangle GetButtonExtent(System.Drawing.Graphics g, GadgetAppearanceEnum style, Rectangle rArea)
			
			/// <summary>
			/// Same margins as the ButtonPlain background; the extra column covers the 1-pixel
			/// pressed shift. Content 40 by 16 becomes 45 by 20.
			/// </summary>
			private Rectangle GetButtonExtent_Simple(System.Drawing.Graphics g, Rectangle rArea)
			{
				rArea.Inflate(2, 2);
				rArea.Width += 1;
				return rArea;
			} //	private Rectangle GetButtonExtent_Simple(Graphics g, Rectangle rArea)
			
			/// <summary>
			/// Push-button theme part for the state: disabled first, then pressed, then hot, and
			/// normal otherwise.
			/// </summary>
			private static VisualStyleElement GetBackgroundElement_ButtonThemed(bool fEnabled, bool fPressed, bool fHot)
			{
				if (!fEnabled)
				{
					return VisualStyleElement.Button.PushButton.Disabled;
				}
				else
				{
					if (fPressed)
					{
						return VisualStyleElement.Button.PushButton.Pressed;
					}
					else
					{
						if (fHot)
						{
							return VisualStyleElement.Button.PushButton.Hot;
						}
						else
						{
							return VisualStyleElement.Button.PushButton.Normal;
						}
					} //	if (fPressed)
				} //	if (!fEnabled)
			} //	private static VisualStyleElement GetBackgroundElement_ButtonThemed(bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Measures with the pressed push-button part regardless of the real state, letting the
			/// theme add its borders and margins.
			/// </summary>
			private Rectangle GetButtonExtent_Themed(System.Drawing.Graphics g, Rectangle rArea)
			{
				VisualStyleElement Element = GetBackgroundElement_ButtonThemed(true, true, false);
				VisualStyleRenderer Renderer = new VisualStyleRenderer(Element);
				Rectangle rContent = Renderer.GetBackgroundExtent(g, rArea);
				return rContent;
			} //	private Rectangle GetButtonExtent_Themed(Graphics g, Rectangle rArea)
			
			/// <summary>
			/// Matches the 3-pixel inset used by DrawButton_ThemedAppearance and
			/// GetButtonContent_ThemedAppearance.
			/// </summary>
			private Rectangle GetButtonExtent_ThemedAppearance(System.Drawing.Graphics g, Rectangle rArea)
			{
				rArea.Inflate(3, 3);
				return rArea;
			} //	private Rectangle GetButtonExtent_ThemedAppearance(Graphics g, Rectangle rArea)
			
			/// <summary>
			/// Same margins as Plain; DrawButton_System insets its content by the same 2 pixels.
			/// </summary>
			private Rectangle GetButtonExtent_System(System.Drawing.Graphics g, Rectangle rArea)
			{
				rArea.Inflate(2, 2);
				rArea.Width += 1;
				return rArea;
			} //	private Rectangle GetButtonExtent_System(Graphics g, Rectangle rArea)
			
			/// <summary>
			/// Returns the content rectangle a button of this appearance would leave inside rArea,
			/// without drawing, using the same resolution and insets as DrawButton.
			/// </summary>
			internal Rectangle GetButtonContent(GadgetAppearanceEnum style, System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			{
				if (style == GadgetAppearanceEnum.Default)
				{
					style = ButtonAppearanceDefault;
				}
				
				style = FixThemedStyle(style);
				switch(style)
				{
					case GadgetAppearanceEnum.Plain:
					{
						return GetButtonContent_Simple(style, g, rArea, fEnabled, fPressed, fHot);
					} //	case GadgetAppearanceEnum.Plain:
					
					case GadgetAppearanceEnum.System:
					{
						return GetButtonContent_System(style, g, rArea, fEnabled, fPressed, fHot);
					} //	case GadgetAppearanceEnum.System:
					
					case GadgetAppearanceEnum.ThemedAppearance:
					{
						return GetButtonContent_ThemedAppearance(style, g, rArea, fEnabled, fPressed, fHot);
					} //	case GadgetAppearanceEnum.ThemedAppearance:
					
					default:
					{
						return GetButtonContent_Themed(style, g, rArea, fEnabled, fPressed, fHot);
					} //	default:
					
				} //	switch(style)
			} //	internal Rectangle GetButtonContent(GadgetAppearanceEnum style, System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// 2-pixel border, plus the 1-pixel pressed shift to the right.
			/// </summary>
			private Rectangle GetButtonContent_Simple(GadgetAppearanceEnum style, System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			{
				rArea.Inflate(-2, -2);
				if (fPressed)
				{
					rArea.X += 1;
					rArea.Width -= 1;
				}
				return rArea;
			} //	private Rectangle GetButtonContent_Simple(GadgetAppearanceEnum style, System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Same inset as Plain, so System and Plain buttons lay out their text identically.
			/// </summary>
			private Rectangle GetButtonContent_System(GadgetAppearanceEnum style, System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			{
				rArea.Inflate(-2, -2);
				if (fPressed)
				{
					rArea.X += 1;
					rArea.Width -= 1;
				}
				return rArea;
			} //	private Rectangle GetButtonContent_System(GadgetAppearanceEnum style, System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// 3-pixel inset on every side, with no pressed shift.
			/// </summary>
			private Rectangle GetButtonContent_ThemedAppearance(GadgetAppearanceEnum style, System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			{
				rArea.Inflate(-3, -3);
				return rArea;
			} //	private Rectangle GetButtonContent_ThemedAppearance(GadgetAppearanceEnum style, System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Uses the theme's content rectangle for the push-button part of the actual state.
			/// </summary>
			private Rectangle GetButtonContent_Themed(GadgetAppearanceEnum style, System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			{
				VisualStyleElement Element = GetBackgroundElement_ButtonThemed(fEnabled, fPressed, fHot);
				VisualStyleRenderer Renderer = new VisualStyleRenderer(Element);
				Rectangle rContent = Renderer.GetBackgroundContentRectangle(g, rArea);
				return rContent;
			} //	private Rectangle GetButtonContent_Themed(GadgetAppearanceEnum style, System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Draws a push button over rArea and returns the content rectangle for its label. For
			/// the same arguments, that rectangle equals what GetButtonContent returns.
			/// </summary>
			internal Rectangle DrawButton(GadgetAppearanceEnum style, System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			{
				if (style == GadgetAppearanceEnum.Default)
				{
					style = ButtonAppearanceDefault;
				}
				
				style = FixThemedStyle(style);
				switch(style)
				{
					case GadgetAppearanceEnum.Plain:
					{
						return DrawButton_Simple(g, rArea, fEnabled, fPressed, fHot);
					} //	case GadgetAppearanceEnum.Plain:
					
					case GadgetAppearanceEnum.System:
					{
						return DrawButton_System(g, rArea, fEnabled, fPressed, fHot);
					} //	case GadgetAppearanceEnum.System:
					
					case GadgetAppearanceEnum.ThemedAppearance:
					{
						return DrawButton_ThemedAppearance(g, rArea, fEnabled, fPressed, fHot);
					} //	case GadgetAppearanceEnum.ThemedAppearance:
					
					default:
					{
						return DrawButton_Themed(g, rArea, fEnabled, fPressed, fHot);
					} //	default:
					
				} //	switch(style)
			} //	internal Rectangle DrawButton(GadgetAppearanceEnum style, Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Parameterless overload for Plain push buttons: it returns the public Button*Color
			/// properties rather than the per-usage fields.
			/// </summary>
			private void GetColors(out Color LightLight, out Color Light, out Color DarkDark, out Color Dark, out Color Face)
			{
				LightLight = m_ButtonLightLightColor;
				Light = m_ButtonLightColor;
				DarkDark = m_ButtonDarkDarkColor;
				Dark = m_ButtonDarkColor;
				Face = m_ButtonFaceColor;
			} //	private void GetColors(out Color LightLight, out Color Light, out Color DarkDark, out Color Dark, out Color Face)
			
			/// <summary>
			/// Solid-only fill used by Plain push buttons; an empty color draws nothing.
			/// </summary>
			private void FillBackground(Graphics g, Rectangle rArea, Color bgColor)
			{
				if (bgColor.IsEmpty)
				{
					return;
				}
				
				Brush b = new SolidBrush(bgColor);
				g.FillRectangle(b, rArea);
				b.Dispose();
			} //	private void FillBackground(Graphics g, Rectangle rArea, Color bgColor)
			
			/// <summary>
			/// Draws the outline in the public button colors and fills the area 2 pixels in with
			/// ButtonFaceColor, then returns that area shifted when pressed. Enabled and hot do not
			/// change the look.
			/// </summary>
			private Rectangle DrawButton_Simple(System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			{
				Color LightLight, Light, DarkDark, Dark, Face;
				GetColors(out LightLight, out Light, out DarkDark, out Dark, out Face);
				HelperFunctions.DrawButtonOutline(g, rArea, LightLight, Light, DarkDark, Dark, Face, fPressed);
				rArea.Inflate(-2, -2);
				FillBackground(g, rArea, Face);
				if (fPressed)
				{
					rArea.X += 1;
					rArea.Width -= 1;
				}
				return rArea;
			} //	private Rectangle DrawButton_Simple(Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Nine-slice drawing: corner squares are copied at cornerSize when there is room, edge
			/// strips are stretched along one axis, and the middle is stretched both ways. When
			/// rArea is smaller than two corners in a direction, the corners share that length and
			/// the middle strips vanish. Example: rArea 20 by 7 with 5 by 5 corners gives dy -3, so
			/// the top corners become 3 high and the bottom ones 4, while dx 10 leaves 10-pixel top
			/// and bottom strips.
			/// </summary>
			private void DrawThemedImage(Graphics g, Rectangle rArea, Image img, Size cornerSize)
			{
				Size sizeUL = cornerSize;
				Size sizeUR = cornerSize;
				Size sizeLL = cornerSize;
				Size sizeLR = cornerSize;
				int dy = rArea.Height - cornerSize.Height * 2;
				int dx = rArea.Width - cornerSize.Width * 2;
				// When splitting the height, the top gets the rounded-down half and the bottom
				// gets the rest, so the corners add up to the full height.
				if (dy < 0)
				{
					sizeUL.Height = rArea.Height / 2;
					sizeUR.Height = sizeUL.Height;
					sizeLL.Height = rArea.Height - sizeUL.Height;
					sizeLR.Height = sizeLL.Height;
					dy = 0;
				} //	if (dy < 0)
				
				if (dx < 0)
				{
					sizeUL.Width = rArea.Width /  2;
					sizeLL.Width = sizeUL.Width;
					sizeUR.Width = rArea.Width - sizeUL.Width;
					sizeLR.Width = sizeUR.Width;
					dx = 0;
				} //	if (dx < 0)
				
				// Corners: each destination corner takes the matching cornerSize square from the
				// image's corners; where a corner was reduced above, the square is squeezed into
				// it.
				g.DrawImage(img, new Rectangle(rArea.Location, sizeUL), new Rectangle(new Point(0, 0), cornerSize), GraphicsUnit.Pixel);
				g.DrawImage(img, new Rectangle(new Point(rArea.X + rArea.Width - sizeUR.Width, rArea.Y), sizeUR), new Rectangle(new Point(img.Width - cornerSize.Width, 0), cornerSize), GraphicsUnit.Pixel);
				g.DrawImage(img, new Rectangle(new Point(rArea.X, rArea.Y + rArea.Height - sizeLL.Height), sizeLL), new Rectangle(new Point(0, img.Height - cornerSize.Height), cornerSize), GraphicsUnit.Pixel);
				g.DrawImage(img, new Rectangle(new Point(rArea.X + rArea.Width - sizeLR.Width, rArea.Y + rArea.Height - sizeLR.Height), sizeLR), new Rectangle(new Point(img.Width - cornerSize.Width, img.Height - cornerSize.Height), cornerSize), GraphicsUnit.Pixel);
				
				// Top and bottom strips: the image's middle columns stretched to dx wide, drawn
				// only when there is room between the corners.
				if (dx > 0)
				{
					g.DrawImage(img, new Rectangle(new Point(rArea.X + sizeUL.Width, rArea.Y), new Size(dx, sizeUL.Height)), new Rectangle(new Point(cornerSize.Width, 0), new Size(img.Width - 2 * cornerSize.Width, cornerSize.Height)), GraphicsUnit.Pixel);
					g.DrawImage(img, new Rectangle(new Point(rArea.X + sizeLL.Width, rArea.Y + rArea.Height - sizeLL.Height), new Size(dx, sizeLL.Height)), new Rectangle(new Point(cornerSize.Width, img.Height - cornerSize.Height), new Size(img.Width - 2 * cornerSize.Width, cornerSize.Height)), GraphicsUnit.Pixel);
				}
				
				// Left and right strips: the image's middle rows stretched to dy high.
				if (dy > 0)
				{
					g.DrawImage(img, new Rectangle(new Point(rArea.X, rArea.Y + sizeUL.Height), new Size(sizeUL.Width, dy)), new Rectangle(new Point(0, cornerSize.Height), new Size(cornerSize.Width, img.Height - 2 * cornerSize.Height)), GraphicsUnit.Pixel);
					g.DrawImage(img, new Rectangle(new Point(rArea.X + rArea.Width - sizeUR.Width, rArea.Y + sizeUR.Height), new Size(sizeUR.Width, dy)), new Rectangle(new Point(img.Width - cornerSize.Width, cornerSize.Height), new Size(cornerSize.Width, img.Height - 2 * cornerSize.Height)), GraphicsUnit.Pixel);
				}
				
				// Center: the image's inner part stretched over the whole middle.
				if (dy > 0 && dx > 0)
				{
					g.DrawImage(img, new Rectangle(new Point(rArea.X + sizeUL.Width, rArea.Y + sizeUL.Height), new Size(dx, dy)), new Rectangle(new Point(cornerSize.Width, cornerSize.Height), new Size(img.Width - 2 * cornerSize.Width, img.Height - 2 * cornerSize.Height)), GraphicsUnit.Pixel);
				}
			} //	private void DrawThemedImage(Graphics g, Rectangle rArea, Image img, Size cornerSize)
			
			/// <summary>
			/// Chooses the button bitmap with disabled, pressed, hot, normal precedence and draws
			/// it nine-sliced with m_ButtonCorner. It returns the area 3 pixels in, the same inset
			/// GetButtonContent_ThemedAppearance uses.
			/// </summary>
			private Rectangle DrawButton_ThemedAppearance(System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			{
				Image imgDraw = null;
				if (!fEnabled)
				{
					imgDraw = m_ButtonDis;
				}
				else
				{
					if (fPressed)
					{
						imgDraw = m_ButtonPressed;
					}
					else
					{
						if (fHot)
						{
							imgDraw = m_ButtonHot;
						}
						else
						{
							imgDraw = m_Button;
						} //	if (fHot)
					} //	if (fPressed)
				} //	if (!fEnabled)
				
				DrawThemedImage(g, rArea, imgDraw, m_ButtonCorner);
				
				rArea.Inflate(-3, -3);
				
				return rArea;
			} //	private Rectangle DrawButton_ThemedAppearance(Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Classic ControlPaint button: disabled draws Inactive and pressed draws Pushed. The
			/// content is 2 pixels in and shifted 1 pixel right when pressed.
			/// </summary>
			private Rectangle DrawButton_System(Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			{
				ButtonState style;
				if (!fEnabled)
				{
					style = ButtonState.Inactive;
				}
				else
				{
					if (fPressed)
					{
						style = ButtonState.Pushed;
					}
					else
					{
						style = ButtonState.Normal;
					} //	if (fPressed)
				} //	if (!fEnabled)
				
				ControlPaint.DrawButton(g, rArea, style);
				rArea.Inflate(-2, -2);
				if (fPressed)
				{
					rArea.X += 1;
					rArea.Width -= 1;
				}
				return rArea;
			} //	private Rectangle DrawButton_System(System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Draws the theme's push-button part for the state and returns the theme's content
			/// rectangle for it.
			/// </summary>
			private Rectangle DrawButton_Themed(System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			{
				VisualStyleElement Element = GetBackgroundElement_ButtonThemed(fEnabled, fPressed, fHot);
				VisualStyleRenderer Renderer = new VisualStyleRenderer(Element);
				Renderer.DrawBackground(g, rArea);
				Rectangle rContent = Renderer.GetBackgroundContentRectangle(g, rArea);
				return rContent;
			} //	private Rectangle DrawButton_Themed(System.Drawing.Graphics g, Rectangle rArea, bool fEnabled, bool fPressed, bool fHot)
			
			/// <summary>
			/// Draws only the filled portion of a progress bar inside rArea, with its width scaled
			/// by (Pos - Min) / (Max - Min); no track or border is drawn. Default takes
			/// ProgressBarAppearanceDefault before the theme is resolved, and System and Plain
			/// share the flat fill. Only the flat fill uses the colors and the gradient mode.
			/// </summary>
			internal void DrawProgressBar(GadgetAppearanceEnum style, Graphics g, Rectangle rArea, int Min, int Max, int Pos, Color ProgressColor, Color ProgressColorEnd, LinearGradientMode GradientMode)
			{
				if (style == GadgetAppearanceEnum.Default)
				{
					style = ProgressBarAppearanceDefault;
				}
				style = FixThemedStyle(style);
				switch(style)
				{
					case GadgetAppearanceEnum.System:
					case GadgetAppearanceEnum.Plain:
					{
						DrawProgressBar_Simple(g, rArea, Min, Max, Pos, ProgressColor, ProgressColorEnd, GradientMode);
						break;
					} //	case GadgetAppearanceEnum.System:
					
					case GadgetAppearanceEnum.ThemedAppearance:
					{
						DrawProgressBar_ThemedAppearance(g, rArea, Min, Max, Pos, ProgressColor, ProgressColorEnd, GradientMode);
						break;
					} //	case GadgetAppearanceEnum.ThemedAppearance:
					
					default:
					{
						DrawProgressBar_Themed(g, rArea, Min, Max, Pos, ProgressColor, ProgressColorEnd, GradientMode);
						break;
					} //	default:
					
				} //	switch(style)
			} //	internal void DrawProgressBar(GadgetAppearanceEnum style, Graphics g, Rectangle rArea, int Min, int Max, int Pos, Color ProgressColor, Color ProgressColorEnd, LinearGradientMode GradientMode)
			
			/// <summary>
			/// Flat fill: nothing when ProgressColor is empty, solid when the end color is empty,
			/// and a gradient otherwise. Example: rArea 100 wide, Min 0, Max 200, Pos 50 give d
			/// 200, p 50 and a width of 100 * 50 / 200 = 25. Multiplying before dividing keeps
			/// precision in integer math. Pos below Min clamps p to 0, and Max not above Min makes
			/// the divisor 1.
			/// </summary>
			private object DrawProgressBar_Simple(Graphics g, Rectangle rArea, int Min, int Max, int Pos, Color ProgressColor, Color ProgressColorEnd, LinearGradientMode GradientMode)
			{
				if (ProgressColor.IsEmpty)
				{
					return Rectangle.Empty;
				}
				int d = Math.Max(0, Max - Min);
				int p = Math.Max(0, Pos - Min);
				
				Rectangle rProgress = rArea;
				rProgress.Width = rProgress.Width * p / Math.Max(1, d);
				if (rProgress.Width > 0 && rProgress.Height > 0)
				{
					Brush b;
					if (ProgressColorEnd.IsEmpty)
					{
						b = new SolidBrush(ProgressColor);
					}
					else
					{
						// The gradient brush is built one pixel wider to the left, then the
						// rectangle is put back, so the fill covers exactly the progress
						// rectangle.
						rProgress.X -= 1;
						rProgress.Width += 1;
						b = new LinearGradientBrush(rProgress, ProgressColor, ProgressColorEnd, GradientMode);
						rProgress.X += 1;
						rProgress.Width -= 1;
					} //	if (ProgressColorEnd.IsEmpty)
					g.FillRectangle(b, rProgress);
					b.Dispose();
				} //	if (rProgress.Width > 0 && rProgress.Height > 0)
				return Rectangle.Empty;
			} //	private object DrawProgressBar_Simple(Graphics g, Rectangle rArea, int Min, int Max, int Pos, Color ProgressColor, Color ProgressColorEnd, LinearGradientMode GradientMode)
			
			/// <summary>
			/// Tiles the chunk bitmap left to right across the progress width. Each tile is the
			/// full chunk scaled to the tile rectangle, so the bar's height stretches it vertically
			/// and the last tile is squeezed into whatever width remains. Example: width 20 and an
			/// 8-pixel chunk give tiles of 8, 8 and 4 pixels, after which the loop returns.
			/// </summary>
			private void DrawProgressBar_ThemedAppearance(Graphics g, Rectangle rArea, int Min, int Max, int Pos, Color ProgressColor, Color ProgressColorEnd, LinearGradientMode GradientMode)
			{
				int d = Math.Max(0, Max - Min);
				int p = Math.Max(0, Pos - Min);
				
				Rectangle rProgress = rArea;
				rProgress.Width = rProgress.Width * p / Math.Max(1, d);
				
				Rectangle rContent = new Rectangle(Point.Empty, m_ProgressBarChunk.Size);
				while (rProgress.Width > 0)
				{
					Rectangle rDraw = rProgress;
					rDraw.Width = Math.Min(rProgress.Width, rContent.Width);
					g.DrawImage(m_ProgressBarChunk, rDraw, rContent, GraphicsUnit.Pixel);
					rProgress.Width -= rContent.Width;
					if (rProgress.Width <= 0)
					{
						return;
					} //	if (rProgress.Width <= 0)
					rProgress.X += rContent.Width;
				} //	while (rProgress.Width > 0)
			} //	private void DrawProgressBar_ThemedAppearance(Graphics g, Rectangle rArea, int Min, int Max, int Pos, Color ProgressColor, Color ProgressColorEnd, LinearGradientMode GradientMode)
			
			/// <summary>
			/// Themed fill: the theme's progress chunk part is drawn stretched over the whole
			/// progress rectangle, which is computed with the same integer scaling as the flat
			/// fill.
			/// </summary>
			private void DrawProgressBar_Themed(Graphics g, Rectangle rArea, int Min, int Max, int Pos, Color ProgressColor, Color ProgressColorEnd, LinearGradientMode GradientMode)
			{
				VisualStyleElement Element = VisualStyleElement.ProgressBar.Chunk.Normal;
				VisualStyleRenderer Renderer = new VisualStyleRenderer(Element);
				
				int d = Math.Max(0, Max - Min);
				int p = Math.Max(0, Pos - Min);
				Rectangle rProgress = rArea;
				rProgress.Width = rProgress.Width * p / Math.Max(1, d);
				Renderer.DrawBackground(g, rProgress);
			} //	private void DrawProgressBar_Themed(Graphics g, Rectangle rArea, int Min, int Max, int Pos, Color ProgressColor, Color ProgressColorEnd, LinearGradientMode GradientMode)

			/// <summary>
			/// Size of the sort arrow for the current sort appearance. A themed appearance falls
			/// back to the bitmap arrows when the theme has no SortArrow part, so this method and
			/// DrawSortIndicator pick the same source. Otherwise the theme's true part size for the
			/// up arrow is used.
			/// </summary>
			internal Size GetSortIndicatorSize(Graphics g)
			{
				GadgetAppearanceEnum style = FixThemedStyle(m_SortIndicatorAppearance);
				style = FixThemedStyle(style);
				
				if (style == GadgetAppearanceEnum.ThemedSystem && !VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.SortArrow.SortedUp))
				{
					style = GadgetAppearanceEnum.System;
				}
				
				VisualStyleElement Element;
				VisualStyleRenderer Renderer;
				
				switch(style)
				{
					case GadgetAppearanceEnum.ThemedSystem:
					{
						Element = VisualStyleElement.Header.SortArrow.SortedUp;
						Renderer = new VisualStyleRenderer(Element);
						return Renderer.GetPartSize(g, System.Windows.Forms.VisualStyles.ThemeSizeType.True);
					} //	case GadgetAppearanceEnum.ThemedSystem:
					
					default:
					{
						return m_SortIndicatorAscending.Size;
					} //	default:
					
				} //	switch(style)
			} //	internal Size GetSortIndicatorSize(Graphics g)
			
			/// <summary>
			/// Draws the arrow with its top-left corner at pt. Unspecified draws nothing, Ascending
			/// draws the up arrow, and any other status draws the down arrow. fEnabled and fHot do
			/// not change the look.
			/// </summary>
			internal void DrawSortIndicator(System.Drawing.Graphics g, Point pt, SortStatusEnum SortStatus, bool fEnabled, bool fHot)
			{
				if (SortStatus == SortStatusEnum.Unspecified)
				{
					return;
				}
				
				GadgetAppearanceEnum style = FixThemedStyle(m_SortIndicatorAppearance);
				style = FixThemedStyle(style);
				
				if (style == GadgetAppearanceEnum.ThemedSystem && !VisualStyleRenderer.IsElementDefined(VisualStyleElement.Header.SortArrow.SortedUp))
				{
					style = GadgetAppearanceEnum.System;
				}
				
				switch(style)
				{
					case GadgetAppearanceEnum.ThemedSystem:
					{
						DrawSortIndicator_ThemedSystem(g, pt, SortStatus == SortStatusEnum.Ascending ? true : false, fHot);
						break;
					} //	case GadgetAppearanceEnum.ThemedSystem:
					
					default:
					{
						DrawSortIndicator_Plain(g, pt, SortStatus == SortStatusEnum.Ascending ? true : false, fHot);
						break;
					} //	default:
					
				} //	switch(style)
			} //	internal void DrawSortIndicator(System.Drawing.Graphics g, Point pt, SortStatusEnum SortStatus, bool fEnabled, bool fHot)
			
			/// <summary>
			/// Draws the ascending or descending bitmap at its own size.
			/// </summary>
			private void DrawSortIndicator_Plain(System.Drawing.Graphics g, Point pt, bool fAscending, bool fHot)
			{
				Image img = null;
				if (fAscending)
				{
					img = m_SortIndicatorAscending;
				}
				else
				{
					img = m_SortIndicatorDescending;
				} //	if (fAscending)
				g.DrawImageUnscaled(img, pt);
			} //	private void DrawSortIndicator_Plain(System.Drawing.Graphics g, Point pt, bool fAscending, bool fHot)
			
			/// <summary>
			/// Draws the theme's up or down arrow part at its true size, starting from pt.
			/// </summary>
			private void DrawSortIndicator_ThemedSystem(System.Drawing.Graphics g, Point pt, bool fAscending, bool fHot)
			{
				VisualStyleElement Element = fAscending ? VisualStyleElement.Header.SortArrow.SortedUp : VisualStyleElement.Header.SortArrow.SortedDown;
				VisualStyleRenderer Renderer = new VisualStyleRenderer(Element);
				Size sSortIndicator = Renderer.GetPartSize(g, System.Windows.Forms.VisualStyles.ThemeSizeType.True);
				Renderer.DrawBackground(g, new Rectangle(pt, sSortIndicator));
			} //	private void DrawSortIndicator_ThemedSystem(System.Drawing.Graphics g, Point pt, bool fAscending, bool fHot)
			
			#endregion --- SUB-REGION 4.4: MISCELANEOUS FUNCTIONS ---
			
			#region --- SUB-REGION 4.5: TRIGGERED FUNCTIONS (0) ---

			#endregion --- SUB-REGION 4.5: TRIGGERED FUNCTIONS ---
			
		#endregion === REGION 4: PUBLIC INSTANCE FUNCTIONS ===
		
		#region === REGION 5: PRIVATE INSTANCE FUNCTIONS (0) ===
		
			#region --- SUB-REGION 5.1: SQUARE BRACKET ACCESSORS (0) ---
			
			#endregion --- SUB-REGION 5.1: SQUARE BRACKET ACCESSORS ---
			
			#region --- SUB-REGION 5.2: PROPERTY VALUE ACCESSORS (0) ---
			
			#endregion --- SUB-REGION 5.2: PROPERTY VALUE ACCESSORS ---
			
			#region --- SUB-REGION 5.3: PROPERTY ACCESSORS (0) ---
			
			#endregion --- SUB-REGION 5.3: PROPERTY ACCESSORS ---
			
			#region --- SUB-REGION 5.4: FUNCTIONS (0) ---

			#endregion --- SUB-REGION 5.4: FUNCTIONS ---
			
		#endregion === REGION 5: PRIVATE INSTANCE FUNCTIONS ===
		
		#region === REGION 6: EVENT HANDLERS (0) ===
		
		#endregion === REGION 6: EVENT HANDLERS ===

		#endregion === Navigation Region ===
		
	} //	public class GadgetsClass: INotifyPropertyChanged, IOwningControlBase


} //	namespace Alnonix.Controls
