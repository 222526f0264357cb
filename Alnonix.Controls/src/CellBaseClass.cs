using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Alnonix.Controls
{
	/// <summary>
	/// The CellBaseClass abstract class is the base class for all cells in controls
	/// published by Alnonix, Inc.
	/// </summary>
	[Description("The CellBaseClass abstract class is the base class for " +
		"all cells in controls published by Alnonix, Inc.")]
	public abstract class CellBaseClass
	{
		private bool m_fEnabled=true;

		private AlnonixUserControl m_OwningControl;
		private object m_OwningItem;

		private Color m_BackColor=Color.Empty;
		private Color m_BackColorEnd=Color.Empty;
		private Color m_ForeColor=Color.Empty;

		private Color m_BackColorSelected=Color.Empty;
		private Color m_BackColorSelectedEnd=Color.Empty;
		private Color m_ForeColorSelected=Color.Empty;

		private object[] m_TagObjects;
		private string m_TagString;

		private BoolOptionalEnum m_MergeWithNext=BoolOptionalEnum.Default;
		private BoolOptionalEnum m_MergeWithLower=BoolOptionalEnum.Default;
		private BoolOptionalEnum m_AllowMergeFromPrevious=BoolOptionalEnum.Default;
		private BoolOptionalEnum m_AllowMergeFromUpper=BoolOptionalEnum.Default;
		private BackgroundAppearanceEnum m_Appearance=BackgroundAppearanceEnum.Default;
		private OrientationOptionalEnum m_Orientation=OrientationOptionalEnum.Default;

		private SortIndicatorPositionEnum m_SortIndicatorPosition;

		private SortStatusEnum m_SortStatus;

		private PartsCollectionClass m_PartsColl;

		// quick reference values for BestDimensions()
		private int PaintingCounterBestDimensions;
		private Size LastBestDimensions=Size.Empty;
		private int LastProposedCellWidth=-1;

		// quick reference values for Dimensions
		private int PaintingCounterDimensions;
		private int LastHeight=-1;
		private int LastWidth=-1;

		// the painting counter shared by all cells
		private static int m_PaintingCounter;

		/// <summary>
		/// The physical width of the cell (not considering vertical/horizontal
		/// cell merging).
		/// </summary>
		[BrowsableAttribute(false), DescriptionAttribute("The physical width of the cell "+
			"(not considering vertical/horizontal cell merging).")]
		public abstract int RealWidth
		{
			get;
		}

		/// <summary>
		/// The physical height of the cell (not considering vertical/horizontal
		/// cell merging).
		/// </summary>
		[BrowsableAttribute(false), DescriptionAttribute("The physical height "+
			"of the cell (not considering vertical/horizontal cell merging).")]
		public abstract int RealHeight
		{
			get;
		}

		//
		// marks that all dimensions should be recaclulated before painting
		//
		internal abstract void InvalidateContainer(bool fResize);

		internal abstract BackgroundAppearanceEnum GetCellAppearance();
		internal abstract OrientationEnum GetCellOrientation();
		internal abstract bool GetMergeWithNext();
		internal abstract bool GetMergeWithLower();
		internal abstract bool GetAllowMergeFromPrevious();
		internal abstract bool GetAllowMergeFromUpper();

		/// <summary>
		/// Paints the cell.
		/// </summary>
		[DescriptionAttribute("Paints the cell.")]
		public abstract void Paint(Graphics g, Rectangle rCell, bool fAlwaysVisible,
			GenericPartClass HighlightPart);

		//
		// transition to the first main cell above
		//
		internal abstract CellBaseClass TransitionToUpperCell
		{
			get;
		}

		//
		// transition to the first main cell below
		//
		internal abstract CellBaseClass TransitionToLowerCell
		{
			get;
		}

		//
		// The same as the previous functions but transitions from a level to the 
		// same level.
		//
		internal abstract CellBaseClass TransitionToUpperCellSameLevel
		{
			get;
		}

		//
		// The same as the previous function but transitions from a level to the 
		// same level.
		//
		internal abstract CellBaseClass TransitionToLowerCellSameLevel
		{
			get;
		}

		//
		// calculates the best dimensions of the cell content
		//
		internal abstract Size CalcBestDimensions(Graphics g, int proposedWidth);

		//
		// constructor
		//
		internal CellBaseClass()
		{
		}

		//
		// constructor
		//
		internal CellBaseClass(AlnonixUserControl owningControl, object owningItem)
		{
			m_OwningControl=owningControl;
			m_OwningItem=owningItem;
		}

		//
		// The control owning this cell.
		//
		[DescriptionAttribute("The control owning this cell.")]
		internal AlnonixUserControl OwningControl
		{
			get
			{
				return m_OwningControl;
			}
		}

		//
		// Sets the control owning this cell.
		//
		internal AlnonixUserControl _OwningControl
		{
			set
			{
				m_OwningControl=value;
			}
		}

		/// <summary>
		/// OwningItem returns the object to which this cell belongs.
		/// </summary>
		[BrowsableAttribute(false)]
		public object OwningItem
		{
			get
			{
				return m_OwningItem;
			}
		}

		//
		// marks all dimensions for recalculation, starting with the main cell
		// fResize determines whether cell painting and cell resizing have to be
		// recomputed
		//
		internal virtual void MarkInvalidInsideOut(bool fResize)
		{
			// do not handle events when initializing
			if(OwningControl.Initializing)
				return;

			// get the main cell
			CellBaseClass MainCell=this.MainCell;

			// handle the tree cells
			if(MainCell==null)
				MainCell=this;

			// A resize only invalidates the main cell's container. A repaint-only change walks
			// down through every cell merged below the main cell, because each of those shares the
			// painted area.
			if(fResize)
			{
				// invalidate
				MainCell.InvalidateContainer(true);
				return;
			}
			else
			{
				// The walk follows LowerSubordinateCell only. Cells merged to the right are not
				// visited by this loop.
				do
				{
					// invalidate
					MainCell.InvalidateContainer(false);

					// take the next subordinate
					MainCell=MainCell.LowerSubordinateCell;
				}
				while(MainCell!=null);
				return;
			}
		}

		//
		// does an inside-out invalidation without changing the size
		//
		internal void MarkInvalidInsideOut()
		{
			MarkInvalidInsideOut(false);
		}

		//
		// handle the event for a single cell
		//
		internal virtual void MarkInvalidOutsideIn(bool fResize)
		{
			// do not handle events when initializing
			if(OwningControl.Initializing)
				return;

			InvalidateThis(fResize);
		}

		//
		// invalidates just this cell
		//
		private void InvalidateThis(bool fResize)
		{
			// clear the vars used for quick reference, if necessary

			if(fResize)
			{
				// for the call to BestDims()
				PaintingCounterBestDimensions=0;
				LastBestDimensions=Size.Empty;
				LastProposedCellWidth=-1;

				// for the call to Dimensions()
				PaintingCounterDimensions=0;
				LastHeight=-1;
				LastWidth=-1;
			}
		}

		//
		// Turns all radiobuttons in this cell off.
		//
		[DescriptionAttribute("Turns all radiobuttons in this cell off.")]
		public virtual void TurnRadioButtonOff()
		{
			if(OwningControl==null)
				throw new ControlException("This method or property cannot be used now.");

			if(m_PartsColl!=null)
			{
				RadioButtonPartClass rbPart;
				// Every radio button part in the cell is cleared, not just the first one.
				foreach(GenericPartClass Part in m_PartsColl)
				{
					rbPart=Part as RadioButtonPartClass;
					if(rbPart!=null)
						rbPart.State=RadioButtonStateEnum.Unchecked;
				}
			}
		}

		/// <summary>
		/// Paints the cell.
		/// </summary>
		[DescriptionAttribute("Paints the cell.")]
		public void Paint(Graphics g, Rectangle rCell, bool fAlwaysVisible)
		{
			Paint(g, rCell, fAlwaysVisible, null);
		}

		/// <summary>
		/// The cell's parts collection.
		/// </summary>
		[BrowsableAttribute(false), DescriptionAttribute("The cell's parts collection."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PartsCollectionClass Parts
		{
			get
			{
				// The collection is created the first time it is read. Members that only inspect
				// the cell test m_PartsColl directly so that reading them does not allocate.
				if(m_PartsColl==null)
					m_PartsColl=new PartsCollectionClass(this);
				return m_PartsColl;
			}
		}

		//
		// controls serialization of the Parts property
		//
		internal bool ShouldSerializeParts()
		{
			return Parts!=null && Parts.Count>0;
		}

		/// <summary>
		/// Contains the text of the first TextPartClass cell part object
		/// in the cell parts collection.
		/// </summary>
		[DescriptionAttribute("The first TextPartClass object of the cell's parts collection."),
		BrowsableAttribute(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TextPartClass TextPart
		{
			get
			{
				if(m_PartsColl!=null)
				{
					foreach(GenericPartClass Part in m_PartsColl)
					{
						if(Part is TextPartClass)
							return (TextPartClass)Part;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Contains the first ImagePartClass cell part object
		/// in the cell parts collection.
		/// </summary>
		[DescriptionAttribute("The first ImagePartClass object of the cell's parts collection."),
		BrowsableAttribute(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImagePartClass ImagePart
		{
			get
			{
				if(m_PartsColl!=null)
				{
					foreach(GenericPartClass Part in m_PartsColl)
					{
						if(Part is ImagePartClass)
							return (ImagePartClass)Part;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Contains the first part object in the cell parts collection.
		/// </summary>
		[DescriptionAttribute("The first part object of the cell's parts collection."),
		BrowsableAttribute(false)]
		public GenericPartClass FirstPart
		{
			get
			{
				// The null test on the field comes first, so Parts is read here only after the
				// collection already exists and no new collection is created.
				if(m_PartsColl!=null && Parts.Count>0)
					return m_PartsColl[0];
				return null;
			}
		}

		/// <summary>
		/// Contains the text of the first TextPartClass object found in the
		/// cell's parts collection.
		/// </summary>
		[DescriptionAttribute("The text of the first TextPartClass object found in "+
			"the cell's parts collection."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DefaultValue(""), BrowsableAttribute(false)]
		public string Text
		{
			get
			{
				TextPartClass textPart=TextPart;
				if(textPart==null)
					return "";
				return textPart.Text;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				TextPartClass textPart=TextPart;
				// Assigning text to a cell without a text part appends a new TextPartClass at the
				// end of the parts. An existing text part is changed in place.
				if(textPart==null)
				{
					textPart=new TextPartClass(value);
					Parts.Add(textPart);
					return;
				}
				textPart.Text=value;
			}
		}

		/// <summary>
		/// Contains the image of the first ImagePartClass object found in the
		/// cell's parts collection.
		/// </summary>
		[DescriptionAttribute("The image of the first ImagePartClass object found in "+
			"the cell's parts collection."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DefaultValue(null), BrowsableAttribute(false)]
		public Image Image
		{
			get
			{
				ImagePartClass imagePart=ImagePart;
				if(imagePart==null)
					return null;
				return imagePart.Image;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				ImagePartClass imagePart=ImagePart;
				// Like Text, the first assignment appends a new ImagePartClass and later
				// assignments replace its image.
				if(imagePart==null)
				{
					imagePart=new ImagePartClass(value);
					Parts.Add(imagePart);
					return;
				}
				imagePart.Image=value;
			}
		}

		/// <summary>
		/// Contains the background color of the cell.
		/// </summary>
		[DescriptionAttribute("The background color of the cell."),
		CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(Color), "")]
		public Color BackColor
		{
			get
			{
				return m_BackColor;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				m_BackColor=value;
				MarkInvalidInsideOut(false);
			}
		}

		//
		// controls serialization of the BackColor property
		//
		internal bool ShouldSerializeBackColor()
		{
			return BackColor!=Color.Empty;
		}

		/// <summary>
		/// Contains the ending background color of the cell, when a gradient
		/// fill is used.
		/// </summary>
		[DescriptionAttribute("The ending background color of the cell, "+
			"when a gradient fill is used."),
		CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(Color), "")]
		public Color BackColorEnd
		{
			get
			{
				return m_BackColorEnd;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				m_BackColorEnd=value;
				MarkInvalidInsideOut(false);
			}
		}

		//
		// controls serialization of the BackColorEnd property
		//
		internal bool ShouldSerializeBackColorEnd()
		{
			return BackColorEnd!=Color.Empty;
		}

		/// <summary>
		/// Contains the foreground color of the cell.
		/// </summary>
		[DescriptionAttribute("The foreground color of the cell."),
		CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(Color), "")]
		public Color ForeColor
		{
			get
			{
				return m_ForeColor;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				m_ForeColor=value;
				MarkInvalidInsideOut(false);
			}
		}

		//
		// controls serialization of the ForeColor property
		//
		internal bool ShouldSerializeForeColor()
		{
			return ForeColor!=Color.Empty;
		}

		/// <summary>
		/// Contains the background color of the cell, if the cell
		/// is selected.
		/// </summary>
		[DescriptionAttribute("The background color of the cell, if the cell is "+
			"selected."),
		CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(Color), "")]
		public Color BackColorSelected
		{
			get
			{
				return m_BackColorSelected;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				m_BackColorSelected=value;
				MarkInvalidInsideOut(false);
			}
		}

		//
		// controls serialization of the BackColorSelected property
		//
		internal bool ShouldSerializeBackColorSelected()
		{
			return BackColorSelected!=Color.Empty;
		}

		/// <summary>
		/// Contains the ending background color of the cell, if the cell
		/// is selected, when a gradient fill is used.
		/// </summary>
		[DescriptionAttribute("The ending background color of the cell, if the cell is "+
			"selected, when a gradient fill is used."),
		CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(Color), "")]
		public Color BackColorSelectedEnd
		{
			get
			{
				return m_BackColorSelectedEnd;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				m_BackColorSelectedEnd=value;
				MarkInvalidInsideOut(false);
			}
		}

		//
		// controls serialization of the BackColorSelectedEnd property
		//
		internal bool ShouldSerializeBackColorSelectedEnd()
		{
			return BackColorSelectedEnd!=Color.Empty;
		}

		/// <summary>
		/// Contains the foreground color of the cell, if the cell
		/// is selected.
		/// </summary>
		[DescriptionAttribute("The foreground color of the cell, if the cell "+
			"is selected."),
		CategoryAttribute("Appearance"), DefaultValueAttribute(typeof(Color), "")]
		public Color ForeColorSelected
		{
			get
			{
				return m_ForeColorSelected;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				m_ForeColorSelected=value;
				MarkInvalidInsideOut(false);
			}
		}

		//
		// controls serialization of the ForeColorSelected property
		//
		internal bool ShouldSerializeForeColorSelected()
		{
			return ForeColorSelected!=Color.Empty;
		}

		/// <summary>
		/// Contains a application-specific data.
		/// </summary>
		[ DefaultValue(null), Category("Data"),
		Description("Application-specific data."), Browsable(false)]
		public object[] TagObjects
		{
			get
			{
				return m_TagObjects;
			}
			set
			{
				m_TagObjects=value;
			}
		}

		/// <summary>
		/// Contains an application-specific data.
		/// </summary>
		[ DefaultValue(null), Category("Data"),
		Description("Application-specific data."), Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object TagObject
		{
			get
			{
				if(m_TagObjects==null || m_TagObjects.Length==0)
					return null;
				return m_TagObjects[0];
			}
			set
			{
				// Setting the value creates a one-slot array when none exists. Otherwise it
				// overwrites slot 0 and keeps the other entries.
				if(m_TagObjects==null || m_TagObjects.Length==0)
					m_TagObjects=new object[1];
				m_TagObjects[0]=value;
			}
		}

		/// <summary>
		/// Contains a application-specific string.
		/// </summary>
		[Category("Data"), DefaultValueAttribute(null),
			Description("An application-specific string.")]
		public string TagString
		{
			get
			{
				return m_TagString;
			}
			set
			{
				if(m_TagString==value)
					return;

				m_TagString=value;
			}
		}

		//
		// controls serialization of the TagObjects property
		//
		internal bool ShouldSerializeTagObjects()
		{
			return TagObjects!=null && TagObjects.Length>0;
		}

		/// <summary>
		/// Contains an indicator of whether the cell is empty.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is empty."),
		BrowsableAttribute(false)]
		public bool IsEmpty
		{
			get
			{
				return m_PartsColl==null || Parts.Count==0;
			}
		}

		/// <summary>
		/// Contains an indicator of whether the cell is enabled.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is enabled."),
		CategoryAttribute("Behavior"), DefaultValueAttribute(true)]
		public bool Enabled
		{
			get
			{
				return m_fEnabled;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				if(m_fEnabled==value)
					return;

				m_fEnabled=value;

				MarkInvalidInsideOut(false);
			}
		}

		/// <summary>
		/// Contains an indicator of whether the cell is eligible to merge with
		/// the next adjacent cell.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is eligible to merge "+
			"with the next adjacent cell."),
		CategoryAttribute("Layout"), DefaultValueAttribute(BoolOptionalEnum.Default)]
		public BoolOptionalEnum MergeWithNext
		{
			get
			{
				return m_MergeWithNext;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				// Merge settings change layout, so they invalidate with a resize rather than only
				// a repaint.
				if(m_MergeWithNext==value)
					return;

				m_MergeWithNext=value;

				MarkInvalidInsideOut(true);
			}
		}

		/// <summary>
		/// Contains an indicator of whether this cell is eligible to merge with
		/// the next cell.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is eligible to merge "+
			"with the next adjacent cell."), BrowsableAttribute(false)]
		public bool EvaluatedMergeWithNext
		{
			get
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				// Default defers to the derived cell's rule. Any other value is turned into a bool
				// by Convert.ToBoolean on the enum's underlying number.
				if(MergeWithNext==BoolOptionalEnum.Default)
					return GetMergeWithNext();
				return Convert.ToBoolean(MergeWithNext);
			}
		}

		/// <summary>
		/// Contains an indicator of whether the cell is eligible to merge with
		/// the cell below.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is eligible to merge "+
			"with the cell below."),
		CategoryAttribute("Layout"), DefaultValueAttribute(BoolOptionalEnum.Default)]
		public BoolOptionalEnum MergeWithLower
		{
			get
			{
				return m_MergeWithLower;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				if(m_MergeWithLower==value)
					return;

				m_MergeWithLower=value;

				MarkInvalidInsideOut(true);
			}
		}

		/// <summary>
		/// Contains an indicator of whether this cell is eligible to merge with the cell below.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is eligible to "+
			"merge with the cell below."), BrowsableAttribute(false)]
		public bool EvaluatedMergeWithLower
		{
			get
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				if(MergeWithLower==BoolOptionalEnum.Default)
					return GetMergeWithLower();
				return Convert.ToBoolean(MergeWithLower);
			}
		}

		/// <summary>
		/// Contains an indicator of whether the cell is eligible to be used for cell merging by
		/// the previous adjacent cell.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is eligible to be used for "+
			"cell merging by the previous adjacent cell."),
		CategoryAttribute("Layout"), DefaultValueAttribute(BoolOptionalEnum.Default)]
		public BoolOptionalEnum AllowMergeFromPrevious
		{
			get
			{
				return m_AllowMergeFromPrevious;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				if(m_AllowMergeFromPrevious==value)
					return;

				m_AllowMergeFromPrevious=value;

				MarkInvalidInsideOut(true);
			}
		}

		/// <summary>
		/// Determines whether this cell is eligible to be used for cell merging by
		/// the previous adjacent cell.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is eligible to be used for cell "+
			"merging by the previous adjacent cell."), BrowsableAttribute(false)]
		public bool EvaluatedAllowMergeFromPrevious
		{
			get
			{
				if(AllowMergeFromPrevious==BoolOptionalEnum.Default)
					return GetAllowMergeFromPrevious();
				return Convert.ToBoolean(AllowMergeFromPrevious);
			}
		}

		/// <summary>
		/// Determines whether that cell can be merged with the previous adjacent
		/// cell.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is empty and can be merged with "+
			"the previous adjacent cell."), BrowsableAttribute(false)]
		public bool CanMergeWithPrevious
		{
			get
			{
				// Horizontal merging requires this cell to have no parts. It also needs this cell
				// to accept a merge from the left and the previous cell to want to merge with its
				// next cell.
				if(!IsEmpty)
					return false;
				if(!EvaluatedAllowMergeFromPrevious)
					return false;
				CellBaseClass PreviousCell=TransitionToPreviousCell;
				if(PreviousCell==null)
					return false;
				if(!PreviousCell.EvaluatedMergeWithNext)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Contains an indicator of whether the cell is eligible to be used for cell merging by
		/// the cell above.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is eligible to be used for cell "+
			"merging by the cell above."),
		CategoryAttribute("Layout"), DefaultValueAttribute(BoolOptionalEnum.Default)]
		public BoolOptionalEnum AllowMergeFromUpper
		{
			get
			{
				return m_AllowMergeFromUpper;
			}
			set
			{
				// Unlike the other setters, this one does not check OwningControl.
				// MarkInvalidInsideOut will still dereference it.
				if(m_AllowMergeFromUpper==value)
					return;

				m_AllowMergeFromUpper=value;

				// repaint the control to show the real new value
				MarkInvalidInsideOut(true);
			}
		}

		/// <summary>
		/// Determines whether this cell is eligible to be used for cell merging by
		/// the cell above.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is eligible to be used for "+
			"cell merging by the cell above."), BrowsableAttribute(false)]
		public bool EvaluatedAllowMergeFromUpper
		{
			get
			{
				if(AllowMergeFromUpper==BoolOptionalEnum.Default)
					return GetAllowMergeFromUpper();
				return Convert.ToBoolean(AllowMergeFromUpper);
			}
		}

		/// <summary>
		/// Determines whether that cell can be merged with the cell above.
		/// </summary>
		[DescriptionAttribute("Indicates whether this cell is empty or has the same cell "+
			"text and can be merged with the cell above."), BrowsableAttribute(false)]
		public bool CanMergeWithUpper
		{
			get
			{
				// The merge style comes from the owner, so this property needs OwningControl to be
				// set even though it does not check for it.
				MergeStyleEnum MergeStyle=OwningControl.MergeStyle;

				if(!EvaluatedAllowMergeFromUpper)
					return false;

				// With EmptyAndDynamic, only an empty cell joins the cell above. With SameText, a
				// cell joins the cell above when the texts are equal, even if it has parts. Any
				// other style never merges vertically.
				if(MergeStyle==MergeStyleEnum.EmptyAndDynamic)
				{
					if(!IsEmpty)
						return false;
					CellBaseClass UpperCell=TransitionToUpperCellSameLevel;
					if(UpperCell==null)
						return false;
					if(!UpperCell.EvaluatedMergeWithLower)
						return false;
					return true;
				}

				else if(MergeStyle==MergeStyleEnum.SameText)
				{
					CellBaseClass UpperCell=TransitionToUpperCellSameLevel;
					if(UpperCell==null)
						return false;
					if(!UpperCell.EvaluatedMergeWithLower)
						return false;
					if(!IsSameText(UpperCell))
						return false;
					return true;
				}

				// an unknown style
				return false;
			}
		}

		//
		// used internally to get the painting counter
		//
		internal virtual int GetPaintingCounter()
		{
			// Every call increments the static counter shared by all cells, so each read returns a
			// new value. A caller that reads it twice in one check sees two different numbers.
			return ++m_PaintingCounter;
		}

		/// <summary>
		/// Determines wether the cell text is equal to the same from another cell.
		/// </summary>
		public bool IsSameText(CellBaseClass cell)
		{
			// Cells without a TextPart report "", so two cells with no text count as having the
			// same text.
			return Text==cell.Text;
		}

		/// <summary>
		/// Determines whether the cell is merged into another cell.
		/// </summary>
		[DescriptionAttribute("Determines whether the same cell text is used "+
			"in the current cell and the specified cell."),
		BrowsableAttribute(false)]
		public virtual bool IsSubordinate
		{
			// A cell is subordinate when it merges either to the left or upward. Horizontal
			// merging is tested first.
			get
			{
				if(CanMergeWithPrevious)
					return true;
				if(CanMergeWithUpper)
					return true;
				return false;
			}
		}

		//
		// Retrieves the main cell (from the visual point of view) and accumulates the
		// offset from the current cell to the main cell.
		//
		/// <summary>
		/// Returns the main (visual) cell.
		/// </summary>
		[DescriptionAttribute("The main cell, if the current cell is part "+
			"of the main cell due to cell merging.")]
		public virtual void GetMainCell(ref Point offset, out CellBaseClass cell)
		{
			// The search walks left through horizontal merges first, then up through vertical
			// merges, starting from the cell it reached on the left. Each step subtracts the
			// reached cell's size from the offset. For example, two steps left over cells 50 wide
			// give an offset.X of -100.
			cell=this;
			while(cell.CanMergeWithPrevious)
			{
				CellBaseClass PrevCell=cell.TransitionToPreviousCell;
				if(PrevCell==null)
					break;
				cell=PrevCell;
				offset.X-=cell.RealWidth;
			}
			while(cell.CanMergeWithUpper)
			{
				CellBaseClass UpperCell=cell.TransitionToUpperCellSameLevel;
				if(UpperCell==null)
					break;
				cell=UpperCell;
				offset.Y-=cell.RealHeight;
			}

			// When no merge is found, the result is null rather than this cell. Callers such as
			// MarkInvalidInsideOut and the *MainCell walks substitute the cell itself on null.
			if(cell==this)
				cell=null;
		}

		/// <summary>
		/// The main cell retrieved from the <see cref="GetMainCell"/> method.
		/// </summary>
		[DescriptionAttribute("The main cell, if the current cell is part "+
			"of the main cell due to cell merging."),
		BrowsableAttribute(false)]
		public CellBaseClass MainCell
		{
			get
			{
				Point offset=Point.Empty;
				CellBaseClass MainCell;
				GetMainCell(ref offset, out MainCell);
				return MainCell;
			}
		}

		//
		// the next adjacent cell that is also a main cell
		//
		internal virtual CellBaseClass TransitionToNextCell
		{
			get
			{
				return null;
			}
		}

		//
		// the previous adjacent cell that is also a main cell
		//
		internal virtual CellBaseClass TransitionToPreviousCell
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The next cell below that is not subordinate. This might be a different cell
		/// than the one below the current if cell merging is enabled.
		/// </summary>
		[DescriptionAttribute("The next main cell below the current cell."),
		BrowsableAttribute(false)]
		public virtual CellBaseClass LowerMainCell
		{
			get
			{
				CellBaseClass LowerCell=this;
				if(LowerCell==null)
					return null;

				for(;;)
				{
					CellBaseClass LowerOutterCell=LowerCell.TransitionToLowerCell;
					if(LowerOutterCell==null)
					{
						// If the edge is reached after stepping, the last cell visited is returned
						// even though its main cell is this cell. Null is returned only when there
						// is no neighbour at all.
						if(LowerCell!=this)
							return LowerCell;
						return null;
					}

					// A neighbour that is merged into this cell resolves back to this cell, so the
					// walk keeps stepping past it. It stops at the first neighbour whose main cell
					// is some other cell.
					CellBaseClass MainCell=LowerOutterCell.MainCell;
					if(MainCell==null)
						MainCell=LowerOutterCell;
					if(MainCell!=this)
						return MainCell;

					LowerCell=LowerOutterCell;
				}
			}
		}

		/// <summary>
		/// The next cell above that is not subordinate. This might be a different cell
		/// than the one above the current if cell merging is enabled.
		/// </summary>
		[DescriptionAttribute("The next main cell above the current cell."),
		BrowsableAttribute(false)]
		public virtual CellBaseClass UpperMainCell
		{
			get
			{
				CellBaseClass UpperCell=this;
				if(UpperCell==null)
					return null;

				for(;;)
				{
					CellBaseClass UpperOutterCell=UpperCell.TransitionToUpperCell;
					if(UpperOutterCell==null)
					{
						if(UpperCell!=this)
							return UpperCell;
						return null;
					}

					CellBaseClass MainCell=UpperOutterCell.MainCell;
					if(MainCell==null)
						MainCell=UpperOutterCell;
					if(MainCell!=this)
						return MainCell;

					UpperCell=UpperOutterCell;
				}
			}
		}

		/// <summary>
		/// The next cell that is not subordinate. This might be a different cell
		/// than the one following the current if cell merging is enabled.
		/// </summary>
		[DescriptionAttribute("The next main cell following the current cell."),
		BrowsableAttribute(false)]
		public virtual CellBaseClass NextMainCell
		{
			get
			{
				CellBaseClass NextCell=this;
				if(NextCell==null)
					return null;

				for(;;)
				{
					CellBaseClass NextOutterCell=NextCell.TransitionToNextCell;
					if(NextOutterCell==null)
					{
						if(NextCell!=this)
							return NextCell;
						return null;
					}

					CellBaseClass MainCell=NextOutterCell.MainCell;
					if(MainCell==null)
						MainCell=NextOutterCell;
					if(MainCell!=this)
						return MainCell;

					NextCell=NextOutterCell;
				}
			}
		}

		/// <summary>
		/// The next cell that is not subordinate. This might be a different cell
		/// than the one preceding the current if cell merging is enabled.
		/// </summary>
		[DescriptionAttribute("The next main cell preceding the current cell."),
		BrowsableAttribute(false)]
		public virtual CellBaseClass PreviousMainCell
		{
			get
			{
				CellBaseClass PreviousCell=this;
				if(PreviousCell==null)
					return null;

				for(;;)
				{
					CellBaseClass PreviousOutterCell=PreviousCell.TransitionToPreviousCell;
					if(PreviousOutterCell==null)
					{
						if(PreviousCell!=this)
							return PreviousCell;
						return null;
					}

					CellBaseClass MainCell=PreviousOutterCell.MainCell;
					if(MainCell==null)
						MainCell=PreviousOutterCell;
					if(MainCell!=this)
						return MainCell;

					PreviousCell=PreviousOutterCell;
				}
			}
		}

		/// <summary>
		/// The adjacent cell if the current cell merges into that cell.
		/// </summary>
		[DescriptionAttribute("The following adjacent cell if the current cell "+
			"merges into that cell."), BrowsableAttribute(false)]
		public virtual CellBaseClass NextSubordinateCell
		{
			get
			{
				if(!EvaluatedMergeWithNext)
					return null;

				CellBaseClass NextCell=TransitionToNextCell;
				if(NextCell==null)
					return null;

				if(!NextCell.EvaluatedAllowMergeFromPrevious)
					return null;

				if(!NextCell.IsEmpty)
					return null;
				return NextCell;
			}
		}

		/// <summary>
		/// The adjacent cell below, if the current cell merges into that cell.
		/// </summary>
		[DescriptionAttribute("The cell below if the current cell "+
			"merges into that cell."), BrowsableAttribute(false)]
		public virtual CellBaseClass LowerSubordinateCell
		{
			get
			{
				if(!EvaluatedMergeWithLower)
					return null;

				CellBaseClass LowerCell=TransitionToLowerCellSameLevel;
				if(LowerCell==null)
					return null;

				if(!LowerCell.EvaluatedAllowMergeFromUpper)
					return null;

				// The rule used here must stay the same as in CanMergeWithUpper, seen from the
				// upper cell. Otherwise the upward search and the downward search would disagree
				// about which cells are merged.
				MergeStyleEnum MergeStyle=OwningControl.MergeStyle;
				if(MergeStyle==MergeStyleEnum.EmptyAndDynamic)
				{
					if(!LowerCell.IsEmpty)
						return null;
				}
				else if(MergeStyle==MergeStyleEnum.SameText)
				{
					if(!IsSameText(LowerCell))
						return null;
				}

				return LowerCell;
			}
		}

		/// <summary>
		/// Calculates the cell dimensions.
		/// </summary>
		[DescriptionAttribute("The dimensions of the cell."),
		BrowsableAttribute(false)]
		public virtual Size Dimensions
		{
			get
			{
				// the painting counter precludes multiple calculations for every painting
				if(PaintingCounterDimensions==GetPaintingCounter() &&
					LastHeight>=0 && LastWidth>=0)
					return new Size(LastWidth, LastHeight);

				// the size of the cell
				int width=0;
				int height=0;

				// this procedure works only for cells that are main cells
				// i.e. not subordinate cells
				if(!IsSubordinate)
				{
					// add the default width of this cell
					width+=RealWidth;

					// add the default height of this cell
					height+=this.RealHeight;

					// the cell following the current cell
					CellBaseClass NextCell=this;

					// accumulate the sizes of the remaining subordinate cells
					while((NextCell=NextCell.NextSubordinateCell)!=null)
						width+=NextCell.RealWidth;

					// the cell following the current cell
					CellBaseClass LowerCell=this;

					// accumulate the sizes of the remaining subordinate cells
					while((LowerCell=LowerCell.LowerSubordinateCell)!=null)
						height+=LowerCell.RealHeight;
				}

				// save the painting counter
				PaintingCounterDimensions=GetPaintingCounter();

				// save the quick copies
				LastWidth=width;
				LastHeight=height;

				// return the dims object
				return new Size(LastWidth, LastHeight);
			}
		}

		/// <summary>
		/// The best dimensions for the cell object.
		/// </summary>
		[DescriptionAttribute("Calculates the best dimensions for the current cell.")]
		public virtual Size BestDimensions(Graphics g, int proposedWidth)
		{
			// quick access for frequently used calculations
			if(PaintingCounterBestDimensions==GetPaintingCounter() &&
				proposedWidth==LastProposedCellWidth &&
				!LastBestDimensions.IsEmpty)
				return LastBestDimensions;

			// initialize the size object
			Size BestDims=Size.Empty;

			// the function only applies to topmost cells
			if(!IsSubordinate)
			{
				// calculate a width itialized to the width of this cell
				if(proposedWidth<0)
				{
					// inicialize to the default width of this cell
					proposedWidth=0;
					// A negative proposed width means the caller did not give one. The width is
					// then the cell's own RealWidth plus the RealWidth of every cell merged into
					// it from the right. For example, 40 plus two merged cells of 30 each gives
					// 100.
					proposedWidth+=RealWidth;

					// get the cell following this cell
					CellBaseClass NextCell=this;

					// accumulate the sizes of the remaining cells
					while((NextCell=NextCell.NextSubordinateCell)!=null)
						proposedWidth+=NextCell.RealWidth;
				}

				// reduce the width to the content area of the background
				proposedWidth=OwningControl.Gadgets.GetBackgroundContent(
					EvaluatedAppearance, SortIndicatorPosition, g,
					new Rectangle(0, 0, proposedWidth, BestDims.Height),
					false, false, false, false).Width;

				// calculate the best dimensions
				BestDims=CalcBestDimensions(g, proposedWidth);

				// make sure the size is not empty
				if(BestDims.IsEmpty)
					BestDims=new Size(5, 5);

				// extend the size by the background
				BestDims=OwningControl.Gadgets.GetBackgroundExtent(g,
					EvaluatedAppearance, SortIndicatorPosition,
					new Rectangle(Point.Empty, BestDims)).Size;
			}

			// save the painting counter
			PaintingCounterBestDimensions=GetPaintingCounter();

			// save the quick copies
			LastBestDimensions=BestDims;
			// The stored width is the narrowed content width, not the width the caller passed. A
			// later call with the caller's original width will therefore not hit the cache.
			LastProposedCellWidth=proposedWidth;

			// return the dims object
			return BestDims;
		}

		/// <summary>
		/// Contains the background appearance of the cell.
		/// </summary>
		[DescriptionAttribute("The background appearance of the cell."),
		CategoryAttribute("Appearance"), DefaultValueAttribute(BackgroundAppearanceEnum.Default)]
		public BackgroundAppearanceEnum Appearance
		{
			get
			{
				return m_Appearance;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				if(m_Appearance==value)
					return;

				// Assigning the value the cell would inherit anyway is stored as Default. This
				// keeps the cell following the inherited appearance and keeps it out of
				// serialization.
				if(value==GetCellAppearance())
					m_Appearance=BackgroundAppearanceEnum.Default;
				else
					m_Appearance=value;

				MarkInvalidInsideOut(true);
			}
		}

		//
		// controls serialization of the Appearance property
		//
		internal bool ShouldSerializeAppearance()
		{
			return (m_Appearance!=BackgroundAppearanceEnum.Default);
		}

		/// <summary>
		/// Contains the current text appearance.
		/// </summary>
		[BrowsableAttribute(false), DescriptionAttribute("The background appearance of the cell.")]
		public BackgroundAppearanceEnum EvaluatedAppearance
		{
			get
			{
				if(m_Appearance==BackgroundAppearanceEnum.Default)
					return GetCellAppearance();
				return m_Appearance;
			}
		}

		/// <summary>
		/// Contains the cell parts orientation.
		/// </summary>
		[DescriptionAttribute("The cell parts orientation."),
		CategoryAttribute("Layout"), DefaultValueAttribute(OrientationOptionalEnum.Default)]
		public OrientationOptionalEnum Orientation
		{
			get
			{
				return m_Orientation;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				if(m_Orientation==value)
					return;

				m_Orientation=value;

				MarkInvalidInsideOut(true);
			}
		}

		/// <summary>
		/// Contains the cell parts orientation.
		/// </summary>
		[DescriptionAttribute("The cell parts orientation."),
		BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OrientationEnum EvaluatedOrientation
		{
			get
			{
				if(Orientation==OrientationOptionalEnum.Default)
					return GetCellOrientation();
				return (OrientationEnum)Orientation;
			}

			internal set
			{
				if(m_Orientation==(OrientationOptionalEnum)value)
					return;

				// As with Appearance, a value equal to the inherited orientation is stored as
				// Default. This relies on OrientationEnum and OrientationOptionalEnum sharing
				// numeric values, because of the casts.
				if(value==GetCellOrientation())
					m_Orientation=OrientationOptionalEnum.Default;
				else
					m_Orientation=(OrientationOptionalEnum)value;

				MarkInvalidInsideOut(true);
			}
		}

		/// <summary>
		/// Contains the sorting indicator position of the cell.
		/// </summary>
		[DescriptionAttribute("The sorting indicator position of the cell."),
		CategoryAttribute("Layout"), DefaultValueAttribute(SortIndicatorPositionEnum.None)]
		public SortIndicatorPositionEnum SortIndicatorPosition
		{
			get
			{
				return m_SortIndicatorPosition;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				if(m_SortIndicatorPosition==value)
					return;

				m_SortIndicatorPosition=value;

				MarkInvalidInsideOut(true);
			}
		}

		/// <summary>
		/// Contains the sorting indicator position of the cell.
		/// </summary>
		[DescriptionAttribute("The sorting indicator position of the cell."),
		BrowsableAttribute(false)]
		public SortIndicatorPositionEnum EvaluatedSortIndicatorPosition
		{
			get
			{
				if(m_SortIndicatorPosition==SortIndicatorPositionEnum.Default)
					return GetSortIndicatorPosition();
				return m_SortIndicatorPosition;
			}
		}

		//
		// returns the sorting indicator position used when the cell has the default setting
		//
		internal abstract SortIndicatorPositionEnum GetSortIndicatorPosition();

		/// <summary>
		/// Contains the status value of the cell.
		/// </summary>
		[DescriptionAttribute("The status of the cell's sorting indicator."),
		CategoryAttribute("Appearance"), DefaultValueAttribute(SortStatusEnum.NotSorted)]
		public SortStatusEnum SortStatus
		{
			get
			{
				return m_SortStatus;
			}
			set
			{
				if(OwningControl==null)
					throw new ControlException("This method or property cannot be used now.");

				if(m_SortStatus==value)
					return;

				m_SortStatus=value;

				MarkInvalidInsideOut(true);
			}
		}
	}
}
