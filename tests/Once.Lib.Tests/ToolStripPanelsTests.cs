/*
 * Hosts ToolStripColorPanel and ToolStripFontPanel items on a shown form's toolbar and drives
 * their EditingControl directly. The colour test clicks a swatch and reads the chosen colour. It
 * then renders the panel to a bitmap to see which swatch carries the highlight frame. The font
 * test checks that the two combo boxes mirror Font, and that choosing a size or a family rebuilds
 * it.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Once.Lib.Controls;

namespace Once.Lib.Tests
{
    public class ToolStripPanelsTests
    {
        private static Form Barra(ToolStripItem item)
        {
            Form form = new Form();
            ToolStrip barra = new ToolStrip();
            barra.Items.Add(item);
            form.Controls.Add(barra);
            form.Show();
            return form;
        }

        /// <summary>Whether the swatch in column and row of the panel is drawn with the highlight frame.</summary>
        private static bool Marked(ColorPanel panel, int column, int row)
        {
            Bitmap bmp = new Bitmap(panel.Width, panel.Height);
            panel.DrawToBitmap(bmp, new Rectangle(Point.Empty, panel.Size));
            // The panel is read as a grid of 14-pixel cells: for column 2 and row 1 the sampled
            // pixel is (29, 21), one pixel inside the cell's left edge at half its height.
            return bmp.GetPixel(column * 14 + 1, row * 14 + 7).ToArgb() == SystemColors.Highlight.ToArgb();
        }

        [Fact]
        public void ClickedSwatchIsTheColour()
        {
            ToolStripColorPanel item = new ToolStripColorPanel();
            using (Form form = Barra(item))
            {
                // The click at (33, 19) falls inside column 2, row 1, which holds red.
                Util.Raise(item.EditingControl, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2 * 14 + 5, 14 + 5, 0));
                Assert.Equal(Color.Red.ToArgb(), item.Color.ToArgb());
                Assert.True(Marked(item.EditingControl, 2, 1));

                // Setting Color moves the frame onto blue's swatch in column 6 and off red's.
                item.Color = Color.Blue;
                Assert.True(Marked(item.EditingControl, 6, 1));
                Assert.False(Marked(item.EditingControl, 2, 1));
            }
        }

        [Fact]
        public void FontShowsInThePanelAndChosenSizeChangesIt()
        {
            ToolStripFontPanel item = new ToolStripFontPanel();
            using (Form form = Barra(item))
            {
                ComboBox[] listas = item.EditingControl.Controls.OfType<ComboBox>().ToArray();
                Assert.Equal(item.Font.FontFamily.Name, listas[0].Text);
                Assert.Equal(item.Font.SizeInPoints.ToString(), listas[1].Text);

                item.Font = new Font("DejaVu Serif", 14, FontStyle.Italic);
                Assert.Equal(new Font("DejaVu Serif", 14, FontStyle.Italic), item.Font);
                Assert.Equal("DejaVu Serif", listas[0].Text);
                Assert.Equal("14", listas[1].Text);

                // Choosing size 20 keeps the family but gives a regular style, dropping the italic
                // set above.
                listas[1].SelectedItem = 20f;
                Assert.Equal(new Font("DejaVu Serif", 20), item.Font);
                listas[0].SelectedItem = "DejaVu Sans";
                Assert.Equal(new Font("DejaVu Sans", 20), item.Font);
            }
        }
    }
}
