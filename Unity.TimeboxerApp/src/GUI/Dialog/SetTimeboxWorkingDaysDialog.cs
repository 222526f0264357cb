using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.WidgitLibrary;
using ButtonBase = Unity.WidgitLibrary.ButtonBase;

namespace Unity.TimeboxerApp.GUI.Dialog
{
    /// <summary>
    /// Sets the days of the week a leaf timebox works and the dates it does not; OK writes both.
    /// </summary>
    public class SetTimeboxWorkingDaysDialog : FormBase
    {
        private TimeboxerModel _model;
        private int _timeboxId;

        public SetTimeboxWorkingDaysDialog(TimeboxerModel model, int timeboxId)
        {
            _model = model;
            _timeboxId = timeboxId;
            InitializeComponent();
            TimeboxWorkingDaysDTO workingDays = model.GetTimeboxFacade().GetTimeboxWorkingDays(timeboxId);
            // One character per day, Monday first, in the order of _days, with '1' marking a
            // working day. The string must hold at least seven characters or indexing throws.
            char[] mask = workingDays.WorkingWeek.ToString().ToCharArray();
            for (int i = 0; i < 7; i++)
                _days[i].Checked = mask[i] == '1';
            // Dates are stored without their time of day, so Contains in cmdAdd_Click matches a
            // picked date against them.
            foreach (DateTime date in workingDays.NonWorkingDays)
                lstNonWorkingDays.Items.Add(date.Date);
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            // Comparing date parts keeps each date in the list once, whatever time the picker
            // holds.
            if (!lstNonWorkingDays.Items.Contains(dtpDate.Value.Date))
                lstNonWorkingDays.Items.Add(dtpDate.Value.Date);
        }

        private void cmdRemove_Click(object sender, EventArgs e)
        {
            if (lstNonWorkingDays.SelectedItem != null)
                lstNonWorkingDays.Items.Remove(lstNonWorkingDays.SelectedItem);
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Built in the same Monday-first order the constructor reads, so Monday to Friday
            // working gives "1111100".
            string mask = "";
            foreach (CheckBox day in _days)
                mask += day.Checked ? '1' : '0';
            List<DateTime> dates = new List<DateTime>();
            foreach (DateTime date in lstNonWorkingDays.Items)
                dates.Add(date);
            // OK closes the dialog through its DialogResult after this runs, while Cancel writes
            // nothing, so edits are kept only on OK.
            _model.GetTimeboxFacade().UpdateTimeboxWorkingDays(new TimeboxWorkingDaysDTO(_timeboxId, new WorkingWeek(mask), dates));
        }

        #region Windows generated code

        private System.ComponentModel.IContainer components;
        private GroupBoxBase gpWeek;
        private GroupBoxBase gpNonWorkingDays;
        private CheckBoxBase[] _days = new CheckBoxBase[7];
        private DatetimePickerBase dtpDate;
        private ListBox lstNonWorkingDays;
        private ButtonBase cmdAdd;
        private ButtonBase cmdRemove;
        private ButtonBase cmdOk;
        private ButtonBase cmdCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            string[] dayNames = { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
            this.components = new System.ComponentModel.Container();
            this.gpWeek = new GroupBoxBase(this.components);
            this.gpNonWorkingDays = new GroupBoxBase(this.components);
            this.dtpDate = new DatetimePickerBase(this.components);
            this.lstNonWorkingDays = new ListBox();
            this.cmdAdd = new ButtonBase();
            this.cmdRemove = new ButtonBase();
            this.cmdOk = new ButtonBase();
            this.cmdCancel = new ButtonBase();
            this.SuspendLayout();
            // 
            // gpWeek
            // 
            this.gpWeek.Location = new System.Drawing.Point(8, 8);
            this.gpWeek.Size = new System.Drawing.Size(120, 200);
            this.gpWeek.Text = "Working Days";
            for (int i = 0; i < 7; i++)
            {
                this._days[i] = new CheckBoxBase(this.components);
                this._days[i].Name = "chk" + dayNames[i];
                this._days[i].Text = dayNames[i];
                this._days[i].BackColor = System.Drawing.Color.Transparent;
                this._days[i].Location = new System.Drawing.Point(10, 20 + i * 25);
                this._days[i].Size = new System.Drawing.Size(100, 22);
                this.gpWeek.Controls.Add(this._days[i]);
            }
            // 
            // gpNonWorkingDays
            // 
            this.gpNonWorkingDays.Location = new System.Drawing.Point(136, 8);
            this.gpNonWorkingDays.Size = new System.Drawing.Size(220, 200);
            this.gpNonWorkingDays.Text = "Non-Working Dates";
            this.gpNonWorkingDays.Controls.Add(this.dtpDate);
            this.gpNonWorkingDays.Controls.Add(this.cmdAdd);
            this.gpNonWorkingDays.Controls.Add(this.lstNonWorkingDays);
            this.gpNonWorkingDays.Controls.Add(this.cmdRemove);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Format = DateTimePickerFormat.Custom;
            this.dtpDate.CustomFormat = "dd/MM/yyyy";
            this.dtpDate.Location = new System.Drawing.Point(10, 20);
            this.dtpDate.Size = new System.Drawing.Size(120, 20);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Text = "Add";
            this.cmdAdd.Location = new System.Drawing.Point(136, 18);
            this.cmdAdd.Size = new System.Drawing.Size(75, 23);
            this.cmdAdd.Click += new EventHandler(this.cmdAdd_Click);
            this.lstNonWorkingDays.Name = "lstNonWorkingDays";
            this.lstNonWorkingDays.FormatString = "dd/MM/yyyy";
            this.lstNonWorkingDays.FormattingEnabled = true;
            this.lstNonWorkingDays.Location = new System.Drawing.Point(10, 48);
            this.lstNonWorkingDays.Size = new System.Drawing.Size(120, 140);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Text = "Remove";
            this.cmdRemove.Location = new System.Drawing.Point(136, 48);
            this.cmdRemove.Size = new System.Drawing.Size(75, 23);
            this.cmdRemove.Click += new EventHandler(this.cmdRemove_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Text = "OK";
            this.cmdOk.DialogResult = DialogResult.OK;
            this.cmdOk.Location = new System.Drawing.Point(200, 216);
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.Click += new EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(281, 216);
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            // 
            // SetTimeboxWorkingDaysDialog
            // 
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(364, 248);
            this.Controls.Add(this.gpWeek);
            this.Controls.Add(this.gpNonWorkingDays);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetTimeboxWorkingDaysDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set Timebox Working Days";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
