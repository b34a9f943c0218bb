using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Ppf2Xml;
using Xunit;

namespace Ppf2Xml.Tests
{
    /// <summary>The library's controls in a real window (Xvfb on a machine with no display).</summary>
    public class ControlsTests
    {
        static void Raise(Control c, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        [Fact]
        public void SegmentedTabsSelectOnMouseDownOnly()
        {
            using (var form = new Form())
            {
                var tabs = new SegmentedTabs(new[] { "Installazione", "Licenza" });
                form.Controls.Add(tabs);
                form.Show();
                int changes = 0;
                tabs.SelectedChanged += (s, e) => changes++;
                Raise(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, tabs.Width - 10, 10, 0));
                Assert.Equal(1, tabs.Selected);
                Assert.Equal(1, changes);
                tabs.Selected = 1;
                tabs.Selected = 2;
                tabs.Selected = -1;
                Assert.Equal(1, tabs.Selected);
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void RoundBoxPlaceholderHidesOnceTyped()
        {
            using (var form = new Form())
            {
                var tb = new TextBox { BorderStyle = BorderStyle.None, Location = new Point(6, 6), Width = 180 };
                var rb = new RoundBox(tb) { Size = new Size(200, 30) };
                rb.Controls.Add(tb);
                form.Controls.Add(rb);
                rb.SetPlaceholder("Cartella");
                form.Show();
                Label ph = null;
                foreach (Control c in rb.Controls) if (c is Label) ph = (Label)c;
                Assert.True(ph.Visible);
                Assert.Equal("Cartella", ph.Text);
                tb.Text = "D:\\JOBDATA";
                Assert.False(ph.Visible);
            }
        }

        [Fact]
        public void HeaderTabsStandRightOfTitleAndVersion()
        {
            using (var form = new Form { Width = 900 })
            {
                var header = new HeaderPanel("InkLink", "Installazione", 64);
                form.Controls.Add(header);
                var tabs = new SegmentedTabs(new[] { "Installazione", "Licenza" });
                header.AddTabs(tabs);
                form.Show();
                Assert.Same(header, tabs.Parent);
                Assert.Equal((64 - tabs.Height) / 2, tabs.Top);
                // The header's own drawing (title and version pill) ends left of the tabs.
                using (var bmp = new Bitmap(header.Width, header.Height))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    Raise(header, "OnPaint", new PaintEventArgs(g, header.ClientRectangle));
                    int right = 0;
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++)
                            if (bmp.GetPixel(x, y).ToArgb() != Theme.Back.ToArgb()) right = x;
                    Assert.InRange(right, 68, tabs.Left - 1);
                }
            }
        }

        [Fact]
        public void CardPanelHasRoundedCornersOnParentColour()
        {
            using (var form = new Form { BackColor = Color.FromArgb(200, 100, 50) })
            {
                var card = new CardPanel { Size = new Size(120, 80) };
                form.Controls.Add(card);
                form.Show();
                using (var bmp = new Bitmap(120, 80))
                {
                    card.DrawToBitmap(bmp, new Rectangle(0, 0, 120, 80));
                    Assert.Equal(form.BackColor.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(60, 40).ToArgb());
                }
            }
        }
    }
}
