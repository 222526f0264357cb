/*
 * Shows the resource commitments of one timebox in an XPTable-based list and keeps that list in
 * step with the model and the shared display state. LoadResourceList rebuilds every row from the
 * facades, and RefreshResourceList rewrites the cells of rows already present. ModelChanged and
 * UpdateDisplayState choose between these two. Each row's Tag holds its ResourceCommitmentDTO,
 * which the edit, double-click, context-menu and drag handlers read back. Availability edits,
 * double-clicks and drops go to the controller. Mouse handlers start a drag carrying the row's
 * ResourceDTO.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Unity.MVC;
using Unity.WidgitLibrary;
using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.TimeboxerApp.GUI.Menu;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Models;

namespace Unity.TimeboxerApp.GUI {
  public class TimeboxResourceView : CtrlViewBase, IDisplayStateObserver {
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Shared by all instances. Color.Empty means the color has not been read from configuration
    /// yet.
    /// </summary>
    private static Color _resourceAlertColor = Color.Empty;
    private Unity.WidgitLibrary.ListViewExBase lvResources;
    private Unity.TimeboxerApp.GUI.Menu.ResourceMenu cxmResources;
    private TimeboxerDisplayState _displayState;
    /// <summary>
    /// While true, CellPropertyChanged ignores value changes, so cells filled in code are not
    /// stored as edits.
    /// </summary>
    private bool _tasksLoading;
    /// <summary>
    /// Id of the timebox whose rows are currently built. ModelChanged compares it with the
    /// displayed id to choose between refreshing and rebuilding.
    /// </summary>
    private int _timeboxId;
    /// <summary>
    /// Set on mouse down and cleared on mouse up or when a drag starts, so a single press starts at
    /// most one drag.
    /// </summary>
    private bool _dragging;
    /// <summary>
    /// Client coordinates of the press, used both as the drag threshold origin and to find the
    /// dragged row.
    /// </summary>
    private Point _draggingStart;

    /// <summary>
    /// Casts the model given to SetModel, so it assumes the view was built with the constructor
    /// that takes a TimeboxerModel.
    /// </summary>
    private TimeboxerModel Model {
      get { return (TimeboxerModel)GetModel(); }
    }

    /// <summary>
    /// Detaches from the display state first, so the disposed control no longer receives
    /// UpdateDisplayState calls.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (_displayState != null) {
        _displayState.Detach(this);
      }
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.lvResources = new Unity.WidgitLibrary.ListViewExBase(this.components);
      this.cxmResources = new Unity.TimeboxerApp.GUI.Menu.ResourceMenu(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.lvResources)).BeginInit();
      this.SuspendLayout();
      // 
      // lvResources
      // 
      this.lvResources.AllowDrop = true;
      this.lvResources.ContextMenuStrip = this.cxmResources;
      this.lvResources.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvResources.EnableToolTips = true;
      this.lvResources.ForeColor = System.Drawing.Color.Purple;
      this.lvResources.FullRowSelect = true;
      this.lvResources.Location = new System.Drawing.Point(5, 5);
      this.lvResources.Name = "lvResources";
      this.lvResources.NoItemsText = "";
      this.lvResources.Size = new System.Drawing.Size(133, 178);
      this.lvResources.TabIndex = 0;
      this.lvResources.Text = "listViewExBase1";
      this.lvResources.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvResources_MouseMove);
      this.lvResources.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvResources_DragDrop);
      this.lvResources.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvResources_MouseDoubleClick);
      this.lvResources.DragOver += new System.Windows.Forms.DragEventHandler(this.lvResources_DragOver);
      this.lvResources.CellPropertyChanged += new XPTable.Events.CellEventHandler(this.lvResources_CellPropertyChanged);
      this.lvResources.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvResources_MouseUp);
      this.lvResources.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvResources_MouseDown);
      // 
      // cxmResources
      // 
      this.cxmResources.Name = "cxmResources";
      this.cxmResources.Size = new System.Drawing.Size(145, 70);
      this.cxmResources.Opening += new System.ComponentModel.CancelEventHandler(this.cxmResources_Opening);
      // 
      // TimeboxResourceView
      // 
      this.AllowDrop = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.Controls.Add(this.lvResources);
      this.Name = "TimeboxResourceView";
      this.Padding = new System.Windows.Forms.Padding(5);
      this.Size = new System.Drawing.Size(143, 188);
      ((System.ComponentModel.ISupportInitialize)(this.lvResources)).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Read lazily on first use from the "ResourceAlert" entry of the GUISettings/ColorSettings
    /// section, then cached for all views. Color.FromName with an unrecognised name still returns a
    /// non-Empty named color, so the read happens once per process.
    /// </summary>
    public static Color ResourceAlertColor {
      get {
        if (_resourceAlertColor == Color.Empty) {
          NameValueCollection colorSection = (NameValueCollection)
            ConfigurationManager.GetSection("GUISettings/ColorSettings");
          _resourceAlertColor = Color.FromName(colorSection["ResourceAlert"]);
        }
        return _resourceAlertColor;
      }
    }
    #endregion

    public TimeboxResourceView() {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    /// <summary>
    /// InitializeComponent must run before the list and menu are used. The view registers as a
    /// model listener and attaches to the display state, so it gets change callbacks from then on.
    /// </summary>
    public TimeboxResourceView(TimeboxerModel model, TimeboxResourceController controller,
      TimeboxerDisplayState displayState, MDIMain mdiMain) {
      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);

      InitializeComponent();
      SetModel(model);
      model.RegisterListener(this);
      SetController(controller);
      _displayState = displayState;
      _displayState.Attach(this);
      _tasksLoading = false;
      _dragging = false;

      lvResources.NoItemsText =
        MessageLoader.GetControlLabel(this, "NoItemsText");

      // Gives the context menu the main window and display state it needs before any Opening event
      // fills in its Resource and Timebox.
      cxmResources.Initialise(mdiMain, displayState);
      this.InitResourceListColumns();
    }

    /// <summary>
    /// Removes all rows and defines six columns in a fixed order: icon, full name, availability,
    /// unallocated, worked, remaining. The cell indexes used in RefreshResourceList and
    /// LoadResourceList depend on this order, and only the availability column is editable. The
    /// loading flag is set here and is cleared only when a load runs to its end.
    /// </summary>
    public void InitResourceListColumns() {
      _tasksLoading = true;
      lvResources.ColumnModel.Columns.Clear();
      lvResources.TableModel.Rows.Clear();
      lvResources.HeaderRenderer = new CustomListHeaderRenderer();

      Column iconColumn = new ImageColumn("", 20);
      iconColumn.Editable = false;
      lvResources.ColumnModel.Columns.Add(iconColumn);

      TextColumn textColumn = new TextColumn(
        MessageLoader.GetColumnText(this, "FullName"));
      textColumn.Editable = false;
      lvResources.ColumnModel.Columns.Add(textColumn);

      textColumn = new TextColumn(
        MessageLoader.GetColumnText(this, "Availability"));
      textColumn.Editable = true;
      lvResources.ColumnModel.Columns.Add(textColumn);

      textColumn =
        new TextColumn(MessageLoader.GetColumnText(this, "PeriodUnallocated"), 100);
      textColumn.Editable = false;
      lvResources.ColumnModel.Columns.Add(textColumn);

      textColumn =
        new TextColumn(MessageLoader.GetColumnText(this, "PeriodWorked"), 100);
      textColumn.Editable = false;
      lvResources.ColumnModel.Columns.Add(textColumn);

      textColumn =
        new TextColumn(MessageLoader.GetColumnText(this, "PeriodRemaining"), 120);
      textColumn.Editable = false;
      lvResources.ColumnModel.Columns.Add(textColumn);
    }

    /// <summary>
    /// Updates the cells of the existing rows in place and never adds or removes rows. Each row
    /// re-reads its commitment by the Id stored in its Tag, but the Tag itself is not replaced. A
    /// timebox change is therefore handled by LoadResourceList instead.
    /// </summary>
    private void RefreshResourceList() {
      foreach (Row row in lvResources.TableModel.Rows) {
        ResourceCommitmentDTO otherResourceCommitment = (ResourceCommitmentDTO)row.Tag;
        ResourceCommitmentDTO resourceCommitment =
          Model.GetResourceFacade().GetResourceCommitment(otherResourceCommitment.Id);
        ResourceDTO resource = Model.GetResourceFacade().GetResource(resourceCommitment.ResourceId);
        row.Cells[1].Text = resource.FullName;
        row.Cells[2].Text = resourceCommitment.Availability.ToString();
        // A warning status turns the cell bold in the alert color and adds a tooltip. Otherwise
        // the cell's color, font and tooltip are reset, so an alert set by an earlier refresh does
        // not stay on the cell.
        if (resourceCommitment.AvailabilityStatus == AlertStatus.WARNING) {
          row.Cells[2].ForeColor = ResourceAlertColor;
          row.Cells[2].Font =
            new Font(lvResources.Font, FontStyle.Bold);
          row.Cells[2].ToolTipText =
            MessageLoader.GetExceptionTooltipText(this, "Availability");
        }
        else {
          row.Cells[2].ForeColor = CustomListHeaderRenderer.CellEditableColor;
          row.Cells[2].Font = lvResources.Font;
          row.Cells[2].ToolTipText = "";
        }
        row.Cells[3].Text = resourceCommitment.DurationUnallocated.ToString();
        if (resourceCommitment.AllocationStatus == AlertStatus.WARNING) {
          row.Cells[3].ForeColor = ResourceAlertColor;
          row.Cells[3].Font =
            new Font(lvResources.Font, FontStyle.Bold);
          row.Cells[3].ToolTipText =
            MessageLoader.GetExceptionTooltipText(this, "PeriodUnallocated");
        }
        else {
          row.Cells[3].ForeColor = CustomListHeaderRenderer.CellEditableColor;
          row.Cells[3].Font = lvResources.Font;
          row.Cells[3].ToolTipText = "";
        }
        row.Cells[4].Text = resourceCommitment.DurationWorked.ToString();
        if (resourceCommitment.ActualsNeedUpdating) {
          row.Cells[4].ForeColor = ResourceAlertColor;
          row.Cells[4].Font =
            new Font(lvResources.Font, FontStyle.Bold);
          row.Cells[4].ToolTipText =
            MessageLoader.GetExceptionTooltipText(this, "PeriodWorked");
        }
        else {
          row.Cells[4].ForeColor = CustomListHeaderRenderer.CellEditableColor;
          row.Cells[4].Font = lvResources.Font;
          row.Cells[4].ToolTipText = "";
        }
        row.Cells[5].Text = resourceCommitment.DurationRemaining.ToString();
        if (resourceCommitment.DurationRemainingStatus == AlertStatus.WARNING) {
          row.Cells[5].ForeColor = ResourceAlertColor;
          row.Cells[5].Font =
            new Font(lvResources.Font, FontStyle.Bold);
          row.Cells[5].ToolTipText =
            MessageLoader.GetExceptionTooltipText(this, "PeriodRemaining");
        }
        else {
          row.Cells[5].ForeColor = CustomListHeaderRenderer.CellEditableColor;
          row.Cells[5].Font = lvResources.Font;
          row.Cells[5].ToolTipText = "";
        }
        lvResources.EndUpdate();
      }
    }

    /// <summary>
    /// Loads the specified timebox's resource commitments into the lvResources
    ///   listview control
    /// </summary>
    /// <param name="timeboxId">The ID of the timebox to load</param>
    protected void LoadResourceList(int timeboxId) {
      // Suppresses edit handling while cells are created, because adding cells can raise
      // CellPropertyChanged.
      _tasksLoading = true;
      lvResources.TableModel.Rows.Clear();
      // Stored before the checks below, so later refreshes, drops and the context menu use this
      // timebox even when the list ends up disabled.
      _timeboxId = timeboxId;

      TimeboxDTO timebox = Model.GetTimeboxFacade().GetTimebox(timeboxId);

      // Only a timebox whose runtime type LeafTimeboxDTO is assignable to gets rows. A null or
      // other timebox disables the list, blanks the empty-list text and returns with the loading
      // flag still set.
      if (timebox == null ||
          (!timebox.GetType().IsAssignableFrom(typeof(LeafTimeboxDTO)))) {
        lvResources.Enabled = false;
        lvResources.NoItemsText = "";
        return;
      }
      lvResources.Enabled = true;
      lvResources.NoItemsText = MessageLoader.GetControlLabel(this, "NoItemsText");

      var resourceCommitments = Model.GetResourceFacade().GetResourceCommitments(timebox);

      foreach (var resourceCommitment in resourceCommitments) {
        ResourceDTO resource = Model.GetResourceFacade().GetResource(resourceCommitment.ResourceId);
        Row newRow = new Row();
        newRow.Editable = true;
        // The Tag is the only link from a row back to its commitment; every handler below casts it
        // back to ResourceCommitmentDTO.
        newRow.Tag = resourceCommitment;
        newRow.ForeColor = CustomListHeaderRenderer.CellNotEditableColor;

        Cell cell = new Cell("", ImageManager.GetInstance().SmallImages.Images[ImageManager.ImageKeys.Resource.ToString()]);
        newRow.Cells.Add(cell);

        cell = new Cell(resource.FullName);
        newRow.Cells.Add(cell);

        // The availability cell is the only editable one. Without a warning it uses the editable
        // color, while the other cells keep the row's not-editable color.
        cell = new Cell(resourceCommitment.Availability.ToString());
        cell.Editable = true;
        if (resourceCommitment.AvailabilityStatus == AlertStatus.WARNING) {
          cell.ForeColor = ResourceAlertColor;
          cell.Font = new Font(lvResources.Font, FontStyle.Bold);
          cell.ToolTipText = MessageLoader.GetExceptionTooltipText(this, "Availability");

        }
        else {
          cell.ForeColor = CustomListHeaderRenderer.CellEditableColor;
        }
        newRow.Cells.Add(cell);

        cell = new Cell(resourceCommitment.DurationUnallocated.ToString());
        if (resourceCommitment.AllocationStatus == AlertStatus.WARNING) {
          cell.ForeColor = ResourceAlertColor;
          cell.Font = new Font(lvResources.Font, FontStyle.Bold);
          cell.ToolTipText = MessageLoader.GetExceptionTooltipText(this, "PeriodUnallocated");
        }
        newRow.Cells.Add(cell);

        cell = new Cell(resourceCommitment.DurationWorked.ToString());
        if (resourceCommitment.ActualsNeedUpdating) {
          cell.ForeColor = ResourceAlertColor;
          cell.Font = new Font(lvResources.Font, FontStyle.Bold);
          cell.ToolTipText = MessageLoader.GetExceptionTooltipText(this, "PeriodWorked");
        }
        newRow.Cells.Add(cell);

        cell = new Cell(resourceCommitment.DurationRemaining.ToString());
        if (resourceCommitment.DurationRemainingStatus == AlertStatus.WARNING) {
          cell.ForeColor = ResourceAlertColor;
          cell.Font = new Font(lvResources.Font, FontStyle.Bold);
          cell.ToolTipText =
          MessageLoader.GetExceptionTooltipText(this, "PeriodRemaining");
        }
        newRow.Cells.Add(cell);

        lvResources.TableModel.Rows.Add(newRow);
        lvResources.EndUpdate();
      }

      // Reached only after a full load, so edits are accepted again from here on.
      _tasksLoading = false;
    }

    /// <summary>
    /// Update and UpdateDisplayed refresh in place when the displayed timebox is the one already
    /// loaded, and otherwise rebuild for the displayed timebox. Any other non-default change type
    /// always rebuilds. The default enum value (zero) causes no reload, but still reaches the base
    /// class.
    /// </summary>
    public override void ModelChanged(ModelChangeType changeType) {
      switch (changeType) {
        case ModelChangeType.UpdateDisplayed:
        case ModelChangeType.Update:
          if (_displayState.DisplayedTimeboxId == _timeboxId) {
            //Can't catch them all, use this instead
            RefreshResourceList();
          }
          else {
            LoadResourceList(_displayState.DisplayedTimeboxId);
          }
          break;
        default:
          if (changeType != default(ModelChangeType)) {
            LoadResourceList(_displayState.DisplayedTimeboxId);
          }
          break;
      }
      base.ModelChanged(changeType);
    }

    #region IDisplayStateObserver Members

    /// <summary>
    /// Called by the display state this view attached to. It rebuilds for the selected timebox,
    /// whereas ModelChanged uses the displayed timebox id.
    /// </summary>
    public void UpdateDisplayState() {
      LoadResourceList(_displayState.SelectedTimeboxId );
    }

    #endregion

    //Event handler to capture which row possessed the mouse \\

    private void cxmResources_Opening(object sender, CancelEventArgs e) {
      ResourceCommitmentDTO resourceCommitmentDTO = null;
      Point mouseCoordinates = Cursor.Position;
      // Uses the current cursor position, not the click event, to find the row under the menu. The
      // result is negative when the cursor is not over a row.
      int rowIndex = lvResources.RowIndexAt(lvResources.PointToClient(mouseCoordinates));

      if (rowIndex >= 0) {
        resourceCommitmentDTO = (ResourceCommitmentDTO)
          lvResources.TableModel.Rows[rowIndex].Tag;
      }
      // With no row under the cursor, resource id 0 is passed to the facade. The menu's Timebox is
      // always the one last loaded.
      cxmResources.Resource = Model.GetResourceFacade().GetResource(resourceCommitmentDTO == null ? 0 :resourceCommitmentDTO.ResourceId);
      cxmResources.Timebox = Model.GetTimeboxFacade().GetTimebox(_timeboxId);
    }

    /// <summary>
    /// Event handler for alterations to the content of the listview control;
    ///   stores an edited availability value
    /// </summary>
    /// <param name="sender">Standard event argument</param>
    /// <param name="e">Standard event argument</param>
    private void lvResources_CellPropertyChanged(object sender, CellEventArgs e) {
      // Acts only on value changes made outside a load, and reads the commitment from the edited
      // cell's row Tag.
      if (!_tasksLoading &&
          e.EventType == CellEventType.ValueChanged) {
        ResourceCommitmentDTO resourceCommitment =
          (ResourceCommitmentDTO)e.Cell.Row.Tag;
        // Matches the column by its header text, so the edit is stored only when that text equals
        // "Availability" exactly.
        if (lvResources.ColumnModel.Columns[e.Column].Text == "Availability") {
          // Convert.ChangeType parses with the current culture and throws for text that is not a
          // number. The DTO in the Tag is changed in place before the controller stores it.
          resourceCommitment.Availability =
            (double)Convert.ChangeType(e.Cell.Text, typeof(double));
          ((TimeboxResourceController)GetController()).UpdateResourceCommitment(resourceCommitment);
        }
      }
    }
    
    //Event handler for double-clicking an element from the list control \\
    
    private void lvResources_MouseDoubleClick(object sender, MouseEventArgs e) {
      // Finds the row from the cursor position converted to list coordinates. Double-clicking
      // empty space does nothing.
      Point point = this.lvResources.PointToClient(Cursor.Position);
      int rowIndex = lvResources.RowIndexAt(point.X, point.Y);
      if (rowIndex >= 0) {
        Row selectedRow = lvResources.TableModel.Rows[rowIndex];
        ((TimeboxResourceController)GetController()).UpdateResourceUsingDialog(((ResourceCommitmentDTO)selectedRow.Tag).ResourceId);
      }
    }

    private void lvResources_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      _dragging = true;
      _draggingStart = e.Location;
    }

    private void lvResources_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      _dragging = false;
    }

    private void lvResources_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (_dragging) {
        // A drag begins only once the pointer moves further than the system drag size on either
        // axis from the press. For example, with a 4 by 4 drag size, moving 5 pixels down from the
        // press starts it, but moving 4 does not.
        if (SystemInformation.DragSize.Height < Math.Abs(e.Location.Y - _draggingStart.Y)
          || SystemInformation.DragSize.Width < Math.Abs(e.Location.X - _draggingStart.X)) {
          // Cleared first, even when no row is hit, so one press starts at most one drag: the
          // moves DoDragDrop dispatches before it returns must not start another.
          _dragging = false;
          // The row is taken from where the press started, not where the pointer is now, so a fast
          // move still drags the pressed row.
          int rowIndex = lvResources.RowIndexAt(_draggingStart);
          if (rowIndex >= 0) {
            Row selectedRow = lvResources.TableModel.Rows[rowIndex];
            ResourceDTO resource = Model.GetResourceFacade().GetResource(((ResourceCommitmentDTO)selectedRow.Tag).ResourceId);
            // Carries a ResourceDTO, the same type DragOver and DragDrop accept. A row dragged
            // within this list is therefore also dropped as a new commitment.
            this.DoDragDrop(resource, DragDropEffects.All);
          }
        }
      }
    }

    //Event handler for dragging stuff around t'intarwebly \\
    #region Drag & Drop - Related Code

    private void lvResources_DragDrop(object sender, DragEventArgs e) {
      ResourceDTO resource = null;

      // Anything other than a ResourceDTO leaves the resource null, and the drop is ignored.
      if (e.Data.GetDataPresent(typeof(ResourceDTO))) {
        resource = (ResourceDTO)e.Data.GetData(typeof(ResourceDTO));        
      }

      if (resource != null) {
        ((TimeboxResourceController)GetController()).AddNewResourceCommitment(resource.Id, _timeboxId);

        Unity.TimeboxerCore.TimeboxerModel.ResourceFacade facade = Model.GetResourceFacade();
        // The commitment is looked up by timebox and resource id after the controller has added
        // it, and the list is scrolled to that item.
        ResourceCommitmentDTO dto = facade.GetResourceCommitment(_timeboxId, resource.Id);
        Unity.TimeboxerApp.GUI.CustomComponents.ListViewExScrollDelegate del = new Unity.TimeboxerApp.GUI.CustomComponents.ListViewExScrollDelegate();
        del.ScrollToShowItem(lvResources, dto);
      }
    }

    /// <summary>
    /// Shows a move effect only for ResourceDTO data. Any other data shows None, so it cannot be
    /// dropped here.
    /// </summary>
    private void lvResources_DragOver(object sender, DragEventArgs e) {
      if (e.Data.GetDataPresent(typeof(ResourceDTO))) {
        e.Effect = DragDropEffects.Move | DragDropEffects.Scroll;
      }
      else {
        e.Effect = DragDropEffects.None;
      }
    }

    #endregion

  }
}
