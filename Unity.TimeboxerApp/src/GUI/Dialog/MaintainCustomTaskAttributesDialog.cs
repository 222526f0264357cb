using System;
using System.Windows.Forms;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI.Dialog
{
    /// <summary>
    /// Lists the project's custom task attributes and adds, renames, retypes and deletes them.
    /// Each button writes at once; the caller tells the views once the dialog has closed.
    /// </summary>
    public class MaintainCustomTaskAttributesDialog : FormBase
    {
        private TimeboxerModel _model;
        private ListViewBase lvwAttributes = new ListViewBase();
        private Unity.WidgitLibrary.TextBoxBase txtName = new Unity.WidgitLibrary.TextBoxBase();
        private ComboBoxBase cmbType = new ComboBoxBase();
        private Unity.WidgitLibrary.ButtonBase cmdAdd = new Unity.WidgitLibrary.ButtonBase();
        private Unity.WidgitLibrary.ButtonBase cmdUpdate = new Unity.WidgitLibrary.ButtonBase();
        private Unity.WidgitLibrary.ButtonBase cmdDelete = new Unity.WidgitLibrary.ButtonBase();
        private Unity.WidgitLibrary.ButtonBase cmdClose = new Unity.WidgitLibrary.ButtonBase();

        public MaintainCustomTaskAttributesDialog(TimeboxerModel model)
        {
            _model = model;
            Text = "Custom Task Attributes";
            ClientSize = new System.Drawing.Size(360, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Chained assignment: all three are set to false.
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            lvwAttributes.SetBounds(10, 10, 240, 200);
            lvwAttributes.View = View.Details;
            lvwAttributes.FullRowSelect = true;
            lvwAttributes.HideSelection = false;
            // SelectedAttribute reads only SelectedItems[0], which relies on single selection.
            lvwAttributes.MultiSelect = false;
            lvwAttributes.Columns.Add("Name", 140);
            lvwAttributes.Columns.Add("Type", 80);
            lvwAttributes.SelectedIndexChanged += new EventHandler(lvwAttributes_SelectedIndexChanged);
            txtName.SetBounds(10, 222, 140, 21);
            cmbType.SetBounds(160, 222, 90, 21);
            cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            // Picking a row selects the item equal to CustomTaskAttributeDTO.TypeName, so these
            // strings must match its values exactly.
            cmbType.Items.AddRange(new object[] { "Text", "Integer", "Decimal" });
            // Selecting the first type, together with DropDownList, keeps SelectedItem non-null
            // for the casts in Add and Update.
            cmbType.SelectedIndex = 0;
            AddButton(cmdAdd, "Add", 10, new EventHandler(cmdAdd_Click));
            AddButton(cmdUpdate, "Update", 40, new EventHandler(cmdUpdate_Click));
            AddButton(cmdDelete, "Delete", 70, new EventHandler(cmdDelete_Click));
            // No click handler; its DialogResult of OK closes the dialog.
            AddButton(cmdClose, "Close", 220, null);
            cmdClose.DialogResult = DialogResult.OK;
            // Enter in the name box adds a new attribute, even while a row is selected.
            AcceptButton = cmdAdd;
            // Escape presses Close, whose DialogResult is OK, so Escape also returns OK.
            CancelButton = cmdClose;
            Controls.AddRange(new Control[] { lvwAttributes, txtName, cmbType });
            LoadAttributes();
        }

        private void AddButton(Button button, string text, int top, EventHandler click)
        {
            button.Text = text;
            button.SetBounds(265, top, 85, 23);
            if (click != null)
                button.Click += click;
            Controls.Add(button);
        }

        private void LoadAttributes()
        {
            lvwAttributes.Items.Clear();
            foreach (CustomTaskAttributeDTO cta in _model.GetTaskFacade().GetCustomTaskAttributes())
            {
                ListViewItem item = new ListViewItem(new string[] { cta.Name, cta.TypeName });
                item.Tag = cta;
                lvwAttributes.Items.Add(item);
            }
            // Rows are rebuilt with nothing selected, so Update and Delete stay off until a row is
            // picked.
            cmdUpdate.Enabled = cmdDelete.Enabled = false;
        }

        private CustomTaskAttributeDTO SelectedAttribute
        {
            // Each row's Tag holds the DTO it was built from.
            get { return lvwAttributes.SelectedItems.Count == 0 ? null : (CustomTaskAttributeDTO)lvwAttributes.SelectedItems[0].Tag; }
        }

        private void lvwAttributes_SelectedIndexChanged(object sender, EventArgs e)
        {
            CustomTaskAttributeDTO cta = SelectedAttribute;
            cmdUpdate.Enabled = cmdDelete.Enabled = cta != null;
            if (cta != null)
            {
                txtName.Text = cta.Name;
                cmbType.SelectedItem = cta.TypeName;
            }
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only names are ignored; the stored name is trimmed.
            if (txtName.Text.Trim() == "")
                return;
            // Used only to turn the chosen type name into the Type passed below; its other fields
            // stay unset.
            CustomTaskAttributeDTO cta = new CustomTaskAttributeDTO();
            cta.TypeName = (string)cmbType.SelectedItem;
            _model.GetTaskFacade().CreateNewCustomTaskAttribute(txtName.Text.Trim(), cta.Type);
            txtName.Text = "";
            LoadAttributes();
        }

        private void cmdUpdate_Click(object sender, EventArgs e)
        {
            CustomTaskAttributeDTO cta = SelectedAttribute;
            if (cta == null || txtName.Text.Trim() == "")
                return;
            // Edits the DTO held in the row's Tag before the update call. The reload then rebuilds
            // every row.
            cta.Name = txtName.Text.Trim();
            cta.TypeName = (string)cmbType.SelectedItem;
            _model.GetTaskFacade().UpdateCustomTaskAttribute(cta);
            LoadAttributes();
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            CustomTaskAttributeDTO cta = SelectedAttribute;
            if (cta == null)
                return;
            _model.GetTaskFacade().DeleteCustomTaskAttribute(cta.Id);
            // The core lists a deleted attribute until its next flush, so the row goes directly.
            lvwAttributes.SelectedItems[0].Remove();
        }
    }
}
