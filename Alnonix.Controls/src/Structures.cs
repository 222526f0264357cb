using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.Serialization.Formatters.Binary;

namespace Alnonix.Controls
{
	public enum ArrowLocationEnum
	{
		TopLeft,
		TopRight,
		RightTop,
		RightBottom,
		BottomLeft,
		BottomRight,
		LeftTop,
		LeftBottom
	}

	public enum BackgroundAppearanceEnum 
	{
		Default = -1,
		Clean,
		ButtonPlain,
		ButtonPlainNeverPressed,
		ThemedSystemHeader,
		ThemedSystemHeaderEmptyArea,
		ThemedSystemHeaderNeverPressed,
		ThemedAppearanceHeader,
		ThemedAppearanceHeaderEmptyArea,
		ThemedAppearanceHeaderNeverPressed
	}

	public enum BoolOptionalEnum 
	{
		Default = -1,
		False = 0,
		True = 1
	}

	public enum CalcSizeEnum 
	{
		Exact,
		BestFit,
		LargestSize,
		LargestSize2,
		Height = BestFit,
		Best = BestFit
	}

	public enum CheckBoxStateEnum 
	{
		Unchecked,
		Checked,
		Indeterminate
	}

	enum ControlRunModeEnum 
	{
		Undetermined = -1,
		/// <summary>
		/// No part of the UserControl can ever run
		/// </summary>
		Forbidden = 0,
		/// <summary>
		/// UserControl can only run at runtime
		/// </summary>
		AllowedRuntimeOnly = 1,
		/// <summary>
		/// All parts of the UserControl can run
		/// </summary>
		AllowedAll,
		Unspecified = Undetermined
	}

	public enum GadgetAppearanceEnum 
	{
		/// <summary>
		/// Uses the appearance the individual gadget was designed to use.
		/// </summary>
		Default,
		/// <summary>
		/// Uses Windows system colors to render a standard UI.
		/// </summary>
		System,
		/// <summary>
		/// Uses the custom colors defined in the appearance to render a themed UI.
		/// </summary>
		ThemedAppearance,
		/// <summary>
		/// Uses Windows system colors to render a themed UI with a custom hover effect.
		/// </summary>
		ThemedSystem,
		/// <summary>
		/// Uses Windows system colors to render a themed UI with fewer borders and no hover effect.
		/// </summary>
		Plain,
	}

	public enum GadgetUsageEnum 
	{
		/// <summary>
		/// Gadgets are used within column items.
		/// </summary>
		itemUse,
		/// <summary>
		/// Gadgets are used within column headers.
		/// </summary>
		headerUse,
		/// <summary>
		/// Gadgets are used within the footer.
		/// </summary>
		footerUse,
		/// <summary>
		/// Gadgets are used within row headers.
		/// </summary>
		rowHeaderUse,
		RowHeader = rowHeaderUse
	}

	public enum HAlignmentEnum 
	{
		Left,
		Center,
		Right,
		left = Left
	}

	public enum HAlignmentOptionalEnum
	{
		Default = -1,
		Left = 0,
		Center = 1,
		Right = 2
	}

	public enum LineStyleEnum
	{
		NoWrap,
		Wordwrap
	}

	public enum MergeStyleEnum
	{
		EmptyCells,
		SameText,
		EmptyAndDynamic = EmptyCells
	}

	public enum OrientationEnum
	{
		Horizontal = 1,
		Vertical = 2,
		horizontal = Horizontal,
		LeftToRight = Horizontal
	}

	public enum OrientationOptionalEnum
	{
		Default = 0,
		Horizontal = 1,
		Vertical = 2,
		Undefined = Default
	}

	public enum PartAlignmentEnum
	{
		/// <summary>
		/// Positions the part within the entire row or column, but while still using Windows borders.
		/// </summary>
		EntireArea,
		/// <summary>
		/// Positions the part at the top (Vertical) or left (Horizontal) of the Gadget, using appearance borders.
		/// </summary>
		FlushStart,
		/// <summary>
		/// Positions the part at the top (Vertical) or left (Horizontal) of the Gadget, plus any top (Vertical) or left (Horizontal) gadget margin, using appearance borders.
		/// </summary>
		StartingEdge,
		/// <summary>
		/// Positions the part within the primary margins, using the appropriate appearance borders.
		/// </summary>
		Near,
		/// <summary>
		/// Positions the part to the middle of the Gadget, using appearance borders,
		/// </summary>
		Center,
		/// <summary>
		/// Positions the part within the primary margins, using the appropriate appearance borders.
		/// </summary>
		Far,
		/// <summary>
		/// Positions the part at the bottom (Vertical) or right (Horizontal) of the Gadget, plus any bottom (Vertical) or right (Horizontal) gadget margin, using appearance borders.
		/// </summary>
		EndingEdge,
		/// <summary>
		/// Positions the part at the bottom (Vertical) or right (Horizontal) of the Gadget, using appearance borders.
		/// </summary>
		FlushEnd
	}

    public enum PositionEnum
    {
        AboveOrLeft,
        BelowOrRight,
        Left = AboveOrLeft
    }

	public enum RadioButtonStateEnum
	{
		Unchecked,
		Checked
	}

	public enum SortIndicatorPositionEnum
	{
		Default = -1,
		None = 0,
		Above = 1,
		Side = 2,
		Left = Side,
		After = Side,
		Text = Side
	}

	public enum SortStatusEnum
	{
		NotSorted,
		Ascending,
		Descending,
		Unspecified = NotSorted,
		none = NotSorted
	}

