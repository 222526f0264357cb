/*
 * Keeps the settings shared by every header cell of an SftTree control and manages the header
 * rows, which are the children of the owning control's m_HeaderParent item. Each setting is stored
 * either in a field here or in the owner's m_HeaderRendering or Gadgets objects, which hold copies
 * of several values. Most setters return early when the value is unchanged. Otherwise they store
 * the value, call MarkInvalidInsideOut to invalidate the header panes, and raise PropertyChanged.
 * The Rows setter calls Update, which adds or removes rows to match the wanted count and pads or
 * trims each row's cells to Columns.Count while the owner's Initializing flag is held true.
 * CellFromPoint and the click, pressed and selection state cover mouse hit testing and button
 * behavior across the left and right header panes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Diagnostics.CodeAnalysis;

using Alnonix.Controls;
using Convert = System.Convert;

//----------------------------------------------------------------------------
namespace Alnonix.SftTreeNET {
  //--------------------------------------------------------------------------
  [
  ToolboxItem(false),
  Editor(typeof(PropertyEditor), typeof(System.Drawing.Design.UITypeEditor)),
  TypeConverter(typeof(HeadersClassConverter)),
  Description("An instance of the HeadersClass class describes attributes " +
              "that apply to all headers in a SftTree/NET control.")
  ]
  public class HeadersClass: INotifyPropertyChanged, IOwningControl, IOwningControlBase {
    //------------------------------------------------------------------------
    private SftTree m_OwningControl=null; // owning control
    /// <summary>
    /// Both interface properties return the same owner; this one exposes it as the base
    /// user-control type.
    /// </summary>
    [Browsable(false)]
    AlnonixUserControl IOwningControlBase.OwningControl
      {get {return m_OwningControl;}}
    [Browsable(false)]
    SftTree IOwningControl.OwningControl
      {get {return m_OwningControl;}}
    /// <summary>
    /// Typed shortcut used by every member that reaches into the owner's header panes, rendering
    /// object or header parent item.
    /// </summary>
    private SftTree OwningControl
      {get {return m_OwningControl;}}

    /// <summary>
    /// Cell of the last header click; Update resets it to null because the row or cell it points to
    /// may be removed while the rows are rebuilt.
    /// </summary>
    private CellClass   m_LastClicked=null;
    /// <summary>
    /// Holds -1 when no click is recorded, both initially and after Update.
    /// </summary>
    private int         m_ClickedRow=-1;       // the row of the last click
    private int         m_ClickedColumn=-1;    // the column of the last click

    //------------------------------------------------------------------------
    [Browsable(false), Description(
    "Occurs when a property of a HeadersClass instance is modified.")]
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged; 
    /// <summary>
    /// Raises PropertyChanged with the property name, or does nothing when no handler is attached;
    /// setters that return early on an unchanged value never reach it.
    /// </summary>
    private void NotifyPropertyChanged(string property) {
      if (PropertyChanged!=null) {
        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
      }
    }

    //------------------------------------------------------------------------
    // constructor
    internal HeadersClass(SftTree owningControl) {
      // Most members dereference this owner, so every instance is tied to one SftTree for its
      // whole life.
      m_OwningControl=owningControl;
    }

    /// <summary>
    /// Invalidates the header panes. With fResize false only the left pane is marked; the right
    /// pane is marked as well only when a resize is requested.
    /// </summary>
    internal void MarkInvalidInsideOut(bool fResize) {
      //---
      if (OwningControl.Initializing) {
        // While the owner is initializing, invalidation is skipped entirely; Update holds
        // Initializing true during its rebuild and clears it before returning.
        return;
      }
      //---
      OwningControl.m_HeaderLeft.MarkInvalidInsideOut(fResize);
      if (fResize) {
        OwningControl.m_HeaderRight.MarkInvalidInsideOut(fResize);
      }
    }
    
    //------------------------------------------------------------------------
    internal void Update() {
      // With no header parent item there are no rows to reconcile, so nothing changes, including
      // the click state.
      if (OwningControl.m_HeaderParent==null) {
        return;
      }

      // Click state is cleared first because the rows and cells it refers to may be removed by the
      // loops below.
      LastClicked=null;
      ClickedRow=-1;
      ClickedColumn=-1;

      // Initializing stays true across both reconciliation passes, so MarkInvalidInsideOut calls
      // made during the rebuild return at once.
      OwningControl.Initializing=true;
      // Removes rows from the end until the count matches m_Rows; with m_Rows 0 every row goes and
      // the loop stops once HasChildren is false. Example: 3 rows and m_Rows 1 removes indexes 2
      // and 1.
      while (OwningControl.m_HeaderParent.HasChildren
      &&     OwningControl.m_HeaderParent.Children.Count>m_Rows) {
        OwningControl.m_HeaderParent.Children.RemoveAt(
          OwningControl.m_HeaderParent.Children.Count-1);
      }
      ItemClass newItem;
      if (m_Rows>0) {
        // This flag on the parent is set only when at least one row is wanted, and before any row
        // is added.
        OwningControl.m_HeaderParent._CreateChildren=true;
        while (OwningControl.m_HeaderParent.Children.Count<m_Rows) {
          // Each added row is created for header use, and all of its cells start with empty text.
          newItem=OwningControl.m_HeaderParent.Children.Add(UsageLocationEnum.header);
          foreach (CellClass childCell in newItem.Cells) {
            childCell.Text="";
          }
        }
      }
        // Cell counts are reconciled on every call, even when the row count did not change, so a
        // change in Columns.Count is applied to existing rows too.
        int requiredColumns=(OwningControl.Columns.Count);
        CellClass newCell;
        if (OwningControl.m_HeaderParent.HasChildren) {
          foreach (ItemClass childItem in OwningControl.m_HeaderParent.Children) {
            // Trims or pads from the end. Example: with 4 columns, a row with 6 cells loses its
            // last two, and a row with 2 cells gains two cells with empty text.
            while (childItem.Cells.Count>requiredColumns) {
              childItem.Cells.RemoveAt(childItem.Cells.Count-1);
            }
            while (childItem.Cells.Count<requiredColumns) {
              newCell=childItem.Cells.Add();
              newCell.Text="";
            }
          }
        }
      // Cleared before returning, so the MarkInvalidInsideOut call that the Rows setter makes next
      // takes effect.
      OwningControl.Initializing=false;
    }

    //------------------------------------------------------------------------
    internal ItemClass this[int RowIndex] {
      get {
        // With no rows every index is out of range; otherwise the index is checked by the Children
        // indexer.
        if (!OwningControl.m_HeaderParent.HasChildren) {
          throw new ArgumentOutOfRangeException();
        }
        return OwningControl.m_HeaderParent.Children[RowIndex];
      }
    }

    //------------------------------------------------------------------------
    [Browsable(false), Description(
    "The cell with the specified zero-based row index and zero-based column index.")]
    public CellClass this[int RowIndex, int ColIndex] {
      get {
        // Same guard as the single-index indexer; both indexes are then handled by the Children
        // indexer.
        if (!OwningControl.m_HeaderParent.HasChildren) {
          throw new ArgumentOutOfRangeException();
        }
        return OwningControl.m_HeaderParent.Children[RowIndex, ColIndex];
      }
    }

    //------------------------------------------------------------------------
    [Browsable(false), Description("The array of row headers " +
    "available in the header area.")]
    public RowHeaderClass[] RowHeaders {
      get {
        // The array length comes from Rows, which is 0 when there are no children, so the result
        // is an empty array rather than null. The entries follow the child order.
        RowHeaderClass[] RowHeaderTemp=
          new RowHeaderClass[Rows];
        int h=0;
        if (OwningControl.m_HeaderParent.HasChildren) {
          foreach (ItemClass childItem in OwningControl.m_HeaderParent.Children) {
            RowHeaderTemp[h++]=childItem.RowHeader;
          }
        }
        return RowHeaderTemp;
      }
    }
    
    //------------------------------------------------------------------------
    int m_Rows=1;  // number of rows in header area
    [Description(
    "The number of rows in the header area."), SavePropsAttribute,
    Category("Layout"), DefaultValue(1)]
    public int Rows {
      get {
        // With no children the count is 0 whatever m_Rows holds, so m_Rows is left unchanged in
        // that case.
        if (!OwningControl.m_HeaderParent.HasChildren) {
          return 0;
        }
        return m_Rows=OwningControl.m_HeaderParent.Children.Count;
      }
      set {
        // Negative counts throw; 0 is allowed, and Update then removes every header row.
        if (value<0) throw new ArgumentOutOfRangeException();
        // Update runs before invalidation because it sets Initializing to false on return, and
        // MarkInvalidInsideOut does nothing while that flag is true.
        m_Rows=value;
        Update();
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("Rows");
      }
    }

    //------------------------------------------------------------------------
    [Description("Removes the row at the specified index.")]
    public void RemoveAt(int ColIndex) {
      if (!OwningControl.m_HeaderParent.HasChildren) {
        throw new ArgumentOutOfRangeException();
      }
      OwningControl.m_HeaderParent.Children.RemoveAt(ColIndex);
      MarkInvalidInsideOut(true);
    }

    //------------------------------------------------------------------------
    ButtonBehaviorEnum m_Behavior=ButtonBehaviorEnum.BounceBack; // button behavior
    [Description("The behavior of the cells in the header area when clicked."),
    DefaultValue(ButtonBehaviorEnum.BounceBack), SavePropsAttribute,
    Category("Behavior")]
    public ButtonBehaviorEnum Behavior {
      get {return m_Behavior;}
      set {
        // Changing the behavior drops every pressed and selected header cell, so no state from the
        // old behavior remains.
        if (m_Behavior==value) return;
        m_Behavior=value;
        ClearSelections();
        NotifyPropertyChanged("Behavior");
      }
    }
    /// <summary>
    /// Clears Pressed and then sets the selection of every cell in every header row to false; with
    /// no rows only Pressed is cleared.
    /// </summary>
    internal void ClearSelections() {
      Pressed=null;
      if (OwningControl.m_HeaderParent.HasChildren) {
        foreach (ItemClass childItem in OwningControl.m_HeaderParent.Children) {
          foreach (CellClass childCell in childItem.Cells) {
            childCell._SetSelection(false);
          }
        }
      }
    }

    //------------------------------------------------------------------------
    CellClass m_PressedCell=null; // cell being pressed
    /// <summary>
    /// Only code inside the assembly can set this; ClearSelections sets it to null.
    /// </summary>
    [Browsable(false), Description(
    "The cell in the column header area that is currently pressed.")]
    public CellClass Pressed {
      get {return m_PressedCell;}
      internal set {m_PressedCell=value;}
    }

    //------------------------------------------------------------------------
    [Description(
    "The default font for column headers."), SavePropsAttribute,
    Category("Appearance"), AmbientValue(null)]
    public Font Font {
      // The value lives in the header rendering object, not in this class.
      get {return OwningControl.m_HeaderRendering.DefaultFont;}
      set {
        // The comparison runs before the null check, so a null value still passes when the stored
        // font is not null.
        if (OwningControl.m_HeaderRendering.DefaultFont==value) return;
        // A null value does not clear the font; it falls back to the owning control's font.
        if (value==null) {
          OwningControl.m_HeaderRendering.DefaultFont=OwningControl.Font;
        } else {
          OwningControl.m_HeaderRendering.DefaultFont=value;
        }
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("Font");
      }
    }
    /// <summary>
    /// Serialized only when the header font differs from the control font; ResetFont restores that
    /// shared font.
    /// </summary>
    internal bool ShouldSerializeFont() {
      return (Font!=OwningControl.Font);
    }
    private void ResetFont() {
      Font=OwningControl.Font;
    }

    //------------------------------------------------------------------------
    BackgroundAppearanceEnum m_Appearance=BackgroundAppearanceEnum.ButtonPlain; // header appearance
    [Description(
    "The default background appearance of all column headers."),
    DefaultValue(BackgroundAppearanceEnum.ButtonPlain), SavePropsAttribute,
    Category("Appearance")]
    public BackgroundAppearanceEnum AppearanceDefault {
      // Stored only here; the setter calls MarkInvalidInsideOut(true), so both header panes are
      // marked with a resize.
      get {return m_Appearance;}
      set {
        if (m_Appearance==value) return;
        m_Appearance=value;
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("AppearanceDefault");
      }
    }
    
    //------------------------------------------------------------------------
    Color    m_BackColor=SystemColors.ButtonFace; // header background color
    [Description(
    "The default background color for all column headers that are not selected."),
    DefaultValue(typeof(Color),"ButtonFace"), SavePropsAttribute,
    Category("Appearance")]
    public Color BackColor {
      // Color changes use MarkInvalidInsideOut(false), which marks only the left header pane and
      // requests no resize.
      get {return m_BackColor;}
      set {
        if (m_BackColor==value) return;
        m_BackColor=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("BackColor");
      }
    }

    //------------------------------------------------------------------------
    Color    m_BackColorSelected=SystemColors.ButtonFace;  // header background color selected
    [Description(
    "The default background color for all column headers that are selected."),
    DefaultValue(typeof(Color),"ButtonFace"), SavePropsAttribute,
    Category("Appearance")]
    public Color BackColorSelected {
      // Same pattern as BackColor: stored locally and followed by an invalidation without resize.
      get {return m_BackColorSelected;}
      set {
        if (m_BackColorSelected==value) return;
        m_BackColorSelected=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("BackColorSelected");
      }
    }

    Color    m_ForeColor=SystemColors.ControlText; // header foreground color
    [Description(
    "The default foreground color for all column headers that are not selected."),
    DefaultValue(typeof(Color),"ControlText"), SavePropsAttribute,
    Category("Appearance")]
    public Color ForeColor {
      // Stored only in this class; unlike the button colors, it is not copied into Gadgets.
      get {return m_ForeColor;}
      set {
        if (m_ForeColor==value) return;
        m_ForeColor=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("ForeColor");
      }
    }

    //------------------------------------------------------------------------
    Color    m_ForeColorSelected=SystemColors.ControlText; // header foreground color selected
    [Description(
    "The default foreground color for all column headers that are selected."),
    DefaultValue(typeof(Color),"ControlText"), SavePropsAttribute,
    Category("Appearance")]
    public Color ForeColorSelected {
      // Same pattern as ForeColor, used for selected header cells.
      get {return m_ForeColorSelected;}
      set {
        if (m_ForeColorSelected==value) return;
        m_ForeColorSelected=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("ForeColorSelected");
      }
    }

    //------------------------------------------------------------------------
    Color    m_GrayText=SystemColors.GrayText; // column name gray text color
    [Description(
    "The foreground color for all column headers that are disabled."),
    DefaultValue(typeof(Color),"GrayText"), SavePropsAttribute,
    Category("Appearance")]
    public Color GrayText {
      // Stored only here and followed by an invalidation without resize.
      get {return m_GrayText;}
      set {
        if (m_GrayText==value) return;
        m_GrayText=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("GrayText");
      }
    }

    //------------------------------------------------------------------------
    [Browsable(false), Description(
    "The cell in the column header area that was last pressed.")]
    public CellClass LastClicked {
      // Only code inside the assembly can set this; Update clears it whenever the rows are
      // rebuilt.
      get {return m_LastClicked;}
      internal set {m_LastClicked=value;}
    }

    [Browsable(false), Description(
    "The row index of the cell in the column header area that was last pressed.")]
    public int ClickedRow {
      // Row index of the last click, or -1 after Update or when no click has happened.
      get {return m_ClickedRow;}
      internal set {m_ClickedRow=value;}
    }

    [Browsable(false), Description(
    "The column index of the cell in the column header area that was last pressed.")]
    public int ClickedColumn {
      // Column index of the last click, or -1 after Update or when no click has happened.
      get {return m_ClickedColumn;}
      internal set {m_ClickedColumn=value;}
    }

    //------------------------------------------------------------------------
    bool m_fReorderable=true;  // headers reorderable?
    [Description(
    "Indicates whether columns are reorderable using column headers."),
    DefaultValue(true), SavePropsAttribute,
    Category("Behavior")]
    public bool Reorderable {
      // Changing this raises PropertyChanged but does not invalidate the headers.
      get {return m_fReorderable;}
      set {
        if (m_fReorderable==value) return;
        m_fReorderable=value;
        NotifyPropertyChanged("Reorderable");
      }
    }

    //------------------------------------------------------------------------
    bool m_fResizable=true;  // headers resizable?
    [Description(
    "Indicates whether columns are resizable using column headers."),
    DefaultValue(true), SavePropsAttribute,
    Category("Behavior")]
    public bool Resizable {
      // Like Reorderable, this only stores the flag and raises PropertyChanged.
      get {return m_fResizable;}
      set {
        if (m_fResizable==value) return;
        m_fResizable=value;
        NotifyPropertyChanged("Resizable");
      }
    }

    //------------------------------------------------------------------------
    [Description(
    "Indicates whether column headers and the header area are visible."),
    DefaultValue(true), SavePropsAttribute,
    Category("Appearance")]
    public bool Visible {
      // Reads only the left pane; the setter keeps both panes at the same value.
      get {return OwningControl.m_HeaderLeft.Visible;}
      set {
        // Enabled and Visible of both the left and the right header panes are set to the same
        // value in one chained assignment. No equality check is made, so PropertyChanged is raised
        // on every set.
        OwningControl.m_HeaderLeft.Enabled=OwningControl.m_HeaderLeft.Visible=
        OwningControl.m_HeaderRight.Enabled=OwningControl.m_HeaderRight.Visible=value;
        // The owner's child windows are repositioned after the panes change, so the layout
        // reflects the shown or hidden header area.
        OwningControl.RepositionChildWindows();
        NotifyPropertyChanged("Visible");
      }
    }

    //------------------------------------------------------------------------
    [Browsable(false), Description("The height of the header area.")]
    public int Height {
      // Only the left pane's height is read.
      get {return OwningControl.m_HeaderLeft.Height;}
    }

    //------------------------------------------------------------------------
    [Browsable(false), Description("The size of the header area.")]
    public Size Size {
      // Width comes from the owner's whole client area and height from the left header pane.
      get {return new Size(OwningControl.ClientRectangle.Width, OwningControl.m_HeaderLeft.Height);}
    }

    //------------------------------------------------------------------------
    static readonly Color ButtonLightLightColorDefault=SystemColors.ControlLightLight;
    /// <summary>
    /// Each button color keeps a static default taken from SystemColors; its ShouldSerialize method
    /// compares the current value with that default.
    /// </summary>
    Color                 m_ButtonLightLightColor=ButtonLightLightColorDefault; // highlighted edge color of a column header
    static readonly Color ButtonLightColorDefault=SystemColors.ControlLight;
    Color                 m_ButtonLightColor=ButtonLightColorDefault; // lighted edge color of a column header
    [Description("The color used to draw the lighted edge of a column header " +
    "button (BackgroundAppearanceEnum.ButtonPlain only)."),
    DefaultValue(typeof(Color),"ControlLight"), 
    SavePropsAttribute,
    Category("Appearance")]
    public Color ButtonLightColor {
      get {return m_ButtonLightColor;}
      set {
        if (m_ButtonLightColor==value) return;
        // The chained assignment updates this field and the copy in Gadgets together, so the two
        // always hold the same value after a set.
        OwningControl.Gadgets.m_HeaderButtonLightColor=m_ButtonLightColor=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("ButtonLightColor");
      }
    }
    /// <summary>
    /// True only when the color differs from ControlLight, the static default.
    /// </summary>
    private bool ShouldSerializeButtonLightColor() {
      return ButtonLightColor!=ButtonLightColorDefault;
    }

    //------------------------------------------------------------------------
    static readonly Color ButtonDarkDarkColorDefault=SystemColors.ControlDarkDark;
    Color                 m_ButtonDarkDarkColor=ButtonDarkDarkColorDefault; // dark edge color of a column header
    [Description("The color used to draw the highlighted edge of a column " +
    "header button (BackgroundAppearanceEnum.ButtonPlain only)."),
    DefaultValue(typeof(Color),"ControlLightLight"),
    SavePropsAttribute,
    Category("Appearance")]
    public Color ButtonLightLightColor {
      get {return m_ButtonLightLightColor;}
      set {
        if (m_ButtonLightLightColor==value) return;
        // Writes to Gadgets.m_HeaderButtonLightLightColor and to the local field in one statement.
        OwningControl.Gadgets.m_HeaderButtonLightLightColor=m_ButtonLightLightColor=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("ButtonLightLightColor");
      }
    }
    /// <summary>
    /// Compared with the static ControlLightLight default.
    /// </summary>
    private bool ShouldSerializeButtonLightLightColor() {
      return ButtonLightLightColor!=ButtonLightLightColorDefault;
    }

    //------------------------------------------------------------------------
    static readonly Color ButtonDarkColorDefault=SystemColors.ControlDark;
    Color                 m_ButtonDarkColor=ButtonDarkColorDefault; // slightly dark edge color of a column header
    [Description("The color used to draw the dark edge of a column header " +
    "button (BackgroundAppearanceEnum.ButtonPlain only)."),
    DefaultValue(typeof(Color),"ControlDarkDark"),
    SavePropsAttribute,
    Category("Appearance")]
    public Color ButtonDarkDarkColor {
      get {return m_ButtonDarkDarkColor;}
      set {
        if (m_ButtonDarkDarkColor==value) return;
        // Writes to Gadgets.m_HeaderButtonDarkDarkColor and to the local field in one statement.
        OwningControl.Gadgets.m_HeaderButtonDarkDarkColor=m_ButtonDarkDarkColor=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("ButtonDarkDarkColor");
      }
    }    private bool ShouldSerializeButtonDarkDarkColor() {
      // Compared with the static ControlDarkDark default.
      return ButtonDarkDarkColor!=ButtonDarkDarkColorDefault;
    }

    //------------------------------------------------------------------------
    static readonly Color ButtonFaceColorDefault=SystemColors.ButtonFace;
    Color                 m_ButtonFaceColor=ButtonFaceColorDefault; // face color of a column header
    [Description("The color used to draw the slightly dark edge of a column " +
    "header button (BackgroundAppearanceEnum.ButtonPlain and " +
    "BackgroundAppearanceEnum.HeaderEmptyArea only)."),
    DefaultValue(typeof(Color),"ControlDark"),
    SavePropsAttribute,
    Category("Appearance")]
    public Color ButtonDarkColor {
      get {return m_ButtonDarkColor;}
      set {
        if (m_ButtonDarkColor==value) return;
        // Writes to Gadgets.m_HeaderButtonDarkColor and to the local field in one statement.
        OwningControl.Gadgets.m_HeaderButtonDarkColor=m_ButtonDarkColor=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("ButtonDarkColor");
      }
    }
    /// <summary>
    /// Compared with the static ControlDark default.
    /// </summary>
    private bool ShouldSerializeButtonDarkColor() {
      return ButtonDarkColor!=ButtonDarkColorDefault;
    }

    //------------------------------------------------------------------------
    [Description("The color used to draw the face of a column header button " +
    "(BackgroundAppearanceEnum.ButtonPlain only)."),
    DefaultValue(typeof(Color),"ButtonFace"),
    SavePropsAttribute,
    Category("Appearance")]
    public Color ButtonFaceColor {
      get {return m_ButtonFaceColor;}
      set {
        if (m_ButtonFaceColor==value) return;
        // Writes to Gadgets.m_HeaderButtonFaceColor and to the local field in one statement.
        OwningControl.Gadgets.m_HeaderButtonFaceColor=m_ButtonFaceColor=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("ButtonFaceColor");
      }
    }
    private bool ShouldSerializeButtonFaceColor() {
      // Compared with the static ButtonFace default.
      return ButtonFaceColor!=ButtonFaceColorDefault;
    }

    //------------------------------------------------------------------------
    LinearGradientMode m_LinearGradientMode=LinearGradientMode.Horizontal; // linear gradient mode
    [Description("The linear gradient mode used to render the available " +
    "background area in cells in the column header area."),
    DefaultValue(LinearGradientMode.Horizontal), 
    SavePropsAttribute,
    Category("Appearance")]
    public LinearGradientMode LinearGradientMode {
      get {return m_LinearGradientMode;}
      set {
        if (m_LinearGradientMode==value) return;
        // Mirrored into Gadgets in the same way as the button colors, followed by an invalidation
        // without resize.
        OwningControl.Gadgets.m_HeaderLinearGradientMode=m_LinearGradientMode=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("LinearGradientMode");
      }
    }

    //------------------------------------------------------------------------
    SortIndicatorPositionEnum m_SortIndicatorPosition=SortIndicatorPositionEnum.Left;
    [Description("The sorting indicator position for all column headers."),
    DefaultValue(SortIndicatorPositionEnum.Left),
    SavePropsAttribute,
    Category("Appearance")]
    public SortIndicatorPositionEnum SortIndicatorPositionDefault {
      get {return m_SortIndicatorPosition;}
      set {
        if (m_SortIndicatorPosition==value) return;
        // Mirrored into Gadgets; only the left pane is invalidated, with no resize.
        OwningControl.Gadgets.m_HeaderSortIndicatorPosition=m_SortIndicatorPosition=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("SortIndicatorPositionDefault");
      }
    }

    //------------------------------------------------------------------------
    bool m_fShowToolTips=true; // show tool tips in header?
    [Description(
    "Indicates whether tooltips are shown for column headers."),
    DefaultValue(true), SavePropsAttribute,
    Category("Behavior")]
    public bool ShowToolTips {
      // Changing this raises PropertyChanged but does not invalidate the headers.
      get {return m_fShowToolTips;}
      set {
        if (m_fShowToolTips==value) return;
        m_fShowToolTips=value;
        NotifyPropertyChanged("ShowToolTips");
      }
    }

    //------------------------------------------------------------------------
    bool m_fFlybyHighlight=false; // draw underline on mouse-over?
    [Description("Indicates whether column headers are highlighted " +
    "as the mouse cursor moves over a column header."),
    DefaultValue(false),
    SavePropsAttribute,
    Category("Layout")]
    public bool FlybyHighlight {
      get {return m_fFlybyHighlight;}
      set {
        if (m_fFlybyHighlight==value) return;
        m_fFlybyHighlight=value;
        // The flag is copied to the rendering object's UnderlineHot, so the local field and the
        // renderer stay equal.
        OwningControl.m_HeaderRendering.UnderlineHot=value;
        MarkInvalidInsideOut(false);
        NotifyPropertyChanged("FlybyHighlight");
      }
    }

    //------------------------------------------------------------------------
    int m_MaxLines=1; // maximum lines of text in header
    [Description(
    "The maximum number of text lines to be displayed by column headers."),
    DefaultValue(1),
    SavePropsAttribute,
    Category("Layout")]
    public int MaxLines {
      get {return m_MaxLines;}
      set {
        // Negative values are clamped to 0 instead of throwing, so setting -3 stores 0; the clamp
        // runs before the equality check.
        if (value<0) value=0;
        if (m_MaxLines==value) return;
        m_MaxLines=value;
        // The renderer gets its own copy; the change needs a resize because it can alter the
        // header height.
        OwningControl.m_HeaderRendering.MaxLines=value;
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("MaxLines");
      }
    }

    //------------------------------------------------------------------------
    [Description("Moves the specified column header row up by one row.")]
    public void MoveUp(int RowIndex) {
      // Valid indexes run from 1 to Rows-1; row 0 has no row above it.
      if (RowIndex<=0 || RowIndex>=Rows) {
        throw new ArgumentOutOfRangeException();
      }
      // The row is removed and then inserted one slot earlier. Example: rows [r0,r1,r2] and
      // MoveUp(2) gives [r0,r1], then [r0,r2,r1]. No invalidation is made here.
      ItemClass ModItem=OwningControl.m_HeaderParent.Children[RowIndex];
      OwningControl.m_HeaderParent.Children.RemoveAt(RowIndex);
      OwningControl.m_HeaderParent.Children.InsertItem(ModItem, RowIndex-1);
    }

    //------------------------------------------------------------------------------
    [Description("Moves the specified column header row down by one row.")]
    public void MoveDown(int RowIndex) {
      // Valid indexes run from 0 to Rows-2; the last row has no row below it.
      if (RowIndex<0 || RowIndex>=Rows-1) {
        throw new ArgumentOutOfRangeException();
      }
      // After the removal the list is one shorter, so inserting at RowIndex+1 puts the row after
      // its old lower neighbour. Example: rows [r0,r1,r2] and MoveDown(0) gives [r1,r2], then
      // [r1,r0,r2].
      ItemClass ModItem=OwningControl.m_HeaderParent.Children[RowIndex];
      OwningControl.m_HeaderParent.Children.RemoveAt(RowIndex);
      OwningControl.m_HeaderParent.Children.InsertItem(ModItem, RowIndex+1);
    }

    //------------------------------------------------------------------------
    OrientationEnum m_Orientation=OrientationEnum.horizontal;
    [Description(
    "The default orientation of the parts within cells in column headers."),
    DefaultValue(OrientationEnum.horizontal),
    SavePropsAttribute,
    Category("Layout")]
    public OrientationEnum OrientationDefault {
      get {return m_Orientation;}
      set {
        if (m_Orientation==value) return;
        m_Orientation=value;
        // Orientation can change cell size, so both panes are marked with a resize.
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("OrientationDefault");
      }
    }

    //------------------------------------------------------------------------
    [Description(
    "The default vertical alignment for parts within cells in column headers."),
    DefaultValue(VAlignmentEnum.Center),
    SavePropsAttribute,
    Category("Layout")]
    public VAlignmentEnum VAlignDefault {
      // Kept only in the header rendering object; there is no local field.
      get {return OwningControl.m_HeaderRendering.VAlign;}
      set {
        if (OwningControl.m_HeaderRendering.VAlign==value) return;
        OwningControl.m_HeaderRendering.VAlign=value;
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("VAlignDefault");
      }
    }

    //------------------------------------------------------------------------
    [Description(
    "The default horizontal alignment for parts within cells in column headers."),
    DefaultValue(HAlignmentEnum.Left),
    SavePropsAttribute,
    Category("Layout")]
    public HAlignmentEnum HAlignDefault {
      // Like VAlignDefault, kept only in the renderer and followed by an invalidation with resize.
      get {return OwningControl.m_HeaderRendering.HAlign;}
      set {
        if (OwningControl.m_HeaderRendering.HAlign==value) return;
        OwningControl.m_HeaderRendering.HAlign=value;
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("HAlignDefault");
      }
    }

    //------------------------------------------------------------------------
    bool m_MergeWithNextDefault=false; // merge cells across headers?
    [Description(
    "The default value for the CellBaseClass.MergeWithNext property " +
    "for cells in column headers, whether cells are eligible to merge " +
    "with the next adjacent cell."),
    DefaultValue(false),
    SavePropsAttribute,
    Category("Layout")]
    public bool MergeWithNextDefault {
      // Each of the four merge defaults is stored locally, and a change invalidates both panes
      // with a resize.
      get {return m_MergeWithNextDefault;}
      set {
        if (m_MergeWithNextDefault==value) return;
        m_MergeWithNextDefault=value;
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("MergeWithNextDefault");
      }
    }

    //------------------------------------------------------------------------
    bool m_MergeWithLowerDefault=false; // allow headers below to merge with this one?
    [Description(
    "The default value for the CellBaseClass.MergeWithLower property " +
    "for cells in column headers, whether cells are eligible to merge " +
    "with cells below, in the same column."),
    DefaultValue(false),
    SavePropsAttribute,
    Category("Layout")]
    public bool MergeWithLowerDefault {
      // Stored only here; a change invalidates both panes with a resize.
      get {return m_MergeWithLowerDefault;}
      set {
        if (m_MergeWithLowerDefault==value) return;
        m_MergeWithLowerDefault=value;
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("MergeWithLowerDefault");
      }
    }

    //------------------------------------------------------------------------
    bool m_AllowMergeFromPreviousDefault=false; // allow this header to merge with items from a previous column?
    [Description(
    "The default value for the CellBaseClass.AllowMergeFromPrevious property " +
    "for cells in column headers, whether cells allow merging with cells " +
    "in the previous column."),
    DefaultValue(false),
    SavePropsAttribute,
    Category("Layout")]
    public bool AllowMergeFromPreviousDefault {
      // Stored only here; a change invalidates both panes with a resize.
      get {return m_AllowMergeFromPreviousDefault;}
      set {
        if (m_AllowMergeFromPreviousDefault==value) return;
        m_AllowMergeFromPreviousDefault=value;
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("AllowMergeFromPreviousDefault");
      }
    }

    //------------------------------------------------------------------------
    bool m_AllowMergeFromUpperDefault=false; // allow this header to merge with items from upper headers?
    [Description(
    "The default value for the CellBaseClass.AllowMergeFromUpper property " +
    "for cells in column headers, whether cells are eligible to be used for " +
    "cell merging by cells above."),
    DefaultValue(false),
    SavePropsAttribute,
    Category("Layout")]
    public bool AllowMergeFromUpperDefault {
      // Stored only here; a change invalidates both panes with a resize.
      get {return m_AllowMergeFromUpperDefault;}
      set {
        if (m_AllowMergeFromUpperDefault==value) return;
        m_AllowMergeFromUpperDefault=value;
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("AllowMergeFromUpperDefault");
      }
    }

    //------------------------------------------------------------------------
    int m_PartsLeftEdge=2;   // left edge used for cell border fine adjusting
    [Description(
    "The left edge gap for cells in the column header area, used to calculate " +
    "the available interior space in a cell (GenericPartClass.PartAlignment)."),
    DefaultValue(2),
    SavePropsAttribute,
    Category("Layout")]
    public int PartsLeftEdge {
      get {return m_PartsLeftEdge;}
      set {
        if (value<0) throw new ArgumentOutOfRangeException();
        m_PartsLeftEdge=value;
        // SetEdges takes all four gaps at once, so each edge setter passes the current values of
        // the other three.
        OwningControl.m_HeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("PartsLeftEdge");
      }
    }

    //------------------------------------------------------------------------
    int m_PartsRightEdge=2;// right edge used for cell border fine adjusting
    [Description("The right edge gap for cells in the column header area, used to calculate " +
    "the available interior space in a cell (GenericPartClass.PartAlignment)."),
    DefaultValue(2),
    SavePropsAttribute,
    Category("Layout")]
    public int PartsRightEdge {
      get {return m_PartsRightEdge;}
      set {
        if (value<0) throw new ArgumentOutOfRangeException();
        m_PartsRightEdge=value;
        // Passes all four edges, including the new right edge just stored.
        OwningControl.m_HeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("PartsRightEdge");
      }
    }

    //------------------------------------------------------------------------
    int m_PartsTopEdge=1;    // top edge used for cell border fine adjusting
    [Description(
    "The top edge gap for cells in the column header area, used to calculate " +
    "the available interior space in a cell (GenericPartClass.PartAlignment)."),
    DefaultValue(1),
    SavePropsAttribute,
    Category("Layout")]
    public int PartsTopEdge {
      get {return m_PartsTopEdge;}
      set {
        if (value<0) throw new ArgumentOutOfRangeException();
        m_PartsTopEdge=value;
        // Passes all four edges, including the new top edge just stored.
        OwningControl.m_HeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("PartsTopEdge");
      }
    }

    //------------------------------------------------------------------------
    int m_PartsBottomEdge=1; // bottom edge used for cell border fine adjusting
    [Description(
    "The bottom edge gap for cells in the column header area, used to calculate " +
    "the available interior space in a cell (GenericPartClass.PartAlignment)."),
    DefaultValue(1),
    SavePropsAttribute,
    Category("Layout")]
    public int PartsBottomEdge {
      get {return m_PartsBottomEdge;}
      set {
        if (value<0) throw new ArgumentOutOfRangeException();
        m_PartsBottomEdge=value;
        // Passes all four edges, including the new bottom edge just stored.
        OwningControl.m_HeaderRendering.SetEdges(PartsLeftEdge, PartsTopEdge, PartsRightEdge, PartsBottomEdge);
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("PartsBottomEdge");
      }
    }

    //------------------------------------------------------------------------
    Size     m_GapBetweenParts=new Size(2, 2);// default 2x2 pixel gap between parts within one cell
    [Description(
    "The gap between parts within one cell in the column header area."),
    DefaultValue(typeof(Size),"2, 2"), 
    SavePropsAttribute,
    Category("Layout")]
    public Size GapBetweenParts {
      get {return m_GapBetweenParts;}
      set {
        // A negative width or height throws; 0 in either dimension is accepted.
        if (value.Width<0 || value.Height<0) {
          throw new ArgumentOutOfRangeException();
        }
        m_GapBetweenParts=value;
        // The renderer's DefaultGapSize gets the same value before both panes are invalidated with
        // a resize.
        OwningControl.m_HeaderRendering.DefaultGapSize=m_GapBetweenParts;
        MarkInvalidInsideOut(true);
        NotifyPropertyChanged("GapBetweenParts");
      }
    }

    //------------------------------------------------------------------------
    public void SetSortStatus(SortStatusEnum status) {
      // Every header cell in every row has its sort mark set to the given status.
      for (int h=0; h<Rows; h++) {
        // When there are no children, Rows is 0 and this loop never runs, so the indexer, which
        // throws when there are no rows, is never reached.
        ItemClass childItem=this[h];
        for (int i=0; i<childItem.Cells.Count; i++) {
          childItem.Cells[i].SortStatus=status;
        }
      }
    }

    //------------------------------------------------------------------------
    [Description("Determines the cell given a point in the column header area.")]
    public CellClass CellFromPoint(Point searchPoint, bool fReal) {
      // searchPoint is in the owner's client coordinates; it is converted to screen and then to
      // left pane coordinates so it can be tested against that pane's client rectangle.
      Point pt=OwningControl.PointToScreen(searchPoint);
      pt=OwningControl.m_HeaderLeft.PointToClient(pt);
      CellClass cell;
      Rectangle rcLeftHeaderWin=OwningControl.m_HeaderLeft.ClientRectangle;
      // A point inside the left pane is resolved there, with fReal passed on unchanged, and the
      // right pane is not tested.
      if (rcLeftHeaderWin.Contains(pt)) {
        cell=OwningControl.m_HeaderLeft.CellFromPoint(pt, fReal);
        return cell;
      }
      // The right pane is tested only while the splitter is visible; the point is converted again
      // from the original owner coordinates.
      if (OwningControl.Splitter.Visible) {
        pt=OwningControl.PointToScreen(searchPoint);
        pt=OwningControl.m_HeaderRight.PointToClient(pt);
        if (OwningControl.m_HeaderRight.ClientRectangle.Contains(pt)) {
          cell=OwningControl.m_HeaderRight.CellFromPoint(pt, fReal);
          return cell;
        }
      }
      // Returned when the point is in neither pane, or when it is outside the left pane and the
      // splitter is hidden.
      return null;
    }
  } // class HeadersClass
  //--------------------------------------------------------------------------
} // namespace Alnonix.SftTreeNET
//----------------------------------------------------------------------------
// end of source file
