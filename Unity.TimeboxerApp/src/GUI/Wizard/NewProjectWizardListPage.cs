using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Unity.TimeboxerApp.GUI.Wizard
{
    /// <summary>
    /// A page that edits one of the wizard model's lists: its number of items and their names.
    /// Base of the timebox, resource and task detail pages; their control names end in the kind.
    /// </summary>
    public class NewProjectWizardListPage : NewProjectWizardPage
    {
        private readonly WizardList _list;
        private Label lblNumber;
        private NumericUpDown nudNumber;
        private DataGridView grdNames;
        /// <summary>
        /// True while LoadNames fills the grid, so CellValueChanged does not report those rows as
        /// renames.
        /// </summary>
        private bool _loading;

        public NewProjectWizardListPage(WizardModel wizardModel, WizardList list, string kind)
        {
            SetWizardModel(wizardModel);
            _list = list;
            lblNumber = new Label();
            lblNumber.AutoSize = true;
            lblNumber.Location = new Point(8, 18);
            lblNumber.Text = MessageLoader.GetControlLabel(this, "Number");
            nudNumber = new NumericUpDown();
            nudNumber.Name = "nud" + kind;
            nudNumber.Location = new Point(200, 16);
            nudNumber.Width = 60;
            // Set before the ValueChanged handler is attached, so this does not resize the list.
            // NumericUpDown's default range is 0 to 100; a list longer than 100 throws here.
            nudNumber.Value = list.Length;
            nudNumber.ValueChanged += new EventHandler(nudNumber_ValueChanged);
            grdNames = new DataGridView();
            grdNames.Name = "grd" + kind;
            grdNames.Location = new Point(8, 46);
            grdNames.Size = new Size(390, 170);
            grdNames.AllowUserToAddRows = false;
            grdNames.AllowUserToDeleteRows = false;
            grdNames.RowHeadersVisible = false;
            grdNames.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdNames.Columns.Add("colName", MessageLoader.GetColumnText(this, "Name"));
            grdNames.CellValueChanged += new DataGridViewCellEventHandler(grdNames_CellValueChanged);
            // A name being typed is kept when the user moves on with Next or Back.
            grdNames.Leave += (s, e) => grdNames.EndEdit();
            pnlRight.Controls.Add(lblNumber);
            pnlRight.Controls.Add(nudNumber);
            pnlRight.Controls.Add(grdNames);
            LoadNames();
        }

        private void LoadNames()
        {
            _loading = true;
            grdNames.Rows.Clear();
            IEnumerator<WizardListItem> items = _list.GetEnumerator();
            while (items.MoveNext())
            {
                int row = grdNames.Rows.Add(items.Current.EntityName);
                // The row keeps its item, so a rename can pass the item's old name.
                grdNames.Rows[row].Tag = items.Current;
            }
            _loading = false;
        }

        private void nudNumber_ValueChanged(object sender, EventArgs e)
        {
            // A pending cell edit is committed first, so it reaches the list before the rows are
            // rebuilt.
            grdNames.EndEdit();
            _list.Length = (int)nudNumber.Value;
            LoadNames();
        }

        private void grdNames_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row.
            if (_loading || e.RowIndex < 0)
                return;
            DataGridViewRow row = grdNames.Rows[e.RowIndex];
            // Arguments are the new text, then the item's old name. Convert.ToString turns a null
            // cell value into an empty string rather than null.
            _list.RenameItem(Convert.ToString(row.Cells[0].Value), ((WizardListItem)row.Tag).EntityName);
        }
    }
}