	public enum StrategyReasonEnum
	{
		Eval,
		Paint,
		MouseDown,
		MouseDown2,
		MouseUp,
		Hover,
		Dimensions,
		KeyStrokes,
		MouseAction,
		flybyLeave,
		// Other names of the reasons above, as the tree's files spell them.
		LeftButtonDown = MouseDown, mouseClick = MouseDown,
		LeftButtonDoubleClick = MouseDown2, mouseDoubleClick = MouseDown2, MouseDoubleClick = MouseDown2, MouseDouble = MouseDown2,
		LeftButtonUp = MouseUp,
		paint = Paint, PaintingImages = Paint, RenderBackGround = Paint,
		MouseMove = Hover, MouseHovering = Hover, MouseFlyBy = Hover, HitTest = Hover
	}

	public enum ToolTipAppearanceEnum
	{
		Rectangle,
		Balloon,
		ShowOnlyIfClipped,
		UseWindowsToolTipControl,
		Default = ShowOnlyIfClipped
	}

	enum UsageEnum
	{
		ToolTip,
		ScrollTip,
		tooltip = ToolTip,
		scrolltip = ScrollTip
	}

	public enum VAlignmentEnum
	{
		Top,
		Center,
		Bottom,
		middle = Center
	}

	public enum VAlignmentOptionalEnum
	{
		Default = -1,
		Top = 0,
		Center = 1,
		Bottom = 2
	}

	public enum VisibleAppearanceEnum
	{
		/// <summary>
		/// Always visible.
		/// </summary>
		Always,
		/// <summary>
		/// Only visible when the mouse is hovering over the cell in which the part resides.
		/// </summary>
		HoverCell,
		/// <summary>
		/// Only visible when the mouse is hovering over the part.
		/// </summary>
		HoverPart,
		/// <summary>
		/// Only visible when the grid has selected the owning control.
		/// </summary>
		OwnerSelected,
		/// <summary>
		/// Only visible when the mouse is hovering over the owning control.
		/// </summary>
		OwnerHot,
		/// <summary>
		/// Never visible.
		/// </summary>
		Never,
		/// <summary>
		/// Only visible when the grid has selected the owning control or is hidden if the owning control is not selected.
		/// </summary>
		OwnerSelectedOrHide

	}

	#region callback delegates

	internal delegate void CaptureObject_OnKeyDownCallback(object CaptureObject, object CaptureObjectID, KeyEventArgs ke);

	internal delegate void CaptureObject_OnKeyPressCallback(object CaptureObject, object CaptureObjectID, KeyPressEventArgs ke);

	internal delegate void CaptureObject_OnKeyUpCallback(object CaptureObject, object CaptureObjectID, KeyEventArgs ke);

	internal delegate void CaptureObject_OnMouseDownCallback(object CaptureObject, object CaptureObjectID, MouseEventArgs me);

	internal delegate void CaptureObject_OnMouseMoveCallback(object CaptureObject, object CaptureObjectID, MouseEventArgs me);

	internal delegate void CaptureObject_OnMouseUpCallback(object CaptureObject, object CaptureObjectID, MouseEventArgs me);

	internal delegate void CaptureObject_OnStateChangeCallback(object CaptureObject, object CaptureObjectID);

	internal delegate void HoverObject_OnStateChangeCallback(object HoverObject, object HoverObjectID);

	internal delegate void PartsEventCallback(object sender, PartsEventArgs e);

	internal delegate void ToolTipPaintHandler(object sender, ToolTipPaintEventArgs e);
	#endregion

	#region interfaces
	internal interface IOwnerControl
	{
		void CallMouseMove(MouseEventArgs e);
		void CallMouseWheel(MouseEventArgs e);
		void CallMouseEnter(EventArgs e);
		void CallMouseLeave(EventArgs e);
		void CallMouseHover(EventArgs e);
		void CallMouseDown(MouseEventArgs e);
		void CallMouseUp(MouseEventArgs e);
		void CallMouseClick(MouseEventArgs e);
		void CallMouseDoubleClick(MouseEventArgs e);
		void MouseMoveTimerPop(EventArgs e);
		void MouseMoveHoverTimerPop(EventArgs e);
		void LeavingControl();

		// in VB.NET and VC++ you can redefine an event; in C# you cannot; therefore the Get*Ev methods
		event MouseEventHandler MouseMove;
		MouseEventHandler GetMouseMoveEv();
		event EventHandler MouseMoveTimer;
		EventHandler GetMouseMoveTimerEv();
		event EventHandler MouseMoveHoverTimer;
		EventHandler GetMouseMoveHoverTimerEv();

		event MouseEventHandler MouseWheel;
		MouseEventHandler GetMouseWheelEv();
		event EventHandler MouseEnter;
		EventHandler GetMouseEnterEv();
		event EventHandler MouseLeave;
		EventHandler GetMouseLeaveEv();
		event EventHandler MouseHover;
		EventHandler GetMouseHoverEv();
		event MouseEventHandler MouseDown;
		MouseEventHandler GetMouseDownEv();
		event MouseEventHandler MouseUp;
		MouseEventHandler GetMouseUpEv();
		event MouseEventHandler MouseClick;
		MouseEventHandler GetMouseClickEv();
		event MouseEventHandler MouseDoubleClick;
		MouseEventHandler GetMouseDoubleClickEv();
	}

	internal interface IOwningControlBase
	{
		AlnonixUserControl OwningControl {get;}
	}

	internal interface IPartOwner
	{
		void PartChanged(GenericPartClass gp, bool fResize);
		void PartAction(GenericPartClass gp, MouseEventArgs e, StrategyReasonEnum reason);
		OrientationEnum GetOrientation();
		bool GetEnabled();
		bool GetSelected();
		bool GetHot();
	}

	internal interface IPropertyForm_Modified
	{
		void SetModified();
	}
	#endregion
}
