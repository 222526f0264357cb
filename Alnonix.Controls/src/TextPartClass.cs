/*
 * Defines a text part that measures a string and paints it inside a cell or item area, and that
 * reacts to mouse and hover input. Each appearance setter calls OnContentChanged. Font, Text,
 * TextStyle and Format pass true, and the colour setters pass false. CalcSize builds a
 * StringFormat from Format, TextStyle and the renderer's defaults, then measures the text,
 * rotating the box when Angle is nonzero. It then applies MaxLines and caches the size for each
 * CalcSizeEnum kind, along with the area it was measured for. StrategyRoutine calls CalcSize with
 * Exact, aligns the part in its area, and then paints or hit-tests that rectangle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;

namespace Alnonix.Controls
{
    /// <summary>
    /// An instance of the <c>TextPartClass</c> class represents a text part, used to display a single or multiline string.
    /// </summary>
    [Description("An instance of the TextPartClass class represents a text part, used to display a single or multiline string.")]
    public class TextPartClass : GenericPartClass
    {
        /// <summary>
        /// Initializes a new instance of the <c>TextPartClass</c> class.
        /// </summary>
        [Description("Initializes a new instance of the TextPartClass class.")]
        public TextPartClass() { }

        /// <summary>
        /// Initializes a new instance of the <c>TextPartClass</c> class.
        /// </summary>
        /// <param name="Text">The string displayed by the part.</param>
        [Description("Initializes a new instance of the TextPartClass class.")]
        public TextPartClass(string Text)
        {
            // Only the text is set here. Every other property keeps its field initializer, so
            // TextStyle starts as Wordwrap, the colours as Color.Empty, and Format as
            // DisplayFormatControl plus LineLimit.
            m_Text = Text;
        }

        /// <summary>
        /// Initializes a new instance of the <c>TextPartClass</c> class.
        /// </summary>
        /// <param name="Text">The string displayed by the part.</param>
        /// <param name="TextStyle">The style of the text part.</param>
        /// <param name="HAlign">The horizontal alignment of the text part.</param>
        /// <param name="VAlign">The vertical alignment of the text part.</param>
        /// <param name="ForeColor">The foreground color of the part.</param>
        /// <param name="BackColor">The background color of the part.</param>
        /// <param name="ForeColorSelected">The foreground color of the part, when the containing item or cell is selected.</param>
        /// <param name="BackColorSelected">The background color of the part, when the containing item or cell is selected.</param>
        /// <param name="TextFont">The font used to render the part.</param>
        /// <param name="Format">The string format flags used to render the part.</param>
        [Description("Initializes a new instance of the TextPartClass class.")]
        public TextPartClass(string Text, LineStyleEnum TextStyle, HAlignmentOptionalEnum HAlign, VAlignmentOptionalEnum VAlign, Color ForeColor, Color BackColor, Color ForeColorSelected, Color BackColorSelected, Font TextFont, StringFormatFlags Format)
        {
            // These assignments write the fields directly, so none of them raises
            // OnContentChanged. Only HAlign and VAlign go through inherited properties instead of
            // fields declared here.
            m_Text = Text;
            m_TextStyle = TextStyle;
            m_ForeColor = ForeColor;
            m_BackColor = BackColor;
            m_ForeColorSelected = ForeColorSelected;
            m_BackColorSelected = BackColorSelected;
            m_Font = TextFont;
            m_Format = Format;
            this.HAlign = HAlign;
            this.VAlign = VAlign;
        }

        /// <summary>
        /// Null means the part has no font of its own, and both CalcSize and painting then fall
        /// back to pr.DefaultFont.
        /// </summary>
        Font		m_Font;

        /// <summary>
        /// The font used to render the text part.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        [Description("The font used to render the text part.")]
        public Font Font
        {
            get { return m_Font; }
            // Passes true, as the Text, TextStyle and Format setters do, while the four colour
            // setters pass false.
            set { m_Font = value; OnContentChanged(true); }
        }
        /// <summary>
        /// Together with DefaultValue(null), this keeps the designer from serializing a font that
        /// was never set.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return Font != null;
        }

        /// <summary>
        /// Starts as an empty string. Empty text is still measured, and MaxLines can raise its
        /// height to one line, but painting skips every fill and draw step while the text equals
        /// "".
        /// </summary>
        string	m_Text = "";

        /// <summary>
        /// The string displayed by the part.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        [Description("The string displayed by the part.")]
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; OnContentChanged(true); }
        }

        /// <summary>
        /// Wordwrap clears NoWrap from the format flags and NoWrap sets it. Any other value leaves
        /// the NoWrap bit from Format as it is.
        /// </summary>
        LineStyleEnum	m_TextStyle = LineStyleEnum.Wordwrap;

        /// <summary>
        /// The text style of the text part.
        /// </summary>
        [DefaultValue(LineStyleEnum.Wordwrap)]
        [Category("Layout")]
        [Description("The text style of the text part.")]
        public LineStyleEnum TextStyle
        {
            get { return m_TextStyle; }
            set { m_TextStyle = value; OnContentChanged(true); }
        }

        /// <summary>
        /// Color.Empty means unset. Painting then uses pr.m_ForeColor, and draws no text at all if
        /// that is empty too.
        /// </summary>
        Color	m_ForeColor = Color.Empty;

        /// <summary>
        /// The foreground color of the text part.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "")]
        [Description("The foreground color of the text part.")]
        public Color ForeColor
        {
            get { return m_ForeColor; }
            set { m_ForeColor = value; OnContentChanged(false); }
        }
        /// <summary>
        /// With DefaultValue(typeof(Color), ""), this keeps unset colours out of designer-generated
        /// code; the other colour properties follow the same pattern.
        /// </summary>
        private bool ShouldSerializeForeColor()
        {
            return ForeColor != Color.Empty;
        }

        /// <summary>
        /// Used instead of m_ForeColor while pr.m_fSelected is set. When it is empty, selected text
        /// falls back to pr.m_ForeColor, not to m_ForeColor.
        /// </summary>
        Color	m_ForeColorSelected = Color.Empty;

        /// <summary>
        /// The foreground color of the part, when the containing item or cell is selected.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "")]
        [Description("The foreground color of the part, when the containing item or cell is selected.")]
        public Color ForeColorSelected
        {
            get { return m_ForeColorSelected; }
            set { m_ForeColorSelected = value; OnContentChanged(false); }
        }
        private bool ShouldSerializeForeColorSelected()
        {
            return ForeColorSelected != Color.Empty;
        }

        /// <summary>
        /// When empty, the part rectangle is not filled, so whatever was painted beneath it shows
        /// through.
        /// </summary>
        Color	m_BackColor = Color.Empty;

        /// <summary>
        /// The background color of the string.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "")]
        [Description("The background color of the string.")]
        public Color BackColor
        {
            get { return m_BackColor; }
            set { m_BackColor = value; OnContentChanged(false); }
        }
        private bool ShouldSerializeBackColor()
        {
            return BackColor != Color.Empty;
        }

        /// <summary>
        /// Chosen over m_BackColor while pr.m_fSelected is set. If it is empty, no fill is drawn
        /// even when m_BackColor has a colour.
        /// </summary>
        Color	m_BackColorSelected = Color.Empty;

        /// <summary>
        /// The background color of the part, when the containing item or cell is selected.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Color), "")]
        [Description("The background color of the part, when the containing item or cell is selected.")]
        public Color BackColorSelected
        {
            get { return m_BackColorSelected; }
            set { m_BackColorSelected = value; OnContentChanged(false); }
        }
        private bool ShouldSerializeBackColorSelected()
        {
            return BackColorSelected != Color.Empty;
        }

        /// <summary>
        /// These flags seed every StringFormat built for measuring and painting. LineLimit lays out
        /// only whole lines, which is why the MaxLines clamp in CalcSize measures a real line
        /// height.
        /// </summary>
        StringFormatFlags	m_Format = StringFormatFlags.DisplayFormatControl | StringFormatFlags.LineLimit;

        /// <summary>
        /// The NoWrap bit here is overridden when TextStyle is NoWrap or Wordwrap, and alignment
        /// and trimming are set separately, so Format mainly supplies the remaining flags.
        /// </summary>
        [DefaultValue(StringFormatFlags.DisplayFormatControl | StringFormatFlags.LineLimit)]
        public StringFormatFlags Format
        {
            get { return m_Format; }
            set { m_Format = value; OnContentChanged(true); }
        }

        /// <summary>
        /// Indicates whether the part is considered when calculating the outline rectangle of a cell.
        /// </summary>
        [Description("Indicates whether the part is considered when calculating the outline rectangle of a cell.")]
        protected internal override bool ConsiderForOutline(PartsRenderingClass pr)
        {
            // Text always counts toward the cell outline, whatever the renderer passed in.
            return true;
        }

        /// <summary>
        /// Widths below 32767 are passed through CalcUnrotatedBaseWidth before measuring. Widths of
        /// 32767 or more go to MeasureString unchanged as the layout width.
        /// </summary>
        private SizeF MeasureStringWithAngleUsingBase(Graphics g, string text, Font f, int baseWidthAvailable, StringFormat fmt)
        {
            int w = baseWidthAvailable;
            if (baseWidthAvailable < 32767)
            {
                w = CalcUnrotatedBaseWidth(baseWidthAvailable);
            }
            return g.MeasureString(text, f, w, fmt);
        }

        private Size MeasureStringBoxWithAngle(Graphics g, string text, Font f, int baseWidthAvailable, StringFormat fmt)
        {
            // With Angle 0, the text is measured straight into the available width. Otherwise it
            // is measured against the base width, and CalcRotatedSize turns that into the box the
            // rotated text fills. Size.Ceiling rounds up, so a measured 40.2 by 13.6 becomes 41 by
            // 14.
            SizeF baseSL;
            if (Angle != 0)
            {
                baseSL = MeasureStringWithAngleUsingBase(g, text, f, baseWidthAvailable, fmt);
                baseSL = CalcRotatedSize(baseSL);
            }
            else
            {
                baseSL = g.MeasureString(text, f, baseWidthAvailable, fmt);
            }
            return Size.Ceiling(baseSL);
        }

        private void DrawRotatedString(Graphics g, string text, Font f, SolidBrush br, Rectangle rPart, StringFormat fmt)
        {
            // Rotated text turns about the centre of rPart. The transform is moved to that centre
            // and turned by Angle degrees, and the string is drawn in a box of its unrotated size
            // centred on the new origin. For rPart at (10,20) sized 100 by 40, the origin is
            // (60,40), and a measured 30.4 by 12.2 gives a 31 by 13 box at (-15,-6).
            if (Angle != 0)
            {
                SizeF baseSL;
                Size szBaseSL;
                baseSL = MeasureStringWithAngleUsingBase(g, text, f, rPart.Width, fmt);
                szBaseSL = Size.Ceiling(baseSL);
                Point ptOrigin = new Point(rPart.X + rPart.Width / 2, rPart.Y + rPart.Height / 2);
                // The current transform is saved and put back after drawing, so parts drawn later
                // on the same Graphics are not rotated or shifted.
                System.Drawing.Drawing2D.Matrix mtx = g.Transform;
                g.TranslateTransform(ptOrigin.X, ptOrigin.Y);
                g.RotateTransform(Angle);
                g.DrawString(text, f, br, new Rectangle(-szBaseSL.Width / 2, -szBaseSL.Height / 2, szBaseSL.Width, szBaseSL.Height), fmt);
                g.Transform = mtx;
            }
            else
            {
               g.DrawString(text, f, br, rPart, fmt);
            }
        }
        /// <summary>
        ///  Calculates the size of the part.
        /// </summary>
        /// <param name="pr">The parts rendering object the part belongs to.</param>
        /// <param name="g">The graphics context to which to draw.</param>
        /// <param name="rPartArea">The area in which to draw the text part.</param>
        /// <param name="calc">The kind of size to calculate.</param>
        /// <returns>The calculated size of the part.</returns>
        [Description("Calculates the size of the part.")]
        protected internal override Size CalcSize(PartsRenderingClass pr, Graphics g, Rectangle rPartArea, CalcSizeEnum calc)
        {
            Size szPart;
            // Each CalcSizeEnum kind has its own cache. Exact reuses its size only when the area
            // size matches the one it was measured for. LargestSize and LargestSize2 also reuse
            // their size whenever pr.ResizeInEffect is set, whatever the area. BestFit reuses
            // PartSizeBestFit only during a resize. A cached Size.Empty counts as no cache, so a
            // part that measures 0 by 0 is measured again.
            switch (calc)
            {
                case CalcSizeEnum.Exact:
                    if (PartSizeExact != Size.Empty && LastPartAreaExact == rPartArea.Size)
                    {
                        return PartSizeExact;
                    }
                    break;
                case CalcSizeEnum.LargestSize:
                    if (PartSizeLargestSize != Size.Empty)
                    {
                        if (LastPartAreaLargestSize == rPartArea.Size)
                        {
                            return PartSizeLargestSize;
                        }
                        else if (pr.ResizeInEffect)
                        {
                            return PartSizeLargestSize;
                        }
                    }
                    break;
                case CalcSizeEnum.LargestSize2:
                    if (PartSizeLargestSize2 != Size.Empty)
                    {
                        if (LastPartAreaLargestSize2 == rPartArea.Size)
                        {
                            return PartSizeLargestSize2;
                        }
                        else if (pr.ResizeInEffect)
                        {
                            return PartSizeLargestSize2;
                        }
                    }
                    break;
                case CalcSizeEnum.BestFit:
                    if (pr.ResizeInEffect)
                    {
                        return PartSizeBestFit;
                    }
                    break;
            }
            // Alignment is forced to Near for measuring, so the horizontal alignment applied at
            // paint time never changes the measured size.
            StringFormat fmt = new StringFormat(Format);
            fmt.LineAlignment = StringAlignment.Near;
            fmt.Alignment = StringAlignment.Near;
            // The renderer's hotkey prefix applies only when Format itself asks for none. Painting
            // repeats the same rule, so measured and drawn prefix handling agree.
            if (pr.HotkeyPrefixDefault != HotkeyPrefix.None && fmt.HotkeyPrefix == HotkeyPrefix.None)
            {
                fmt.HotkeyPrefix = pr.HotkeyPrefixDefault;
            }
            // Ellipsis trimming and the TextStyle wrap rule below match the paint path, so a
            // string is laid out the same way in both.
            fmt.Trimming = StringTrimming.EllipsisCharacter;
            switch (TextStyle)
            {
                case LineStyleEnum.NoWrap:
                    fmt.FormatFlags |= StringFormatFlags.NoWrap;
                    break;
                case LineStyleEnum.Wordwrap:
                    fmt.FormatFlags &= ~StringFormatFlags.NoWrap;
                    break;
            }
            // The part's own font wins; otherwise the renderer's DefaultFont is used, exactly as
            // when painting.
            Font font = m_Font != null ? m_Font : pr.DefaultFont;
            // The available width becomes the layout width, and the height follows from how the
            // text wraps inside it.
            szPart = MeasureStringBoxWithAngle(g, m_Text, font, rPartArea.Width, fmt);
            // MaxLines clamps the size along the axis in which lines stack to at least one line
            // and at most MaxLines lines. A line is as high as MeasureString lays one out, which
            // under Mono is more than font.Height, so LineLimit would draw no line in font.Height.
            // For example, with a line of 15 and MaxLines 2, a measured height of 52 becomes 30,
            // and a measured height of 0 (empty text) becomes 15.
            if (pr.MaxLines > 0)
            {
                Size szLine = Size.Ceiling(g.MeasureString("X", font, int.MaxValue, fmt));
                // DirectionVertical stacks lines across the width, so in that case the clamp
                // limits Width instead of Height.
                if ((fmt.FormatFlags & StringFormatFlags.DirectionVertical) != 0)
                {
                    szPart.Width = Math.Min(szLine.Width * pr.MaxLines, Math.Max(szLine.Width, szPart.Width));
                }
                else
                {
                    szPart.Height = Math.Min(szLine.Height * pr.MaxLines, Math.Max(szLine.Height, szPart.Height));
                }
            }
            // The result and the area size are stored under the requested kind, and the early
            // returns above compare against them on the next call.
            switch (calc)
            {
                case CalcSizeEnum.Exact:
                    PartSizeExact = szPart;
                    LastPartAreaExact = rPartArea.Size;
                    break;
                case CalcSizeEnum.LargestSize:
                    PartSizeLargestSize = szPart;
                    LastPartAreaLargestSize = rPartArea.Size;
                    break;
                case CalcSizeEnum.LargestSize2:
                    PartSizeLargestSize2 = szPart;
                    LastPartAreaLargestSize2 = rPartArea.Size;
                    break;
                case CalcSizeEnum.BestFit:
                    PartSizeBestFit = szPart;
                    LastPartAreaBestFit = rPartArea.Size;
                    break;
            }
            return szPart;
        }
        [Description("Used to perform various actions the part supports, like rendering the part, hit-testing, determining its position ")]
        protected internal override bool StrategyRoutine(StrategyClass strat, PartsRenderingClass pr, Rectangle rPartArea)
        {
            // PartPosition is cleared first, so the test below always passes and the position is
            // worked out afresh on every call.
            PartPosition = Point.Empty;
            Size szPart;
            Point ptPart;
            if (PartPosition == Point.Empty)
            {
                // Exact measurement also fills PartSizeExact, which the rectangle below takes its
                // size from.
                szPart = CalcSize(pr, strat.g, rPartArea, CalcSizeEnum.Exact);
                ptPart = rPartArea.Location;
                // Only one axis is aligned: vertical alignment when Orientation is horizontal,
                // horizontal alignment otherwise. The other axis stays at the area's top or left
                // edge. For an area at Y 10 and 50 high and a part 14 high, Center gives Y 28 and
                // Bottom gives Y 46.
                if (Orientation == OrientationEnum.Horizontal)
                {
                    VAlignmentEnum eVAlign = GetVAlign(pr, VAlign);
                    switch (eVAlign)
                    {
                        case VAlignmentEnum.Center:
                            ptPart.Y = ptPart.Y + (rPartArea.Height - szPart.Height) / 2;
                            break;
                        case VAlignmentEnum.Bottom:
                            ptPart.Y = rPartArea.Bottom - szPart.Height;
                            break;
                    }
                }
                else
                {
                    HAlignmentEnum eHAlign = GetHAlign(pr, HAlign);
                    switch (eHAlign)
                    {
                        case HAlignmentEnum.Center:
                            ptPart.X = ptPart.X + (rPartArea.Width - szPart.Width) / 2;
                            break;
                        case HAlignmentEnum.Right:
                            ptPart.X = rPartArea.Right - szPart.Width;
                            break;
                    }
                }
                // A part larger than its area would align to a negative offset. These lines pin it
                // to the area's top-left corner instead.
                ptPart.X = Math.Max(ptPart.X, rPartArea.X);
                ptPart.Y = Math.Max(ptPart.Y, rPartArea.Y);
                if (szPart.Width > rPartArea.Width)
                {
                    szPart.Width = rPartArea.Width;
                }
                if (szPart.Height > rPartArea.Height)
                {
                    szPart.Height = rPartArea.Height;
                }
                PartPosition = ptPart;
            }
            // Painting and hit-testing both use this rectangle: the aligned position with the size
            // CalcSize cached under Exact.
            Rectangle rPartPosition = new Rectangle(PartPosition, PartSizeExact);
            if (strat.reason == StrategyReasonEnum.Paint)
            {
                // fAlwaysVisible lets a strategy paint the part even when GetVisible reports it
                // hidden.
                if (strat.fAlwaysVisible || GetVisible())
                {
                    if (m_Text != "")
                    {
                        // Unlike measuring, this format keeps Format's own alignment until HAlign
                        // below sets it. The text is then placed within the measured box by the
                        // resolved horizontal alignment.
                        StringFormat fmt = new StringFormat(Format);
                        fmt.LineAlignment = StringAlignment.Near;
                        if (pr.HotkeyPrefixDefault != HotkeyPrefix.None && fmt.HotkeyPrefix == HotkeyPrefix.None)
                        {
                            fmt.HotkeyPrefix = pr.HotkeyPrefixDefault;
                        }
                        fmt.Trimming = StringTrimming.EllipsisCharacter;
                        HAlignmentEnum eCellHAlign = GetHAlign(pr, HAlign);
                        switch (eCellHAlign)
                        {
                            case HAlignmentEnum.Left:
                                fmt.Alignment = StringAlignment.Near;
                                break;
                            case HAlignmentEnum.Center:
                                fmt.Alignment = StringAlignment.Center;
                                break;
                            case HAlignmentEnum.Right:
                                fmt.Alignment = StringAlignment.Far;
                                break;
                        }
                        switch (TextStyle)
                        {
                            case LineStyleEnum.NoWrap:
                                fmt.FormatFlags |= StringFormatFlags.NoWrap;
                                break;
                            case LineStyleEnum.Wordwrap:
                                fmt.FormatFlags &= ~StringFormatFlags.NoWrap;
                                break;
                        }
                        // Same font fallback as in CalcSize, so the drawn text matches the size
                        // that was measured.
                        Font font = m_Font != null ? m_Font : pr.DefaultFont;
                        bool fEnabled = GetEnabled();
                        bool fHot = false;
                        // Underlining needs all of the following: the part is enabled,
                        // pr.UnderlineHot is set, and the owner implements IPartOwner and reports
                        // itself hot.
                        if (fEnabled && pr.UnderlineHot)
                        {
                            IPartOwner ipo = PartOwner as IPartOwner;
                            if (ipo != null)
                            {
                                fHot = ipo.GetHot();
                            }
                        }
                        if (fEnabled)
                        {
                            if (fHot)
                            {
                                // The underline is added to the existing style, so a bold font
                                // becomes bold and underlined.
                                font = new Font(font, font.Style | FontStyle.Underline);
                            }
                        }
                        // Selection decides which pair of part colours applies; an empty
                        // background colour skips the fill entirely.
                        Color colorViewBackColor = pr.m_fSelected ? m_BackColorSelected : m_BackColor;
                        if (!colorViewBackColor.IsEmpty)
                        {
                            SolidBrush br = new SolidBrush(colorViewBackColor);
                            strat.g.FillRectangle(br, rPartPosition);
                            br.Dispose();
                        }
                        Color colorForeColor = pr.m_fSelected ? m_ForeColorSelected : m_ForeColor;
                        if (colorForeColor.IsEmpty)
                        {
                            colorForeColor = pr.m_ForeColor;
                        }
                        if (!colorForeColor.IsEmpty)
                        {
                            SolidBrush br = new SolidBrush(colorForeColor);
                            DrawRotatedString(strat.g, m_Text, font, br, rPartPosition, fmt);
                            br.Dispose();
                        }
                    }
                }
                // HighlightPart runs on every paint, even for hidden or empty parts, and it
                // receives the whole part area rather than the text rectangle.
                pr.HighlightPart(strat, this, rPartArea);
            }

            else if (strat.reason == StrategyReasonEnum.MouseDown)
            {
                // A press counts only inside the text rectangle, not the whole area. If a handler
                // marks the event handled, the routine returns true; otherwise it falls through
                // and returns false.
                if (rPartPosition.Contains(strat.pt))
                {
                    PartsEventArgs ea = new PartsEventArgs(this, rPartPosition, strat);
                    CallPartsEvent(pr.Part_OnChange, ea);
                    if (ea.Handled)
                    {
                        return true;
                    }
                }
            }

            else if (strat.reason == StrategyReasonEnum.MouseDown2)
            {
                // A MouseDown2 press is treated like a MouseDown press and raises the same
                // Part_OnChange event.
                if (rPartPosition.Contains(strat.pt))
                {
                    PartsEventArgs ea = new PartsEventArgs(this, rPartPosition, strat);
                    CallPartsEvent(pr.Part_OnChange, ea);
                    if (ea.Handled)
                    {
                        return true;
                    }
                }
            }

            else if (strat.reason == StrategyReasonEnum.Hover)
            {
                // Inside the text, a hover that no handler takes registers this part with
                // HoverState, wired to pr.Hover_OnStateChange. Either way, the hover is reported
                // as consumed.
                if (rPartPosition.Contains(strat.pt))
                {
                    PartsEventArgs ea = new PartsEventArgs(this, rPartPosition, strat);
                    CallPartsEvent(pr.Part_OnChange, ea);
                    if (ea.Handled)
                    {
                        return true;
                    }
                    HoverState.RegisterHoverObject(this, null, pr.Hover_OnStateChange);
                    return true;
                }
            }

            // False tells the caller that this part did not consume the event, which is always the
            // case for paint calls.
            return false;
        }
    }
}
