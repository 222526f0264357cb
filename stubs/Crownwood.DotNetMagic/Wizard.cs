// Stand-in for Crownwood.DotNetMagic's WizardPage, WizardControl and WizardDialog, written from
// this program's callers: plain WinForms controls. The control shows one page at a time between a
// header (title, the page's caption and subtitle, a picture) and a trailer with Back, Next, Finish
// and Cancel; the dialog ends with OK after Finish and with Cancel on Cancel.
using System;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;

namespace Crownwood.DotNetMagic.Controls
{
    /// <summary>A step of a WizardControl: a tab page with the caption and subtitle the header shows.</summary>
    public class WizardPage : TabPage
    {
        public string CaptionTitle { get; set; }
        public string SubTitle { get; set; }
        public bool FullPage { get; set; }
    }

    public class WizardControl : Control
    {
        public delegate void WizardPageHandler(WizardPage wp, WizardControl wc);

        /// <summary>Raised with the page left, after the next page is chosen and the buttons are set for it.</summary>
        public event WizardPageHandler WizardPageLeave;
        public event EventHandler FinishClick;
        internal event EventHandler Finished;
        internal event EventHandler Cancelled;

        private readonly Panel _pageArea = new Panel();
        private readonly Button _backButton = new Button();
        internal readonly Button CancelButton = new Button();
        private Image _picture;
        private string _title = "";
        private int _selectedIndex = -1;

        public WizardControl()
        {
            HeaderPanel = new Panel { Dock = DockStyle.Top, Height = 80, BackColor = SystemColors.Window };
            TrailerPanel = new Panel { Dock = DockStyle.Bottom, Height = 48 };
            NextButton = new Button();
            FinishButton = new Button();
            WizardPages = new PageCollection<WizardPage>(PageAdded, (page, index) => _pageArea.Controls.Remove(page));
            _pageArea.Dock = DockStyle.Fill;
            // Docking runs from the last child to the first: header, trailer, then the page area fills the rest.
            Controls.Add(_pageArea);
            Controls.Add(TrailerPanel);
            Controls.Add(HeaderPanel);
            HeaderPanel.Paint += PaintHeader;
            TrailerPanel.Resize += (s, e) => PlaceButtons();

            _backButton.Text = "< Back";
            NextButton.Text = "Next >";
            FinishButton.Text = "Finish";
            CancelButton.Text = "Cancel";
            _backButton.Click += (s, e) => SelectedIndex = _selectedIndex - 1;
            NextButton.Click += (s, e) => SelectedIndex = _selectedIndex + 1;
            FinishButton.Click += (s, e) =>
            {
                FinishClick?.Invoke(this, EventArgs.Empty);
                Finished?.Invoke(this, EventArgs.Empty);
            };
            CancelButton.Click += (s, e) => Cancelled?.Invoke(this, EventArgs.Empty);
            TrailerPanel.Controls.AddRange(new Control[] { _backButton, NextButton, FinishButton, CancelButton });
            PlaceButtons();
            UpdateButtons();
        }

        public Panel HeaderPanel { get; }
        public Panel TrailerPanel { get; }
        public Button NextButton { get; }
        public Button FinishButton { get; }
        public PageCollection<WizardPage> WizardPages { get; }

        public VisualStyle Style
        {
            get { return _style; }
            set { _style = value; _pageArea.BackColor = StyleColors.Back(value); }
        }
        private VisualStyle _style = VisualStyle.IDE;

        /// <summary>The wizard's title, shown at the top of the header.</summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; HeaderPanel.Invalidate(); }
        }

        public Image Picture
        {
            get { return _picture; }
            set { _picture = value; HeaderPanel.Invalidate(); }
        }

        /// <summary>The shown page's index, -1 when there are no pages.</summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                WizardPage left = _selectedIndex >= 0 && _selectedIndex < WizardPages.Count ? WizardPages[_selectedIndex] : null;
                _selectedIndex = Math.Max(Math.Min(value, WizardPages.Count - 1), WizardPages.Count > 0 ? 0 : -1);
                UpdateButtons();
                // The page left hears of it before the next one shows, with the buttons already set
                // for that next page.
                if (left != null && left != WizardPages[_selectedIndex])
                    WizardPageLeave?.Invoke(left, this);
                for (int i = 0; i < WizardPages.Count; i++)
                {
                    WizardPages[i].Selected = i == _selectedIndex;
                    WizardPages[i].Visible = i == _selectedIndex;
                }
                HeaderPanel.Invalidate();
            }
        }

        private void PageAdded(WizardPage page)
        {
            page.Dock = DockStyle.Fill;
            _pageArea.Controls.Add(page);
            SelectedIndex = _selectedIndex;
        }

        /// <summary>Back and Next move one page; Finish is offered on the last page only.</summary>
        private void UpdateButtons()
        {
            _backButton.Enabled = _selectedIndex > 0;
            NextButton.Enabled = _selectedIndex < WizardPages.Count - 1;
            FinishButton.Enabled = _selectedIndex >= 0 && _selectedIndex == WizardPages.Count - 1;
        }

        private void PlaceButtons()
        {
            int x = TrailerPanel.Width - 8;
            // Right to left, each after the given gap: Cancel, Finish, Next, and Back touching Next.
            Button[] buttons = { CancelButton, FinishButton, NextButton, _backButton };
            int[] gaps = { 0, 12, 6, 0 };
            for (int i = 0; i < buttons.Length; i++)
            {
                x -= buttons[i].Width + gaps[i];
                buttons[i].Location = new Point(x, (TrailerPanel.Height - buttons[i].Height) / 2);
            }
        }

        private void PaintHeader(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int right = HeaderPanel.Width - 8;
            if (_picture != null)
            {
                right -= _picture.Width;
                g.DrawImage(_picture, right, (HeaderPanel.Height - _picture.Height) / 2, _picture.Width, _picture.Height);
            }
            WizardPage page = _selectedIndex < 0 ? null : WizardPages[_selectedIndex];
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(g, _title ?? "", bold, new Point(8, 8), SystemColors.WindowText);
                TextRenderer.DrawText(g, page?.CaptionTitle ?? "", bold, new Point(16, 32), SystemColors.WindowText);
            }
            TextRenderer.DrawText(g, page?.SubTitle ?? "", Font, new Point(24, 52), SystemColors.WindowText);
            g.DrawLine(SystemPens.ControlDark, 0, HeaderPanel.Height - 1, HeaderPanel.Width, HeaderPanel.Height - 1);
        }
    }
}

namespace Crownwood.DotNetMagic.Forms
{
    /// <summary>A form holding a WizardControl; it closes with OK after Finish and with Cancel on Cancel.</summary>
    public class WizardDialog : DotNetMagicForm
    {
        public readonly WizardControl WizardControlField = new WizardControl();

        public WizardDialog()
        {
            WizardControlField.Dock = DockStyle.Fill;
            Controls.Add(WizardControlField);
            CancelButton = WizardControlField.CancelButton;
            WizardControlField.Finished += (s, e) => End(DialogResult.OK);
            WizardControlField.Cancelled += (s, e) => End(DialogResult.Cancel);
        }

        public override VisualStyle Style
        {
            get { return base.Style; }
            set { base.Style = value; WizardControlField.Style = value; }
        }

        private void End(DialogResult result)
        {
            DialogResult = result;
            // A modal dialog closes once DialogResult is set; one shown modeless is closed here.
            if (!Modal)
                Close();
        }
    }
}
