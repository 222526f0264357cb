using System.Collections.Generic;
using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	/// <summary>
	/// Docks views into a main window beside its MDI area, each in a panel under its title, with a
	/// splitter to resize it. A view added again under the same title replaces the one shown there.
	/// </summary>
	public class LayoutManager
	{
		private Form _mainForm;
		private Dictionary<string, Panel> _panels = new Dictionary<string, Panel>();
		private List<Splitter> _splitters = new List<Splitter>();
		private bool _restrictWidgitFunctions;

		public LayoutManager(Form mainForm)
		{
			_mainForm = mainForm;
		}

		/// <summary>
		/// When set, the user can no longer resize the docked views.
		/// </summary>
		public bool RestrictWidgitFunctions
		{
			get { return _restrictWidgitFunctions; }
			set
			{
				_restrictWidgitFunctions = value;
				foreach (Splitter splitter in _splitters)
					splitter.Enabled = !value;
			}
		}

		public void AddView(string title, Control view)
		{
			Panel panel;
			if (_panels.TryGetValue(title, out panel))
			{
				// The replaced view is disposed, which also detaches it from its model.
				for (int i = panel.Controls.Count - 1; i >= 0; i--)
					if (!(panel.Controls[i] is Label))
						panel.Controls[i].Dispose();
			}
			else
			{
				panel = new Panel();
				panel.Dock = DockStyle.Left;
				panel.Width = 220;
				Label caption = new Label();
				caption.Text = title;
				caption.Dock = DockStyle.Top;
				caption.BorderStyle = BorderStyle.FixedSingle;
				panel.Controls.Add(caption);
				Splitter splitter = new Splitter();
				splitter.Dock = DockStyle.Left;
				splitter.Enabled = !_restrictWidgitFunctions;
				_splitters.Add(splitter);
				_panels.Add(title, panel);

				// Docking runs from the last child to the first: the panel and its splitter go just
				// before the MDI area, so they are laid out after the window's bars and before it.
				_mainForm.Controls.Add(splitter);
				_mainForm.Controls.Add(panel);
				panel.BringToFront();
				splitter.BringToFront();
				foreach (Control control in _mainForm.Controls)
					if (control is MdiClient)
					{
						control.BringToFront();
						break;
					}
			}
			view.Dock = DockStyle.Fill;
			panel.Controls.Add(view);
			view.BringToFront();
		}
	}
}
