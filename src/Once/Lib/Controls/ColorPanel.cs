using System.Drawing;
using System.Windows.Forms;

namespace Once.Lib.Controls
{
    /// <summary>
    /// Grid of colour swatches. A click on a swatch makes its colour the Color and marks it.
    /// </summary>
    public class ColorPanel : Control
    {
        private static readonly Color[] colores = {
            Color.Black, Color.Gray, Color.Maroon, Color.Olive, Color.Green, Color.Teal, Color.Navy, Color.Purple,
            Color.White, Color.Silver, Color.Red, Color.Yellow, Color.Lime, Color.Aqua, Color.Blue, Color.Fuchsia };
        private const int columnas = 8;
        private const int lado = 14;

        private Color color = Color.Black;

        public ColorPanel()
            : base()
        {
            this.DoubleBuffered = true;
            this.Size = new Size(columnas * lado + 1, colores.Length / columnas * lado + 1);
        }

        /// <summary>
        /// Setting it marks the swatch of that colour, if the grid has one.
        /// </summary>
        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                this.Invalidate();
            }
        }

        private Rectangle Celda(int indice)
        {
            return new Rectangle(indice % columnas * lado, indice / columnas * lado, lado, lado);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < colores.Length; i++)
            {
                using (Brush brocha = new SolidBrush(colores[i]))
                {
                    e.Graphics.FillRectangle(brocha, Celda(i));
                }
                // The marked swatch gets a highlight frame two pixels wide, the others a grey line.
                if (colores[i].ToArgb() == color.ToArgb())
                {
                    Rectangle marco = Celda(i);
                    marco.Inflate(-1, -1);
                    using (Pen lapiz = new Pen(SystemColors.Highlight, 2))
                    {
                        e.Graphics.DrawRectangle(lapiz, marco);
                    }
                }
                else
                    e.Graphics.DrawRectangle(Pens.Gray, Celda(i));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            for (int i = 0; i < colores.Length; i++)
            {
                if (Celda(i).Contains(e.Location))
                {
                    this.Color = colores[i];
                    return;
                }
            }
        }
    }
}
