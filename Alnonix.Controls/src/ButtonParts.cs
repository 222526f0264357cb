using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	//***********************************************************************
	//***********************************************************************
	//***********************************************************************
	// Button
	//***********************************************************************
	//***********************************************************************
	//***********************************************************************

	/// <summary>
	/// The ButtonPartClass class represents a button part.
	/// </summary>
	[Description("The ButtonPartClass class represents a button part.")]
	public class ButtonPartClass : GenericPartClass
	{
#region Fields
		private const int GapWidth = 1;
		private const int GapHeight = 1;

		/// <summary>
		/// Separate from the inherited enabled state; the button draws and reacts as enabled only
		/// when both this flag and GetEnabled() are true.
		/// </summary>
		private bool		m_Enabled = true;                            // Default
		private bool		m_fPressed;													// Default
		private Image		m_Image;    															// Null == No image, otherwise an Image

		private string		m_Text = "";                                 // Empty = No text, otherwise the text
		private Font		m_Font;                                      // null = Inherit font
		private Color		m_ForeColor = Color.Empty;                   // Color.Empty = Inherit foreground color

		private bool		m_fToggle = false;													// Default
		private GadgetAppearanceEnum	m_Appearance = GadgetAppearanceEnum.Default;	// Default

		/// <summary>
		/// Pressed state saved at mouse-down, so a toggle can flip from it on a valid click or go
		/// back to it when the click is cancelled. For a non-toggle button it is always false.
		/// </summary>
		private bool		m_fOrigPressed = false;
#endregion Fields

		/// <summary>
		/// Initializes a new instance of the <see cref="ButtonPartClass" /> class.
		/// </summary>
		[Description("Initializes a new instance of the ButtonPartClass class.")]
		public ButtonPartClass()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ButtonPartClass" /> class.
		/// </summary>
		[Description("Initializes a new instance of the ButtonPartClass class.")]
		public ButtonPartClass(bool Pressed, HAlignmentOptionalEnum HAlign, VAlignmentOptionalEnum VAlign, bool Enabled, bool Toggle, GadgetAppearanceEnum Style,
			Image Image, string Text, Font TextFont, Color ForeColor)
		{
			m_fPressed = Pressed;
			this.HAlign = HAlign;
			this.VAlign = VAlign;
			m_Enabled = Enabled;
			m_fToggle = Toggle;
			m_Appearance = Style;

			m_Image = Image;
			m_Text = Text;
			m_Font = TextFont;
			m_ForeColor = ForeColor;
		}

#region Properties
		/// <summary>
		/// Gets or sets a value indicating whether the button is currently pressed.
		/// </summary>
		[Description("Indicates whether the button is currently pressed.")]
		[DefaultValue(false)]
		[Category("Appearance")]
		public bool Pressed
		{
			set
			{
				m_fPressed = value;
				// Pressed and Enabled only change how the part looks, so they pass false; Font,
				// Image, Text, Toggle and Appearance pass true because they can change the
				// measured size.
				OnContentChanged(false);
			}
			get
			{
				return m_fPressed;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the button is enabled.
		/// </summary>
		[DefaultValue(true)]
		[Description("Indicates whether the button is enabled. ")]
		[Category("Behavior")]
		public bool Enabled
		{
			set
			{
				m_Enabled = value;
				OnContentChanged(false);
			}
			get
			{
				return m_Enabled;
			}
		}

		/// <summary>
		/// Gets or sets the button's text font. 
		/// </summary>
		[Category("Appearance")]
		[Description("The button's text font.")]
		[DefaultValue(null)]
		public Font Font
		{
			set
			{
				m_Font = value;
				OnContentChanged(true);
			}
			get
			{
				return m_Font;
			}
		}

		/// <summary>
		/// Gets or sets the button image. 
		/// </summary>
		[Description("The button image.")]
		[Category("Appearance")]
		[DefaultValue(null)]
		public Image Image
		{
			set
			{
				m_Image = value;
				OnContentChanged(true);
			}
			get
			{
				return m_Image;
			}
		}

		/// <summary>
		/// Gets or sets the button's text. 
		/// </summary>
		[Description("The button text.")]
		[Category("Appearance")]
		[DefaultValue("")]
		public string Text
		{
			set
			{
				m_Text = value;
				OnContentChanged(true);
			}
			get
			{
				return m_Text;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the button is a toggle button. 
		/// </summary>
		[Description("Indicates whether the button is a toggle button (Toggle property). ")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool Toggle
		{
			set
			{
				// Same value returns early, so no content-changed notification is raised.
				if (m_fToggle == value)
					return;
				m_fToggle = value;
				OnContentChanged(true);
			}
			get
			{
				return m_fToggle;
			}
		}

		/// <summary>
		/// Gets or sets the button's text color.
		/// </summary>
		[Category("Appearance")]
		[Description("The button's text color (ForeColor poperty).")]
		[DefaultValue(typeof(Color), "")]
		public Color ForeColor
		{
			set
			{
				m_ForeColor = value;
				OnContentChanged(false);
			}
			get
			{
				return m_ForeColor;
			}
		}
		/// <summary>
		/// Color.Empty means the color comes from the renderer, so only an explicit color is
		/// serialized.
		/// </summary>
		private bool ShouldSerializeForeColor()
		{
			return this.ForeColor != Color.Empty;
		}

		/// <summary>
		/// Gets or sets the button appearance.
		/// </summary>
		[Category("Appearance")]
		[Description("The button appearance.")]
		[DefaultValue(GadgetAppearanceEnum.Default)]
		public GadgetAppearanceEnum Appearance
		{
			set
			{
				if (m_Appearance == value)
					return;
				m_Appearance = value;
				OnContentChanged(true);
			}
			get
			{
				return m_Appearance;
			}
		}
#endregion Properties

		/// <summary>
		/// Calculates the size of the part.
		/// </summary>
		[Description("Calculates the size of the part.")]
		protected internal override Size CalcSize(PartsRenderingClass pr, Graphics g, Rectangle rPartArea, CalcSizeEnum calc)
		{
			Rectangle	rContent;
			rContent = new Rectangle();
			// An image takes priority: when both an image and text are set, only the image is
			// measured and drawn.
			if (m_Image != null)
			{
				rContent.Width = m_Image.Width;
				rContent.Height = m_Image.Height;
			}
			else
			{
				StringFormat	fmt = new StringFormat(StringFormatFlags.DisplayFormatControl);
				fmt.LineAlignment = StringAlignment.Near;
				fmt.Alignment = StringAlignment.Near;
				fmt.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				fmt.Alignment = StringAlignment.Near;
				fmt.FormatFlags |= StringFormatFlags.NoWrap;

				// A null font falls back to the renderer's DefaultFont; painting uses the same
				// fallback, so the measured and drawn text match.
				Font	font = m_Font != null ? m_Font : pr.DefaultFont;

				// Int32.MaxValue as the layout width, together with NoWrap, measures the text as
				// one unbroken line.
				int nWidth = Int32.MaxValue; // no wrapping
			
				SizeF size = g.MeasureString(m_Text, font, nWidth, fmt);
				// Rounded up so the button is never a fraction of a pixel too narrow for its text.
				Size sizeCeil = Size.Ceiling(size);
				rContent.Width = sizeCeil.Width;
				rContent.Height = sizeCeil.Height;
			}
			// Two extra pixels to match the one-pixel inset on each side that Paint applies to the
			// drawn content (rButton.Inflate(-1, -1)).
			rContent.Width += 2;
			rContent.Height += 2;

			// The gadget renderer grows the content rectangle by the button chrome for the current
			// appearance; the result's size is the part size.
			rContent = pr.m_Gadgets.GetButtonExtent(g, m_Appearance, rContent);
			return rContent.Size;
		}

		/// <summary>
		/// Used to perform various actions the part supports, like rendering the part, hit-testing, determining its position 
		/// </summary>
		[Description("Used to perform various actions the part supports, like rendering the part, hit-testing, determining its position ")]
		protected internal override bool StrategyRoutine(StrategyClass strat, PartsRenderingClass pr, Rectangle rPartArea)
		{
			Point	ptChunk;
			ptChunk = new Point();

			Size			size = CalcSize(pr, strat.g, rPartArea, CalcSizeEnum.Exact);
			bool			fEnabled = GetEnabled();

			HAlignmentEnum	eHAlign = GetHAlign(pr, this.HAlign);
			switch (eHAlign)
			{
				case HAlignmentEnum.Left:
					ptChunk.X = 0;
					break;
				case HAlignmentEnum.Center:
					// Centering is clamped at 0 so an oversized button stays left-aligned instead
					// of starting left of the area. Example: area 40, button 50 gives 0, not -5.
					ptChunk.X = Math.Max((rPartArea.Width - size.Width)/2, 0);
					break;
				case HAlignmentEnum.Right:
					// Right alignment is not clamped, so a button wider than the area starts to
					// the left of it.
					ptChunk.X = (rPartArea.Width - size.Width);
					break;
			}
			ptChunk.X += rPartArea.Left;

			VAlignmentEnum	eVAlign = GetVAlign(pr, this.VAlign);
			switch (eVAlign)
			{
				case VAlignmentEnum.Top:
					ptChunk.Y = 0;
					break;
				case VAlignmentEnum.Center:
					ptChunk.Y = Math.Max((rPartArea.Height - size.Height)/2, 0);
					break;
				case VAlignmentEnum.Bottom:
					ptChunk.Y = (rPartArea.Height - size.Height);
					break;
			}
			ptChunk.Y += rPartArea.Top;

			// The aligned position is stored on every strategy call, not only during Paint.
			this.PartPosition = ptChunk;

			Rectangle	rChunk = new Rectangle(ptChunk, size);


			if (strat.reason == StrategyReasonEnum.Paint)
			{
				bool fIsHoverParent = HoverState.IsHoverObject(this);

				if (strat.fAlwaysVisible || GetVisible())
				{
					// Draw button background
					Rectangle	rButton;
					rButton = strat.OwningControl.Gadgets.DrawButton(m_Appearance, strat.g, rChunk,
						fEnabled && this.Enabled, m_fPressed, fIsHoverParent);

					// The image or text goes one pixel inside the background that DrawButton
					// returns, matching the two pixels added in CalcSize.
					rButton.Inflate(-1, -1);

					// Draw image or text
					if (m_Image != null)
					{
						if (fEnabled && this.Enabled)
							strat.g.DrawImageUnscaled(m_Image, rButton);
						else
							ControlPaint.DrawImageDisabled(strat.g, m_Image, rButton.X, rButton.Y, Color.Transparent);
					}
					else if (m_Text != "")
					{
						StringFormat	fmt = new StringFormat(StringFormatFlags.DisplayFormatControl);
						fmt.LineAlignment = StringAlignment.Center;
						fmt.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
						fmt.Trimming = StringTrimming.EllipsisCharacter;
						fmt.Alignment = StringAlignment.Near;
						fmt.FormatFlags |= StringFormatFlags.NoWrap;
						Font		font = m_Font != null ? m_Font : pr.DefaultFont;

						// Determine hilite colors
						Color	clr = m_ForeColor;
						if (clr.IsEmpty)
						{
							if (fEnabled && this.Enabled)
								clr = pr.m_ForeColor;
							else
								clr = pr.m_Gadgets.ButtonGrayText;
						}

						// Skips drawing if neither the part, the renderer nor the gray text color
						// supplies a color.
						if (!clr.IsEmpty)
						{
							SolidBrush	br = new SolidBrush(clr);
							strat.g.DrawString(m_Text, font, br, rButton, fmt);
						}
					}
				}

				// Highlighting runs even when the part itself is hidden.
				pr.HighlightPart(strat, this, rPartArea);
			}
			else if (strat.reason == StrategyReasonEnum.MouseDown || strat.reason == StrategyReasonEnum.MouseDown2)
			{
				if (strat.evArgs.Button == MouseButtons.Left && rChunk.Contains(strat.pt))
				{
					// Pressed on button
					// Establish capture
					Rectangle	rNewScreen;
					// The capture rectangle is converted from the cell's control to the owning
					// control, then shifted by XTransform. Mouse-up compares it against mouse
					// coordinates, so both must be in the same space.
					rNewScreen = HelperFunctions.RectangleWW(strat.ContainingControl, strat.OwningControl, rChunk);
					rNewScreen.Offset(strat.XTransform, 0);

					// Capture is registered even when the button is disabled, so mouse-up still
					// arrives and can call PartAction; only the pressed visuals are skipped.
					CaptureState.RegisterCaptureObject(strat.OwningControl, this, null, strat.reason, strat.evArgs.Button, rNewScreen, pr.m_OwningControl.PointToScreen(strat.evArgs.Location),
						null, new CaptureObject_OnMouseMoveCallback(OnCaptureMouseMove), new CaptureObject_OnMouseUpCallback(OnCaptureMouseUp),
						new CaptureObject_OnKeyDownCallback(OnCaptureKeyDown), null, null, new CaptureObject_OnStateChangeCallback(OnCaptureStateChangeCallback));

					if (fEnabled && this.Enabled)
					{
						// Saves the toggle state before it is forced to pressed. On mouse-up a
						// valid click inverts the saved value and a cancelled click restores it.
						m_fOrigPressed = (this.Toggle) ? m_fPressed : false;

						m_fPressed = true;
						OnContentChanged(false);
						// Update() repaints immediately so the pressed look shows while the mouse
						// is still held down.
						pr.m_OwningControl.Update();
					}
					return true;
				}
			}
			else if (strat.reason == StrategyReasonEnum.Hover)
			{
				// Detect hover
				if (rChunk.Contains(strat.pt))
				{
					PartsEventArgs e = new PartsEventArgs(this, rChunk, strat);
					CallPartsEvent(pr.Part_OnChange, e);
					// A handler that sets Handled blocks hover registration, so the part gets no
					// hover highlight.
					if (e.Handled)
						return true;

					HoverState.RegisterHoverObject(this, null, pr.Hover_OnStateChange);
					return true;
				}
			}
			return false;
		}

		internal void OnCaptureStateChangeCallback(object CaptureObject, object CaptureObjectID)
		{
			OnContentChanged(false);
		}
		internal void OnCaptureMouseMove(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
		{
			// Moving while captured changes nothing; the pressed look stays until mouse-up or
			// Escape.
			if (!CaptureState.HasMoved(e.Location))
				return;
		}
		internal void OnCaptureMouseUp(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
		{
			// Releasing any button other than the one that started the capture is ignored, and the
			// capture stays active.
			if (e.Button != CaptureState.CaptureButton)
				return;

			StrategyReasonEnum	reason = CaptureState.CaptureReason;
			Rectangle		rCapture = CaptureState.CaptureRectangle;

			// Capture reason and rectangle are read before the capture is cleared.
			CaptureState.ClearCaptureObject();

			bool	fEnabled = GetEnabled();
			if (rCapture.Contains(e.Location))
			{
				// End of a valid "click"
				if (fEnabled && this.Enabled)
				{
					if (!this.Toggle)
						m_fPressed = false;
					else
						m_fPressed = !m_fOrigPressed;
					OnContentChanged(false);
				}
				// The action runs for any release inside the capture rectangle, even for a
				// disabled button.
				PartAction(e, reason);
			}
			else
			{
				// End of an invalid "click" -- revert to original state
				if (fEnabled && this.Enabled)
				{
					if (!this.Toggle)
						m_fPressed = false;
					else
						m_fPressed = m_fOrigPressed;
					OnContentChanged(false);
				}
			}
		}
		internal void OnCaptureKeyDown(object CaptureObject, object CaptureObjectID, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Escape)
				return;
			// Escape cancels the capture without calling PartAction.
			CaptureState.ClearCaptureObject();

			bool	fEnabled = GetEnabled();
			if (fEnabled && this.Enabled)
			{
				// End of an invalid "click" -- revert to original state
				m_fPressed = m_fOrigPressed;
				OnContentChanged(false);
			}
		}
	}

	//***********************************************************************
	//***********************************************************************
	//***********************************************************************
	// Dropdown Button
	//***********************************************************************
	//***********************************************************************
	//***********************************************************************

	/// <summary>
	/// An instance of the <see cref="DropDownButtonPartClass" /> class represents a dropdown button part.
	/// </summary>
	[Description("An instance of the DropDownButtonPartClass class represents a dropdown button part.")]
	public class DropDownButtonPartClass : GenericPartClass
	{
#region Fields

		private bool		m_Enabled = true;                   // Default
		private bool		m_fPressed;													// Default
		private GadgetAppearanceEnum	m_Appearance = GadgetAppearanceEnum.Default;	// Default
#endregion Fields

		/// <summary>
		/// Initializes a new instance of the <see cref="DropDownButtonPartClass" /> class.
		/// </summary>
		[Description("Initializes a new instance of the DropDownButtonPartClass class.")]
		public DropDownButtonPartClass()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DropDownButtonPartClass" /> class.
		/// </summary>
		[Description("Initializes a new instance of the DropDownButtonPartClass class.")]
		public DropDownButtonPartClass(bool Pressed, bool Enabled, GadgetAppearanceEnum Style)
		{
			m_fPressed = Pressed;
			m_Enabled = Enabled;
			m_Appearance = Style;
		}

#region Properties
		/// <summary>
		/// Gets or sets a value indicating whether the dropdown button is currently pressed.
		/// </summary>
		[Description("Indicates whether the dropdown button is currently pressed.")]
		[Category("Appearance")]
		[DefaultValue(false)]
		public bool Pressed
		{
			set
			{
				m_fPressed = value;
				OnContentChanged(false);
			}
			get
			{
				return m_fPressed;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the dropdown button is enabled.
		/// </summary>
		[DefaultValue(true)]
		[Description("Indicates whether the dropdown button is enabled.")]
		[Category("Behavior")]
		public bool Enabled
		{
			set
			{
				m_Enabled = value;
				OnContentChanged(false);
			}
			get
			{
				return m_Enabled;
			}
		}

		/// <summary>
		/// Gets or sets the dropdown button appearance.
		/// </summary>
		[Description("The dropdown button appearance.")]
		[DefaultValue(GadgetAppearanceEnum.Default)]
		[Category("Appearance")]
		public GadgetAppearanceEnum Appearance
		{
			set
			{
				if (m_Appearance == value)
					return;
				m_Appearance = value;
				OnContentChanged(true);
			}
			get
			{
				return m_Appearance;
			}
		}
#endregion Properties

		/// <summary>
		/// Calculates the size of the part.
		/// </summary>
		[Description("Calculates the size of the part.")]
		protected internal override Size CalcSize(PartsRenderingClass pr, Graphics g, Rectangle rPartArea, CalcSizeEnum calc)
		{
			// Size depends only on the appearance; the area handed to the part is not used.
			return pr.m_Gadgets.GetDropDownButtonSize(g, this.Appearance);
		}
		/// <summary>
		/// Indicates whether the part is considered when calculating the outline rectangle of a cell.
		/// </summary>
		[Description("Indicates whether the part is considered when calculating the outline rectangle of a cell.")]
		protected internal override bool ConsiderForOutline(PartsRenderingClass pr)
		{
			return false;
		}

		/// <summary>
		/// Used to perform various actions the part supports, like rendering the part, hit-testing, determining its position 
		/// </summary>
		[Description("Used to perform various actions the part supports, like rendering the part, hit-testing, determining its position ")]
		protected internal override bool StrategyRoutine(StrategyClass strat, PartsRenderingClass pr, Rectangle rPartArea)
		{
			Size		size = CalcSize(pr, strat.g, rPartArea, CalcSizeEnum.Exact);
			// The whole part area counts as the button for hit-testing and drawing; the computed
			// size is not used for layout.
			Rectangle	rChunk = rPartArea;
			bool		fEnabled = GetEnabled();

			if (strat.reason == StrategyReasonEnum.Paint)
			{
				bool		fIsHoverParent = HoverState.IsHoverObject(this);

				if (strat.fAlwaysVisible || GetVisible())
				{
					// Draw button background
					pr.m_Gadgets.DrawDropDownButton(strat.g, rPartArea, m_Appearance, m_fPressed,
						fEnabled && this.Enabled, fIsHoverParent);
				}

				pr.HighlightPart(strat, this, rPartArea);
			}
			else if (strat.reason == StrategyReasonEnum.MouseDown || strat.reason == StrategyReasonEnum.MouseDown2)
			{
				if (strat.evArgs.Button == MouseButtons.Left && rChunk.Contains(strat.pt))
				{
					// Pressed on button
					// Establish capture
					Rectangle	rNewScreen;
					rNewScreen = HelperFunctions.RectangleWW(strat.ContainingControl, strat.OwningControl, rChunk);
					rNewScreen.Offset(strat.XTransform, 0);

					CaptureState.RegisterCaptureObject(strat.OwningControl, this, null, strat.reason, strat.evArgs.Button, rNewScreen, pr.m_OwningControl.PointToScreen(strat.evArgs.Location),
						null, new CaptureObject_OnMouseMoveCallback(OnCaptureMouseMove), new CaptureObject_OnMouseUpCallback(OnCaptureMouseUp),
						new CaptureObject_OnKeyDownCallback(OnCaptureKeyDown), null, null, new CaptureObject_OnStateChangeCallback(OnCaptureStateChangeCallback));

					if (fEnabled && this.Enabled)
					{
						// There is no toggle mode, so pressed state is never saved here; every
						// mouse-up or Escape clears it.
						m_fPressed = true;
						OnContentChanged(false);
						pr.m_OwningControl.Update();
					}
					return true;
				}
			}
			else if (strat.reason == StrategyReasonEnum.Hover)
			{
				// Detect hover
				if (rChunk.Contains(strat.pt))
				{
					PartsEventArgs	e = new PartsEventArgs(this, rPartArea, strat);
					CallPartsEvent(pr.Part_OnChange, e);
					if (e.Handled)
						return true;

					HoverState.RegisterHoverObject(this, null, pr.Hover_OnStateChange);
					return true;
				}
			}
			return false;
		}

		internal void OnCaptureStateChangeCallback(object CaptureObject, object CaptureObjectID)
		{
			OnContentChanged(false);
		}
		internal void OnCaptureMouseMove(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
		{
			if (!CaptureState.HasMoved(e.Location))
				return;
		}
		internal void OnCaptureMouseUp(object CaptureObject, object CaptureObjectID, MouseEventArgs e)
		{
			if (e.Button != CaptureState.CaptureButton)
				return;

			StrategyReasonEnum	reason = CaptureState.CaptureReason;
			Rectangle		rCapture = CaptureState.CaptureRectangle;

			CaptureState.ClearCaptureObject();

			bool	fEnabled = GetEnabled();
			if (rCapture.Contains(e.Location))
			{
				// End of a valid "click"
				if (fEnabled && this.Enabled)
				{
					m_fPressed = false;
					OnContentChanged(false);
				}
				PartAction(e, reason);
			}
			else
			{
				// End of an invalid "click" -- revert to original state
				if (fEnabled && this.Enabled)
				{
					m_fPressed = false;
					OnContentChanged(false);
				}
			}
		}
		internal void OnCaptureKeyDown(object CaptureObject, object CaptureObjectID, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Escape)
				return;
			CaptureState.ClearCaptureObject();

			bool	fEnabled = GetEnabled();
			if (fEnabled && this.Enabled)
			{
				// End of an invalid "click" -- revert to original state
				m_fPressed = false;
				OnContentChanged(false);
			}
		}
	}
}
