using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	/// <summary>
	/// Design-time editor for the tree's settings groups: opens the property form on the owning tree.
	/// </summary>
	internal class PropertyEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			SftTree tree = null;
			if (context != null && context.Instance != null)
			{
				tree = context.Instance as SftTree;
				if (tree == null && context.Instance is IOwningControl)
					tree = ((IOwningControl)context.Instance).OwningControl;
				if (tree == null && context.Instance is IOwningControlBase)
					tree = ((IOwningControlBase)context.Instance).OwningControl as SftTree;
			}
			if (tree == null)
				return base.EditValue(context, provider, value);
			PropertyForm.InvokeDialog(tree, value);
			return value;
		}
	}

	/// <summary>
	/// The design-time property sheet of a SftTree control. It keeps its placement in the control's
	/// component settings.
	/// </summary>
	internal class PropertyForm : Form, IPropertyForm_Modified
	{
		private SftTree m_OwningControl;
		private PropertyGrid m_Grid;
		private bool m_fModified;

		private PropertyForm(SftTree owningControl, object value)
		{
			m_OwningControl = owningControl;
			Text = owningControl.ProductName + " Properties";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(420, 560);
			m_Grid = new PropertyGrid();
			m_Grid.Dock = DockStyle.Fill;
			m_Grid.SelectedObject = value ?? owningControl;
			m_Grid.PropertyValueChanged += delegate { SetModified(); };
			Controls.Add(m_Grid);
			Properties.Settings s = owningControl.ComponentSettings;
			if (s != null && s.PropertyForm_Size.Width > 0)
			{
				StartPosition = FormStartPosition.Manual;
				Location = s.PropertyForm_Location;
				Size = s.PropertyForm_Size;
				if (s.PropertyForm_Maximized)
					WindowState = FormWindowState.Maximized;
				if (m_Grid != null)
					m_Grid.PropertySort = s.PropertyForm_PropertySort;
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			Properties.Settings s = m_OwningControl.ComponentSettings;
			if (s != null)
			{
				s.PropertyForm_Maximized = WindowState == FormWindowState.Maximized;
				Rectangle r = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
				s.PropertyForm_Location = r.Location;
				s.PropertyForm_Size = r.Size;
				if (m_Grid != null)
					s.PropertyForm_PropertySort = m_Grid.PropertySort;
			}
			base.OnFormClosed(e);
		}

		/// <summary>Called when a value was changed through the sheet or a dialog it opened.</summary>
		public void SetModified()
		{
			m_fModified = true;
			if (m_Grid != null)
				m_Grid.Refresh();
			m_OwningControl.Invalidate(true);
		}

		/// <summary>Shows the property sheet for value (or the whole tree if value is null), modally.</summary>
		internal static bool InvokeDialog(SftTree owningControl, object value)
		{
			using (PropertyForm pf = new PropertyForm(owningControl, value))
			{
				pf.ShowDialog();
				return pf.m_fModified;
			}
		}

		/// <summary>Returns the property form opened on its About page, with the designer details.</summary>
		internal static PropertyForm AboutBox(SftTree owningControl)
		{
			PropertyForm pf = new PropertyForm(owningControl, null);
			pf.Controls.Clear();
			pf.m_Grid = null;
			AboutForm about = new AboutForm(owningControl, true);
			about.TopLevel = false;
			about.FormBorderStyle = FormBorderStyle.None;
			about.Dock = DockStyle.Fill;
			pf.Text = about.Text;
			pf.Controls.Add(about);
			about.Show();
			return pf;
		}
	}
}
