using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Unity.WidgitLibrary;
using Xunit;
using TextBoxBase = Unity.WidgitLibrary.TextBoxBase;

namespace Timeboxer.Tests
{
    public class WidgitLibraryTests
    {
        class TestForm : FormBase
        {
            public TestForm(bool gradient)
            {
                // Set before any painting, because OnPaintBackground reads it.
                _useGradientBackground = gradient;
                ClientSize = new Size(100, 100);
            }

            public Bitmap PaintBackground()
            {
                // The bitmap matches the 100 x 100 client area, so the pixel coordinates below
                // fall inside what was painted.
                Bitmap bitmap = new Bitmap(100, 100);
                using (Graphics g = Graphics.FromImage(bitmap))
                    OnPaintBackground(new PaintEventArgs(g, ClientRectangle));
                return bitmap;
            }
        }

        [Fact]
        public void IsEditableSwitchesTheTextBoxBetweenReadOnlyAndEditableColours()
        {
            CtrlViewBase view = new CtrlViewBase();
            TextBoxBase box = new TextBoxBase();

            box.IsEditable = false;
            Assert.True(box.ReadOnly);
            Assert.Equal(view.DisabledBackColor, box.BackColor);

            box.IsEditable = true;
            Assert.False(box.ReadOnly);
            Assert.Equal(view.EnabledBackColor, box.BackColor);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FormPaintsAGradientOnlyWhenAskedTo(bool gradient)
        {
            TestForm form = new TestForm(gradient);
            // Both cases use the same style, so only the gradient flag differs between them.
            form.Style = VisualStyle.Office2003;
            Bitmap bitmap = form.PaintBackground();

            // The top and bottom pixels of the middle column differ only when a gradient is drawn.
            // A plain fill makes them equal.
            Assert.Equal(gradient, bitmap.GetPixel(50, 0) != bitmap.GetPixel(50, 99));
        }

        [Fact]
        public void StyleRestylesTheFormAndItsNestedTabControls()
        {
            Container components = new Container();
            FormBase form = new FormBase();
            PanelBase panel = new PanelBase(components);
            TabControlBase tabs = new TabControlBase(components);
            panel.Controls.Add(tabs);
            form.Controls.Add(panel);
            Color before = form.BackColor;

            // The style has to reach the tab control two levels down, through the panel.
            form.Style = VisualStyle.Office2003;

            Assert.Equal(VisualStyle.Office2003, tabs.Style);
            Assert.NotEqual(before, form.BackColor);
        }

        static Form MdiWindow()
        {
            Form main = new Form { IsMdiContainer = true, Size = new Size(600, 400) };
            // The docked menu gives the test a top edge that the view must stay below.
            main.Controls.Add(new MenuStrip { Dock = DockStyle.Top });
            return main;
        }

        [Fact]
        public void AddViewDocksTheViewBesideTheMdiArea()
        {
            using (Form main = MdiWindow())
            {
                Control view = new Control();
                new LayoutManager(main).AddView("Timeboxes", view);
                main.Show();
                // Lets layout run so the bounds read below are real.
                Application.DoEvents();

                MdiClient client = main.Controls.OfType<MdiClient>().Single();
                // The view's bounds are converted to the main form's client coordinates, the space
                // the MdiClient and menu bounds are in.
                Rectangle viewArea = main.RectangleToClient(view.RectangleToScreen(view.ClientRectangle));
                Assert.True(view.Visible && viewArea.Width > 0 && viewArea.Height > 0);
                Assert.True(viewArea.Right <= client.Left);
                Assert.True(viewArea.Top >= main.Controls.OfType<MenuStrip>().Single().Bottom);
                // The title is shown by a Label placed beside the view in the same parent.
                Assert.Contains(view.Parent.Controls.OfType<Label>(), l => l.Text == "Timeboxes");
            }
        }

        [Fact]
        public void AddingAViewAgainUnderItsTitleReplacesTheOldOne()
        {
            using (Form main = MdiWindow())
            {
                LayoutManager layout = new LayoutManager(main);
                Control first = new Control(), second = new Control();
                layout.AddView("Timeboxes", first);
                layout.AddView("Timeboxes", second);

                Assert.True(first.IsDisposed);
                // The view is wrapped in one container that sits directly on the main form.
                Assert.Same(second.Parent.Parent, main);
                // Only one Splitter remains, so the replaced view's splitter was removed along
                // with it.
                Assert.Single(main.Controls.OfType<Splitter>());
            }
        }

        [Fact]
        public void RestrictWidgitFunctionsStopsTheDockedViewsBeingResized()
        {
            using (Form main = MdiWindow())
            {
                LayoutManager layout = new LayoutManager(main);
                layout.AddView("Timeboxes", new Control());

                layout.RestrictWidgitFunctions = true;
                Assert.False(main.Controls.OfType<Splitter>().Single().Enabled);
                layout.RestrictWidgitFunctions = false;
                Assert.True(main.Controls.OfType<Splitter>().Single().Enabled);
            }
        }
    }
}
