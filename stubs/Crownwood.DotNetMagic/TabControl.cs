// Stand-in for Crownwood.DotNetMagic's TabControl and TabPage, written from this program's
// callers: a plain WinForms control that draws one tab per page along its bottom edge (title,
// tooltip, greyed when the page is disabled) and shows the selected page above the tabs.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

[assembly: InternalsVisibleTo("Timeboxer.Tests")]

namespace Crownwood.DotNetMagic.Controls
{
    /// <summary>A page of a TabControl: a panel with a title, a tooltip and the control it shows.</summary>
    public class TabPage : Panel
    {
        private string _title = "";
        private Control _control;

        public TabPage()
        {
        }

        public TabPage(string title, Control control)
        {
            Title = title;
            Control = control;
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; Parent?.Invalidate(); }
        }

        public string ToolTip { get; set; }
        public bool Selected { get; set; }
        public Color InactiveBackColor { get; set; }
        public Color InactiveTextBackColor { get; set; }
        public Color InactiveTextColor { get; set; }
        public Color SelectBackColor { get; set; }
        public Color SelectTextBackColor { get; set; }
        public Color SelectTextColor { get; set; }

        /// <summary>The control the page shows, filling it; it may already be one of the page's children.</summary>
        public Control Control
        {
            get { return _control; }
            set
            {
                if (_control != null && _control != value && _control.Parent == this)
                    Controls.Remove(_control);
                _control = value;
                if (value == null)
                    return;
                value.Dock = DockStyle.Fill;
                if (value.Parent != this)
                    Controls.Add(value);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Parent?.Invalidate();
        }
    }

    /// <summary>The pages of a TabControl or WizardControl; the owner is told of each page added or removed.</summary>
    public class PageCollection<T> : Collection<T> where T : TabPage
    {
        private readonly Action<T> _added;
        private readonly Action<T, int> _removed;

        internal PageCollection(Action<T> added, Action<T, int> removed)
        {
            _added = added;
            _removed = removed;
        }

        public void AddRange(T[] pages)
        {
            foreach (T page in pages)
                Add(page);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _added(item);
        }

        protected override void RemoveItem(int index)
        {
            T page = this[index];
            base.RemoveItem(index);
            _removed(page, index);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(Count - 1);
        }
    }

    /// <summary>Pages with their tabs along the bottom; a click on an enabled page's tab shows that page.</summary>
    public class TabControl : Control
    {
        private const int StripHeight = 24;
        private readonly ToolTip _tips = new ToolTip();
        private int _selectedIndex = -1;
        private int _tipIndex = -1;
        private VisualStyle _style = VisualStyle.IDE;

        public TabControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint, true);
            TabPages = new PageCollection<TabPage>(PageAdded, PageRemoved);
            BackColor = StyleColors.Back(_style);
        }

        public PageCollection<TabPage> TabPages { get; }
        public bool OfficeDockSides { get; set; }
        public bool ShowDropSelect { get; set; }
        /// <summary>Whether hovering a tab shows its page's ToolTip.</summary>
        public bool TextTips { get; set; }

        public VisualStyle Style
        {
            get { return _style; }
            set { _style = value; BackColor = StyleColors.Back(value); Invalidate(); }
        }

        /// <summary>The shown page's index, -1 when there are no pages.</summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = Math.Min(value, TabPages.Count - 1);
                for (int i = 0; i < TabPages.Count; i++)
                {
                    TabPages[i].Selected = i == _selectedIndex;
                    TabPages[i].Visible = i == _selectedIndex;
                }
                Invalidate();
            }
        }

        public TabPage SelectedTab
        {
            get { return _selectedIndex < 0 ? null : TabPages[_selectedIndex]; }
            set { SelectedIndex = TabPages.IndexOf(value); }
        }

        private void PageAdded(TabPage page)
        {
            page.Bounds = PageBounds();
            Controls.Add(page);
            // The first page added is shown; later ones wait hidden behind it.
            SelectedIndex = _selectedIndex < 0 ? 0 : _selectedIndex;
        }

        private void PageRemoved(TabPage page, int index)
        {
            Controls.Remove(page);
            // The pages after it move down one place; the shown page stays shown unless it was the
            // one removed, when its neighbour takes its place.
            SelectedIndex = index < _selectedIndex ? _selectedIndex - 1 : _selectedIndex;
            if (_selectedIndex < 0 && TabPages.Count > 0)
                SelectedIndex = 0;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            foreach (TabPage page in TabPages)
                page.Bounds = PageBounds();
        }

        private Rectangle PageBounds()
        {
            return new Rectangle(1, 1, Math.Max(0, Width - 2), Math.Max(0, Height - StripHeight - 1));
        }

        internal Rectangle TabRect(int index)
        {
            int x = 4;
            for (int i = 0; ; i++)
            {
                int width = TextRenderer.MeasureText(TabPages[i].Title ?? "", Font).Width + 12;
                if (i == index)
                    return new Rectangle(x, Height - StripHeight, width, StripHeight - 2);
                x += width;
            }
        }

        private int TabAt(Point p)
        {
            for (int i = 0; i < TabPages.Count; i++)
                if (TabRect(i).Contains(p))
                    return i;
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int i = TabAt(e.Location);
            if (i >= 0 && TabPages[i].Enabled)
                SelectedIndex = i;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int i = TextTips ? TabAt(e.Location) : -1;
            if (i != _tipIndex)
            {
                _tipIndex = i;
                _tips.SetToolTip(this, i < 0 ? null : TabPages[i].ToolTip);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (Brush strip = new SolidBrush(StyleColors.Strip(_style)))
                g.FillRectangle(strip, 0, Height - StripHeight, Width, StripHeight);
            g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - StripHeight);
            for (int i = 0; i < TabPages.Count; i++)
            {
                TabPage page = TabPages[i];
                Rectangle r = TabRect(i);
                bool selected = i == _selectedIndex;
                Color back = selected ? Or(page.SelectBackColor, StyleColors.Selected(_style)) : Or(page.InactiveBackColor, StyleColors.Strip(_style));
                Color text = !page.Enabled ? SystemColors.GrayText
                    : selected ? Or(page.SelectTextColor, ForeColor) : Or(page.InactiveTextColor, ForeColor);
                using (Brush b = new SolidBrush(back))
                    g.FillRectangle(b, r);
                if (selected)
                    g.DrawLines(SystemPens.ControlDarkDark, new[] { new Point(r.Left, r.Top), new Point(r.Left, r.Bottom),
                        new Point(r.Right, r.Bottom), new Point(r.Right, r.Top) });
                TextRenderer.DrawText(g, page.Title, Font, r, text, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        private static Color Or(Color color, Color fallback)
        {
            return color.IsEmpty ? fallback : color;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _tips.Dispose();
            base.Dispose(disposing);
        }
    }
}
