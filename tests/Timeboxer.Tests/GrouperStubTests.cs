using System.Drawing;
using System.Windows.Forms;
using CodeVendor.Controls;
using Xunit;

namespace Timeboxer.Tests
{
    public class GrouperStubTests
    {
        [Fact]
        public void PaintsTheStartupScreensRoundedWhiteBoxWithItsTitle()
        {
            // The values FormStartup's "Getting Started" box sets.
            using (Form form = new Form { BackColor = Color.FromArgb(10, 200, 10) })
            using (Grouper box = new Grouper
            {
                BackgroundColor = Color.White, BackgroundGradientMode = Grouper.GroupBoxGradientMode.None,
                BorderColor = Color.Black, BorderThickness = 1F, ForeColor = Color.DimGray, GroupTitle = "Getting Started",
                RoundCorners = 10, Size = new Size(254, 77),
            })
            using (Bitmap bmp = new Bitmap(254, 77))
            {
                form.Controls.Add(box);
                form.Show();
                box.DrawToBitmap(bmp, new Rectangle(0, 0, 254, 77));

                Assert.Equal(form.BackColor.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(120, 50).ToArgb());
                bool titleInk = false;
                for (int x = 8; x < 80; x++)
                    titleInk |= bmp.GetPixel(x, 10).GetBrightness() < 0.6f;
                Assert.True(titleInk);
            }
        }
    }
}
