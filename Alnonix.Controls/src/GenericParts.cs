/*
 * Defines four kinds of parts derived from GenericPartClass: an image, a blank gap, a checkbox and
 * a radio button. Each one reports its size through CalcSize and handles a StrategyClass request
 * in StrategyRoutine. The routine places the part inside rPartArea according to the resolved
 * alignment, then paints, hit-tests a mouse press, or claims hover, depending on strat.reason.
 * Image, checkbox and radio parts can be drawn rotated by Angle. The graphics transform is moved
 * to the part's centre for that and restored afterwards. CheckBoxPartClass also flips its own
 * state in ClickAction before passing the click to the base class.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Drawing.Design;
using Alnonix.Controls;

namespace Alnonix.Controls {
    /*====================================================================================*/
    // class ImagePartClass

    [Description("An instance of the ImagePartClass class represents an image part.")]
    public class ImagePartClass : GenericPartClass {
    
        /// <summary>
        /// The image comes either from Image (with an optional HoverImage of the same size) or from
        /// ImageList plus indices. The Image and ImageList setters clear the other source, so only
        /// one is active at a time.
        /// </summary>
        Image m_Image = null;
        Image m_HoverImage = null;
        ImageList m_ImageList = null;
        /// <summary>
        /// An index of -1 means no image from the list; a HoverImageIndex of -1 means no hover
        /// image, so the normal index is kept while hovering.
        /// </summary>
        int m_ImageIndex = -1;
        int m_HoverImageIndex = -1;
        /// <summary>
        /// The start and end of the color-key range; Color.Empty for the start means no color key
        /// is applied.
        /// </summary>
        Color m_TransparentColorStart = Color.Empty;
        Color m_TransparentColorEnd = Color.Empty;
        /// <summary>
        /// Size.Empty means the natural size of the image or of the list's ImageSize is used; any
        /// other value overrides it.
        /// </summary>
        Size m_ExplicitSize = Size.Empty;
        /// <summary>
        /// Attributes passed to DrawImage for enabled direct images; UpdateColorKey replaces this
        /// object whenever either transparent color changes.
        /// </summary>
        ImageAttributes m_ImgAttr = new ImageAttributes();


        /// <summary>
        /// Leaves both image sources unset, so StrategyRoutine returns false without drawing until
        /// Image or ImageList is assigned.
        /// </summary>
        [Description("Initializes a new instance of the ImagePartClass class.")]
        public ImagePartClass() {
            
        }


        [Description("Initializes a new instance of the ImagePartClass class.")]
        public ImagePartClass(Image Image) {
            
            // A direct image is required here; use the parameterless constructor for an empty
            // part.
            if (Image == null) {
                throw new ArgumentNullException("Image");
            }
            
            m_Image = Image;
        }


        [Description("Initializes a new instance of the ImagePartClass class.")]
        public ImagePartClass(Image Image, Image HoverImage) {
            
            if (Image == null) {
                throw new ArgumentNullException("Image");
            }
            m_Image = Image;
            
            // A null HoverImage is accepted and just means no hover variant; a non-null one must
            // match Image exactly in pixel size.
            if (HoverImage != null && Image.Size != HoverImage.Size) {
                throw new ArgumentException("The Image and HoverImage images must "+
                                            "be the same size.");
            }
            m_HoverImage = HoverImage;
        }
                
        
        [Description("Initializes a new instance of the ImagePartClass class.")]
        public ImagePartClass(Image Image, Image HoverImage, Size ExplicitSize,
            HAlignmentOptionalEnum HAlign, VAlignmentOptionalEnum VAlign,
            Color TransparentColorStart, Color TransparentColorEnd) {

            if (Image == null) {throw new ArgumentNullException("Image");}
            m_Image = Image;
            
            if (HoverImage != null && Image.Size != HoverImage.Size) {
                throw new ArgumentException("The Image and HoverImage images must "+
                                            "be the same size.");
            }
            m_HoverImage = HoverImage;
            
            m_ExplicitSize = ExplicitSize;
            // UpdateColorKey takes the colors as arguments rather than reading the fields, so it
            // can run before they are stored.
            UpdateColorKey(TransparentColorStart, TransparentColorEnd);
            m_TransparentColorStart = TransparentColorStart;
            m_TransparentColorEnd = TransparentColorEnd;
            this.HAlign = HAlign;
            this.VAlign = VAlign;
        }


        [Description("Initializes a new instance of the ImagePartClass class.")]
        public ImagePartClass(ImageList ImageList, int ImageIndex, int HoverImageIndex,
            Size ExplicitSize, HAlignmentOptionalEnum HAlign,
            VAlignmentOptionalEnum VAlign) {

            if (ImageList == null) {throw new ArgumentNullException("ImageList");}
            m_ImageList = ImageList;
            
            // The main index must name an existing list entry, while the hover index may also be
            // -1 for no hover image.
            if (ImageIndex < 0 || ImageIndex >= ImageList.Images.Count) {
                throw new ArgumentOutOfRangeException("ImageIndex");
            }
            m_ImageIndex = ImageIndex;

            if (HoverImageIndex < -1 || HoverImageIndex >= ImageList.Images.Count) {
                throw new ArgumentOutOfRangeException("HoverImageIndex");
            }
            m_HoverImageIndex = HoverImageIndex;
            
            m_ExplicitSize = ExplicitSize;
            this.HAlign = HAlign;
            this.VAlign = VAlign;        
        }
        
        
        /// <summary>
        /// Rebuilds m_ImgAttr from scratch. With only a start color, the key covers that single
        /// color, e.g. start Magenta and end Empty keys Magenta..Magenta.
        /// </summary>
        void UpdateColorKey(Color TransparentColorStart, Color TransparentColorEnd) {
            
            m_ImgAttr = new ImageAttributes(); // fresh start each time
            
            // An empty start color leaves the fresh attributes without any key, which clears
            // transparency even if an end color is set.
            if (!TransparentColorStart.IsEmpty) {
                try {
                    m_ImgAttr.SetColorKey(
                        TransparentColorStart, 
                        TransparentColorEnd.IsEmpty ? 
                            TransparentColorStart : TransparentColorEnd
                    );
                }
                catch(Exception e) {
                    // On failure the error is shown in a message box and m_ImgAttr stays a plain
                    // ImageAttributes without a key; the caller still stores the colors
                    // afterwards.
                    MessageBox.Show(e.Message);
                }
            }
        }


        [Description("The image."),
        Category("Appearance"), DefaultValue(null)]
        public Image Image {
            get {
                return m_Image;
            }
            set {

                // The size check only applies when both images are present; assigning null always
                // passes.
                if (value != null && m_HoverImage != null && 
                    value.Size != m_HoverImage.Size) {
                    throw new ArgumentException("The Image and HoverImage images "+
                                                "must be the same size.");
                }
                
                m_Image = value;
                
                // Clearing Image also drops the hover image, since a hover image needs a base
                // image. Setting one switches the part off the ImageList source and resets both
                // indices to -1.
                if (m_Image == null) {m_HoverImage = null;}
                else {m_ImageList = null; m_ImageIndex = m_HoverImageIndex = -1;}
                                
                // Passes true because the measured size can change with a new image or source.
                OnContentChanged(true);
            }
        }

    
        [Description("The image used when the mouse cursor is located within the "+
            "part."), Category("Appearance"), DefaultValue(null)]
        public Image HoverImage {
            get {
                return m_HoverImage;
            }
            set {

                // HoverImage can only be set after Image and must match its size; null clears it
                // at any time.
                if (value != null) {
                    if (m_Image == null) {
                        throw new ArgumentException("The Image image must "+
                        "be defined first, before defining the HoverImage property.");
                    }
                    if (value.Size != m_Image.Size) {
                        throw new ArgumentException("The Image and HoverImage images "+
                                                    "must be the same size.");
                    }
                }
                m_HoverImage = value;
                // Passes false: a hover image always has the same size as Image, so the layout
                // cannot change.
                OnContentChanged(false);
            }
        }


        [Description("The ImageList control containing the image."),
        Category("Appearance"), DefaultValue(null),
        Editor(typeof(ImageListEditorClass), typeof(UITypeEditor)),
        SaveProps(false), Browsable(false)]
        public ImageList ImageList {
            get {
                return m_ImageList;
            }
            set {

                // A null list resets both indices to -1; a non-null list discards the direct
                // images so the list becomes the only source.
                m_ImageList = value;
                
                if (m_ImageList == null) {m_ImageIndex = m_HoverImageIndex = -1;}
                else {m_Image = m_HoverImage = null;}

                OnContentChanged(true);
            }
        }


        [Description(
            "The index of the image in the ImageList control."),
        Category("Appearance"), DefaultValue(-1), SaveProps(false), Browsable(false)]
        public int ImageIndex {
            get {
                return m_ImageIndex;
            }
            set {

                // No range check here. DrawRotatedImage skips drawing when the index is outside
                // the list.
                m_ImageIndex = value;
                OnContentChanged(true);
            }
        }


        [Description("The index of the image in the ImageList control used when the "+
            "mouse cursor is located within the part.."),
        Category("Appearance"), DefaultValue(-1), SaveProps(false), Browsable(false)]
        public int HoverImageIndex {
            get {
                return m_HoverImageIndex;
            }
            set {

                m_HoverImageIndex = value;
                OnContentChanged(true);
            }
        }


        [Description("The starting color of the range of transparent colors within "+
        "the image."), Category("Appearance"), DefaultValue(typeof(Color), ""),]
        public Color TransparentColorStart {
            get {
                return m_TransparentColorStart;
            }
            set {
                // The key is built from the new start and the currently stored end before the
                // field is updated. The end setter does the same with its value and the stored
                // start.
                UpdateColorKey(value, TransparentColorEnd);
                m_TransparentColorStart = value;
                OnContentChanged(false);
            }
        }
        
        /// <summary>
        /// WinForms designer convention: the property is serialized only when a start color is set.
        /// </summary>
        private bool ShouldSerializeTransparentColorStart() {
            return TransparentColorStart != Color.Empty;
        }

        
        [Description("The ending color of the range of transparent colors within "+
        "the image."), Category("Appearance"), DefaultValue(typeof(Color), "")]
        public Color TransparentColorEnd {
            get {
                return m_TransparentColorEnd;
            }
            set {
                UpdateColorKey(TransparentColorStart, value);
                m_TransparentColorEnd = value;
                OnContentChanged(false);
            }
        }

        /// <summary>
        /// Same designer convention for the end color: nothing is serialized while it is empty.
        /// </summary>
        private bool ShouldSerializeTransparentColorEnd() {
            return TransparentColorEnd != Color.Empty;
        }


        [Description("The explicit size of the image, which causes the image "+
        "to be stretched or shrunk if needed. "),
        Category("Layout"), DefaultValue(typeof(Size), "0,0")]
        public Size ExplicitSize {
            get {
                return m_ExplicitSize;
            }
            set {
                // Assigning the current value returns early and raises no content change.
                if(m_ExplicitSize == value) {return;}
                // Size.Empty is allowed and restores the natural size; a non-empty size with a
                // non-positive width throws.
                if(!value.IsEmpty && (value.Width <= 0 || value.Width <= 0)) {
                    throw new ArgumentException();
                }

                m_ExplicitSize = value;

                OnContentChanged(true);
            } 
        }


        /// <summary>
        /// Picks the unrotated box: ExplicitSize if set, otherwise the direct image's pixel size,
        /// otherwise the list's ImageSize, otherwise 0x0. The Graphics argument is not read.
        /// </summary>
        Size MeasureImageBox(Graphics g) {
            
            Size sz;
            if(ExplicitSize.IsEmpty) {
                if(m_Image != null) {
                     sz = new Size(m_Image.Width, m_Image.Height);
                }
                else if(m_ImageList != null) {
                    sz = new Size(m_ImageList.ImageSize.Width, 
                        m_ImageList.ImageSize.Height);                
                }
                else {
                    sz = new Size(0, 0);
                }
            }
            else {
                sz = ExplicitSize;
            }
            return sz;
        }


        /// <summary>
        /// Rotation only affects direct images: with an ImageList source, Angle is ignored both
        /// here and in DrawRotatedImage.
        /// </summary>
        Size MeasureImageBoxWithAngle(Graphics g) {

            Size sz = MeasureImageBox(g);
            
            if (Angle != 0.0f && m_ImageList == null) {
                SizeF szf = CalcRotatedSize(new SizeF(sz.Width, sz.Height));
                // The rotated box from CalcRotatedSize is rounded up so the whole rotated image
                // fits. For example, 12.3 x 8.1 becomes 13 x 9.
                sz = Size.Ceiling(szf);
            }
            return sz;
        }


        /// <summary>
        /// Draws either the given image scaled into rPart with the color key, or the list entry at
        /// imageIndex. rPart is the rotated bounding box when Angle applies.
        /// </summary>
        void DrawRotatedImage(Graphics g, Image img, int imageIndex,
                                bool fEnabled, Rectangle rPart) {
            
            if (Angle != 0.0f && m_ImageList == null) {
                // The unrotated box size is what gets drawn after the transform rotates it.
                Size szBase = MeasureImageBox(g);
                
                Point ptCenter = new Point(
                    rPart.X + rPart.Width / 2, 
                    rPart.Y + rPart.Height / 2);

                // The current transform is saved and put back at the end so the rotation does not
                // leak into other parts painted with the same Graphics.
                Matrix OldMatrix = g.Transform;
                g.TranslateTransform(ptCenter.X, ptCenter.Y);
                g.RotateTransform(Angle);
                // Re-centres the rectangle on the new origin (the middle of rPart) with the
                // unrotated size, so the image rotates about its own centre.
                rPart = new Rectangle(
                    -szBase.Width / 2, -szBase.Height / 2, 
                    szBase.Width, szBase.Height);
            
                if (img != null) {
                    if (fEnabled) {
                        g.DrawImage(img, 
                            rPart, 
                            0, 0, img.Width, img.Height, 
                            GraphicsUnit.Pixel, m_ImgAttr);
                    }
                    else {
                        // The disabled look is drawn at the rectangle's top-left at the image's
                        // own size. It is not scaled to rPart and does not use the color key.
                        ControlPaint.DrawImageDisabled(
                            g, img, rPart.X, rPart.Y, Color.Transparent);
                    }
                }
                else if(m_ImageList != null && imageIndex >= 0 && imageIndex < m_ImageList.Images.Count) {
                    m_ImageList.Draw(g, rPart.X, rPart.Y, rPart.Width, rPart.Height,
                        imageIndex);
                }
                g.Transform = OldMatrix;
            }
            else {
                if (img != null) {
                    if (fEnabled) {
                        g.DrawImage(
                            img, rPart, 0, 0, img.Width, img.Height, 
                            GraphicsUnit.Pixel, m_ImgAttr);
                    }
                    else {
                        ControlPaint.DrawImageDisabled(
                            g, img, rPart.X, rPart.Y, Color.Transparent);
                    }
                }
                else if(m_ImageList != null && imageIndex >= 0 && imageIndex < m_ImageList.Images.Count) {
                    m_ImageList.Draw(g, rPart.X, rPart.Y, rPart.Width, rPart.Height, 
                        imageIndex);
                }
            }
        }


        // abstract implementations

        [Description("Calculates the size of the image part.")]
        protected internal override Size CalcSize(
            PartsRenderingClass pr, Graphics g, Rectangle rPartArea,
            CalcSizeEnum calc
        ) {

            // Returns the size cached by an earlier call; only a zero size is measured again.
            if(PartSizeExact != Size.Empty) {return PartSizeExact;}
            
            Size sz = MeasureImageBoxWithAngle(g);
            PartSizeExact = sz;
            return sz;
        }
        
        
        [Description("Used to perform various actions the part supports, "
            +"like rendering the part, hit-testing, determining its position ")]
        protected internal override bool StrategyRoutine(StrategyClass strat,
            PartsRenderingClass pr, Rectangle rPartArea) {

            // Clearing the position makes the alignment block below compute a fresh position on
            // every call.
            PartPosition = Point.Empty;
            
            bool fEnabled = GetEnabled();
            bool fHover = HoverState.IsHoverObject(this);

            Image img = m_Image;
            int imageIndex = m_ImageIndex;

            // The hover variant is used only while enabled and hovered, and only if one exists.
            // For a list source, img becomes null (the direct images were cleared) and the hover
            // index is used.
            if(fEnabled) {
                if(fHover && (m_HoverImage != null || 
                    (m_ImageList != null && m_HoverImageIndex >= 0))) {
                
                    img = m_HoverImage;
                    imageIndex = m_HoverImageIndex;
                }
            }

            // Nothing to show: no painting, no highlight and no hit-testing, so the request is
            // left to other parts.
            if(img == null && imageIndex < 0) {return false;}
            
            if (PartPosition == Point.Empty) {
                Point pt = new Point();
                // This also fills PartSizeExact, which builds rPart below.
                Size szPart = CalcSize(pr, strat.g, rPartArea,
                    CalcSizeEnum.Exact);

                HAlignmentEnum HAlign = GetHAlign(pr, this.HAlign);
                switch(HAlign) {
                    case HAlignmentEnum.Left: {
                        pt.X = 0;
                    } break;
                    case HAlignmentEnum.Center: {
                        // Centering example: area width 100, part 30 gives (100 - 30) / 2 = 35. A
                        // part wider than the area is clamped to 0 instead of going negative.
                        pt.X = Math.Max((rPartArea.Width - szPart.Width) / 2, 0);
                    } break;
                    case HAlignmentEnum.Right: {
                        // Right alignment is not clamped: a 30-pixel part in a 20-pixel area gets
                        // X = -10 before the area's Left is added.
                        pt.X = rPartArea.Width - szPart.Width;
                    } break;
                }
                pt.X += rPartArea.Left;

                VAlignmentEnum VAlign = GetVAlign(pr, this.VAlign);
                switch(VAlign) {
                    case VAlignmentEnum.Top: {
                        pt.Y = 0;
                    } break;
                    case VAlignmentEnum.Center: {
                        pt.Y = Math.Max((rPartArea.Height - szPart.Height) / 2, 0);
                    } break;
                    case VAlignmentEnum.Bottom: {
                        pt.Y = rPartArea.Height - szPart.Height;
                    } break;
                }
                pt.Y += rPartArea.Top;
                
                PartPosition = pt;
            }
            
            // Uses the cached, possibly rotated size, so the hit-test box matches the drawn
            // bounding box.
            Rectangle rPart = 
                new Rectangle(PartPosition, PartSizeExact);
            
            if (strat.reason == StrategyReasonEnum.Paint) {
                // fAlwaysVisible forces drawing even when GetVisible reports the part hidden.
                if (strat.fAlwaysVisible || GetVisible()) {
                    DrawRotatedImage(strat.g, img, imageIndex, fEnabled, rPart);
                }
                // The highlight is requested even when the image itself was not drawn.
                pr.HighlightPart(strat, this, rPartArea);
            }
            else if (strat.reason == StrategyReasonEnum.MouseDown ||
                strat.reason == StrategyReasonEnum.MouseDown2) {

                // Unlike the checkbox part, any mouse button counts here, and the event gets the
                // part's own rectangle rather than the whole area.
                if (rPart.Contains(strat.pt)) {
                    PartsEventArgs e = new PartsEventArgs(this, rPart, strat);
                    CallPartsEvent(pr.Part_OnChange, e);
                    // A handled event ends processing with true; otherwise false is returned at
                    // the end.
                    if(e.Handled) {
                        return true;
                    }
                }
            }
            else if (strat.reason == StrategyReasonEnum.Hover) {
                if (rPart.Contains(strat.pt)) {
                    PartsEventArgs e = new PartsEventArgs(this, rPart, strat);
                    CallPartsEvent(pr.Part_OnChange, e);
                    if(e.Handled) {
                        return true;
                    }
                    // When no handler consumes the hover, the part registers itself as the hover
                    // object, with pr.Hover_OnStateChange called on state changes, and claims the
                    // request.
                    HoverState.RegisterHoverObject(
                        this, 
                        null, 
                        new HoverObject_OnStateChangeCallback(
                            pr.Hover_OnStateChange));
                    return true;
                }
            }

            return false;
        }
    }


    /*====================================================================================*/
    // class GapPartClass

    [Description("An instance of the GapPartClass class represents a gap part.")]
    public class GapPartClass : GenericPartClass {
    
        /// <summary>
        /// The gap's size in both directions, in pixels; neither the constructor nor the setter
        /// checks the value.
        /// </summary>
        int m_Distance = 1;


        [Description("Initializes a new instance of the GapPartClass class.")]
        public GapPartClass() {}
        

        [Description("Initializes a new instance of the GapPartClass class.")]
        public GapPartClass(int Distance) {m_Distance = Distance;}
        

        [Description("The width/height of the gap in pixels."),
        Category("Layout"), DefaultValue(1)]
        public int Distance {
            get {return m_Distance;} 
            // Passes false to OnContentChanged, although the gap's size does depend on this value.
            set {m_Distance = value; OnContentChanged(false);}
        }
        
        
        // abstract implementations

        [Description("Calculates the size of the part.")]
        protected internal override Size CalcSize(
            PartsRenderingClass pr, Graphics g, Rectangle rPartArea,
            CalcSizeEnum calc
        ) {
            // Always reports a Distance x Distance square and stores it as PartSizeExact, with no
            // caching or alignment.
            return PartSizeExact = new Size(m_Distance, m_Distance);
        }
        
        
        [Description("Used to perform various actions the part supports, "
            +"like rendering the part, hit-testing, determining its position ")]
        protected internal override bool StrategyRoutine(StrategyClass strat,
            PartsRenderingClass pr, Rectangle rPartArea) {

            // A gap is never drawn; during painting it only asks the renderer for a highlight of
            // the area.
            if (strat.reason == StrategyReasonEnum.Paint) {
                pr.HighlightPart(strat, this, rPartArea);
            }
            // The position is simply the area's top-left corner. The routine always returns false,
            // so the gap never handles mouse or hover.
            PartPosition = rPartArea.Location;
            return false;
        }
    }


    /*====================================================================================*/
    // class CheckBoxPartClass

    [Description("An instance of the CheckBoxPartClass class represents a checkbox part.")]
    public class CheckBoxPartClass : GenericPartClass {
        /// <summary>
        /// The part's own state and enabled flag. Drawing and clicking need both this flag and
        /// GetEnabled to be true.
        /// </summary>
        private CheckBoxStateEnum m_State;
        private bool m_fEnabled = true;

        [Description("Initializes a new instance of the CheckBoxPartClass class.")]
        public CheckBoxPartClass() {}

        [Description("Initializes a new instance of the CheckBoxPartClass class.")]
        public CheckBoxPartClass(CheckBoxStateEnum State) {
            m_State = State;
        }

        [Description("Initializes a new instance of the CheckBoxPartClass class.")]
        public CheckBoxPartClass(CheckBoxStateEnum State,
            HAlignmentOptionalEnum HAlign, VAlignmentOptionalEnum VAlign,
            bool Enabled) {

            m_State = State;
            this.HAlign = HAlign;
            this.VAlign = VAlign;
            m_fEnabled = Enabled;
        }

        [Description("The checkbox state."), Category("Appearance"), 
        DefaultValue(CheckBoxStateEnum.Unchecked)]
        public CheckBoxStateEnum State {
            get {return m_State;}
            set {
                m_State = value; 
                OnContentChanged(false);
            }
        }

        [Description("Indicates whether the checkbox is enabled."), 
        DefaultValue(true), Category("Behavior")]
        public bool Enabled {
            get {return m_fEnabled;}
            set {
                m_fEnabled = value;
                OnContentChanged(false);
            }
        }
        
        Size MeasureCheckBoxBox(Graphics g, PartsRenderingClass pr) {
            // The size comes from the renderer's gadget painter, so every checkbox in one renderer
            // shares it.
            return pr.m_Gadgets.GetCheckBoxSize(g);
        }
        
        /// <summary>
        /// Returns the rotated bounding box, rounded up as in the image part.
        /// </summary>
        Size MeasureCheckBoxBoxWithAngle(Graphics g, PartsRenderingClass pr) {
            Size sz = MeasureCheckBoxBox(g,pr);
            if (Angle != 0.0f) {
                SizeF szf = CalcRotatedSize(new SizeF(sz.Width, sz.Height));
                sz = Size.Ceiling(szf);
            }
            return sz;
        }
        
        /// <summary>
        /// pt is the top-left corner of the rotated bounding box. When Angle is set, the checkbox
        /// is drawn unrotated around that box's centre, then rotated.
        /// </summary>
        void DrawRotatedCheckBox(Graphics g, PartsRenderingClass pr, Point pt,
            bool fEnabled, bool fHot) {
            if(Angle != 0.0f) {
                Rectangle rm = new Rectangle(pt, MeasureCheckBoxBoxWithAngle(g,pr));
                
                Size szBase = MeasureCheckBoxBox(g,pr);

                // The centre is the top-left corner plus half the rotated box size.
                Point ptCenter = new Point(
                    pt.X + rm.Width / 2, 
                    rm.Y + rm.Height / 2);

                Matrix OldMatrix = g.Transform;
                g.TranslateTransform(ptCenter.X, ptCenter.Y);
                g.RotateTransform(Angle);
                Rectangle newrm = new Rectangle(
                    -szBase.Width / 2, -szBase.Height / 2, 
                    szBase.Width, szBase.Height);
                // newrm.Location is the unrotated box's top-left relative to the centre, so the
                // rotation pivots on the middle of the checkbox.
                pr.m_Gadgets.DrawCheckBox(g, newrm.Location, m_State, 
                    fEnabled && Enabled, fHot);
                // Restores the saved transform so later parts are not drawn rotated.
                g.Transform = OldMatrix;
            }
            else {
                pr.m_Gadgets.DrawCheckBox(g, pt, m_State, fEnabled && Enabled, fHot);
            }
        }


        [Description("Calculates the size of the part.")]
        protected internal override Size CalcSize(
            PartsRenderingClass pr, Graphics g, Rectangle rPartArea,
            CalcSizeEnum calc
        ) {
            // Reports the unrotated gadget size, which StrategyRoutine uses for alignment and
            // hit-testing.
            return MeasureCheckBoxBox(g,pr);
        }
        
        
        [Description("Used to perform various actions the part supports, "
            +"like rendering the part, hit-testing, determining its position ")]
        protected internal override bool StrategyRoutine(StrategyClass strat,
            PartsRenderingClass pr, Rectangle rPartArea) {
                
            Point pt = new Point();
            // Alignment below follows the image part: centred offsets are clamped at 0,
            // right-aligned ones are not.
            Size szPart = CalcSize(pr, strat.g, rPartArea, CalcSizeEnum.Exact);

            bool fEnabled = GetEnabled();

            HAlignmentEnum HAlign = GetHAlign(pr, this.HAlign);
            switch(HAlign) {
                case HAlignmentEnum.Left: {
                    pt.X = 0;
                } break;
                case HAlignmentEnum.Center: {
                    pt.X = Math.Max((rPartArea.Width - szPart.Width) / 2, 0);
                } break;
                case HAlignmentEnum.Right: {
                    pt.X = rPartArea.Width - szPart.Width;
                } break;
            }
            pt.X += rPartArea.Left;

            VAlignmentEnum VAlign = GetVAlign(pr, this.VAlign);
            switch(VAlign) {
                case VAlignmentEnum.Top: {
                    pt.Y = 0;
                } break;
                case VAlignmentEnum.Center: {
                    pt.Y = Math.Max((rPartArea.Height - szPart.Height) / 2, 0);
                } break;
                case VAlignmentEnum.Bottom: {
                    pt.Y = rPartArea.Height - szPart.Height;
                } break;
            }
            pt.Y += rPartArea.Top;
            
            PartPosition = pt;
            
            Rectangle rPart = new Rectangle(pt, szPart);
            
            if (strat.reason == StrategyReasonEnum.Paint) {
                // The hot look comes from whether this part is the registered hover object.
                bool fHot = HoverState.IsHoverObject(this);
                if (strat.fAlwaysVisible || GetVisible()) {
                    DrawRotatedCheckBox(strat.g, pr, pt, fEnabled && Enabled, fHot);
                }
                pr.HighlightPart(strat, this, rPartArea);
            }
            else if (strat.reason == StrategyReasonEnum.MouseDown ||
                strat.reason == StrategyReasonEnum.MouseDown2) {

                // Only the left button triggers the change event, and the event carries the whole
                // area rather than the checkbox rectangle.
                if (strat.evArgs.Button == MouseButtons.Left &&
                    rPart.Contains(strat.pt)) {
                    PartsEventArgs e = new PartsEventArgs(this, rPartArea, strat);
                    CallPartsEvent(pr.Part_OnChange, e);
                    if(e.Handled) {
                        return true;
                    }
                }
            }
            else if (strat.reason == StrategyReasonEnum.Hover) {
                if (rPart.Contains(strat.pt)) {
                    PartsEventArgs e = new PartsEventArgs(this, rPartArea, strat);
                    CallPartsEvent(pr.Part_OnChange, e);
                    if(e.Handled) {
                        return true;
                    }
                    // An unhandled hover inside the box makes this part the hover object and
                    // claims the request.
                    HoverState.RegisterHoverObject(
                        this, 
                        null, 
                        new HoverObject_OnStateChangeCallback(
                            pr.Hover_OnStateChange));
                    return true;
                }
            }
            return false;
        }
        
        
        /// <summary>
        /// Flips Checked and Unchecked, asks for a repaint, then defers to the base click handling
        /// for the result. A disabled part returns false and changes nothing.
        /// </summary>
        internal override bool ClickAction(AlnonixUserControl Ctrl,
            StrategyReasonEnum reason,
            ref bool fInvalidateNeeded, ref bool fResizeNeeded) {
            
            bool fEnabled = GetEnabled();
            if(fEnabled && Enabled) {
                // Any state value other than Checked or Unchecked is left as is, but the base
                // ClickAction is still called.
                if (m_State == CheckBoxStateEnum.Checked) {
                    m_State = CheckBoxStateEnum.Unchecked;
                    fInvalidateNeeded = true;
                }
                else if (m_State == CheckBoxStateEnum.Unchecked) {
                    m_State = CheckBoxStateEnum.Checked;
                    fInvalidateNeeded = true;
                }
                // The state field is changed directly rather than through State, so no
                // OnContentChanged is raised; fInvalidateNeeded signals the repaint instead.
                return base.ClickAction(Ctrl, reason,
                    ref fInvalidateNeeded, ref fResizeNeeded);
            }
            
            return false;
        }
    }
    
    /*====================================================================================*/
    // class RadioButtonPartClass


    [Description("The RadioButtonPartClass class represents a radiobutton part.")]
    public class RadioButtonPartClass : GenericPartClass {
        /// <summary>
        /// The radio button's own state and enabled flag, combined with GetEnabled in the same way
        /// as in the checkbox part.
        /// </summary>
        RadioButtonStateEnum m_State;
        bool m_Enabled = true;

        [Description("Initializes a new instance of the RadioButtonPartClass class.")]
        public RadioButtonPartClass() {}

        [Description("Initializes a new instance of the RadioButtonPartClass class.")]
        public RadioButtonPartClass(RadioButtonStateEnum State) {
            m_State = State;
        }

        [Description("Initializes a new instance of the RadioButtonPartClass class.")]
        public RadioButtonPartClass(RadioButtonStateEnum State,
            HAlignmentOptionalEnum HAlign, VAlignmentOptionalEnum VAlign,
            bool Enabled) {

            m_State = State;
            this.HAlign = HAlign;
            this.VAlign = VAlign;
            m_Enabled = Enabled;
        }

        [Description("The radiobutton state."), Category("Appearance"),
        DefaultValue(RadioButtonStateEnum.Unchecked)]
        public RadioButtonStateEnum State {
            get {return m_State;}
            set {
                m_State = value; OnContentChanged(false);
            }
        }

        [Description("Indicates whether the radiobutton is enabled."),
        DefaultValue(true), Category("Behavior")]
        public bool Enabled {
            get {return m_Enabled;}
            set {
                m_Enabled = value; OnContentChanged(false);
            }
        }
       
        Size MeasureRadioButtonBox(Graphics g, PartsRenderingClass pr) {
            // The size comes from the renderer's gadget painter, as for the checkbox.
            return pr.m_Gadgets.GetRadioButtonSize(g);
        }
        
        Size MeasureRadioButtonBoxWithAngle(Graphics g, PartsRenderingClass pr) {
            Size sz = MeasureRadioButtonBox(g,pr);
            if (Angle != 0.0f) {
                SizeF szf = CalcRotatedSize(new SizeF(sz.Width, sz.Height));
                sz = Size.Ceiling(szf);
            }
            return sz;
        }

        /// <summary>
        /// Draws the same way as DrawRotatedCheckBox, rotating about the centre of the rotated
        /// bounding box when Angle is set.
        /// </summary>
        void DrawRotatedRadioButton(Graphics g, PartsRenderingClass pr, Point pt,
            bool fEnabled, bool fHot) {
            if(Angle != 0.0f) {
                Rectangle rm = new Rectangle(pt, MeasureRadioButtonBoxWithAngle(g,pr));
                Size szBase = MeasureRadioButtonBox(g,pr);

                Point ptCenter = new Point(
                    pt.X + rm.Width / 2, 
                    rm.Y + rm.Height / 2);

                Matrix OldMatrix = g.Transform;
                g.TranslateTransform(ptCenter.X, ptCenter.Y);
                g.RotateTransform(Angle);
                Rectangle newrm = new Rectangle(
                    -szBase.Width / 2, -szBase.Height / 2, 
                    szBase.Width, szBase.Height);
                    
                pr.m_Gadgets.DrawRadioButton(g, newrm.Location, m_State, fEnabled && Enabled, fHot);
                g.Transform = OldMatrix;
            }
            else {
                pr.m_Gadgets.DrawRadioButton(g, pt, m_State, fEnabled && Enabled, fHot);
            }
        }


        [Description("Calculates the size of the part.")]
        protected internal override Size CalcSize(
            PartsRenderingClass pr, Graphics g, Rectangle rPartArea,
            CalcSizeEnum calc
        ) {
            // Unrotated gadget size, used for alignment and hit-testing.
            return MeasureRadioButtonBox(g,pr);
        }
        
        
        [Description("Used to perform various actions the part supports, "
            +"like rendering the part, hit-testing, determining its position ")]
        protected internal override bool StrategyRoutine(StrategyClass strat,
            PartsRenderingClass pr, Rectangle rPartArea) {
                
            // Placement and the paint, mouse-down and hover handling match the checkbox part,
            // including the left-button check and passing rPartArea to the event.
            Point pt = new Point();
            Size szPart = CalcSize(pr, strat.g, rPartArea, CalcSizeEnum.Exact);

            bool fEnabled = GetEnabled();

            HAlignmentEnum HAlign = GetHAlign(pr, this.HAlign);
            switch(HAlign) {
                case HAlignmentEnum.Left: {
                    pt.X = 0;
                } break;
                case HAlignmentEnum.Center: {
                    pt.X = Math.Max((rPartArea.Width - szPart.Width) / 2, 0);
                } break;
                case HAlignmentEnum.Right: {
                    pt.X = rPartArea.Width - szPart.Width;
                } break;
            }
            pt.X += rPartArea.Left;

            VAlignmentEnum VAlign = GetVAlign(pr, this.VAlign);
            switch(VAlign) {
                case VAlignmentEnum.Top: {
                    pt.Y = 0;
                } break;
                case VAlignmentEnum.Center: {
                    pt.Y = Math.Max((rPartArea.Height - szPart.Height) / 2, 0);
                } break;
                case VAlignmentEnum.Bottom: {
                    pt.Y = rPartArea.Height - szPart.Height;
                } break;
            }
            pt.Y += rPartArea.Top;
            
            PartPosition = pt;
            
            Rectangle rPart = new Rectangle(pt, szPart);

            if (strat.reason == StrategyReasonEnum.Paint) {
                bool fHot = HoverState.IsHoverObject(this);
                if (strat.fAlwaysVisible || GetVisible()) {
                    DrawRotatedRadioButton(strat.g, pr, pt, fEnabled && Enabled, fHot);
                }
                pr.HighlightPart(strat, this, rPartArea);
            }
            else if (strat.reason == StrategyReasonEnum.MouseDown ||
                strat.reason == StrategyReasonEnum.MouseDown2) {

                if (strat.evArgs.Button == MouseButtons.Left &&
                    rPart.Contains(strat.pt)) {
                    PartsEventArgs e = new PartsEventArgs(this, rPartArea, strat);
                    CallPartsEvent(pr.Part_OnChange, e);
                    if(e.Handled) {
                        return true;
                    }
                }
            }
            else if (strat.reason == StrategyReasonEnum.Hover) {
                if (rPart.Contains(strat.pt)) {
                    PartsEventArgs e = new PartsEventArgs(this, rPartArea, strat);
                    CallPartsEvent(pr.Part_OnChange, e);
                    if(e.Handled) {
                        return true;
                    }
                    HoverState.RegisterHoverObject(
                        this, 
                        null, 
                        new HoverObject_OnStateChangeCallback(
                            pr.Hover_OnStateChange));
                    return true;
                }
            }
            return false;
        }


        internal override bool ClickAction(AlnonixUserControl Ctrl,
            StrategyReasonEnum reason,
            ref bool fInvalidateNeeded, ref bool fResizeNeeded) {
            
            bool fEnabled = GetEnabled();
            // No state change happens here: the click is passed to the base ClickAction only when
            // both GetEnabled and Enabled are true, otherwise false is returned.
            return fEnabled && Enabled && 
                    base.ClickAction(Ctrl, reason, 
                    ref fInvalidateNeeded, ref fResizeNeeded);
        }
        
    }
}
