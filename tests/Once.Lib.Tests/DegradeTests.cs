/*
 * Paints gradients into a green 100 by 60 bitmap and samples single pixels to check each
 * direction, the centre form, and the cases that paint nothing. Colours are compared within 12 per
 * channel, so rounding in the blend does not fail the checks.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Once.Lib.Tests
{
    public class DegradeTests
    {
        private static void Near(Color expected, Color actual)
        {
            Assert.InRange(actual.R, expected.R - 12, expected.R + 12);
            Assert.InRange(actual.G, expected.G - 12, expected.G + 12);
            Assert.InRange(actual.B, expected.B - 12, expected.B + 12);
        }

        /// <summary>
        /// The bitmap is cleared to green first, so any pixel still green shows where nothing was
        /// painted.
        /// </summary>
        private static Bitmap Pintar(System.Action<Control, Graphics> pintar)
        {
            Control control = new Control { Size = new Size(100, 60) };
            Bitmap bmp = new Bitmap(100, 60);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Green);
                pintar(control, g);
            }
            return bmp;
        }

        [Fact]
        public void ClonedDegradePaintsFromLeftToRight()
        {
            // The Degrade is cloned first, to show that a copy still paints. Vertical runs left to
            // right: black at x 0, white at x 99, and grey of about 128 midway at x 50.
            Degrade degrade = ObjectCopier.Clone(new Degrade(Color.Black, Color.White, Degrade.DegradeTypes.Vertical));
            Bitmap bmp = Pintar((c, g) => Degrade.SetDegrade(c, degrade, g));
            Near(Color.Black, bmp.GetPixel(0, 30));
            Near(Color.White, bmp.GetPixel(99, 30));
            Near(Color.Gray, bmp.GetPixel(50, 30));
        }

        [Fact]
        public void EachTypeRunsItsOwnWay()
        {
            // Horizontal runs top to bottom: black on the top row and white on the bottom row.
            Bitmap h = Pintar((c, g) => Degrade.SetDegrade(c, Color.Black, Color.White, Degrade.DegradeTypes.Horizontal, g));
            Near(Color.Black, h.GetPixel(50, 0));
            Near(Color.White, h.GetPixel(50, 59));

            Bitmap v = Pintar((c, g) => Degrade.SetDegrade(c, Color.Black, Color.White, Degrade.DegradeTypes.Vertical, g));
            Near(Color.Black, v.GetPixel(0, 30));
            Near(Color.White, v.GetPixel(99, 30));

            // Center is black at both side edges and white in the middle.
            Bitmap centro = Pintar((c, g) => Degrade.SetDegrade(c, new Degrade(Color.Black, Color.White, Degrade.DegradeTypes.Center), g));
            Near(Color.Black, centro.GetPixel(0, 30));
            Near(Color.White, centro.GetPixel(50, 30));
            Near(Color.Black, centro.GetPixel(99, 30));

            // None paints nothing, and neither does a control of zero width, so the green shows
            // through.
            Bitmap nada = Pintar((c, g) => Degrade.SetDegrade(c, Color.Black, Color.White, Degrade.DegradeTypes.None, g));
            Assert.Equal(Color.Green.ToArgb(), nada.GetPixel(50, 30).ToArgb());
            Bitmap sinAncho = Pintar((c, g) => { c.Width = 0; Degrade.SetDegrade(c, Color.Black, Color.White, Degrade.DegradeTypes.Vertical, g); });
            Assert.Equal(Color.Green.ToArgb(), sinAncho.GetPixel(0, 30).ToArgb());
        }
    }
}
