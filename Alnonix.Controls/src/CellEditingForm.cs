/*
 * Runs a fixed-size modal dialog that edits one cell and its ordered list of parts: cCellGrid
 * edits the cell, cPartsList shows its parts, and cPartGrid edits whichever part is selected. The
 * form paints a scrollable preview of the cell in the area of the hidden cCellPanel. Every edit
 * path ends with Modified, which flags the owning property form, and UpdatePreview, which resizes
 * the scrollbars and repaints. UpdateParts rebuilds the list from m_OwningCell.Parts and restores
 * a selection, while the m_fUpdating counter keeps selection events from acting on the half-built
 * list. Location and PropertySort pass in and out through the ShowDialog overload so the caller
 * can carry them to the next time the dialog opens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alnonix.Controls
{
    internal class CellEditingForm : Form
    {
        private System.ComponentModel.IContainer components;
        private PropertyGrid cCellGrid;
        private PropertyGrid cPartGrid;
        private Label cPropertiesLabel;
        private ToolTip cToolTipBalloon;
        private Button cPartDownButton;
        private Button cPartUpButton;
        private Button cRemovePartButton;
        private Button cAddPartButton;
        private Label label4;
        private Button cCloseButton;
        private Button cHelpButton;
        private PictureBox cCompanyLink;
        private ContextMenuStrip cContextMenu;
        private ToolStripMenuItem menuAddTextPart;
        private ToolStripMenuItem menuAddImagePart;
        private ToolStripMenuItem menuAddCheckboxPart;
        private ToolStripMenuItem menuAddRadiobuttonPart;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem menuAddGapPart;
        private PictureBox cNewImage;
        private ToolStripMenuItem dropDownButtonPartToolStripMenuItem;
        private ToolStripMenuItem buttonPartToolStripMenuItem;
        private ToolStripMenuItem progressBarPartToolStripMenuItem;
        private System.Windows.Forms.HScrollBar cHorzSB;
        private Panel cCellPanel;
        private System.Windows.Forms.VScrollBar cVertSB;
        private Label cPreviewLabel;
        private CheckBox cHighlightPartCheckBox;
        private ListView cPartsList;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Label label1;
        /// <summary>
        /// Caption prefix for the window title and the two labels; it is set in Load, not in
        /// InitializeComponent.
        /// </summary>
        private string m_TokenName = "(none)";

        private AlnonixUserControl m_OwningControl;
        private CellBaseClass m_OwningCell;
        /// <summary>
        /// Re-entrancy counter: greater than zero while UpdateParts is rebuilding cPartsList, so
        /// cPartsList_SelectedIndexChanged and nested UpdateParts calls return early.
        /// </summary>
        private int m_fUpdating;
        private Form m_PropertyForm;
        /// <summary>
        /// Set once the EntireArea info message has been shown, so it is not repeated on every
        /// edit; cleared again when no EntireArea part coexists with others.
        /// </summary>
        private bool m_fEntireAreaMessageShown;
        private bool m_fHighlight = true;

        /// <summary>
        /// Point.Empty means no saved position, and Load then keeps the default start position.
        /// </summary>
        private Point m_PtFormLocation = Point.Empty;
        private System.Windows.Forms.PropertySort m_propSort = PropertySort.Alphabetical;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their events. cCellPanel is hidden and only marks the
        /// preview area that OnPaint draws into. cCloseButton is both the CancelButton and a
        /// DialogResult.OK button, so Escape and Close both end the dialog with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CellEditingForm));
            this.cCellGrid = new PropertyGrid();
            this.cPartGrid = new PropertyGrid();
            this.cPropertiesLabel = new Label();
            this.cToolTipBalloon = new ToolTip(this.components);
            this.cPartDownButton = new Button();
            this.cPartUpButton = new Button();
            this.cRemovePartButton = new Button();
            this.cAddPartButton = new Button();
            this.cCompanyLink = new PictureBox();
            this.label4 = new Label();
            this.cCloseButton = new Button();
            this.cHelpButton = new Button();
            this.cContextMenu = new ContextMenuStrip(this.components);
            this.menuAddTextPart = new ToolStripMenuItem();
            this.menuAddImagePart = new ToolStripMenuItem();
            this.menuAddCheckboxPart = new ToolStripMenuItem();
            this.menuAddRadiobuttonPart = new ToolStripMenuItem();
            this.buttonPartToolStripMenuItem = new ToolStripMenuItem();
            this.dropDownButtonPartToolStripMenuItem = new ToolStripMenuItem();
            this.progressBarPartToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.menuAddGapPart = new ToolStripMenuItem();
            this.cNewImage = new PictureBox();
            this.cHorzSB = new System.Windows.Forms.HScrollBar();
            this.cCellPanel = new Panel();
            this.cVertSB = new System.Windows.Forms.VScrollBar();
            this.cPreviewLabel = new Label();
            this.cHighlightPartCheckBox = new CheckBox();
            this.cPartsList = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.label1 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.cCompanyLink)).BeginInit();
            this.cContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cNewImage)).BeginInit();
            this.SuspendLayout();
            //
            // cCellGrid
            //
            this.cCellGrid.Location = new Point(5, 193);
            this.cCellGrid.Name = "cCellGrid";
            this.cCellGrid.Size = new Size(291, 314);
            this.cCellGrid.TabIndex = 6;
            this.cCellGrid.PropertySortChanged += new EventHandler(this.cCellGrid_PropertySortChanged);
            this.cCellGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.cCellGrid_PropertyValueChanged);
            //
            // cPartGrid
            //
            this.cPartGrid.Location = new Point(324, 193);
            this.cPartGrid.Name = "cPartGrid";
            this.cPartGrid.Size = new Size(261, 314);
            this.cPartGrid.TabIndex = 14;
            this.cPartGrid.PropertySortChanged += new EventHandler(this.cPartGrid_PropertySortChanged);
            this.cPartGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.cPartGrid_PropertyValueChanged);
            //
            // cPropertiesLabel
            //
            this.cPropertiesLabel.AutoSize = true;
            this.cPropertiesLabel.Location = new Point(2, 177);
            this.cPropertiesLabel.Name = "cPropertiesLabel";
            this.cPropertiesLabel.Size = new Size(74, 13);
            this.cPropertiesLabel.TabIndex = 5;
            this.cPropertiesLabel.Text = "Cell Properties";
            //
            // cToolTipBalloon
            //
            this.cToolTipBalloon.AutoPopDelay = 20000;
            this.cToolTipBalloon.InitialDelay = 500;
            this.cToolTipBalloon.IsBalloon = true;
            this.cToolTipBalloon.ReshowDelay = 100;
            this.cToolTipBalloon.ShowAlways = true;
            //
            // cPartDownButton
            //
            this.cPartDownButton.Image = ((Image)(resources.GetObject("cPartDownButton.Image")));
            this.cPartDownButton.Location = new Point(557, 79);
            this.cPartDownButton.Name = "cPartDownButton";
            this.cPartDownButton.Size = new Size(28, 25);
            this.cPartDownButton.TabIndex = 10;
            this.cToolTipBalloon.SetToolTip(this.cPartDownButton, resources.GetString("cPartDownButton.ToolTip"));
            this.cPartDownButton.UseVisualStyleBackColor = true;
            this.cPartDownButton.Click += new EventHandler(this.cPartDownButton_Click);
            //
            // cPartUpButton
            //
            this.cPartUpButton.Image = ((Image)(resources.GetObject("cPartUpButton.Image")));
            this.cPartUpButton.Location = new Point(557, 48);
            this.cPartUpButton.Name = "cPartUpButton";
            this.cPartUpButton.Size = new Size(28, 25);
            this.cPartUpButton.TabIndex = 9;
            this.cToolTipBalloon.SetToolTip(this.cPartUpButton, resources.GetString("cPartUpButton.ToolTip"));
            this.cPartUpButton.UseVisualStyleBackColor = true;
            this.cPartUpButton.Click += new EventHandler(this.cPartUpButton_Click);
            //
            // cRemovePartButton
            //
            this.cRemovePartButton.Location = new Point(441, 143);
            this.cRemovePartButton.Name = "cRemovePartButton";
            this.cRemovePartButton.Size = new Size(69, 22);
            this.cRemovePartButton.TabIndex = 12;
            this.cRemovePartButton.Text = "Remove";
            this.cToolTipBalloon.SetToolTip(this.cRemovePartButton, "Remove The Selected Part");
            this.cRemovePartButton.UseVisualStyleBackColor = true;
            this.cRemovePartButton.Click += new EventHandler(this.cRemovePartButton_Click);
            //
            // cAddPartButton
            //
            this.cAddPartButton.Image = ((Image)(resources.GetObject("cAddPartButton.Image")));
            this.cAddPartButton.Location = new Point(366, 143);
            this.cAddPartButton.Name = "cAddPartButton";
            this.cAddPartButton.Size = new Size(69, 22);
            this.cAddPartButton.TabIndex = 11;
            this.cAddPartButton.Text = "Add";
            this.cAddPartButton.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.cToolTipBalloon.SetToolTip(this.cAddPartButton, "Add A New Part");
            this.cAddPartButton.UseVisualStyleBackColor = true;
            this.cAddPartButton.Click += new EventHandler(this.cAddPartButton_Click);
            //
            // cCompanyLink
            //
            this.cCompanyLink.ErrorImage = null;
            this.cCompanyLink.Image = ((Image)(resources.GetObject("cCompanyLink.Image")));
            this.cCompanyLink.InitialImage = null;
            this.cCompanyLink.Location = new Point(5, 507);
            this.cCompanyLink.Name = "cCompanyLink";
            this.cCompanyLink.Size = new Size(115, 40);
            this.cCompanyLink.SizeMode = PictureBoxSizeMode.Zoom;
            this.cCompanyLink.TabIndex = 24;
            this.cCompanyLink.TabStop = false;
            this.cToolTipBalloon.SetToolTip(this.cCompanyLink, "Visit www.vendor.example");
            this.cCompanyLink.Click += new EventHandler(this.cCompanyLink_Click);
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new Point(321, 177);
            this.label4.Name = "label4";
            this.label4.Size = new Size(165, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Currently Selected Part Properties";
            //
            // cCloseButton
            //
            this.cCloseButton.DialogResult = DialogResult.OK;
            this.cCloseButton.Location = new Point(516, 514);
            this.cCloseButton.Name = "cCloseButton";
            this.cCloseButton.Size = new Size(69, 25);
            this.cCloseButton.TabIndex = 16;
            this.cCloseButton.Text = "&Close";
            this.cCloseButton.UseVisualStyleBackColor = true;
            //
            // cHelpButton
            //
            this.cHelpButton.Location = new Point(341, 514);
            this.cHelpButton.Name = "cHelpButton";
            this.cHelpButton.Size = new Size(69, 25);
            this.cHelpButton.TabIndex = 15;
            this.cHelpButton.Text = "&Help";
            this.cHelpButton.UseVisualStyleBackColor = true;
            this.cHelpButton.Click += new EventHandler(this.cHelpButton_Click);
            //
            // cContextMenu
            //
            this.cContextMenu.Items.AddRange(new ToolStripItem[] {
                this.menuAddTextPart,
                this.menuAddImagePart,
                this.menuAddCheckboxPart,
                this.menuAddRadiobuttonPart,
                this.buttonPartToolStripMenuItem,
                this.dropDownButtonPartToolStripMenuItem,
                this.progressBarPartToolStripMenuItem,
                this.toolStripSeparator1,
                this.menuAddGapPart});
            this.cContextMenu.Name = "cContextMenu";
            this.cContextMenu.Size = new Size(180, 186);
            //
            // menuAddTextPart
            //
            this.menuAddTextPart.Name = "menuAddTextPart";
            this.menuAddTextPart.Size = new Size(179, 22);
            this.menuAddTextPart.Text = "Text Part";
            this.menuAddTextPart.ToolTipText = "Adds a new text part, used to hold a string.";
            this.menuAddTextPart.Click += new EventHandler(this.menuAddTextPart_Click);
            //
            // menuAddImagePart
            //
            this.menuAddImagePart.Name = "menuAddImagePart";
            this.menuAddImagePart.Size = new Size(179, 22);
            this.menuAddImagePart.Text = "Image Part";
            this.menuAddImagePart.ToolTipText = "Adds a new image part, used to hold an image.";
            this.menuAddImagePart.Click += new EventHandler(this.menuAddImagePart_Click);
            //
            // menuAddCheckboxPart
            //
            this.menuAddCheckboxPart.Name = "menuAddCheckboxPart";
            this.menuAddCheckboxPart.Size = new Size(179, 22);
            this.menuAddCheckboxPart.Text = "CheckBox Part";
            this.menuAddCheckboxPart.ToolTipText = "Adds a new checkbox part, used to hold a user selectable checkbox.";
            this.menuAddCheckboxPart.Click += new EventHandler(this.menuAddCheckboxPart_Click);
            //
            // menuAddRadiobuttonPart
            //
            this.menuAddRadiobuttonPart.Name = "menuAddRadiobuttonPart";
            this.menuAddRadiobuttonPart.Size = new Size(179, 22);
            this.menuAddRadiobuttonPart.Text = "RadioButton Part";
            this.menuAddRadiobuttonPart.ToolTipText = "Adds a new radiobutton part, used to hold a user selectable radiobutton.";
            this.menuAddRadiobuttonPart.Click += new EventHandler(this.menuAddRadiobuttonPart_Click);
            //
            // buttonPartToolStripMenuItem
            //
            this.buttonPartToolStripMenuItem.Name = "buttonPartToolStripMenuItem";
            this.buttonPartToolStripMenuItem.Size = new Size(179, 22);
            this.buttonPartToolStripMenuItem.Text = "Button Part";
            this.buttonPartToolStripMenuItem.ToolTipText = "Adds a new button part, used to hold a user clickable button with text or an image.";
            this.buttonPartToolStripMenuItem.Click += new EventHandler(this.menuAddButtonPart_Click);
            //
            // dropDownButtonPartToolStripMenuItem
            //
            this.dropDownButtonPartToolStripMenuItem.Name = "dropDownButtonPartToolStripMenuItem";
            this.dropDownButtonPartToolStripMenuItem.Size = new Size(179, 22);
            this.dropDownButtonPartToolStripMenuItem.Text = "DropDownButton Part";
            this.dropDownButtonPartToolStripMenuItem.ToolTipText = "Adds a new dropdown button part, used to hold a user clickable button, similar to a combox dropdown button.";
            this.dropDownButtonPartToolStripMenuItem.Click += new EventHandler(this.menuAddDropDownButtonPart_Click);
            //
            // progressBarPartToolStripMenuItem
            //
            this.progressBarPartToolStripMenuItem.Name = "progressBarPartToolStripMenuItem";
            this.progressBarPartToolStripMenuItem.Size = new Size(179, 22);
            this.progressBarPartToolStripMenuItem.Text = "ProgressBar Part";
            this.progressBarPartToolStripMenuItem.ToolTipText = "Adds a new progressbar part, used to hold a progressbar.";
            this.progressBarPartToolStripMenuItem.Click += new EventHandler(this.menuAddProgressBarPart_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(176, 6);
            //
            // menuAddGapPart
            //
            this.menuAddGapPart.Name = "menuAddGapPart";
            this.menuAddGapPart.Size = new Size(179, 22);
            this.menuAddGapPart.Text = "Gap Part";
            this.menuAddGapPart.ToolTipText = "Adds a new gap part, used to insert spacing between other parts.";
            this.menuAddGapPart.Click += new EventHandler(this.menuAddGapPart_Click);
            //
            // cNewImage
            //
            this.cNewImage.Image = ((Image)(resources.GetObject("cNewImage.Image")));
            this.cNewImage.Location = new Point(156, 513);
            this.cNewImage.Name = "cNewImage";
            this.cNewImage.Size = new Size(41, 32);
            this.cNewImage.TabIndex = 28;
            this.cNewImage.TabStop = false;
            this.cNewImage.Visible = false;
            //
            // cHorzSB
            //
            this.cHorzSB.Location = new Point(5, 133);
            this.cHorzSB.Name = "cHorzSB";
            this.cHorzSB.Size = new Size(291, 10);
            this.cHorzSB.TabIndex = 3;
            this.cHorzSB.Scroll += new ScrollEventHandler(this.cHorzSB_Scroll);
            //
            // cCellPanel
            //
            this.cCellPanel.Location = new Point(5, 19);
            this.cCellPanel.Name = "cCellPanel";
            this.cCellPanel.Size = new Size(291, 112);
            this.cCellPanel.TabIndex = 1;
            this.cCellPanel.Visible = false;
            //
            // cVertSB
            //
            this.cVertSB.Location = new Point(299, 19);
            this.cVertSB.Name = "cVertSB";
            this.cVertSB.Size = new Size(10, 109);
            this.cVertSB.TabIndex = 2;
            this.cVertSB.Scroll += new ScrollEventHandler(this.cVertSB_Scroll);
            //
            // cPreviewLabel
            //
            this.cPreviewLabel.AutoSize = true;
            this.cPreviewLabel.Location = new Point(2, 3);
            this.cPreviewLabel.Name = "cPreviewLabel";
            this.cPreviewLabel.Size = new Size(65, 13);
            this.cPreviewLabel.TabIndex = 0;
            this.cPreviewLabel.Text = "Cell Preview";
            //
            // cHighlightPartCheckBox
            //
            this.cHighlightPartCheckBox.AutoSize = true;
            this.cHighlightPartCheckBox.Location = new Point(5, 146);
            this.cHighlightPartCheckBox.Name = "cHighlightPartCheckBox";
            this.cHighlightPartCheckBox.Size = new Size(192, 17);
            this.cHighlightPartCheckBox.TabIndex = 4;
            this.cHighlightPartCheckBox.Text = "Highlight the currently selected part";
            this.cHighlightPartCheckBox.UseVisualStyleBackColor = true;
            this.cHighlightPartCheckBox.CheckedChanged += new EventHandler(this.cHighlightPartCheckBox_CheckedChanged);
            //
            // cPartsList
            //
            this.cPartsList.Activation = ItemActivation.OneClick;
            this.cPartsList.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2});
            this.cPartsList.FullRowSelect = true;
            this.cPartsList.HideSelection = false;
            this.cPartsList.Location = new Point(324, 19);
            this.cPartsList.MultiSelect = false;
            this.cPartsList.Name = "cPartsList";
            this.cPartsList.ShowGroups = false;
            this.cPartsList.Size = new Size(227, 114);
            this.cPartsList.TabIndex = 8;
            this.cPartsList.UseCompatibleStateImageBehavior = false;
            this.cPartsList.View = View.Details;
            this.cPartsList.SelectedIndexChanged += new EventHandler(this.cPartsList_SelectedIndexChanged);
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "Part";
            this.columnHeader1.Width = 142;
            //
            // columnHeader2
            //
            this.columnHeader2.Text = "Alignment";
            this.columnHeader2.Width = 100;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(321, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(115, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Currently Defined Parts";
            //
            // CellEditingForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cCloseButton;
            this.ClientSize = new Size(593, 545);
            this.Controls.Add(this.cPartGrid);
            this.Controls.Add(this.cPartsList);
            this.Controls.Add(this.cHighlightPartCheckBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cVertSB);
            this.Controls.Add(this.cPreviewLabel);
            this.Controls.Add(this.cNewImage);
            this.Controls.Add(this.cHorzSB);
            this.Controls.Add(this.cCellPanel);
            this.Controls.Add(this.cRemovePartButton);
            this.Controls.Add(this.cHelpButton);
            this.Controls.Add(this.cCloseButton);
            this.Controls.Add(this.cCompanyLink);
            this.Controls.Add(this.cAddPartButton);
            this.Controls.Add(this.cPartDownButton);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cPartUpButton);
            this.Controls.Add(this.cCellGrid);
            this.Controls.Add(this.cPropertiesLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CellEditingForm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Edit Cell";
            this.Load += new EventHandler(this.CellEditingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cCompanyLink)).EndInit();
            this.cContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cNewImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Stores the cell and owners before InitializeComponent; none of them are used until the
        /// Load handler runs.
        /// </summary>
        public CellEditingForm(AlnonixUserControl OwningControl, CellBaseClass Cell, string TokenName, Form propertyForm)
        {
            this.m_OwningControl = OwningControl;
            this.m_OwningCell = Cell;
            m_TokenName = TokenName;
            this.m_PropertyForm = propertyForm;
            InitializeComponent();
        }

        /// <summary>
        /// Seeds the saved position and sort order, shows the dialog, then writes the final
        /// position and the sort order the user last chose back through the ref parameters.
        /// </summary>
        public DialogResult ShowDialog(ref Point ptLocation, ref System.Windows.Forms.PropertySort propSort)
        {
            m_PtFormLocation = ptLocation;
            m_propSort = propSort;
            DialogResult rc = ShowDialog();
            ptLocation = this.Location;
            propSort = m_propSort;
            return rc;
        }

        private void CellEditingForm_Load(Object sender, EventArgs e)
        {
            // Manual placement is used only when a saved position exists; otherwise the default
            // start position applies.
            if (!(m_PtFormLocation.IsEmpty))
            {
                StartPosition = FormStartPosition.Manual;
                Location = m_PtFormLocation;
            }

            cPartGrid.PropertySort = m_propSort;
            cCellGrid.PropertySort = m_propSort;

            Icon = m_OwningControl.ProductIcon;

            this.Text = "Edit " + m_TokenName;
            cPreviewLabel.Text = m_TokenName + " Preview";
            cPropertiesLabel.Text = m_TokenName + " Properties";

            // Setting this before UpdateParts lets the cell grid show the cell even when it has no
            // parts.
            cCellGrid.SelectedObject = m_OwningCell;
            // m_fHighlight starts true, so this raises CheckedChanged, which calls UpdatePreview
            // before UpdateParts does.
            cHighlightPartCheckBox.Checked = m_fHighlight;

            UpdateParts();
            UpdateButtons();
        }

        /// <summary>
        /// Draws a one-pixel ControlDark frame just outside the preview area, then paints the cell
        /// clipped to both that area and the cell's padded content size. The origin is shifted by
        /// the scrollbar values, so scrolling right by 30 draws the cell 30 pixels further left.
        /// The old clip and transform are restored afterwards.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rcPanel = cCellPanel.ClientRectangle;
            rcPanel = HelperFunctions.RectangleWW(cCellPanel, this, rcPanel);
            Rectangle rcExtended = rcPanel; rcExtended.Inflate(1, 1); e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDark), rcExtended);

            Region rgOldClip = e.Graphics.Clip;
            Size sizeContent;
            // int.MaxValue is passed as the limit to BestDimensions; the width gets 50 pixels of
            // padding, matching the padding UpdatePreview adds for horizontal cells.
            sizeContent = m_OwningCell.BestDimensions(e.Graphics, int.MaxValue);
            sizeContent.Width += 50;
            Rectangle rcContent = HelperFunctions.RectangleWW(cCellPanel, this, new Rectangle(new Point(0, 0), sizeContent));
            e.Graphics.Clip = new Region(rcPanel);
            e.Graphics.SetClip(rcContent, CombineMode.Intersect);
            Matrix matrixOld = e.Graphics.Transform;
            e.Graphics.TranslateTransform(rcContent.Location.X - cHorzSB.Value, rcContent.Location.Y - cVertSB.Value);

            rcExtended = new Rectangle(0, 0, sizeContent.Width, sizeContent.Height);

            GenericPartClass partSelected = null;
            // The selected part is passed to Paint only while highlighting is on; the list index
            // is used directly as an index into Parts, which holds because UpdateParts builds one
            // row per part in the same order.
            if (m_fHighlight && cPartsList.SelectedIndices.Count > 0)
            {
                int iIndex = cPartsList.SelectedIndices[0];
                partSelected = m_OwningCell.Parts[iIndex];
            }

            m_OwningCell.Paint(e.Graphics, rcExtended, true, partSelected);

            e.Graphics.Transform = matrixOld;
            e.Graphics.Clip = rgOldClip;
        }

        /// <summary>
        /// Invalidates the preview area and recomputes both scrollbars from the cell's best size.
        /// Horizontal cells get 50 pixels of padding in width and others get 20 in height. Example:
        /// panel width 291 gives LargeChange 97 and SmallChange 14; content 400+50=450 gives
        /// Maximum 450-291+97=256. A bar is hidden when its Maximum clamps to 0, which happens when
        /// the content is at least LargeChange smaller than the panel.
        /// </summary>
        private void UpdatePreview()
        {
            Rectangle rcPanel = cCellPanel.ClientRectangle;
            rcPanel = HelperFunctions.RectangleWW(cCellPanel, this, rcPanel);

            Invalidate(rcPanel);

            // maintain the current scrollbar positions
            int iHorzScroll = cHorzSB.Value;
            int iVertScroll = cVertSB.Value;

            System.Drawing.Graphics g = CreateGraphics();
            Size sizeContent = m_OwningCell.BestDimensions(g, int.MaxValue);
            g.Dispose();

            if (m_OwningCell.EvaluatedOrientation == OrientationEnum.Horizontal)
            {
                sizeContent.Width += 50;
            }
            else
            {
                sizeContent.Height += 20;
            }
            cHorzSB.Minimum = 0;
            cHorzSB.LargeChange = cCellPanel.Width / 3;
            cHorzSB.SmallChange = cCellPanel.Width / 20;
            cHorzSB.Maximum = Math.Max(0, sizeContent.Width - cCellPanel.Width + cHorzSB.LargeChange);
            cHorzSB.Visible = cHorzSB.Maximum > 0;
            // The saved value is written back only when it is not below the new Maximum; otherwise
            // the scrollbar keeps its current Value.
            if (iHorzScroll >= cHorzSB.Maximum)
            {
                cHorzSB.Value = Math.Max(0, Math.Min(iHorzScroll, cHorzSB.Maximum));
            }

            cVertSB.Minimum = 0;
            cVertSB.LargeChange = cCellPanel.Height / 3;
            cVertSB.SmallChange = cCellPanel.Height / 20;
            cVertSB.Maximum = Math.Max(0, sizeContent.Height - cCellPanel.Height + cVertSB.LargeChange);
            cVertSB.Visible = cVertSB.Maximum > 0;
            if (iVertScroll >= cVertSB.Maximum)
            {
                cVertSB.Value = Math.Max(0, Math.Min(iVertScroll, cVertSB.Maximum));
            }
        }

        /// <summary>
        /// Fills row selIndex from the part at the same index. The row must already have its second
        /// subitem. The text is the type name with everything up to the last dot removed, e.g.
        /// "A.B.TextPartClass" becomes "TextPartClass", and the second column shows PartAlignment.
        /// </summary>
        private void SetName(int selIndex)
        {
            GenericPartClass part = m_OwningCell.Parts[selIndex];
            String strName = part.GetType().ToString();
            String[] astrParts = strName.Split(new char[] { '.' });
            strName = astrParts[astrParts.Length - 1];

            ListViewItem newItem = cPartsList.Items[selIndex];
            newItem.SubItems[1].Text = part.PartAlignment.ToString();
            newItem.Text = strName;
        }

        /// <summary>
        /// Renames only the selected row; used after a part property edit, which can change its
        /// alignment column.
        /// </summary>
        private void UpdateCurrentName()
        {
            if (cPartsList.SelectedIndices.Count <= 0)
            {
                return;
            }

            int iIndex = cPartsList.SelectedIndices[0];
            SetName(iIndex);
        }

        /// <summary>
        /// Rebuilds every row from Parts and tries to keep the previous selection index. With no
        /// previous selection, the first row is chosen. If the index is now past the end, it steps
        /// back one: with 3 parts and row 2 selected, removing that part leaves 2 rows and selects
        /// row 1. With an empty list the index becomes -1 and the part grid is cleared.
        /// </summary>
        private void UpdateParts()
        {
            if (0 < m_fUpdating)
            {
                return;
            }

            // Raised before Items.Clear so that the selection events fired by clearing and
            // reselecting are ignored by cPartsList_SelectedIndexChanged.
            m_fUpdating++;

            int iIndex = cPartsList.SelectedIndices.Count <= 0 ? -1 : cPartsList.SelectedIndices[0];

            UpdatePreview();

            cPartsList.Items.Clear();
            for (int i = 0; i < m_OwningCell.Parts.Count; i++)
            {
                ListViewItem newItem = cPartsList.Items.Add("");
                newItem.SubItems.Add("");
                newItem.Tag = m_OwningCell.Parts[i];
                SetName(i);
            }

            if (iIndex < 0)
            {
                iIndex = 0;
            }
            if (iIndex >= cPartsList.Items.Count)
            {
                iIndex--;
            }

            if (iIndex >= 0)
            {
                ListViewItem newItem = cPartsList.Items[iIndex];
                newItem.Selected = true;
                newItem.EnsureVisible();
                cPartGrid.SelectedObject = m_OwningCell.Parts[iIndex];
            }
            else
            {
                cPartGrid.SelectedObject = null;
            }

            if (cPartsList.Items.Count == 0)
            {
                // With no rows, sizing to content would shrink the column, so the header width is
                // used instead.
                cPartsList.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            }
            else
            {
                cPartsList.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            cPartsList.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);

            m_fUpdating--;
        }

        /// <summary>
        /// Enables Remove when a row is selected, Up when the selected row is not the first, and
        /// Down when it is not the last. Add is disabled, and a balloon explains why, when the only
        /// part has EntireArea alignment.
        /// </summary>
        private void UpdateButtons()
        {
            int iIndex = cPartsList.SelectedIndices.Count <= 0 ? -1 : cPartsList.SelectedIndices[0];

            cRemovePartButton.Enabled = (iIndex >= 0);

            if (m_OwningCell.Parts.Count == 1 && m_OwningCell.Parts[0].PartAlignment == PartAlignmentEnum.EntireArea)
            {
                cAddPartButton.Enabled = false;
                cToolTipBalloon.SetToolTip(cPartsList, "The currently defined part occupies the entire area.\n\nYou can change this by modifying the PartAlignment property\nin the \"Currently Selected Part Properties\" list.");
            }
            else
            {
                cAddPartButton.Enabled = true;
                cToolTipBalloon.SetToolTip(cPartsList, "");
            }

            cPartUpButton.Enabled = iIndex > 0 && m_OwningCell.Parts.Count > 1;
            cPartDownButton.Enabled = iIndex >= 0 && iIndex < m_OwningCell.Parts.Count - 1;
        }

        private void cHelpButton_Click(System.Object sender, System.EventArgs e)
        {
            // The page name is appended directly to HelpFileName, so that value must already end
            // with whatever separator the help path needs.
            Help.ShowHelp(this, m_OwningControl.HelpFileName + "r_celleditform.html", HelpNavigator.TableOfContents);
        }

        private void cCompanyLink_Click(object sender, EventArgs e)
        {
            // Any exception from launching the fixed address is swallowed, so a failed launch does
            // nothing visible.
            try
            {
                System.Diagnostics.Process.Start("http://www.vendor.example");
            }
            catch (Exception)
            {
            }
        }

        private void cHorzSB_Scroll(System.Object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // Scrolling only needs a repaint; UpdatePreview's invalidation makes OnPaint use the
            // new scrollbar Value.
            UpdatePreview();
        }

        private void cVertSB_Scroll(System.Object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            UpdatePreview();
        }

        /// <summary>
        /// After a part edit, this refreshes the row text, flags the owner and repaints. It then
        /// shows the EntireArea message once when a part other than the first is set to EntireArea
        /// while several parts exist. The flag is cleared when only one row remains, or when no
        /// part has EntireArea, so the message can appear again later.
        /// </summary>
        private void cPartGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            UpdateCurrentName();
            Modified();
            UpdatePreview();

            if (!(m_fEntireAreaMessageShown))
            {
                if (cPartsList.Items.Count != 1)
                {
                    int iIndex = cPartsList.SelectedIndices.Count <= 0 ? -1 : cPartsList.SelectedIndices[0];
                    // iIndex > 0 excludes the first part, so setting the first of several parts to
                    // EntireArea does not raise the message.
                    if (iIndex > 0 && m_OwningCell.Parts[iIndex].PartAlignment == PartAlignmentEnum.EntireArea)
                    {
                        m_fEntireAreaMessageShown = true;
                        MessageClass.InfoMessage("A part that occupies the entire area (PartAlignment = EntireArea) is only visible and used when no other parts are defined for the same cell.");
                    }
                }
            }
            if (m_fEntireAreaMessageShown)
            {
                bool fOneEntireArea = false;
                if (cPartsList.Items.Count != 1)
                {
                    foreach (GenericPartClass part in m_OwningCell.Parts)
                    {
                        if (part.PartAlignment == PartAlignmentEnum.EntireArea)
                        {
                            fOneEntireArea = true;
                            break;
                        }
                    }
                }
                if (!fOneEntireArea)
                {
                    m_fEntireAreaMessageShown = false;
                }
            }

        }

        private void cCellGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            Modified();
            UpdatePreview();

            // Makes the part grid re-read the selected part's property descriptors after a cell
            // property changes; with no selected part this receives null.
            TypeDescriptor.Refresh(cPartGrid.SelectedObject);
        }

        private void cAddPartButton_Click(object sender, EventArgs e)
        {
            // The button is a direct child of the form, so its Location is already in form client
            // coordinates. The menu is placed just below the button with its right edge aligned to
            // the button's right edge.
            Point pt = cAddPartButton.Location;
            pt = PointToScreen(pt);
            pt.Y += cAddPartButton.Height;
            pt.X += cAddPartButton.Width - cContextMenu.Width;
            cContextMenu.Show(pt);
        }

        /// <summary>
        /// Appends the part, rebuilds the list, which keeps the old selection, then selects the new
        /// last row. Because m_fUpdating is back to 0, that selection runs
        /// cPartsList_SelectedIndexChanged and loads the new part into cPartGrid. The other add
        /// handlers follow the same steps.
        /// </summary>
        private void menuAddTextPart_Click(object sender, EventArgs e)
        {
            TextPartClass part = new TextPartClass("New Text");

            m_OwningCell.Parts.Add(part);

            UpdateParts();

            ListViewItem newItem = cPartsList.Items[m_OwningCell.Parts.Count - 1];
            newItem.Selected = true;
            newItem.EnsureVisible();

            Modified();
            // Refreshes the cell grid's descriptors after the parts collection grows; the text and
            // image add handlers do this, the others do not.
            TypeDescriptor.Refresh(cCellGrid.SelectedObject);
        }

        private void menuAddImagePart_Click(object sender, EventArgs e)
        {
            // The new image part uses the image held by the hidden cNewImage picture box.
            ImagePartClass part = new ImagePartClass(cNewImage.Image);

            m_OwningCell.Parts.Add(part);

            UpdateParts();

            ListViewItem newItem = cPartsList.Items[m_OwningCell.Parts.Count - 1];
            newItem.Selected = true;
            newItem.EnsureVisible();

            Modified();
            TypeDescriptor.Refresh(cCellGrid.SelectedObject);
        }

        private void menuAddCheckboxPart_Click(object sender, EventArgs e)
        {
            CheckBoxPartClass part = new CheckBoxPartClass(CheckBoxStateEnum.Checked);

            m_OwningCell.Parts.Add(part);

            UpdateParts();

            ListViewItem newItem = cPartsList.Items[m_OwningCell.Parts.Count - 1];
            newItem.Selected = true;
            newItem.EnsureVisible();

            Modified();
        }

        private void menuAddRadiobuttonPart_Click(object sender, EventArgs e)
        {
            RadioButtonPartClass part = new RadioButtonPartClass(RadioButtonStateEnum.Unchecked);

            m_OwningCell.Parts.Add(part);

            UpdateParts();

            ListViewItem newItem = cPartsList.Items[m_OwningCell.Parts.Count - 1];
            newItem.Selected = true;
            newItem.EnsureVisible();

            Modified();
        }

        private void menuAddDropDownButtonPart_Click(object sender, EventArgs e)
        {
            DropDownButtonPartClass part = new DropDownButtonPartClass();

            m_OwningCell.Parts.Add(part);

            UpdateParts();

            ListViewItem newItem = cPartsList.Items[m_OwningCell.Parts.Count - 1];
            newItem.Selected = true;
            newItem.EnsureVisible();

            Modified();
        }

        private void menuAddGapPart_Click(object sender, EventArgs e)
        {
            GapPartClass part = new GapPartClass(5);

            m_OwningCell.Parts.Add(part);

            UpdateParts();

            ListViewItem newItem = cPartsList.Items[m_OwningCell.Parts.Count - 1];
            newItem.Selected = true;
            newItem.EnsureVisible();

            Modified();
        }

        private void menuAddButtonPart_Click(object sender, EventArgs e)
        {
            ButtonPartClass part;
            part = new ButtonPartClass(false, HAlignmentOptionalEnum.Default, VAlignmentOptionalEnum.Default, true,
                            false, GadgetAppearanceEnum.Default, null, "New", null, System.Drawing.Color.Empty);

            m_OwningCell.Parts.Add(part);

            UpdateParts();

            ListViewItem newItem = cPartsList.Items[m_OwningCell.Parts.Count - 1];
            newItem.Selected = true;
            newItem.EnsureVisible();

            Modified();
        }

        private void menuAddProgressBarPart_Click(object sender, EventArgs e)
        {
            ProgressBarPartClass part;

            // The two size arguments are swapped between orientations, 50 then 12 for horizontal
            // cells and 12 then 50 otherwise.
            if (m_OwningCell.EvaluatedOrientation == OrientationEnum.Horizontal)
            {
                part = new ProgressBarPartClass(0, 100, 50, 50, 12, GadgetAppearanceEnum.Default, Color.Blue, Color.Empty, LinearGradientMode.Vertical);
            }
            else
            {
                part = new ProgressBarPartClass(0, 100, 50, 12, 50, GadgetAppearanceEnum.Default, Color.Blue, Color.Empty, LinearGradientMode.Vertical);
            }

            m_OwningCell.Parts.Add(part);

            UpdateParts();

            ListViewItem newItem = cPartsList.Items[m_OwningCell.Parts.Count - 1];
            newItem.Selected = true;
            newItem.EnsureVisible();

            Modified();
        }

        /// <summary>
        /// Removes the selected part. UpdateParts moves the selection to the previous row when the
        /// last row was removed, and UpdateButtons then reflects the new count. The cell grid is
        /// refreshed even when nothing was selected.
        /// </summary>
        private void cRemovePartButton_Click(object sender, EventArgs e)
        {
            int iIndex = cPartsList.SelectedIndices.Count <= 0 ? -1 : cPartsList.SelectedIndices[0];
            if (iIndex >= 0)
            {
                m_OwningCell.Parts.RemoveAt(iIndex);
                UpdateParts();
                UpdateButtons();

                Modified();
            }

            TypeDescriptor.Refresh(cCellGrid.SelectedObject);
        }

        /// <summary>
        /// After MoveUp the part sits at iIndex - 1, so that row is selected. This relies on the
        /// button being enabled only for iIndex &gt; 0; at index 0 the Items lookup would be out of
        /// range.
        /// </summary>
        private void cPartUpButton_Click(object sender, EventArgs e)
        {
            int iIndex = cPartsList.SelectedIndices.Count <= 0 ? -1 : cPartsList.SelectedIndices[0];
            if (iIndex >= 0)
            {
                m_OwningCell.Parts.MoveUp(iIndex);
                UpdateParts();

                ListViewItem newItem = cPartsList.Items[iIndex - 1];
                newItem.Selected = true;
                newItem.EnsureVisible();

                Modified();
            }
        }

        /// <summary>
        /// After MoveDown the part sits at iIndex + 1; the button is enabled only when the selected
        /// row is not the last, which keeps that index inside the list.
        /// </summary>
        private void cPartDownButton_Click(object sender, EventArgs e)
        {
            int iIndex = cPartsList.SelectedIndices.Count <= 0 ? -1 : cPartsList.SelectedIndices[0];
            if (iIndex >= 0)
            {
                m_OwningCell.Parts.MoveDown(iIndex);
                UpdateParts();

                ListViewItem newItem = cPartsList.Items[iIndex + 1];
                newItem.Selected = true;
                newItem.EnsureVisible();

                Modified();
            }
        }

        /// <summary>
        /// Flags the owning property form as changed only if it implements IPropertyForm_Modified;
        /// a null or other form makes this a no-op.
        /// </summary>
        private void Modified()
        {
            IPropertyForm_Modified iModified = m_PropertyForm as IPropertyForm_Modified;
            if (iModified != null)
            {
                iModified.SetModified();
            }
        }

        private void cHighlightPartCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_fHighlight = cHighlightPartCheckBox.Checked;
            UpdatePreview();
        }

        /// <summary>
        /// Ignored during UpdateParts; otherwise this loads the selected part, or null, into the
        /// part grid and updates buttons and the highlighted preview.
        /// </summary>
        private void cPartsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_fUpdating > 0)
            {
                return;
            }

            int iIndex = cPartsList.SelectedIndices.Count <= 0 ? -1 : cPartsList.SelectedIndices[0];
            if (iIndex >= 0)
            {
                cPartGrid.SelectedObject = m_OwningCell.Parts[iIndex];
            }
            else
            {
                cPartGrid.SelectedObject = null;
            }

            UpdateButtons();

            UpdatePreview();
        }

        /// <summary>
        /// Keeps both grids on the same sort order and records it for ShowDialog to return. The
        /// inequality check stops the two sort handlers from setting each other back and forth.
        /// </summary>
        private void cCellGrid_PropertySortChanged(object sender, EventArgs e)
        {
            m_propSort = cCellGrid.PropertySort;
            if (cPartGrid.PropertySort != m_propSort)
            {
                cPartGrid.PropertySort = m_propSort;
            }
        }

        private void cPartGrid_PropertySortChanged(object sender, EventArgs e)
        {
            m_propSort = cPartGrid.PropertySort;
            if (cCellGrid.PropertySort != m_propSort)
            {
                cCellGrid.PropertySort = m_propSort;
            }
        }
    }
}
