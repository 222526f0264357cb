/*
 * Carries requests into a cell's parts and keeps those parts attached to their owner.
 * StrategyClass bundles one request (evaluate, paint, mouse, hover or dimensions) for a part's
 * abstract StrategyRoutine, and its static factories fill only the fields that reason uses.
 * PartsCollectionClass stores a cell's parts in an array that is replaced on each add or remove,
 * and it attaches each part to the owning object, so a part can sit in one collection at a time.
 * GenericPartClass caches computed sizes and forwards changes, clicks and actions to its owner
 * through IPartOwner. A custom type descriptor hides designer properties that do not apply to a
 * given part type, and StrategyEvents installs callbacks on a PartsRenderingClass and clears them
 * when it is finalized.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection;

namespace Alnonix.Controls
{
	/// <summary>
	/// Bundles a part, the rectangle it occupies and the strategy request so that CallPartsEvent
	/// can pass all three to a single PartsEventCallback; Handled starts out false.
	/// </summary>
	internal class PartsEventArgs:EventArgs
	{
		public GenericPartClass Part;
		public Rectangle rPart = Rectangle.Empty;
		public StrategyClass strat;
		public bool Handled;

		internal PartsEventArgs(GenericPartClass Part,Rectangle rPart,StrategyClass strat)
		{
			this.Part = Part;
			this.rPart = rPart;
			this.strat = strat;
		}
	}

/// <summary>
/// Provides data for the Action event.
/// </summary>
	[System.ComponentModel.DescriptionAttribute("Provides data for the Action event.")]
	public class ActionEventArgs : EventArgs
	{
		/// <summary>
		/// The part whose Action event is being raised, also passed as the sender by HandleAction.
		/// </summary>
		public readonly GenericPartClass Part;

		/// <summary>
		/// When built by HandleAction this is always MouseDown or MouseDown2, because every other
		/// reason returns before the event is raised.
		/// </summary>
		public readonly StrategyReasonEnum reason;

		/// <summary>
		/// Internal, so only library code creates these arguments; subscribers receive them
		/// read-only.
		/// </summary>
		internal ActionEventArgs(GenericPartClass Part,StrategyReasonEnum reason)
		{
			this.Part = Part;
			this.reason = reason;
		}
	}

	/// <summary>
	/// Installs a set of hover, capture and part-change callbacks on a PartsRenderingClass for as
	/// long as this object lives, so one renderer can be connected to one handler set.
	/// </summary>
	internal  class StrategyEvents
	{
		private PartsRenderingClass m_p;

		/// <summary>
		/// Each argument goes straight into the matching field of the renderer and replaces
		/// whatever callback was there before; null arguments are stored as null.
		/// </summary>
		public StrategyEvents(
			PartsRenderingClass p,
			PartsEventCallback OnPartCallback,
			HoverObject_OnStateChangeCallback hover_OnStateChange,
			CaptureObject_OnMouseDownCallback capture_OnMouseDown,
			CaptureObject_OnMouseMoveCallback capture_OnMouseMove,
			CaptureObject_OnMouseUpCallback capture_OnMouseUp,
			CaptureObject_OnKeyDownCallback capture_OnKeyDown,
			CaptureObject_OnKeyPressCallback capture_OnKeyPress,
			CaptureObject_OnKeyUpCallback capture_OnKeyUp,
			CaptureObject_OnStateChangeCallback capture_OnStateChange
			)
		{
			m_p = p;

			m_p.Part_OnChange = OnPartCallback;

			m_p.Hover_OnStateChange = hover_OnStateChange;

			m_p.Capture_OnMouseDown = capture_OnMouseDown;
			m_p.Capture_OnMouseMove = capture_OnMouseMove;
			m_p.Capture_OnMouseUp = capture_OnMouseUp;

			m_p.Capture_OnKeyDown = capture_OnKeyDown;
			m_p.Capture_OnKeyPress = capture_OnKeyPress;
			m_p.Capture_OnKeyUp = capture_OnKeyUp;

			m_p.Capture_OnStateChange = capture_OnStateChange;
		}

		/// <summary>
		/// Runs only when the garbage collector finalizes this instance, so the callbacks stay
		/// installed on the renderer until then, not at the moment the last reference is dropped.
		/// </summary>
		~StrategyEvents()
		{
			m_p.Part_OnChange = null;

			m_p.Hover_OnStateChange = null;

			m_p.Capture_OnMouseDown = null;
			m_p.Capture_OnMouseMove = null;
			m_p.Capture_OnMouseUp = null;

			m_p.Capture_OnKeyDown = null;
			m_p.Capture_OnKeyPress = null;
			m_p.Capture_OnKeyUp = null;

			m_p.Capture_OnStateChange = null;

			// Drops the renderer reference after its callback fields have been cleared.
			m_p = null;
		}
	}

	/// <summary>
	/// An instance of the StrategyClass class is used with the StrategyRoutine to provide information about the requested action.
	/// </summary>
	[System.ComponentModel.DescriptionAttribute("An instance of the StrategyClass class is used with the StrategyRoutine to provide information about the requested action.")]
	public class StrategyClass
	{
		/// <summary>
		/// Specifies the reason for the call of the part's strategy routine.
		/// </summary>
		public StrategyReasonEnum reason = StrategyReasonEnum.Paint;
		/// <summary>
		/// The graphics object to use when painting or to use for measurements.
		/// </summary>
		public Graphics g;
		/// <summary>
		/// The current clipping rectangle to use.
		/// </summary>
		internal Rectangle clipRect = Rectangle.Empty;
		/// <summary>
		/// Indicates the owning control.
		/// </summary>
		public AlnonixUserControl OwningControl;
		internal System.Windows.Forms.Control ContainingControl;
		/// <summary>
		/// If the point xy is used then this field will hold the current mouse coordinates. These are also used to communicate the width and height of an icon.
		/// </summary>
		public System.Drawing.Point pt = Point.Empty;
		internal int XTransform;
		internal bool MouseEventHandled;
		internal GenericPartClass HighlightPart;
		/// <summary>
		/// The keys.
		/// </summary>
		public System.Windows.Forms.Keys k;
		/// <summary>
		/// The arguments of the MouseDown and MouseUp events.
		/// </summary>
		public System.Windows.Forms.MouseEventArgs evArgs;
		internal System.Drawing.Rectangle rDimensions = Rectangle.Empty;
		internal object objectDimensions;
		/// <summary>
		/// Is the hide indicated by the DrawCell method.
		/// </summary>
		public bool fAlwaysVisible;

		/// <summary>
		/// Private so that instances come only from the static factories below, each of which sets
		/// reason together with the fields that reason needs.
		/// </summary>
		private StrategyClass()
		{
		}

		/// <summary>
		/// Builds a measurement request: only reason and g are set, so OwningControl, pt and evArgs
		/// stay at their defaults.
		/// </summary>
		internal static StrategyClass StrategyEval(System.Drawing.Graphics g)
		{
			StrategyClass strat = new StrategyClass();
			strat.reason = StrategyReasonEnum.Eval;
			strat.g = g;
			return strat;
		}

		/// <summary>
		/// Builds the only request that sets ContainingControl and clipRect; the other factories
		/// leave clipRect as Rectangle.Empty.
		/// </summary>
		internal static StrategyClass StrategyPaint(System.Drawing.Graphics g,AlnonixUserControl OwningControl,System.Windows.Forms.Control ContainingControl,System.Drawing.Rectangle clipRect)
		{
			StrategyClass strat = new StrategyClass();
			strat.reason = StrategyReasonEnum.Paint;
			strat.g = g;
			strat.OwningControl = OwningControl;
			strat.ContainingControl = ContainingControl;
			strat.clipRect = clipRect;
			return strat;
		}

		/// <summary>
		/// Reads Control.ModifierKeys when the request is built, so ShiftKey and ControlKey show
		/// the keys held at that moment, not when the part later inspects them.
		/// </summary>
		internal static StrategyClass StrategyMouse(StrategyReasonEnum reason,System.Drawing.Graphics g,AlnonixUserControl OwningControl,System.Drawing.Point pt,System.Windows.Forms.MouseEventArgs evArgs)
		{
			StrategyClass strat = new StrategyClass();
			strat.reason = reason;
			strat.g = g;
			strat.OwningControl = OwningControl;
			strat.pt = pt;
			strat.k = System.Windows.Forms.Control.ModifierKeys;
			strat.evArgs = evArgs;
			return strat;
		}

		/// <summary>
		/// Like StrategyMouse but with a fixed Hover reason and no MouseEventArgs, so evArgs stays
		/// null for hover requests.
		/// </summary>
		internal static StrategyClass StrategyHover(System.Drawing.Graphics g,AlnonixUserControl OwningControl,System.Drawing.Point pt)
		{
			StrategyClass strat = new StrategyClass();
			strat.reason = StrategyReasonEnum.Hover;
			strat.g = g;
			strat.OwningControl = OwningControl;
			strat.pt = pt;
			strat.k = System.Windows.Forms.Control.ModifierKeys;
			return strat;
		}

		/// <summary>
		/// objectDimensions carries the object whose dimensions are asked for; rDimensions is not
		/// touched here.
		/// </summary>
		internal static StrategyClass StrategyDimensions(System.Drawing.Graphics g,AlnonixUserControl OwningControl,object objectDimensions)
		{
			StrategyClass strat = new StrategyClass();
			strat.reason = StrategyReasonEnum.Dimensions;
			strat.g = g;
			strat.OwningControl = OwningControl;
			strat.objectDimensions = objectDimensions;
			return strat;
		}

		[System.ComponentModel.DescriptionAttribute("Indicates whether the call to the StrategyRoutine occurred to obtain dimension information.")]
		[Browsable(false)]
		public bool IsDimensionCall
		{
			get
			{
				return reason == StrategyReasonEnum.Dimensions;
			}
		}

		[System.ComponentModel.DescriptionAttribute("Indicates whether the call to the StrategyRoutine occurred to handle a mouse event.")]
		[Browsable(false)]
		public bool IsMouseEvent
		{
			get
			{
				// Eval, Paint and Dimensions give false, as does any reason not named in this
				// list.
				return reason == StrategyReasonEnum.Hover
						|| reason == StrategyReasonEnum.MouseDown2
						|| reason == StrategyReasonEnum.MouseDown
						|| reason == StrategyReasonEnum.MouseUp;
			}
		}

		/// <summary>
		/// The status of the Shift key (for mouse events only).
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The status of the Shift key (for mouse events only).")]
		[Browsable(false)]
		public bool ShiftKey
		{
			get
			{
				// k is a flag set, so Shift held with Control makes both this and ControlKey true;
				// for requests from StrategyEval, StrategyPaint or StrategyDimensions k is never
				// set and both stay false.
				return (k & Keys.Shift) != 0;
			}
		}

		/// <summary>
		/// The status of the Control key (for mouse events only).
		/// </summary>
		[Browsable(false)]
		[System.ComponentModel.DescriptionAttribute("The status of the Control key (for mouse events only).")]
		public bool ControlKey
		{
			get
			{
				return (k & Keys.Control) != 0;
			}
		}

		/// <summary>
		/// Plain storage: nothing in this class sets or resets it, so whatever a part's
		/// StrategyRoutine assigns is what callers read back.
		/// </summary>
		private System.Windows.Forms.Cursor m_CurrentCursor;
		/// <summary>
		/// The cursor.
		/// </summary>
		[System.ComponentModel.DefaultValue(null)]
		[Browsable(false)]
		[System.ComponentModel.DescriptionAttribute("The cursor.")]
		public System.Windows.Forms.Cursor HoverCursor
		{
			get
			{
				return m_CurrentCursor;
			}
			set
			{
				m_CurrentCursor = value;
			}
		}
	}

	/// <summary>
	/// An instance of the PartsCollectionClass class describes a group of parts in one individual cell.
	/// </summary>
	[System.ComponentModel.DescriptionAttribute("An instance of the PartsCollectionClass class describes a group of parts in one individual cell.")]
	public class PartsCollectionClass : System.Collections.IEnumerable
	{
		/// <summary>
		/// Null while the collection is empty; otherwise its length equals Count exactly, because
		/// every change allocates a new array of the right size.
		/// </summary>
		private GenericPartClass[] m_Parts = null;
		/// <summary>
		/// Passed to each part's Attached on Add, so it becomes that part's PartOwner.
		/// </summary>
		private object m_OwningObject;
		internal PartsCollectionClass(object owningObject)
		{
			m_OwningObject = owningObject;
		}

		/// <summary>
		/// Detaches the parts still held when the collection is finalized, so they can be added to
		/// another collection afterwards.
		/// </summary>
		~PartsCollectionClass()
		{
			foreach (GenericPartClass p in this)
				p.Detached();
		}

		/// <summary>
		/// Grows the array to exactly max slots, copying the old parts to the front; it never
		/// shrinks. With three parts, Add passes 4, so a new four-slot array holds the three old
		/// parts and one free slot.
		/// </summary>
		private void AllocParts(int max)
		{
			if (m_Parts == null)
			{
				m_Parts = new GenericPartClass[max];
			}
			else if (m_Parts.Length < max)
			{
				GenericPartClass[] tmp = new GenericPartClass[max];
				m_Parts.CopyTo(tmp,0);
				m_Parts = tmp;
			}
		}

		/// <summary>
		/// Adds the specified part to the parts collection.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Adds the specified part to the parts collection.")]
		public int Add(GenericPartClass Part)
		{
			// Attached throws if the part already belongs to a collection, and it runs before the
			// array is touched, so a failed Add leaves this collection unchanged.
			Part.Attached(m_OwningObject);
			int existing = 0;
			if (m_Parts != null)
				existing = m_Parts.Length;
			AllocParts(existing + 1);
			m_Parts[existing] = Part;
			// Runs after the part is stored and its owner set, so the owner is notified of a part
			// that is already in place; the return value is the new part's index.
			Part.PartChanged(true);
			return existing;
		}

		/// <summary>
		/// Removes the specified part from the parts collection.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Removes the specified part from the parts collection.")]
		public void RemoveAt(int PartIndex)
		{
			if (PartIndex < 0  ||  PartIndex >= Count)
				throw new System.ArgumentOutOfRangeException("PartIndex");
			GenericPartClass p = m_Parts[PartIndex];
			// The index has been checked, so Count here is 1 and the collection becomes empty.
			if (Count <= 1)
				m_Parts = null;
			else
			{
				// Copy over all parts except for the part to be removed.
				int cnt = Count;
				// Keeps the order of the remaining parts: removing index 1 from [A,B,C,D] gives
				// [A,C,D].
				GenericPartClass[] copy = new GenericPartClass[cnt-1];
				int j = 0;
				for (int i=0;i<Count;i++)
					if (i != PartIndex)
						copy[j++] = m_Parts[i];
				m_Parts = copy;
			}
			// Must come before Detached, because Detached clears PartOwner and PartChanged then
			// has no owner to notify.
			p.PartChanged(true);
			p.Detached();
		}

		/// <summary>
		/// Removes all parts from the parts collection.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Removes all parts from the parts collection.")]
		public void Clear()
		{
			if (m_Parts == null)
				return;
			// Notifies and detaches each part in index order, in the same notify-then-detach order
			// as RemoveAt, before the array is dropped.
			foreach (GenericPartClass p in m_Parts)
			{
				p.PartChanged(true);
				p.Detached();
			}
			m_Parts = null;
		}

		/// <summary>
		/// The current number of parts in the parts collection.
		/// </summary>
		[Browsable(false)]
		[System.ComponentModel.DescriptionAttribute("The current number of parts in the parts collection.")]
		public int Count
		{
			get
			{
				if (m_Parts == null)
					return 0;
				return m_Parts.Length;
			}
		}

		/// <summary>
		/// The part at the specified index in the parts collection.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[System.ComponentModel.DescriptionAttribute("The part at the specified index in the parts collection.")]
		public GenericPartClass this[int index]
		{
			get
			{
				// Throws IndexOutOfRangeException, not ArgumentOutOfRangeException as RemoveAt and
				// MoveUp do, for a bad index.
				if (index < 0  ||  index >= Count)
					throw new System.IndexOutOfRangeException();
				return m_Parts[index];
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// The enumerator keeps the array that is current at this call. Add, RemoveAt and Clear
			// replace or drop that array, so an enumeration already running keeps walking the old
			// parts, while MoveUp and MoveDown swap in place and are visible to it.
			return new PartsCollectionEnum(m_Parts);
		}

		/// <summary>
		/// Moves the specified part up, closer to the beginning, of the parts collection.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Moves the specified part up, closer to the beginning, of the parts collection.")]
		public void MoveUp(int PartIndex)
		{
			// Index 0 is rejected here; an index past the end is caught by the indexer, which
			// throws IndexOutOfRangeException.
			if (PartIndex < 1)
				throw new System.ArgumentOutOfRangeException("PartIndex");
			// Swaps with the previous slot: MoveUp(2) on [A,B,C] gives [A,C,B]. Only the moved
			// part calls PartChanged; the part it swapped with sends no notice.
			GenericPartClass p = this[PartIndex];
			m_Parts[PartIndex] = m_Parts[PartIndex-1];
			m_Parts[PartIndex-1] = p;
			p.PartChanged(true);
		}

		/// <summary>
		/// Moves the specified part down, towards the end, of the parts collection.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Moves the specified part down, towards the end, of the parts collection.")]
		public void MoveDown(int PartIndex)
		{
			// Rejects the last index and any collection with fewer than two parts; a negative
			// index passes this check and fails in the indexer instead.
			if (PartIndex >= Count-1  ||  Count <= 1)
				throw new System.ArgumentOutOfRangeException("PartIndex");
			// Swaps with the next slot: MoveDown(0) on [A,B,C] gives [B,A,C], again notifying only
			// the moved part.
			GenericPartClass p = this[PartIndex];
			m_Parts[PartIndex] = m_Parts[PartIndex+1];
			m_Parts[PartIndex+1] = p;
			p.PartChanged(true);
		}

		/// <summary>
		/// Enumerator for the Parts collection.
		/// </summary>
		internal class PartsCollectionEnum : System.Collections.IEnumerator
		{
			// A dynamic array of GenericPartClass objects.
			GenericPartClass[] m_Parts;
			/// <summary>
			/// Starts before the first element, so the first MoveNext moves to index 0.
			/// </summary>
			int m_Position = -1;

			// Constructor.
			public PartsCollectionEnum(GenericPartClass[] Parts)
			{
				m_Parts = Parts;
			}

			// Advance to the next GenericPartClass object.
			public bool MoveNext()
			{
				m_Position++;
				// A null array is an empty collection: the first MoveNext returns false.
				return ( m_Parts != null  &&  m_Position < m_Parts.Length );
			}

			// Reset the enumeration.
			public void Reset()
			{ m_Position = -1; }

			public Object Current
			{
				get {
					try 
					{
						// Reading Current before the first MoveNext or after the last gives an
						// index of -1 or Length, and that error is turned into
						// InvalidOperationException.
						return m_Parts[m_Position];
					}
					catch (System.IndexOutOfRangeException)
					{
						throw new System.InvalidOperationException();
					}
				}
			}
		}	// End Enum
	}

	/// <summary>
	/// Registered on GenericPartClass by the TypeDescriptionProvider attribute, so designers and
	/// property grids get a per-instance descriptor that can hide properties.
	/// </summary>
	internal class GenericPartTypeDescriptorProvider : TypeDescriptionProvider
	{
		private ICustomTypeDescriptor td;

		/// <summary>
		/// Chains to the provider already registered for GenericPartClass, so the base descriptor
		/// supplies the normal properties before they are filtered.
		/// </summary>
		public GenericPartTypeDescriptorProvider() :
			this(TypeDescriptor.GetProvider(typeof(GenericPartClass)))
		{
		}

		public GenericPartTypeDescriptorProvider(TypeDescriptionProvider parent) : base (parent)
		{
		}

		/// <summary>
		/// Each call wraps the base descriptor in a new GenericPartTypeDescriptor bound to the
		/// given instance; the td field is overwritten on every call.
		/// </summary>
		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			td = base.GetTypeDescriptor(objectType,instance);
			td = new GenericPartTypeDescriptor(td,instance);

			return td;
		}
	}

	internal class GenericPartTypeDescriptor : CustomTypeDescriptor
	{
		private GenericPartClass m_Part;

		/// <summary>
		/// instance is null when only the type is described; m_Part then stays null and
		/// UpdateProperties returns the properties unfiltered.
		/// </summary>
		public GenericPartTypeDescriptor(ICustomTypeDescriptor parent, object o) : base(parent)
		{
			if (o != null)
				m_Part = (GenericPartClass) o;
		}
		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection pc = base.GetProperties(attributes);
			pc = UpdateProperties(pc);
			return pc;
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			PropertyDescriptorCollection pc = base.GetProperties();
			pc = UpdateProperties(pc);
			return pc;
		}

		private PropertyDescriptorCollection UpdateProperties(PropertyDescriptorCollection pc)
		{
			if (m_Part == null)
				return pc;

			// Parts that are not attached to an IPartOwner keep every property, because no
			// orientation is known for them.
			if (!(m_Part.PartOwner is IPartOwner))
				return pc;

			IPartOwner owner = (IPartOwner) m_Part.PartOwner;
			OrientationEnum orient = owner.GetOrientation();

			ArrayList al = new ArrayList(pc);

			// Each flag removes one property. For example, an image-like part that is none of the
			// listed types in a Horizontal cell loses only HAlign, a TextPartClass keeps both
			// alignments, and a GapPartClass loses HAlign, VAlign, VisibleAppearance and Angle.
			bool fVisInvalid = false;
			bool fHPlace = false;
			bool fVPlace = false;
			bool fAngle = false;

			// Control flags.
			if (m_Part is DropDownButtonPartClass)
			{
				fHPlace = true;
				fVPlace = true;
			}
			else if (m_Part is ProgressBarPartClass)
			{
				fHPlace = true;
				fVPlace = true;
			}
			else if (m_Part is GapPartClass)
			{
				fHPlace = true;
				fVPlace = true;
			}
			else if (!(m_Part is TextPartClass))
			{
				// For the remaining non-text parts only the alignment along the cell's orientation
				// is hidden; any other orientation value hides neither.
				if (orient == OrientationEnum.Horizontal)
					fHPlace = true;
				else if (orient == OrientationEnum.Vertical)
					fVPlace = true;
			}


			// VisibleAppearance is hidden only for gap and progress bar parts.
			if (m_Part is GapPartClass)
			{
				fVisInvalid = true;
			}
			else if (m_Part is ProgressBarPartClass)
			{
				fVisInvalid = true;
			}


			// Angle is hidden for gap, button and drop-down button parts.
			if (m_Part is GapPartClass)
			{
				fAngle = true;
			}
			else if (m_Part is ButtonPartClass)
			{
				fAngle = true;
			}
			else if (m_Part is DropDownButtonPartClass)
			{
				fAngle = true;
			}


			PropertyDescriptor pdHAlign;
			if (fHPlace)
			{
				// Find is called with ignoreCase true, so the property is matched regardless of
				// letter case; if it is absent the list is left as it is.
				pdHAlign = pc.Find("HAlign",true);
				if (pdHAlign != null)
					al.Remove(pdHAlign);
			}

			PropertyDescriptor pdVAlign;
			if (fVPlace)
			{
				pdVAlign = pc.Find("VAlign",true);
				if (pdVAlign != null)
					al.Remove(pdVAlign);
			}

			PropertyDescriptor pdVisible;
			if (fVisInvalid)
			{
				pdVisible = pc.Find("VisibleAppearance",true);
				if (pdVisible != null)
					al.Remove(pdVisible);
			}

			PropertyDescriptor pdAngle;
			if (fAngle)
			{
				pdAngle = pc.Find("Angle",true);
				if (pdAngle != null)
					al.Remove(pdAngle);
			}




			// Builds a new collection from the remaining descriptors in their original order
			// instead of changing the base collection.
			PropertyDescriptor[] ap = new PropertyDescriptor[al.Count];
			al.CopyTo(ap);
			PropertyDescriptorCollection pc2 = new PropertyDescriptorCollection(ap);
			return pc2;
		}
	}

	/// <summary>
	/// An instance of the GenericPartClass abstract class represents one part in the parts collection of a cell.
	/// </summary>
	[System.ComponentModel.DescriptionAttribute("An instance of the GenericPartClass abstract class represents one part in the parts collection of a cell.")]
	[TypeDescriptionProviderAttribute(typeof(GenericPartTypeDescriptorProvider))]
	public abstract class GenericPartClass
	{
		private PartAlignmentEnum m_PartAlignment = PartAlignmentEnum.Near;
		/// <summary>
		/// The part alignment of this part relative to its container and other parts.
		/// </summary>
		[System.ComponentModel.Category("Layout")]
		[System.ComponentModel.DefaultValue(PartAlignmentEnum.Near)]
		[System.ComponentModel.DescriptionAttribute("The part alignment of this part relative to its container and other parts.")]
		public PartAlignmentEnum PartAlignment
		{
			get {
				return m_PartAlignment;
			}
			set {
				// No equality check: assigning the same value still clears the cached sizes and
				// notifies the owner without a resize.
				m_PartAlignment = value;
				OnContentChanged(false);
			}
		}

		private HAlignmentOptionalEnum m_HAlign = HAlignmentOptionalEnum.Default;
		/// <summary>
		/// The horizontal alignment within the part's available space.
		/// </summary>
		[System.ComponentModel.DefaultValue(HAlignmentOptionalEnum.Default)]
		[System.ComponentModel.Category("Layout")]
		[System.ComponentModel.DescriptionAttribute("The horizontal alignment within the part's available space.")]
		public HAlignmentOptionalEnum HAlign
		{
			get {
				return m_HAlign;
			}
			set {
				// Same as PartAlignment: every assignment clears the cache and reports a change
				// with fResize false.
				m_HAlign = value;
				OnContentChanged(false);
			}
		}

		private VAlignmentOptionalEnum m_VAlign = VAlignmentOptionalEnum.Default;
		/// <summary>
		/// The vertical alignment within the part's available space.
		/// </summary>
		[System.ComponentModel.Category("Layout")]
		[System.ComponentModel.DescriptionAttribute("The vertical alignment within the part's available space.")]
		[System.ComponentModel.DefaultValue(VAlignmentOptionalEnum.Default)]
		public VAlignmentOptionalEnum VAlign
		{
			get {
				return m_VAlign;
			}
			set {
				m_VAlign = value;
				OnContentChanged(false);
			}
		}

		private float m_Angle;
		/// <summary>
		/// Defines the rotation of the part.
		/// </summary>
		[System.ComponentModel.DefaultValue((float) 0)]
		[System.ComponentModel.DescriptionAttribute("Defines the rotation of the part.")]
		[System.ComponentModel.Category("Layout")]
		public float Angle
		{
			get
			{
				return m_Angle;
			}
			set
			{
				// Unlike the alignments, a new angle reports a change with fResize true, since
				// rotation alters the part's bounding size.
				m_Angle = value;
				OnContentChanged(true);
			}
		}

		/// <summary>
		/// Returns the bounding box of the size rotated by Angle degrees, plus one pixel of width.
		/// At 90 degrees a 10x20 size gives width 20+0+1 = 21 and height 10+0 = 10; at 0 degrees it
		/// gives (Width+1, Height).
		/// </summary>
		protected SizeF CalcRotatedSize(SizeF szf)
		{
			SizeF s = szf;
			double sineP = System.Math.Sin(Angle*(System.Math.PI/180));
			double cosP = System.Math.Cos(Angle*(System.Math.PI/180));
			double x1,x2;
			double y1,y2;

			x1 = Math.Abs(sineP * s.Width);
			y1 = Math.Abs(cosP * s.Height);

			y2 = Math.Abs(sineP * s.Height);
			x2 = Math.Abs(cosP * s.Width);
			return new SizeF((float)(y2+x2+1),(float)(x1+y1));
		}

		/// <summary>
		/// Divides by the cosine of Angle and rounds the absolute value up: at 60 degrees, where
		/// cos is 0.5, a rotated width of 10 gives 20.
		/// </summary>
		protected int CalcUnrotatedBaseWidth(int rotatedWidth)
		{
			double cosP = System.Math.Cos(Angle*(System.Math.PI/180));
			double unrot = rotatedWidth/cosP;
			return (int)(System.Math.Ceiling(Math.Abs(unrot)));
		}

		/// <summary>
		/// An application-specific string.
		/// </summary>
		[System.ComponentModel.Category("Data")]
		[System.ComponentModel.DefaultValue((string) null)]
		[System.ComponentModel.DescriptionAttribute("An application-specific string.")]
		public string TagString
		{
			get {
				return m_TagString;
			}
			set {
				// Storing a tag string does not notify the owner or clear cached sizes.
				if (TagString == value)
					return;
				m_TagString = value;
			}
		}
		private string m_TagString;

		/// <summary>
		/// Application-specific data.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DescriptionAttribute("Application-specific data.")]
		[System.ComponentModel.DefaultValue((string) null)]
		public object TagObject
		{
			get {
				return m_TagObject;
			}
			set {
				// Compares with == on object, which is reference equality, so an equal but
				// separate object is still stored.
				if (TagObject == value)
					return;
				m_TagObject = value;
			}
		}
		private object m_TagObject;

		private VisibleAppearanceEnum m_VisibleAppearance;
		/// <summary>
		/// The visibility status of the part.
		/// </summary>
		[System.ComponentModel.DefaultValue(VisibleAppearanceEnum.Always)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.DescriptionAttribute("The visibility status of the part.")]
		public VisibleAppearanceEnum VisibleAppearance
		{
			get {
				return m_VisibleAppearance;
			}
			set {
				// Only a real change clears the cache and reports a resize; assigning the current
				// value does nothing.
				if (VisibleAppearance == value)
					return;
				m_VisibleAppearance = value;
				OnContentChanged(true);
			}
		}


		/// <summary>
		/// Calculates the size of the part.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Calculates the size of the part.")]
		protected internal abstract System.Drawing.Size CalcSize(PartsRenderingClass pr,System.Drawing.Graphics g,System.Drawing.Rectangle rPartArea,CalcSizeEnum calc);

		/// <summary>
		/// Used to perform various actions the part supports, like rendering the part, hit-testing, determining its position 
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Used to perform various actions the part supports, like rendering the part, hit-testing, determining its position ")]
		protected internal abstract bool StrategyRoutine(StrategyClass strat,PartsRenderingClass pr,System.Drawing.Rectangle rPartArea);

		/// <summary>
		/// Cached layout results. OnContentChanged and OutsideContentsChanged reset the PartSize
		/// fields and PartPosition to empty, but leave the LastPartArea fields as they are.
		/// </summary>
		internal System.Drawing.Size PartSizeExact = Size.Empty;
		internal System.Drawing.Size PartSizeLargestSize = Size.Empty;
		internal System.Drawing.Size PartSizeLargestSize2 = Size.Empty;
		internal System.Drawing.Size PartSizeBestFit = Size.Empty;
		internal System.Drawing.Size LastPartAreaExact = Size.Empty;
		internal System.Drawing.Size LastPartAreaBestFit = Size.Empty;
		internal System.Drawing.Size LastPartAreaLargestSize = Size.Empty;
		internal System.Drawing.Size LastPartAreaLargestSize2 = Size.Empty;
		internal System.Drawing.Point PartPosition = Point.Empty;


		/// <summary>
		/// Set only by Attached and cleared only by Detached; there is no public setter.
		/// </summary>
		private object m_PartOwner;
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DescriptionAttribute("The owner of the part, usually an object derived from CellBaseClass.")]
		public object PartOwner
		{
			get
			{
				return m_PartOwner;
			}
		}

		/// <summary>
		/// Without an owning control this returns a new HoverStateClass on every call rather than a
		/// shared one, so hover checks on such a part see a fresh state object.
		/// </summary>
		internal HoverStateClass HoverState
		{
			get
			{
				IOwningControlBase container = PartOwner as IOwningControlBase;
				if (container != null  &&  container.OwningControl != null)
					return container.OwningControl.HoverState;
				return new HoverStateClass();
			}
		}

		/// <summary>
		/// Same fallback as HoverState: a new CaptureStateClass each call when the part has no
		/// owning control.
		/// </summary>
		internal CaptureStateClass CaptureState
		{
			get
			{
				IOwningControlBase container = PartOwner as IOwningControlBase;
				if (container != null  &&  container.OwningControl != null)
					return container.OwningControl.CaptureState;
				return new CaptureStateClass();
			}
		}

		/// <summary>
		/// The orientation of parts within a cell. This is defined by the cell or the owner of the cell.
		/// </summary>
		[Browsable(false)]
		[System.ComponentModel.DescriptionAttribute("The orientation of parts within a cell. This is defined by the cell or the owner of the cell.")]
		public OrientationEnum Orientation
		{
			get
			{
				// Parts without an IPartOwner report Horizontal.
				IPartOwner owner = PartOwner as IPartOwner;
				if (owner != null)
					return owner.GetOrientation();
				return OrientationEnum.Horizontal;
			}
		}

		/// <summary>
		/// Default defers to the renderer's VAlign; any other value is cast to VAlignmentEnum by
		/// its number.
		/// </summary>
		internal VAlignmentEnum GetVAlign(PartsRenderingClass pr,VAlignmentOptionalEnum valign) 
		{
			if (valign != VAlignmentOptionalEnum.Default) 
			{
				return (VAlignmentEnum) valign;
			} 
			else 
			{
				return pr.VAlign;
			}
		}

		/// <summary>
		/// Same rule as GetVAlign: Default takes the renderer's HAlign, and other values are cast
		/// by number.
		/// </summary>
		internal HAlignmentEnum GetHAlign(PartsRenderingClass pr,HAlignmentOptionalEnum halign) 
		{
			if (halign != HAlignmentOptionalEnum.Default) 
			{
				return (HAlignmentEnum) halign;
			} 
			else 
			{
				return pr.HAlign;
			}
		}

		/// <summary>
		/// The current visibility status of a part, based on the part's VisibleAppearance property.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("The current visibility status of a part, based on the part's VisibleAppearance property.")]
		protected virtual bool GetVisible()
		{
			// Resolve the visiblity state.
			switch (VisibleAppearance)
			{
				// Always, and any value not listed, falls through to the final return true.
				case VisibleAppearanceEnum.Always:
					break;

				case VisibleAppearanceEnum.OwnerSelected:
				// Both selection modes show the part only while its owner is selected; a part
				// without an IPartOwner is not visible.
				case VisibleAppearanceEnum.OwnerSelectedOrHide:
				{
					IPartOwner owner = PartOwner as IPartOwner;
					if (owner != null)
						return owner.GetSelected();
					return false;
				}

				case VisibleAppearanceEnum.HoverPart:
					// Visible only while this exact part is the hover object.
					return HoverState.IsHoverObject(this);

				// Visible while the owner, this part, or any sibling part with the same owner is
				// the hover object, so hovering anywhere in the cell shows the part.
				case VisibleAppearanceEnum.HoverCell:
				{
					if (HoverState.IsHoverObject(PartOwner))
						return true;
					if (HoverState.IsHoverObject(this))
						return true;
					object o = HoverState.HoverObject;
					if (o is GenericPartClass)
					{
						GenericPartClass gp = (GenericPartClass) o;
						if (gp.PartOwner == PartOwner  &&  HoverState.IsHoverObject(gp))
							return true;
					}
					return false;
				}

				// Same hover test as HoverCell, but also visible while the owner reports itself
				// hot or selected.
				case VisibleAppearanceEnum.OwnerHot:
				{
					if (HoverState.IsHoverObject(PartOwner))
						return true;
					if (HoverState.IsHoverObject(this))
						return true;
					object o = HoverState.HoverObject;
					if (o is GenericPartClass)
					{
						GenericPartClass gp = (GenericPartClass) o;
						if (gp.PartOwner == PartOwner  &&  HoverState.IsHoverObject(gp))
							return true;
					}
					IPartOwner owner = PartOwner as IPartOwner;
					if (owner != null)
					{
						if (owner.GetHot())
							return true;

						if (owner.GetSelected())
							return true;
					}
					return false;
				}

				case VisibleAppearanceEnum.Never:
					return false;

				default:
					break;
			}
			return true;
		}

		/// <summary>
		/// Narrower than GetVisible: only Never, and OwnerSelectedOrHide with an unselected owner,
		/// count as hidden. OwnerSelected parts are never hidden here even when GetVisible is
		/// false, and OwnerSelectedOrHide without an IPartOwner is not hidden.
		/// </summary>
		internal bool IsHidden
		{
			get
			{
				switch (VisibleAppearance)
				{
					case VisibleAppearanceEnum.Never:
						return true;
					case VisibleAppearanceEnum.OwnerSelectedOrHide:
						IPartOwner owner = PartOwner as IPartOwner;
						if (owner != null)
						{
							if (!owner.GetSelected())
								return true;
						}
						break;
				}
				return false;
			}
		}


		/// <summary>
		/// Called when the contents of the part changed.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Called when the contents of the part changed.")]
		protected virtual void OnContentChanged(bool fResize)
		{
			// Clears the cached sizes and position first, so the owner's reaction to PartChanged
			// sees no stale values.
			PartSizeExact = Rectangle.Empty.Size;
			PartSizeLargestSize = Rectangle.Empty.Size;
			PartSizeLargestSize2 = Rectangle.Empty.Size;
			PartSizeBestFit = Rectangle.Empty.Size;
			PartPosition = Point.Empty;
			PartChanged(fResize);
		}

		/// <summary>
		/// Clears the same cache as OnContentChanged but does not notify the owner, so any repaint
		/// or relayout must be started by the caller.
		/// </summary>
		internal void OutsideContentsChanged(bool fResize)
		{
			PartSizeExact = Rectangle.Empty.Size;
			PartSizeLargestSize = Rectangle.Empty.Size;
			PartSizeLargestSize2 = Rectangle.Empty.Size;
			PartSizeBestFit = Rectangle.Empty.Size;
			PartPosition = Point.Empty;
		}

		/// <summary>
		/// Does nothing when the owner is null or does not implement IPartOwner.
		/// </summary>
		internal virtual void PartChanged(bool fResize)
		{
			if (PartOwner != null)
			{
				IPartOwner owner = PartOwner as IPartOwner;
				if (owner != null)
					owner.PartChanged(this,fResize);
			}
		}

		/// <summary>
		/// Forwards the mouse arguments and reason to an IPartOwner owner; other owners are
		/// ignored.
		/// </summary>
		internal virtual void PartAction(MouseEventArgs e,StrategyReasonEnum reason)
		{
			if (PartOwner != null)
			{
				IPartOwner owner = PartOwner as IPartOwner;
				if (owner != null)
					owner.PartAction(this,e,reason);
			}
		}

		/// <summary>
		/// Only MouseDown and MouseDown2 raise Action; it returns true only when the event was
		/// actually raised, and false when it has no subscribers.
		/// </summary>
		internal bool HandleAction(StrategyReasonEnum reason)
		{
			if (reason != StrategyReasonEnum.MouseDown  &&  reason != StrategyReasonEnum.MouseDown2)
				return false;
			if (Action == null)
				return false;
			Action(this,new ActionEventArgs(this,reason));
			return true;
		}

		/// <summary>
		/// A part without an IPartOwner is treated as enabled; otherwise it follows its owner.
		/// </summary>
		internal virtual bool GetEnabled()
		{
			IPartOwner owner = PartOwner as IPartOwner;
			if (owner == null)
				return true;
			return owner.GetEnabled();
		}

		/// <summary>
		/// Indicates whether the part is considered when calculating the outline rectangle of a cell.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute("Indicates whether the part is considered when calculating the outline rectangle of a cell.")]
		protected internal virtual bool ConsiderForOutline(PartsRenderingClass pr)
		{
			// With ConsiderOutlineTextOnly set on the renderer, the base part is left out of the
			// outline; overrides can choose differently.
			return !pr.ConsiderOutlineTextOnly;
		}

		/// <summary>
		/// Calls the overridable overload, then sends one PartChanged to the owner only if that
		/// overload set fInvalidateNeeded, passing fResizeNeeded as the resize flag.
		/// </summary>
		internal bool ClickAction(AlnonixUserControl Ctrl,StrategyReasonEnum reason)
		{
			bool fInvalidateNeeded = false;
			bool fResizeNeeded = false;
			bool ret = ClickAction(Ctrl,reason,ref fInvalidateNeeded,ref fResizeNeeded);
			if (fInvalidateNeeded  &&  PartOwner != null)
			{
				IPartOwner owner = PartOwner as IPartOwner;
				if (owner != null)
					owner.PartChanged(this,fResizeNeeded);
			}
			return ret;
		}

		/// <summary>
		///  Default event handler for MouseDown and MouseUp events for the part. Should return true if Invalidate() was called or the part's state changed.
		/// </summary>
		[System.ComponentModel.DescriptionAttribute(" Default event handler for MouseDown and MouseUp events for the part. Should return true if Invalidate() was called or the part's state changed.")]
		internal virtual bool ClickAction(AlnonixUserControl Ctrl,StrategyReasonEnum reason,ref bool fInvalidateNeeded,ref bool fResizeNeeded)
		{
			// Call the part's event handler.
			return HandleAction(reason);
		}

		/// <summary>
		/// m_fUsed enforces single ownership: a second Attached before Detached throws
		/// ControlException and keeps the first owner.
		/// </summary>
		internal virtual void Attached(object o)
		{
			if (m_fUsed)
				throw new ControlException("Can't add a part that is already is use.");
			m_fUsed = true;
			m_PartOwner = o;
		}

		/// <summary>
		/// Clears ownership unconditionally, so calling it on a part that is not attached is
		/// harmless.
		/// </summary>
		internal virtual void Detached()
		{
			m_fUsed = false;
			m_PartOwner = null;
		}

		/// <summary>
		/// True between Attached and Detached.
		/// </summary>
		private bool m_fUsed = false;

		#region Events
		/// <summary>
		/// Enables you to notify the owner of the part that a specific event has occurred, like a mouse click.
		/// </summary>
		public event ActionEventHandler Action;
		/// <summary>
		/// Enables you to notify the owner of the part that a specific event has occurred, like a mouse click.
		/// </summary>
		public delegate void ActionEventHandler(object sender, ActionEventArgs e);
		#endregion

		/// <summary>
		/// A null callback is ignored; otherwise this part is passed as the sender together with
		/// the event arguments.
		/// </summary>
		internal void CallPartsEvent(PartsEventCallback evCallback,PartsEventArgs e)
		{
			if (evCallback != null)
				evCallback(this,e);
		}
	}
}
