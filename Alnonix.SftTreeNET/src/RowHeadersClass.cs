using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET {
	#region RowHeadersClass Definition
	/// <summary>
	/// Settings for all row headers of one SftTree. Every setter that changes a value notifies
	/// PropertyChanged subscribers. Most setters also invalidate the owning control.
	/// Layout-affecting changes pass true to MarkInvalidInsideOut so sizes are recalculated;
	/// color-only changes pass false and just repaint.
	/// </summary>
	[TypeConverter(typeof(RowHeadersClassConverter))]
	[ToolboxItem(false)]
	[Description("An instance of the RowHeadersClass class defines attributes for all row headers in a SftTree/NET control.")]
	[Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
	public class RowHeadersClass : INotifyPropertyChanged, IOwningControl, IOwningControlBase {
		#region  Private/Internal Fields
		/// <summary>
		/// Set once by the constructor. Most members dereference it without a null check, so an
		/// instance is only usable while attached to an SftTree.
		/// </summary>
		internal SftTree m_OwningControl;

		/// <summary>
		/// These initializers read static readonly defaults declared at the end of the class.
		/// Statics are initialized before any instance exists, so declaration order does not matter
		/// here.
		/// </summary>
		private Color m_BackColor = BackColorDefault;
		private Color m_ForeColor = ForeColorDefault;
		private Color m_BackColorSelected = BackColorSelectedDefault;
		private Color m_ForeColorSelected = ForeColorSelectedDefault;
		private bool m_ShowSelection = true;
		private bool m_fEnabled = true;
		/// <summary>
		/// Kept in step with the [DefaultValue(50)] on Width, so the designer treats 50 as
		/// unchanged.
		/// </summary>
		private int m_Width = 50;
		private bool m_SelectOnClick;
		private Color m_GrayText = GrayTextDefault;
		private Color m_ButtonLightLightColor = ButtonLightLightColorDefault;
		private Color m_ButtonDarkDarkColor = ButtonDarkDarkColorDefault;
		private Color m_ButtonLightColor = ButtonLightColorDefault;
		private Color m_ButtonDarkColor = ButtonDarkColorDefault;
		private Color m_ButtonFaceColor = ButtonFaceColorDefault;
		private LinearGradientMode m_LinearGradientMode;
		private BackgroundAppearanceEnum m_AppearanceDefault = BackgroundAppearanceEnum.ButtonPlain;
		private SortIndicatorPositionEnum m_SortIndicatorPosition;
		private bool m_fFlybyHighlight = true;
		private int m_MaxLines = 1;
		private bool m_fShowToolTips = true;
		private bool m_MergeWithLowerDefault;
		private bool m_AllowMergeFromUpperDefault;
		/// <summary>
		/// These four edges and the gap below must match the DefaultValue attributes on their
		/// properties.
		/// </summary>
		private int m_PartsLeftEdge = 2;
		private int m_PartsRightEdge = 2;
		private int m_PartsTopEdge = 1;
		private int m_PartsBottomEdge = 1;
		private Size m_GapBetweenParts = new Size(2, 2);
		#endregion

		#region  Constructor
		/// <summary>
		/// Internal, so only the owning control creates these settings.
		/// </summary>
		internal RowHeadersClass(SftTree owningControl) {
			m_OwningControl = owningControl;
		}
		#endregion  Constructor

		#region  Interface Implementation

		// =================================================================

		#region IOwningControl Implementation
		[Browsable(false)]
		SftTree IOwningControl.OwningControl {
			get {
				return m_OwningControl;
			}
		}
		/// <summary>
		/// Refers to the SftTree/NET instance that the RowHeadersClass instance belongs to.
		/// </summary>
		/// <value>The instance that owns this instance</value>
		private SftTree OwningControl {
			get {
				return m_OwningControl;
			}
		}
		[Browsable(false)]
		AlnonixUserControl IOwningControlBase.OwningControl {
			get {
				return m_OwningControl;
			}
		}
		#endregion IOwningControl Implementation

		// =================================================================

		private PropertyChangedEventHandler PropertyChangedEvent;
		/// <summary>
		/// Notifies subscribers of changes to properties of the object.
		/// </summary>
		/// <seealso cref="SftTreeNET.RowHeadersClass">RowHeadersClass Class</seealso>
		[Browsable(false)]
		[Description("Occurs when a property of a RowHeadersClass instance is modified.")]
		public event PropertyChangedEventHandler PropertyChanged {
			// Synchronized add/remove lock on this instance. Concurrent subscribe and unsubscribe
			// calls cannot lose a handler in the Combine/Remove read-modify-write.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				PropertyChangedEvent = (PropertyChangedEventHandler)System.Delegate.Combine(PropertyChangedEvent, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				PropertyChangedEvent = (PropertyChangedEventHandler)System.Delegate.Remove(PropertyChangedEvent, value);
			}
		}
		/// <summary>
		/// Notifies subscribers of a change to a specified property.
		/// </summary>
		private void NotifyPropertyChanged(string property) {
			// With no subscribers the delegate is null, so raising is skipped instead of throwing.
			if (PropertyChangedEvent != null) {
				this.PropertyChangedEvent(this, new PropertyChangedEventArgs(property));
			}
		}
		#endregion  Interface Implementation

		// =================================================================

		#region  Private and Internal Methods
		internal void MarkInvalidInsideOut(bool fResize) {
			// All invalidation goes through the owner. fResize true asks it to recalculate layout
			// and sizes as well as repaint.
			OwningControl.MarkInvalidOutsideIn(fResize);
		}
		#endregion  Private and Internal Methods

		// =================================================================

		#region  Public Properties

		/// <summary>
		/// The default background color for all row headers that are not selected.
		/// </summary>
		/// <value>A Color instance; default: <see cref="SystemColors.Control">SystemColors.Control</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The default background color for all row headers that are not selected.")]
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "Control")]
		public Color BackColor {
			get { return m_BackColor; }
			set {
				// Setting the current value is a no-op: no repaint and no PropertyChanged event.
				// The other setters do the same unless noted.
				if (m_BackColor == value) {
					return;
				}
				m_BackColor = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("BackColor");
			}
		}

		/// <summary>
		/// The default foreground color for all row headers that are not selected.
		/// </summary>
		/// <value>A Color instance; default: <see cref="SystemColors.ControlText">SystemColors.ControlText</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The default foreground color for all row headers that are not selected.")]
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ControlText")]
		public Color ForeColor {
			get { return m_ForeColor; }
			set {
				if (m_ForeColor == value) {
					return;
				}
				m_ForeColor = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("ForeColor");
			}
		}

		/// <summary>
		/// The default background color for all row headers that are selected.
		/// </summary>
		/// <value>A Color instance; default: <see cref="SystemColors.ButtonFace">SystemColors.ButtonFace</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The default background color for all row headers that are selected.")]
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ButtonFace")]
		public Color BackColorSelected {
			get { return m_BackColorSelected; }
			set {
				if (m_BackColorSelected == value) {
					return;
				}
				m_BackColorSelected = value;
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("BackColorSelected");
			}
		}

		/// <summary>
		/// The default foreground color for all row headers that are selected.
		/// </summary>
		/// <value>A Color instance; default: <see cref="SystemColors.ControlText">SystemColors.ControlText</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The default foreground color for all row headers that are selected.")]
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ControlText")]
		public Color ForeColorSelected {
			get { return m_ForeColorSelected; }
			set {
				if (m_ForeColorSelected == value) {
					return;
				}
				m_ForeColorSelected = value;
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("ForeColorSelected");
			}
		}

		/// <summary>
		/// The foreground color for all row headers that are disabled.
		/// </summary>
		/// <value>A Color instance; default: <see cref="SystemColors.GrayText">SystemColors.GrayText</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The foreground color for all row headers that are disabled.")]
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "GrayText")]
		public Color GrayText {
			get { return m_GrayText; }
			set {
				if (m_GrayText == value) {
					return;
				}
				m_GrayText = value;
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("GrayText");
			}
		}

		/// <summary>
		/// Indicates whether row headers are enabled.
		/// </summary>
		/// <value>true or false; default: true</value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("Indicates whether row headers are enabled.")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool Enabled {
			get { return m_fEnabled; }
			set {
				if (m_fEnabled == value) {
					return;
				}
				m_fEnabled = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("Enabled");
			}
		}

		/// <summary>
		/// The default font for all row headers.
		/// </summary>
		/// <value>A Font instance</value>
		/// <remarks>The property value is the font instance set for rendering string parts in row headers.
		/// The property value will never be null. Set the property to an empty Font instance to reset the property to its default value.</remarks>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The default font for all row headers.")]
		[Category("Appearance")]
		public Font Font {
			// The font lives in the owner's row header rendering object, not in this class. Reads
			// and writes always reflect what is actually drawn.
			get { return OwningControl.m_RowHeaderRendering.DefaultFont; }
			set {
				// Font does not overload ==, so this compares references. Assigning an equal but
				// distinct Font instance still counts as a change.
				if (OwningControl.m_RowHeaderRendering.DefaultFont == value) {
					return;
				}
				// font == null -> font = owning control's font
				if (value == null) {
					OwningControl.m_RowHeaderRendering.DefaultFont = OwningControl.Font;
				}
				else {
					OwningControl.m_RowHeaderRendering.DefaultFont = value;
				}
				// Must do and does unconditionally
				MarkInvalidInsideOut(true);
				NotifyPropertyChanged("Font");
			}
		}
		/// <summary>
		/// Serialized only when the row header font is a different instance from the owner's font.
		/// After ResetFont or a null assignment it is the same instance and is omitted.
		/// </summary>
		internal bool ShouldSerializeFont() {
			return OwningControl.m_RowHeaderRendering.DefaultFont != OwningControl.Font;
		}

		/// <summary>
		/// Assigning the owner's font, rather than null, keeps ShouldSerializeFont returning false
		/// afterwards.
		/// </summary>
		private void ResetFont() {
			Font = OwningControl.Font;
		}

		/// <summary>
		/// Sets the row header area's optimal width so that the cell contents in the row header area can be displayed without being clipped horizontally.
		/// </summary>
		/// <param name="MaxScan">The maximum number of items to scan when calculating the optimal width; 0 to include all items. Use this parameter to make the actual optimal width calculation faster if the number of items is extremely large.</param>
		/// <param name="VisibleOnly">Specifies whether to include visible items only</param>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[Description("Sets the row header area's optimal width so that the cell contents in the row header area can be displayed without being clipped horizontally. ")]
		public void MakeOptimal(int MaxScan, bool VisibleOnly) {
			// Width applies its own checks. The measured value is never negative, so it cannot
			// throw, and an unchanged width causes no repaint.
			Width = GetOptimalWidth(MaxScan, VisibleOnly);
		}

		/// <summary>
		/// Calculates the row header area's optimal width so that the cell contents in the row header area can be displayed without being clipped horizontally.
		/// </summary>
		/// <param name="MaxScan">The maximum number of items to scan when calculating the optimal width; 0 to include all items. Use this parameter to make the actual optimal width calculation faster if the number of items is extremely large.</param>
		/// <param name="VisibleOnly">Specifies whether to include visible items only</param>
		/// <returns>The row header area's optimal width that would allow drawing all items without clipping horizontally.</returns>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[Description("Calculates the row header area's optimal width so that the cell contents in the row header area can be displayed without being clipped horizontally.")]
		public int GetOptimalWidth(int MaxScan, bool VisibleOnly) {
			// Zero means scan all items, so only negative counts are rejected.
			if (MaxScan < 0) {
				throw new System.ArgumentOutOfRangeException("MaxScan");
			}
			// Layout is invalidated before measuring so the row header sizes reported by
			// BestDimensions reflect current settings.
			MarkInvalidInsideOut(true);
			// Text is measured on a desktop-window Graphics, so the measurement does not need the
			// control's own window handle.
			Graphics gfx = Graphics.FromHwnd(NativeMethods.GetDesktopWindow());
			int maxwidth = 0;
			ItemClass TopItem = OwningControl.TopItem;
			// Header rows and footer rows are always measured completely and only where visible.
			// MaxScan and VisibleOnly apply only to the regular items, starting at TopItem.
			if (OwningControl.m_HeaderParent.HasChildren) {
				maxwidth = System.Math.Max(CalcWidth(gfx, OwningControl.m_HeaderParent.Children.First, 0, true), maxwidth);
			}
			// TopItem is the first scanned regular item. Items above it are not measured, and a
			// null TopItem contributes 0.
			maxwidth = System.Math.Max(CalcWidth(gfx, TopItem, MaxScan, VisibleOnly), maxwidth);
			if (OwningControl.m_FooterParent.HasChildren) {
				maxwidth = System.Math.Max(CalcWidth(gfx, OwningControl.m_FooterParent.Children.First, 0, true), maxwidth);
			}
			gfx.Dispose();
			// One pixel is added to the widest measurement. For example, if the widest header
			// needs 87 pixels, the result is 88. With no items at all the result is 1.
			maxwidth += 1;
			return maxwidth;
		}

		/// <summary>
		/// Returns the widest BestDimensions width of the chain starting at item, or 0 if item is
		/// null. MaxScan is a local copy, so the caller's count is not changed.
		/// </summary>
		internal int CalcWidth(Graphics g, ItemClass item, int MaxScan, bool VisibleOnly) {
			int maxwidth = 0;
			bool fLimited = MaxScan != 0;
			while (item != null) {
				// MaxScan 0 disables the limit. Otherwise it counts down once per item: with
				// MaxScan 3, items 1 to 3 are measured and the fourth iteration breaks. Skipped
				// items still use up the count.
				if (fLimited) {
					if (MaxScan-- <= 0) {
						break;
					}
				}
				// Headers flagged WidthIgnore and subordinate headers do not influence the width.
				// A subordinate header is presumably covered by the header it belongs to.
				if (!item.RowHeader.WidthIgnore && !item.RowHeader.IsSubordinate) {
					// int.MaxValue as the available width means the size is measured without a
					// width limit, so text is not wrapped or clipped to fit.
					Size size = item.RowHeader.BestDimensions(g, int.MaxValue);
					if (maxwidth < size.Width) {
						maxwidth = size.Width;
					}
				}
				// NextVisible skips hidden items. Next walks every item, including ones inside
				// collapsed branches.
				if (VisibleOnly) {
					item = item.NextVisible;
				}
				else {
					item = item.Next;
				}
			}
			return maxwidth;
		}

		/// <summary>
		/// The width of the row header area.
		/// </summary>
		/// <value>An Integer indicating the width of the row header area in pixels; default: 50</value>
		/// <remarks>The actual width used for rendering and size calculation of the control occupied by the row header area is calculated from this property value and clipped to the window size of the control.</remarks>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The width of the row header area.")]
		[Category("Layout")]
		[DefaultValue(50)]
		public int Width {
			get {
				return m_Width;
			}
			set {
				// The equality test runs before the range check. Re-assigning the current width
				// returns early, and the stored width can never be negative.
				if (this.Width == value) {
					return;
				}
				// Zero is allowed and hides the area. The rendered width is further clipped to the
				// control's window size.
				if (value < 0) {
					throw new ArgumentOutOfRangeException();
				}
				m_Width = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("Width");
			}
		}

		/// <summary>
		/// Indicates whether clicking on a row header selects the item.
		/// </summary>
		/// <value>true or false; default: false</value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("Indicates whether clicking on a row header selects the item.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool SelectOnClick {
			get { return m_SelectOnClick; }
			set {
				if (m_SelectOnClick == value) {
					return;
				}
				m_SelectOnClick = value;
				// Click behavior does not change drawing, so only subscribers are notified and
				// nothing is repainted.
				NotifyPropertyChanged("SelectOnClick");
			}
		}

		/// <summary>
		/// Indicates whether row headers reflect the item selection (ItemClass.Selected).
		/// </summary>
		/// <value>true or false; default: true</value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("Indicates whether row headers reflect the item selection (ItemClass.Selected).")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool ShowSelection {
			get { return m_ShowSelection; }
			set {
				if (m_ShowSelection == value) {
					return;
				}
				m_ShowSelection = value;
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("ShowSelection");
			}
		}

		/// <summary>
		/// The default background appearance of row headers.
		/// </summary>
		/// <value>A BackgroundAppearanceEnum value; default: <see cref="BackgroundAppearanceEnum.ButtonPlain">BackgroundAppearanceEnum.ButtonPlain</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The default background appearance of row headers.")]
		[Category("Appearance")]
		[DefaultValue(BackgroundAppearanceEnum.ButtonPlain)]
		public BackgroundAppearanceEnum AppearanceDefault {
			get {
				return m_AppearanceDefault;
			}
			set {
				if (m_AppearanceDefault == value) {
					return;
				}
				m_AppearanceDefault = value;
				// The appearance changes the drawn button edges and so can change sizes, hence a
				// full layout recalculation.
				MarkInvalidInsideOut(true);
				NotifyPropertyChanged("AppearanceDefault");
			}
		}

		/// <summary>
		/// The color used to draw the lighted edge of a row header button (BackgroundAppearanceEnum.ButtonPlain only).
		/// </summary>
		/// <value>A Color instance; default: <see cref="SystemColors.ControlLight">SystemColors.ControlLight</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="BackgroundAppearanceEnum">BackgroundAppearanceEnum Enumeration</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The color used to draw the lighted edge of a row header button (BackgroundAppearanceEnum.ButtonPlain only).")]
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ControlLight")]
		public Color ButtonLightColor {
			get {
				return m_ButtonLightColor;
			}
			set {
				if (m_ButtonLightColor == value) {
					return;
				}
				// Every button color is stored here and also copied into the owner's Gadgets. The
				// copy is what rendering reads, so the two must be assigned together.
				OwningControl.Gadgets.m_RowHeaderButtonLightColor = m_ButtonLightColor = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("ButtonLightColor");
			}
		}
		/// <summary>
		/// The color used to draw the highlighted edge of a row header button (BackgroundAppearanceEnum.ButtonPlain only).
		/// </summary>
		/// <value>A Color instance; default: <see cref="SystemColors.ControlLightLight">SystemColors.ControlLightLight</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="BackgroundAppearanceEnum">BackgroundAppearanceEnum Enumeration</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The color used to draw the highlighted edge of a row header button (BackgroundAppearanceEnum.ButtonPlain only).")]
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ControlLightLight")]
		public Color ButtonLightLightColor {
			get {
				return m_ButtonLightLightColor;
			}
			set {
				if (m_ButtonLightLightColor == value) {
					return;
				}
				OwningControl.Gadgets.m_RowHeaderButtonLightLightColor = m_ButtonLightLightColor = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("ButtonLightLightColor");
			}
		}
		/// <summary>
		/// The color used to draw the dark edge of a row header button (BackgroundAppearanceEnum.ButtonPlain only).
		/// </summary>
		/// <value>A Color instance; default: <see cref="SystemColors.ControlDarkDark">SystemColors.ControlDarkDark</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="BackgroundAppearanceEnum">BackgroundAppearanceEnum Enumeration</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The color used to draw the dark edge of a row header button (BackgroundAppearanceEnum.ButtonPlain only).")]
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ControlDarkDark")]
		public Color ButtonDarkDarkColor {
			get {
				return m_ButtonDarkDarkColor;
			}
			set {
				if (m_ButtonDarkDarkColor == value) {
					return;
				}
				OwningControl.Gadgets.m_RowHeaderButtonDarkDarkColor = m_ButtonDarkDarkColor = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("ButtonDarkDarkColor");
			}
		}
		/// <summary>
		/// The color used to draw the slightly dark edge of a row header button (BackgroundAppearanceEnum.ButtonPlain and BackgroundAppearanceEnum.HeaderEmptyArea only).
		/// </summary>
		/// <value>A Color instance; default: <see cref="SystemColors.ControlDark">SystemColors.ControlDark</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="BackgroundAppearanceEnum">BackgroundAppearanceEnum Enumeration</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The color used to draw the slightly dark edge of a row header button (BackgroundAppearanceEnum.ButtonPlain and BackgroundAppearanceEnum.HeaderEmptyArea only).")]
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ControlDark")]
		public Color ButtonDarkColor {
			get {
				return m_ButtonDarkColor;
			}
			set {
				if (m_ButtonDarkColor == value) {
					return;
				}
				OwningControl.Gadgets.m_RowHeaderButtonDarkColor = m_ButtonDarkColor = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("ButtonDarkColor");
			}
		}
		/// <summary>
		/// The color used to draw the face of a row header button (BackgroundAppearanceEnum.ButtonPlain only).
		/// </summary>
		/// <value>A Color instance; default: <see cref="SystemColors.ButtonFace">SystemColors.ButtonFace</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="BackgroundAppearanceEnum">BackgroundAppearanceEnum Enumeration</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The color used to draw the face of a row header button (BackgroundAppearanceEnum.ButtonPlain only).")]
		[Category("Appearance")]
		[DefaultValue(typeof(Color), "ButtonFace")]
		public Color ButtonFaceColor {
			get {
				return m_ButtonFaceColor;
			}
			set {
				if (m_ButtonFaceColor == value) {
					return;
				}
				OwningControl.Gadgets.m_RowHeaderButtonFaceColor = m_ButtonFaceColor = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("ButtonFaceColor");
			}
		}

		/// <summary>
		/// The linear gradient mode used to render the available background area in cells in the row header area.
		/// </summary>
		/// <value>A LinearGradientMode value; default: <see cref="LinearGradientMode.Horizontal">LinearGradientMode.Horizontal</see></value>
		/// <remarks>The LinearGradientMode property depends on the AppearanceDefault property. The setting is applied only if AppearanceDefault is BackgroundAppearanceEnum.ImplicitGradient.</remarks>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The linear gradient mode used to render the available background area in cells in the row header area.")]
		[Category("Appearance")]
		[DefaultValue(LinearGradientMode.Horizontal)]
		public LinearGradientMode LinearGradientMode {
			get {
				return m_LinearGradientMode;
			}
			set {
				if (m_LinearGradientMode == value) {
					return;
				}
				// Copied into Gadgets like the button colors. It only takes visible effect when
				// AppearanceDefault is ImplicitGradient.
				OwningControl.Gadgets.m_RowHeaderLinearGradientMode = m_LinearGradientMode = value;
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("LinearGradientMode");
			}
		}

		/// <summary>
		/// The sorting indicator position for all row headers.
		/// </summary>
		/// <value>A SortIndicatorPositionEnum value; default: <see cref="SortIndicatorPositionEnum.Left">SortIndicatorPositionEnum.Left</see></value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The sorting indicator position for all row headers.")]
		[Category("Layout")]
		[DefaultValue(SortIndicatorPositionEnum.Left)]
		public SortIndicatorPositionEnum SortIndicatorPositionDefault {
			get { return m_SortIndicatorPosition; }
			set {
				if (m_SortIndicatorPosition == value) {
					return;
				}
				// Copied into Gadgets. Indicator placement is treated as repaint-only, with no
				// size recalculation.
				OwningControl.Gadgets.m_RowHeaderSortIndicatorPosition = m_SortIndicatorPosition = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("SortIndicatorPositionDefault");
			}
		}

		/// <summary>
		/// Indicates whether row headers are highlighted as the mouse cursor moves over a row header.
		/// </summary>
		/// <value>true or false; default: true</value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("Indicates whether row headers are highlighted as the mouse cursor moves over a row header.")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool FlybyHighlight {
			get { return m_fFlybyHighlight; }
			set {
				if (m_fFlybyHighlight == value) {
					return;
				}
				m_fFlybyHighlight = value;
				// The flyby setting doubles as the rendering object's hot underline flag, so both
				// always hold the same value.
				OwningControl.m_RowHeaderRendering.UnderlineHot = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(false);
				NotifyPropertyChanged("FlybyHighlight");
			}
		}

		/// <summary>
		/// The maximum number of text lines to be displayed by row headers.
		/// </summary>
		/// <value>An Integer; default: 1</value>
		/// <remarks>If MaxLines is 0 there is no line limit. The actual limit may be (temporarily) exceeded if this causes no extra space, because all lines that are longer than MaxLines - 1 are clipped with horizontal ellipses to indicate a missing line (if SftTree.AllowClipIndication is true).</remarks>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.DefaultRowHeight">SftTree.DefaultRowHeight Property</seealso>
		[SavePropsAttribute()]
		[Description("The maximum number of text lines to be displayed by row headers.")]
		[Category("Layout")]
		[DefaultValue(1)]
		public int MaxLines {
			get {
				return m_MaxLines;
			}
			set {
				// Negative values are clamped to 0, which means no line limit, rather than
				// rejected. The clamp runs before the equality test, so setting -5 while the value
				// is 0 is a no-op.
				if (value < 0) {
					value = 0;
				}
				if (m_MaxLines == value) {
					return;
				}
				m_MaxLines = value;
				// Mirrored into the row header rendering object. Changing the line count changes
				// row heights, so layout is recalculated.
				OwningControl.m_RowHeaderRendering.MaxLines = value;
				// Must do and does unconditionally
				MarkInvalidInsideOut(true);
				NotifyPropertyChanged("MaxLines");
			}
		}

		/// <summary>
		/// Indicates whether tooltips are shown for row headers.
		/// </summary>
		/// <value>true or false; default: true</value>
		/// <remarks>Tooltips are shown for row headers when the mouse pointer moves over row headers. Tooltips are only shown if ShowToolTips is true and the text used for the row header is clipped because the complete string cannot be displayed in the rectangle of the row header.
		/// Applications can provide their own tooltips, set the SuspendTreeTips property of the related SftTree/NET control instance to true, subscribe to the SuspendedItemMouseHover event of the SftTree/NET control, and show their own tooltip window when that event occurs.</remarks>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.SuspendTreeTips">SftTree.SuspendTreeTips Property</seealso>
		[SavePropsAttribute()]
		[Description("Indicates whether tooltips are shown for row headers.")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool ShowToolTips {
			get {
				return m_fShowToolTips;
			}
			set {
				if (m_fShowToolTips == value) {
					return;
				}
				m_fShowToolTips = value;
				// Tooltips are evaluated on mouse hover, so no repaint is needed.
				NotifyPropertyChanged("ShowToolTips");
			}
		}

		/// <summary>
		/// The CellBaseClass.MergeWithLower property default for row headers, whether cells in row headers merge with cells below.
		/// </summary>
		/// <value>true or false; default: false</value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The CellBaseClass.MergeWithLower property default for row headers, whether cells in row headers merge with cells below.")]
		[Category("Layout")]
		[DefaultValue(false)]
		public bool MergeWithLowerDefault {
			get {
				return m_MergeWithLowerDefault;
			}
			set {
				if (m_MergeWithLowerDefault == value) {
					return;
				}
				m_MergeWithLowerDefault = value;
				// These are merge defaults for row header cells. Merging changes how cells span
				// rows, so layout is recalculated.
				MarkInvalidInsideOut(true);
				NotifyPropertyChanged("MergeWithLowerDefault");
			}
		}

		/// <summary>
		/// The CellBaseClass.AllowMergeFromUpper property default for row headers, whether cells in row headers allow merging with cells above.
		/// </summary>
		/// <value>true or false; default: false</value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The CellBaseClass.AllowMergeFromUpper property default for row headers, whether cells in row headers allow merging with cells above.")]
		[Category("Layout")]
		[DefaultValue(false)]
		public bool AllowMergeFromUpperDefault {
			get {
				return m_AllowMergeFromUpperDefault;
			}
			set {
				if (m_AllowMergeFromUpperDefault == value) {
					return;
				}
				m_AllowMergeFromUpperDefault = value;
				MarkInvalidInsideOut(true);
				NotifyPropertyChanged("AllowMergeFromUpperDefault");
			}
		}

		/// <summary>
		/// The left edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).
		/// </summary>
		/// <value>An Integer; default: 2</value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The left edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
		[Category("Layout")]
		[DefaultValue(2)]
		public int PartsLeftEdge {
			get {
				return m_PartsLeftEdge;
			}
			set {
				// Negative gaps are rejected. Unlike most setters there is no equality test, so
				// assigning the current value still recalculates layout and raises
				// PropertyChanged.
				if (value < 0) {
					throw new System.ArgumentOutOfRangeException();
				}
				m_PartsLeftEdge = value;
				// The field is assigned first, so SetEdges receives the new value together with
				// the three current ones.
				OwningControl.m_RowHeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
				// Must do and does unconditionally
				MarkInvalidInsideOut(true);
				NotifyPropertyChanged("PartsLeftEdge");
			}
		}

		/// <summary>
		/// The right edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).
		/// </summary>
		/// <value>An Integer; default: 2</value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The right edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
		[Category("Layout")]
		[DefaultValue(2)]
		public int PartsRightEdge {
			get {
				return m_PartsRightEdge;
			}
			set {
				if (value < 0) {
					throw new System.ArgumentOutOfRangeException();
				}
				m_PartsRightEdge = value;
				// Same pattern as PartsLeftEdge: all four edges are pushed together after the
				// field changes.
				OwningControl.m_RowHeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
				// Must do and does unconditionally
				MarkInvalidInsideOut(true);
				NotifyPropertyChanged("PartsRightEdge");
			}
		}

		/// <summary>
		/// The top edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).
		/// </summary>
		/// <value>An Integer; default: 1</value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The top edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
		[Category("Layout")]
		[DefaultValue(1)]
		public int PartsTopEdge {
			get {
				return m_PartsTopEdge;
			}
			set {
				if (value < 0) {
					throw new System.ArgumentOutOfRangeException();
				}
				m_PartsTopEdge = value;
				// Same pattern as PartsLeftEdge: all four edges are pushed together after the
				// field changes.
				OwningControl.m_RowHeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
				// Must do and does unconditionally
				MarkInvalidInsideOut(true);
				NotifyPropertyChanged("PartsTopEdge");
			}
		}

		/// <summary>
		/// The bottom edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).
		/// </summary>
		/// <value>An Integer; default: 1</value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The bottom edge gap for cells in the row header area, used to calculate the available interior space in a cell (GenericPartClass.PartAlignment).")]
		[Category("Layout")]
		[DefaultValue(1)]
		public int PartsBottomEdge {
			get {
				return m_PartsBottomEdge;
			}
			set {
				if (value < 0) {
					throw new System.ArgumentOutOfRangeException();
				}
				m_PartsBottomEdge = value;
				// Here layout is invalidated before the edges reach the rendering object. The
				// other three edge setters push the edges first.
				MarkInvalidInsideOut(true);
				OwningControl.m_RowHeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
				NotifyPropertyChanged("PartsBottomEdge");
			}
		}

		/// <summary>
		/// The gap between parts within one cell in row headers.
		/// </summary>
		/// <value>A Size instance; default: (2, 2)</value>
		/// <seealso cref="RowHeadersClass">RowHeadersClass Class</seealso>
		/// <seealso cref="SftTree.RowHeaders">SftTree.RowHeaders Property</seealso>
		[SavePropsAttribute()]
		[Description("The gap between parts within one cell in row headers.")]
		[Category("Layout")]
		[DefaultValue(typeof(Size), "2, 2")]
		public Size GapBetweenParts {
			get {
				return m_GapBetweenParts;
			}
			set {
				// Each dimension must be zero or more. Size is a value type, so the stored copy
				// cannot be changed through the caller's variable.
				if (value.Width < 0 || value.Height < 0) {
					throw new System.ArgumentOutOfRangeException();
				}
				m_GapBetweenParts = value;
				// Mirrored into the rendering object as its default gap. As with the edges, there
				// is no equality short-circuit.
				OwningControl.m_RowHeaderRendering.DefaultGapSize = m_GapBetweenParts;
				// Must do and does unconditionally
				MarkInvalidInsideOut(true);
				NotifyPropertyChanged("GapBetweenParts");
			}
		}

		// =================================================================
		private bool ShouldSerializeBackColor() {
			// The designer calls these private ShouldSerialize methods by name. Each compares
			// against the same static default used to initialize its field.
			return this.BackColor != BackColorDefault;
		}

		private bool ShouldSerializeForeColor() {
			return this.ForeColor != ForeColorDefault;
		}

		private bool ShouldSerializeBackColorSelected() {
			return this.BackColorSelected != BackColorSelectedDefault;
		}

		private bool ShouldSerializeForeColorSelected() {
			return this.ForeColorSelected != ForeColorSelectedDefault;
		}

		private bool ShouldSerializeGrayText() {
			return this.GrayText != GrayTextDefault;
		}

		private bool ShouldSerializeButtonLightColor() {
			return this.ButtonLightColor != ButtonLightColorDefault;
		}

		private bool ShouldSerializeButtonLightLightColor() {
			return this.ButtonLightLightColor != ButtonLightLightColorDefault;
		}

		private bool ShouldSerializeButtonDarkDarkColor() {
			return this.ButtonDarkDarkColor != ButtonDarkDarkColorDefault;
		}

		private bool ShouldSerializeButtonDarkColor() {
			return this.ButtonDarkColor != ButtonDarkColorDefault;
		}

		private bool ShouldSerializeButtonFaceColor() {
			return this.ButtonFaceColor != ButtonFaceColorDefault;
		}
		#endregion  Public Properties

		// =================================================================

		internal static readonly Color BackColorDefault = SystemColors.Control;
		internal static readonly Color ForeColorDefault = SystemColors.ControlText;
		internal static readonly Color BackColorSelectedDefault = SystemColors.ButtonFace;
		internal static readonly Color ForeColorSelectedDefault = SystemColors.ControlText;
		internal static readonly Color GrayTextDefault = SystemColors.GrayText;
		/// <summary>
		/// These five are private because only this class's initializers and ShouldSerialize
		/// methods use them.
		/// </summary>
		private static readonly Color ButtonLightLightColorDefault = SystemColors.ControlLightLight;
		private static readonly Color ButtonDarkDarkColorDefault = SystemColors.ControlDarkDark;
		private static readonly Color ButtonLightColorDefault = SystemColors.ControlLight;
		private static readonly Color ButtonDarkColorDefault = SystemColors.ControlDark;
		private static readonly Color ButtonFaceColorDefault = SystemColors.ButtonFace;
	}
	#endregion RowHeadersClass Definition
}
