using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Once.Lib.Controls
{
    /// <summary>
    /// RichTextBox that prints its text page by page. The text is laid out with System.Drawing in
    /// the control's Font and ForeColor.
    /// </summary>
    public class RichTextBoxPrintCtrl : RichTextBox
    {
        /// <summary>
        /// Draws the text from charFrom up to charTo inside e.MarginBounds, as much as fits on the
        /// page, and returns the index of the first character that did not fit (charTo when all of
        /// it fits).
        /// </summary>
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            string texto = this.Text.Substring(charFrom, charTo - charFrom);
            int caracteres, lineas;

            // LineLimit leaves out a last line that would only fit in part, so it starts the next
            // page instead.
            using (StringFormat formato = new StringFormat(StringFormatFlags.LineLimit))
            using (Brush brocha = new SolidBrush(this.ForeColor))
            {
                e.Graphics.MeasureString(texto, this.Font, e.MarginBounds.Size, formato, out caracteres, out lineas);
                e.Graphics.DrawString(texto.Substring(0, caracteres), this.Font, brocha, e.MarginBounds, formato);
            }

            return charFrom + caracteres;
        }
    }
}
