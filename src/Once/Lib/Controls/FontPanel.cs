using System;
using System.Drawing;
using System.Windows.Forms;

namespace Once.Lib.Controls
{
    /// <summary>
    /// Two lists side by side: the installed font families and a choice of sizes. Choosing either
    /// changes Font; setting Font shows its family and size.
    /// </summary>
    public class FontPanel : Control
    {
        private static readonly float[] tamanos = { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 36, 48, 72 };

        private ComboBox cmbFamilia = new ComboBox();
        private ComboBox cmbTamano = new ComboBox();
        private bool mostrando;

        public FontPanel()
            : base()
        {
            // The lists keep their own font, so the chosen font does not resize them.
            cmbFamilia.Font = Control.DefaultFont;
            cmbFamilia.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFamilia.Width = 150;
            foreach (FontFamily familia in FontFamily.Families)
            {
                cmbFamilia.Items.Add(familia.Name);
            }

            cmbTamano.Font = Control.DefaultFont;
            cmbTamano.Left = cmbFamilia.Right + 2;
            cmbTamano.Width = 50;
            foreach (float tamano in tamanos)
            {
                cmbTamano.Items.Add(tamano);
            }

            this.Controls.Add(cmbFamilia);
            this.Controls.Add(cmbTamano);
            this.Size = new Size(cmbTamano.Right, cmbFamilia.Height);
            MostrarFuente();

            cmbFamilia.SelectedIndexChanged += new EventHandler(Listas_SelectedIndexChanged);
            cmbTamano.SelectedIndexChanged += new EventHandler(Listas_SelectedIndexChanged);
        }

        /// <summary>Shows the font that is set, or taken from the parent, without changing it.</summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            MostrarFuente();
        }

        private void MostrarFuente()
        {
            mostrando = true;
            cmbFamilia.SelectedItem = base.Font.FontFamily.Name;
            cmbTamano.Text = base.Font.SizeInPoints.ToString();
            mostrando = false;
        }

        private void Listas_SelectedIndexChanged(object sender, EventArgs e)
        {
            float tamano;
            if (!mostrando && cmbFamilia.SelectedItem != null && float.TryParse(cmbTamano.Text, out tamano))
            {
                this.Font = new Font(cmbFamilia.SelectedItem.ToString(), tamano);
            }
        }
    }
}
