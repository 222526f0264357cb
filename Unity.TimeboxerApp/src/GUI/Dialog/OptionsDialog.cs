/*
 * Shows a modal options form that copies persisted settings into its checkboxes and number
 * spinners, and writes them back only when it closes with an OK result and the dial cutoffs pass
 * validation. The constructor must call InitializeComponent before LoadWidgits, because the
 * controls are created there. On closing with OK, ValidateWidgits runs first. A failure cancels
 * the close so the user can correct the values. Success runs SaveWidgits, which updates the layout
 * manager, the settings store and the shared alert cutoffs before saving to disk. Any other dialog
 * result closes without writing anything.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Unity.WidgitLibrary;
using Unity.TimeboxerCore;
using Unity.TimeboxerApp.Properties;
using XTable = XPTable.Models;
using XTableProps = XPTable.Properties;
using XTableSort = XPTable.Sorting;
using XPTable.Events;
using Unity.TimeboxerApp.Updates;

namespace Unity.TimeboxerApp.GUI.Dialog
{
    /// <summary>
    /// Main Options Dialog Shell
    /// </summary>
    public class OptionsDialog : FormBase
    {
        #region Constructor, Dispose
        /// <summary>
        /// Widgit library controls built with this container in InitializeComponent are registered
        /// here, so Dispose can release them when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private MDIMain _mdiMain;

        /// <summary>
        /// Options Dialog Constructor
        /// </summary>
        public OptionsDialog(MDIMain mdiMain, TimeboxerDisplayState displayState)
        {
            _mdiMain = mdiMain;

            InitializeComponent();
            _useGradientBackground = false;

            //set the theme
            Style = this.tabCtrl.Style = displayState.DisplayStyle;
            // Must follow InitializeComponent, since LoadWidgits writes into controls created
            // there.
            LoadWidgits();
        }
        #endregion

        #region Form Widgit Functionality
        /// <summary>
        /// Public, so calling it again resets every control to the stored settings and discards
        /// unsaved edits.
        /// </summary>
        public void LoadWidgits()
        {
            //General Tab
            this.chkRestrictWidgits.Checked = Settings.Default.RestrictWidgitFunctions;
            this.chkShowNewProjectWizard.Checked = Settings.Default.ShowNewProjectWizard;
            // Only VERBOSE shows as checked, and SaveWidgits maps unchecked back to COMPACT. Any
            // other stored style becomes COMPACT after an OK.
            this.chkHierarchyStyle.Checked = Settings.Default.HierarchyStyle == TimeboxHierarchyStyle.VERBOSE;

            //Updates Tab
            this.chkAutoUpdates.Checked = Settings.Default.CheckForUpdatesOnStartup;

            //Dashboard Tab
            this.numLoadCritical.Value = Settings.Default.LoadCriticalCutoff;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
            // stored cutoffs must lie within 0..10000, the range set in InitializeComponent.
            this.numLoadWarning.Value = Settings.Default.LoadWarningCutoff;
            this.numMustsCritical.Value = Settings.Default.MustsCriticalCutoff;
            this.numMustsWarning.Value = Settings.Default.MustsWarningCutoff;
        }

        /// <summary>
        /// Assumes ValidateWidgits has already passed, as the closing handler ensures.
        /// </summary>
        public void SaveWidgits()
        {
            //general
            _mdiMain.LayoutManager.RestrictWidgitFunctions = this.chkRestrictWidgits.Checked;
            Settings.Default.RestrictWidgitFunctions = this.chkRestrictWidgits.Checked;
            Settings.Default.ShowNewProjectWizard = this.chkShowNewProjectWizard.Checked;
            Settings.Default.HierarchyStyle = this.chkHierarchyStyle.Checked ? TimeboxHierarchyStyle.VERBOSE : TimeboxHierarchyStyle.COMPACT;

            //Updates
            Settings.Default.CheckForUpdatesOnStartup = this.chkAutoUpdates.Checked;

            //Alert Cutoffs
            TimeboxerConfiguration.TimeboxAlertCutoffs.LoadCriticalCutoff = Settings.Default.LoadCriticalCutoff = (int)this.numLoadCritical.Value;
            // Each chained assignment stores the spinner value in both the settings and the shared
            // configuration, so it applies in this session and persists. The spinners hold whole
            // numbers, so the int cast drops nothing.
            TimeboxerConfiguration.TimeboxAlertCutoffs.LoadWarningCutoff = Settings.Default.LoadWarningCutoff = (int)this.numLoadWarning.Value;
            TimeboxerConfiguration.TimeboxAlertCutoffs.MustsCriticalCutoff = Settings.Default.MustsCriticalCutoff = (int)this.numMustsCritical.Value;
            TimeboxerConfiguration.TimeboxAlertCutoffs.MustsWarningCutoff = Settings.Default.MustsWarningCutoff = (int)this.numMustsWarning.Value;
            
            //save settings to disk
            Settings.Default.Save();
        }

        /// <summary>
        /// Critical must be at least warning for each dial, and equal values pass. Example: Load
        /// warning 80 with critical 70 shows the LoadDial message and returns false. Only the first
        /// failure is reported, because Musts is checked only when Load passes.
        /// </summary>
        public bool ValidateWidgits()
        {
            //return value
            bool valid = true;

            if (this.numLoadCritical.Value < this.numLoadWarning.Value)
            {
                MessageBox.Show(this, MessageLoader.GetMsgBoxText(this, "LoadDial"), MessageLoader.GetMsgBoxTitle(this, "LoadDial"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                valid = false;
            }
            else if (this.numMustsCritical.Value < this.numMustsWarning.Value)
            {
                MessageBox.Show(this, MessageLoader.GetMsgBoxText(this, "MustsDial"), MessageLoader.GetMsgBoxTitle(this, "MustsDial"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                valid = false;
            }

            return valid;
        }
        #endregion

        #region Main Ok/Cancel Methods
        //validate values on form closings
        private void OptionsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            //is it an ok?
            if (DialogResult == DialogResult.OK)
            {
                // ValidateWidgits shows its own warning box, so the branch below only has to block
                // the close.
                if (ValidateWidgits())
                {
                    SaveWidgits();
                }
                else
                {
                    //don't allow the form to be closed
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region Updates Tab Buttons
        /// <summary>
        /// Check for updates now
        /// </summary>
        private void cmdCheckForUpdates_Click(object sender, System.EventArgs e)
        {
            // A new manager is created per click and runs at once, whatever the dialog result or
            // the startup checkbox state.
            UpdateManager updateManager = new UpdateManager(_mdiMain);
            updateManager.CheckForUpdates();
        }
        #endregion

        #region Windows Forms Designer Generated Code

        /// <summary>
        /// Its Style is overwritten in the constructor from the display state.
        /// </summary>
        private Unity.WidgitLibrary.TabControlBase tabCtrl;
        private Crownwood.DotNetMagic.Controls.TabPage tpDisplayOptions;
        private Unity.WidgitLibrary.GroupBoxBase gpDisplayOptions;
        private Unity.WidgitLibrary.CheckBoxBase chkRestrictWidgits;
        /// <summary>
        /// Its Cancel DialogResult makes the closing handler skip validation and saving.
        /// </summary>
        private Unity.WidgitLibrary.ButtonBase cmdDisplayCancel;
        /// <summary>
        /// Its OK DialogResult, also set as the AcceptButton so Enter presses it, starts the
        /// validate-then-save path on closing.
        /// </summary>
        private Unity.WidgitLibrary.ButtonBase cmdDisplayOk;
        private Unity.WidgitLibrary.CheckBoxBase chkShowNewProjectWizard;
        private Crownwood.DotNetMagic.Controls.TabPage tpDashboardOptions;
        private Unity.WidgitLibrary.GroupBoxBase gpDials;
        private Unity.WidgitLibrary.LabelBase labelBase2;
        private Unity.WidgitLibrary.LabelBase labelBase1;
        private Unity.WidgitLibrary.LabelBase labelBase4;
        private Unity.WidgitLibrary.LabelBase labelBase3;
        /// <summary>
        /// The warning spinners sit under the Amber label column and the critical ones under the
        /// Red column.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numMustsCritical;
        private System.Windows.Forms.NumericUpDown numLoadCritical;
        private System.Windows.Forms.NumericUpDown numMustsWarning;
        private System.Windows.Forms.NumericUpDown numLoadWarning;
        private Crownwood.DotNetMagic.Controls.TabPage tpUpdates;
        private Unity.WidgitLibrary.GroupBoxBase groupBoxBase1;
        private Unity.WidgitLibrary.CheckBoxBase chkAutoUpdates;
        private Unity.WidgitLibrary.ButtonBase cmdCheckForUpdates;
        private Unity.WidgitLibrary.CheckBoxBase chkHierarchyStyle;
        private Crownwood.DotNetMagic.Controls.TabPage tpHierarchy;
        private Unity.WidgitLibrary.GroupBoxBase groupBoxBase2;

        /// <summary>
        /// Designer Generated Method used to initialize widgits
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabCtrl = new Unity.WidgitLibrary.TabControlBase(this.components);
            this.tpDisplayOptions = new Crownwood.DotNetMagic.Controls.TabPage();
            this.gpDisplayOptions = new Unity.WidgitLibrary.GroupBoxBase(this.components);
            this.chkShowNewProjectWizard = new Unity.WidgitLibrary.CheckBoxBase(this.components);
            this.chkRestrictWidgits = new Unity.WidgitLibrary.CheckBoxBase(this.components);
            this.tpHierarchy = new Crownwood.DotNetMagic.Controls.TabPage();
            this.groupBoxBase2 = new Unity.WidgitLibrary.GroupBoxBase(this.components);
            this.chkHierarchyStyle = new Unity.WidgitLibrary.CheckBoxBase(this.components);
            this.tpDashboardOptions = new Crownwood.DotNetMagic.Controls.TabPage();
            this.gpDials = new Unity.WidgitLibrary.GroupBoxBase(this.components);
            this.numMustsCritical = new System.Windows.Forms.NumericUpDown();
            this.numLoadCritical = new System.Windows.Forms.NumericUpDown();
            this.numMustsWarning = new System.Windows.Forms.NumericUpDown();
            this.numLoadWarning = new System.Windows.Forms.NumericUpDown();
            this.labelBase4 = new Unity.WidgitLibrary.LabelBase(this.components);
            this.labelBase3 = new Unity.WidgitLibrary.LabelBase(this.components);
            this.labelBase2 = new Unity.WidgitLibrary.LabelBase(this.components);
            this.labelBase1 = new Unity.WidgitLibrary.LabelBase(this.components);
            this.tpUpdates = new Crownwood.DotNetMagic.Controls.TabPage();
            this.groupBoxBase1 = new Unity.WidgitLibrary.GroupBoxBase(this.components);
            this.cmdCheckForUpdates = new Unity.WidgitLibrary.ButtonBase();
            this.chkAutoUpdates = new Unity.WidgitLibrary.CheckBoxBase(this.components);
            this.cmdDisplayCancel = new Unity.WidgitLibrary.ButtonBase();
            this.cmdDisplayOk = new Unity.WidgitLibrary.ButtonBase();
            this.tabCtrl.SuspendLayout();
            this.tpDisplayOptions.SuspendLayout();
            this.gpDisplayOptions.SuspendLayout();
            this.tpHierarchy.SuspendLayout();
            this.groupBoxBase2.SuspendLayout();
            this.tpDashboardOptions.SuspendLayout();
            this.gpDials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMustsCritical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLoadCritical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMustsWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLoadWarning)).BeginInit();
            this.tpUpdates.SuspendLayout();
            this.groupBoxBase1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrl
            // 
            this.tabCtrl.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.OfficeDockSides = false;
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.ShowDropSelect = false;
            this.tabCtrl.Size = new System.Drawing.Size(376, 154);
            this.tabCtrl.TabIndex = 0;
            this.tabCtrl.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
            this.tpDisplayOptions,
            this.tpHierarchy,
            this.tpDashboardOptions,
            this.tpUpdates});
            this.tabCtrl.TextTips = true;
            // 
            // tpDisplayOptions
            // 
            this.tpDisplayOptions.BackColor = System.Drawing.Color.White;
            this.tpDisplayOptions.Controls.Add(this.gpDisplayOptions);
            this.tpDisplayOptions.InactiveBackColor = System.Drawing.Color.Empty;
            this.tpDisplayOptions.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tpDisplayOptions.InactiveTextColor = System.Drawing.Color.Empty;
            this.tpDisplayOptions.Location = new System.Drawing.Point(1, 1);
            this.tpDisplayOptions.Name = "tpDisplayOptions";
            this.tpDisplayOptions.Padding = new System.Windows.Forms.Padding(5);
            this.tpDisplayOptions.SelectBackColor = System.Drawing.Color.Empty;
            this.tpDisplayOptions.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tpDisplayOptions.SelectTextColor = System.Drawing.Color.Empty;
            this.tpDisplayOptions.Size = new System.Drawing.Size(374, 129);
            this.tpDisplayOptions.TabIndex = 4;
            this.tpDisplayOptions.Title = "General";
            this.tpDisplayOptions.ToolTip = "Timebox Manager Display Options";
            // 
            // gpDisplayOptions
            // 
            this.gpDisplayOptions.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gpDisplayOptions.Controls.Add(this.chkShowNewProjectWizard);
            this.gpDisplayOptions.Controls.Add(this.chkRestrictWidgits);
            this.gpDisplayOptions.ForeColor = System.Drawing.Color.Purple;
            this.gpDisplayOptions.Location = new System.Drawing.Point(11, 8);
            this.gpDisplayOptions.Name = "gpDisplayOptions";
            this.gpDisplayOptions.Size = new System.Drawing.Size(352, 113);
            this.gpDisplayOptions.TabIndex = 0;
            this.gpDisplayOptions.TabStop = false;
            this.gpDisplayOptions.Text = "Display Options";
            // 
            // chkShowNewProjectWizard
            // 
            this.chkShowNewProjectWizard.AutoSize = true;
            this.chkShowNewProjectWizard.ForeColor = System.Drawing.Color.Purple;
            this.chkShowNewProjectWizard.Location = new System.Drawing.Point(16, 44);
            this.chkShowNewProjectWizard.Name = "chkShowNewProjectWizard";
            this.chkShowNewProjectWizard.Size = new System.Drawing.Size(166, 17);
            this.chkShowNewProjectWizard.TabIndex = 1;
            this.chkShowNewProjectWizard.Text = "Show Wizard On New Project";
            this.chkShowNewProjectWizard.UseVisualStyleBackColor = true;
            // 
            // chkRestrictWidgits
            // 
            this.chkRestrictWidgits.AutoSize = true;
            this.chkRestrictWidgits.ForeColor = System.Drawing.Color.Purple;
            this.chkRestrictWidgits.Location = new System.Drawing.Point(16, 20);
            this.chkRestrictWidgits.Name = "chkRestrictWidgits";
            this.chkRestrictWidgits.Size = new System.Drawing.Size(160, 17);
            this.chkRestrictWidgits.TabIndex = 0;
            this.chkRestrictWidgits.Text = "Restrict Widgit Functionality";
            this.chkRestrictWidgits.UseVisualStyleBackColor = true;
            // 
            // tpHierarchy
            // 
            this.tpHierarchy.BackColor = System.Drawing.Color.White;
            this.tpHierarchy.Controls.Add(this.groupBoxBase2);
            this.tpHierarchy.InactiveBackColor = System.Drawing.Color.Empty;
            this.tpHierarchy.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tpHierarchy.InactiveTextColor = System.Drawing.Color.Empty;
            this.tpHierarchy.Location = new System.Drawing.Point(1, 1);
            this.tpHierarchy.Name = "tpHierarchy";
            this.tpHierarchy.SelectBackColor = System.Drawing.Color.Empty;
            this.tpHierarchy.Selected = false;
            this.tpHierarchy.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tpHierarchy.SelectTextColor = System.Drawing.Color.Empty;
            this.tpHierarchy.Size = new System.Drawing.Size(374, 129);
            this.tpHierarchy.TabIndex = 7;
            this.tpHierarchy.Title = "Hierarchy";
            this.tpHierarchy.ToolTip = "Page";
            // 
            // groupBoxBase2
            // 
            this.groupBoxBase2.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxBase2.Controls.Add(this.chkHierarchyStyle);
            this.groupBoxBase2.ForeColor = System.Drawing.Color.Purple;
            this.groupBoxBase2.Location = new System.Drawing.Point(11, 8);
            this.groupBoxBase2.Name = "groupBoxBase2";
            this.groupBoxBase2.Size = new System.Drawing.Size(352, 113);
            this.groupBoxBase2.TabIndex = 3;
            this.groupBoxBase2.TabStop = false;
            this.groupBoxBase2.Text = "Hierarchy Display Options";
            // 
            // chkHierarchyStyle
            // 
            this.chkHierarchyStyle.AutoSize = true;
            this.chkHierarchyStyle.ForeColor = System.Drawing.Color.Purple;
            this.chkHierarchyStyle.Location = new System.Drawing.Point(15, 20);
            this.chkHierarchyStyle.Name = "chkHierarchyStyle";
            this.chkHierarchyStyle.Size = new System.Drawing.Size(236, 17);
            this.chkHierarchyStyle.TabIndex = 2;
            this.chkHierarchyStyle.Text = "Display Timebox Hierarchy In Verbose Mode";
            this.chkHierarchyStyle.UseVisualStyleBackColor = true;
            // 
            // tpDashboardOptions
            // 
            this.tpDashboardOptions.BackColor = System.Drawing.Color.White;
            this.tpDashboardOptions.Controls.Add(this.gpDials);
            this.tpDashboardOptions.InactiveBackColor = System.Drawing.Color.Empty;
            this.tpDashboardOptions.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tpDashboardOptions.InactiveTextColor = System.Drawing.Color.Empty;
            this.tpDashboardOptions.Location = new System.Drawing.Point(1, 1);
            this.tpDashboardOptions.Name = "tpDashboardOptions";
            this.tpDashboardOptions.SelectBackColor = System.Drawing.Color.Empty;
            this.tpDashboardOptions.Selected = false;
            this.tpDashboardOptions.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tpDashboardOptions.SelectTextColor = System.Drawing.Color.Empty;
            this.tpDashboardOptions.Size = new System.Drawing.Size(374, 129);
            this.tpDashboardOptions.TabIndex = 5;
            this.tpDashboardOptions.Title = "Dashboard";
            this.tpDashboardOptions.ToolTip = "Timebox Manager Dashboard Options";
            // 
            // gpDials
            // 
            this.gpDials.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gpDials.Controls.Add(this.numMustsCritical);
            this.gpDials.Controls.Add(this.numLoadCritical);
            this.gpDials.Controls.Add(this.numMustsWarning);
            this.gpDials.Controls.Add(this.numLoadWarning);
            this.gpDials.Controls.Add(this.labelBase4);
            this.gpDials.Controls.Add(this.labelBase3);
            this.gpDials.Controls.Add(this.labelBase2);
            this.gpDials.Controls.Add(this.labelBase1);
            this.gpDials.ForeColor = System.Drawing.Color.Purple;
            this.gpDials.Location = new System.Drawing.Point(11, 8);
            this.gpDials.Name = "gpDials";
            this.gpDials.Size = new System.Drawing.Size(352, 113);
            this.gpDials.TabIndex = 0;
            this.gpDials.TabStop = false;
            this.gpDials.Text = "Dial Cutoffs";
            // 
            // numMustsCritical
            // 
            this.numMustsCritical.Location = new System.Drawing.Point(143, 70);
            this.numMustsCritical.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numMustsCritical.Name = "numMustsCritical";
            this.numMustsCritical.Size = new System.Drawing.Size(40, 21);
            this.numMustsCritical.TabIndex = 7;
            // 
            // numLoadCritical
            // 
            this.numLoadCritical.Location = new System.Drawing.Point(143, 43);
            this.numLoadCritical.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numLoadCritical.Name = "numLoadCritical";
            this.numLoadCritical.Size = new System.Drawing.Size(40, 21);
            this.numLoadCritical.TabIndex = 6;
            // 
            // numMustsWarning
            // 
            this.numMustsWarning.Location = new System.Drawing.Point(69, 70);
            this.numMustsWarning.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numMustsWarning.Name = "numMustsWarning";
            this.numMustsWarning.Size = new System.Drawing.Size(40, 21);
            this.numMustsWarning.TabIndex = 5;
            // 
            // numLoadWarning
            // 
            this.numLoadWarning.Location = new System.Drawing.Point(69, 43);
            this.numLoadWarning.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numLoadWarning.Name = "numLoadWarning";
            this.numLoadWarning.Size = new System.Drawing.Size(40, 21);
            this.numLoadWarning.TabIndex = 4;
            // 
            // labelBase4
            // 
            this.labelBase4.AutoSize = true;
            this.labelBase4.BackColor = System.Drawing.Color.Transparent;
            this.labelBase4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBase4.ForeColor = System.Drawing.Color.Purple;
            this.labelBase4.Location = new System.Drawing.Point(11, 73);
            this.labelBase4.Name = "labelBase4";
            this.labelBase4.Size = new System.Drawing.Size(35, 12);
            this.labelBase4.TabIndex = 3;
            this.labelBase4.Text = "Musts";
            // 
            // labelBase3
            // 
            this.labelBase3.AutoSize = true;
            this.labelBase3.BackColor = System.Drawing.Color.Transparent;
            this.labelBase3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBase3.ForeColor = System.Drawing.Color.Purple;
            this.labelBase3.Location = new System.Drawing.Point(11, 46);
            this.labelBase3.Name = "labelBase3";
            this.labelBase3.Size = new System.Drawing.Size(29, 12);
            this.labelBase3.TabIndex = 2;
            this.labelBase3.Text = "Load";
            // 
            // labelBase2
            // 
            this.labelBase2.AutoSize = true;
            this.labelBase2.BackColor = System.Drawing.Color.Transparent;
            this.labelBase2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBase2.ForeColor = System.Drawing.Color.Purple;
            this.labelBase2.Location = new System.Drawing.Point(150, 22);
            this.labelBase2.Name = "labelBase2";
            this.labelBase2.Size = new System.Drawing.Size(25, 12);
            this.labelBase2.TabIndex = 1;
            this.labelBase2.Text = "Red";
            // 
            // labelBase1
            // 
            this.labelBase1.AutoSize = true;
            this.labelBase1.BackColor = System.Drawing.Color.Transparent;
            this.labelBase1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBase1.ForeColor = System.Drawing.Color.Purple;
            this.labelBase1.Location = new System.Drawing.Point(70, 22);
            this.labelBase1.Name = "labelBase1";
            this.labelBase1.Size = new System.Drawing.Size(37, 12);
            this.labelBase1.TabIndex = 0;
            this.labelBase1.Text = "Amber";
            // 
            // tpUpdates
            // 
            this.tpUpdates.BackColor = System.Drawing.Color.White;
            this.tpUpdates.Controls.Add(this.groupBoxBase1);
            this.tpUpdates.InactiveBackColor = System.Drawing.Color.Empty;
            this.tpUpdates.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tpUpdates.InactiveTextColor = System.Drawing.Color.Empty;
            this.tpUpdates.Location = new System.Drawing.Point(1, 1);
            this.tpUpdates.Name = "tpUpdates";
            this.tpUpdates.SelectBackColor = System.Drawing.Color.Empty;
            this.tpUpdates.Selected = false;
            this.tpUpdates.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tpUpdates.SelectTextColor = System.Drawing.Color.Empty;
            this.tpUpdates.Size = new System.Drawing.Size(374, 129);
            this.tpUpdates.TabIndex = 6;
            this.tpUpdates.Title = "Updates";
            this.tpUpdates.ToolTip = "Timebox Manager Update Settings";
            // 
            // groupBoxBase1
            // 
            this.groupBoxBase1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxBase1.Controls.Add(this.cmdCheckForUpdates);
            this.groupBoxBase1.Controls.Add(this.chkAutoUpdates);
            this.groupBoxBase1.ForeColor = System.Drawing.Color.Purple;
            this.groupBoxBase1.Location = new System.Drawing.Point(11, 8);
            this.groupBoxBase1.Name = "groupBoxBase1";
            this.groupBoxBase1.Size = new System.Drawing.Size(352, 113);
            this.groupBoxBase1.TabIndex = 0;
            this.groupBoxBase1.TabStop = false;
            this.groupBoxBase1.Text = "Update Options";
            // 
            // cmdCheckForUpdates
            // 
            this.cmdCheckForUpdates.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmdCheckForUpdates.BackColor = System.Drawing.Color.Transparent;
            this.cmdCheckForUpdates.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdCheckForUpdates.ForeColor = System.Drawing.Color.DimGray;
            this.cmdCheckForUpdates.Location = new System.Drawing.Point(110, 65);
            this.cmdCheckForUpdates.Name = "cmdCheckForUpdates";
            this.cmdCheckForUpdates.Size = new System.Drawing.Size(150, 23);
            this.cmdCheckForUpdates.TabIndex = 1;
            this.cmdCheckForUpdates.Text = "Check For Updates";
            this.cmdCheckForUpdates.UseVisualStyleBackColor = true;
            this.cmdCheckForUpdates.Click += new System.EventHandler(this.cmdCheckForUpdates_Click);
            // 
            // chkAutoUpdates
            // 
            this.chkAutoUpdates.AutoSize = true;
            this.chkAutoUpdates.ForeColor = System.Drawing.Color.Purple;
            this.chkAutoUpdates.Location = new System.Drawing.Point(23, 31);
            this.chkAutoUpdates.Name = "chkAutoUpdates";
            this.chkAutoUpdates.Size = new System.Drawing.Size(225, 17);
            this.chkAutoUpdates.TabIndex = 0;
            this.chkAutoUpdates.Text = "Check For Application Updates At Startup";
            this.chkAutoUpdates.UseVisualStyleBackColor = true;
            // 
            // cmdDisplayCancel
            // 
            this.cmdDisplayCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDisplayCancel.BackColor = System.Drawing.Color.Transparent;
            this.cmdDisplayCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdDisplayCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDisplayCancel.ForeColor = System.Drawing.Color.DimGray;
            this.cmdDisplayCancel.Location = new System.Drawing.Point(291, 160);
            this.cmdDisplayCancel.Name = "cmdDisplayCancel";
            this.cmdDisplayCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdDisplayCancel.TabIndex = 2;
            this.cmdDisplayCancel.Text = "Cancel";
            this.cmdDisplayCancel.UseVisualStyleBackColor = true;
            // 
            // cmdDisplayOk
            // 
            this.cmdDisplayOk.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDisplayOk.BackColor = System.Drawing.Color.Transparent;
            this.cmdDisplayOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdDisplayOk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdDisplayOk.ForeColor = System.Drawing.Color.DimGray;
            this.cmdDisplayOk.Location = new System.Drawing.Point(210, 160);
            this.cmdDisplayOk.Name = "cmdDisplayOk";
            this.cmdDisplayOk.Size = new System.Drawing.Size(75, 23);
            this.cmdDisplayOk.TabIndex = 1;
            this.cmdDisplayOk.Text = "OK";
            this.cmdDisplayOk.UseVisualStyleBackColor = true;
            // 
            // OptionsDialog
            // 
            this.AcceptButton = this.cmdDisplayOk;
            this.ClientSize = new System.Drawing.Size(376, 192);
            this.Controls.Add(this.cmdDisplayCancel);
            this.Controls.Add(this.tabCtrl);
            this.Controls.Add(this.cmdDisplayOk);
            this.MaximizeBox = false;
            this.Name = "OptionsDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsDialog_FormClosing);
            this.tabCtrl.ResumeLayout(false);
            this.tpDisplayOptions.ResumeLayout(false);
            this.gpDisplayOptions.ResumeLayout(false);
            this.gpDisplayOptions.PerformLayout();
            this.tpHierarchy.ResumeLayout(false);
            this.groupBoxBase2.ResumeLayout(false);
            this.groupBoxBase2.PerformLayout();
            this.tpDashboardOptions.ResumeLayout(false);
            this.gpDials.ResumeLayout(false);
            this.gpDials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMustsCritical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLoadCritical)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMustsWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLoadWarning)).EndInit();
            this.tpUpdates.ResumeLayout(false);
            this.groupBoxBase1.ResumeLayout(false);
            this.groupBoxBase1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
