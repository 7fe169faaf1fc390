/*
 * Tests RichTextBoxPanel from outside its code. Toolbar and context-menu items are found by name
 * and clicked with PerformClick, private fields are read by reflection, and modal dialogs are
 * answered from a timer through Util.Modal and Util.Answer. Covered are the style toggles,
 * alignment buttons that uncheck one another, and copy, cut and paste. Also covered are saving RTF
 * under the startup folder, the Show properties that remove and restore button groups, multi-page
 * printing, and the print, page setup, preview, font and open dialogs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Once.Lib.Controls;

namespace Once.Lib.Tests
{
    public class RichTextBoxPanelTests
    {
        /// <summary>
        /// This Boton overload finds a toolbar item by name; the collection's indexer yields null
        /// when the name is absent, which the Show test relies on.
        /// </summary>
        private static ToolStripItem Boton(RichTextBoxPanel panel, string name)
        {
            return panel.TooStripMenu.Items[name];
        }

        /// <summary>
        /// Builds a 400 by 300 panel, adds it to the given form and shows the form; the tests that
        /// select text or open dialogs use it, while the others use a bare panel.
        /// </summary>
        private static RichTextBoxPanel Editor(Form form)
        {
            RichTextBoxPanel panel = new RichTextBoxPanel(400, 300, "editor");
            form.Controls.Add(panel);
            form.Show();
            return panel;
        }

        private static void Click(RichTextBoxPanel panel, string name)
        {
            Boton(panel, name).PerformClick();
        }

        [Fact]
        public void ButtonsAndMenuDoTheirActions()
        {
            using (Form form = new Form())
            {
                RichTextBoxPanel panel = Editor(form);
                RichTextBoxPrintCtrl rtf = panel.RtfControl;
                panel.Text = "hola mundo";

                rtf.Select(0, 4);
                // Each click toggles one style on the selected "hola": after Italic and Underline
                // all three styles are set, and a second Bold click turns bold off.
                Click(panel, "toolBold");
                Assert.True(rtf.SelectionFont.Bold);
                Click(panel, "toolItalic");
                Click(panel, "toolUnderline");
                Assert.True(rtf.SelectionFont.Italic && rtf.SelectionFont.Underline && rtf.SelectionFont.Bold);
                Click(panel, "toolBold");
                Assert.False(rtf.SelectionFont.Bold);

                Click(panel, "toolCenter");
                Assert.Equal(HorizontalAlignment.Center, rtf.SelectionAlignment);
                // The alignment buttons act as a group, so checking one leaves the other two
                // unchecked.
                Assert.False(((ToolStripButton)Boton(panel, "toolLeft")).Checked || ((ToolStripButton)Boton(panel, "toolRight")).Checked);
                Click(panel, "toolRight");
                Assert.Equal(HorizontalAlignment.Right, rtf.SelectionAlignment);
                Assert.False(((ToolStripButton)Boton(panel, "toolCenter")).Checked);
                Click(panel, "toolLeft");
                Assert.Equal(HorizontalAlignment.Left, rtf.SelectionAlignment);
                Assert.False(((ToolStripButton)Boton(panel, "toolRight")).Checked);

                ToolStripItemCollection menu = rtf.ContextMenuStrip.Items;
                rtf.Select(0, 4);
                // Copying "hola" and pasting at the end gives "hola mundohola". Cutting the first
                // five characters, "hola ", leaves "mundohola", and pasting them at 0 restores the
                // text.
                menu["toolCopiar"].PerformClick();
                rtf.Select(rtf.TextLength, 0);
                Click(panel, "toolPegar");
                Assert.Equal("hola mundohola", panel.Text);
                rtf.Select(0, 5);
                Click(panel, "toolCortar");
                Assert.Equal("mundohola", panel.Text);
                rtf.Select(0, 0);
                menu["toolPegar"].PerformClick();
                Assert.Equal("hola mundohola", panel.Text);

                // This relative folder ends in a backslash, and the file is written under
                // Application.StartupPath, where the read-back and the cleanup look.
                string dir = Guid.NewGuid().ToString() + "\\";
                Assert.True(panel.GuardarRTF(dir, "nota.rtf"));
                RichTextBox leido = new RichTextBox();
                leido.LoadFile(Path.Combine(Application.StartupPath, dir.TrimEnd('\\'), "nota.rtf"));
                // Mono's editor loads the file's last paragraph mark as a line break.
                Assert.Equal(panel.Text, leido.Text.TrimEnd('\n'));
                // A file name that a folder already has cannot be saved: the box tells so.
                bool guardado = true;
                Util.Answer(() => guardado = panel.GuardarRTF("", dir), DialogResult.OK);
                Assert.False(guardado);
                Directory.Delete(Path.Combine(Application.StartupPath, dir.TrimEnd('\\')), true);
            }
        }

        [Fact]
        public void ShowPropertiesRemoveAndBringBackTheirButtons()
        {
            RichTextBoxPanel panel = new RichTextBoxPanel();
            foreach (var grupo in new[] { Tuple.Create("ShowOpenImport", "toolAbrir"), Tuple.Create("ShowPrinter", "toolImprimir"), Tuple.Create("ShowCopyCutPaste", "toolCortar") })
            {
                var propiedad = typeof(RichTextBoxPanel).GetProperty(grupo.Item1);
                // Each property is set false once and then true twice, so the button must vanish
                // and then come back exactly once, with no duplicate.
                propiedad.SetValue(panel, false);
                Assert.Null(Boton(panel, grupo.Item2));
                propiedad.SetValue(panel, true);
                propiedad.SetValue(panel, true);
                Assert.Single(panel.TooStripMenu.Items.Find(grupo.Item2, false));
            }
        }

        [Fact]
        public void ButtonsCarryTheirTextsAndImages()
        {
            RichTextBoxPanel panel = new RichTextBoxPanel();
            var botones = panel.TooStripMenu.Items.OfType<ToolStripButton>().ToList();
            // The count of 18 covers only ToolStripButton items, not other toolbar item kinds.
            Assert.Equal(18, botones.Count);
            Assert.All(botones, b => Assert.NotNull(b.Image));
            Assert.Equal("Negrita", Boton(panel, "toolBold").Text);
            Assert.Equal("Vista previa", Boton(panel, "toolVistaPrevia").Text);
            Assert.Equal("Copiar", panel.RtfControl.ContextMenuStrip.Items["toolCopiar"].Text);
        }

        [Fact]
        public void LongTextPrintsPageAfterPage()
        {
            RichTextBoxPanel panel = new RichTextBoxPanel();
            // Three hundred lines are enough text to need more than one page.
            panel.Text = string.Join("\n", Enumerable.Range(1, 300).Select(i => "Línea número " + i + " del texto que ocupa varias páginas."));
            PrintDocument documento = (PrintDocument)Util.Field(panel, "printDocument1");
            documento.PrintController = new PreviewPrintController();
            List<int> paginas = new List<int>();
            // checkPrint is sampled at each page and must rise strictly and end at the text
            // length, so no page repeats a range and every character is printed.
            documento.PrintPage += (s, e) => paginas.Add((int)Util.Field(panel, "checkPrint"));
            // PreviewPrintController renders the pages in memory, so no printer is needed.
            documento.Print();

            Assert.True(paginas.Count > 1);
            for (int i = 1; i < paginas.Count; i++) Assert.True(paginas[i] > paginas[i - 1]);
            Assert.Equal(panel.RtfControl.TextLength, paginas.Last());
        }

        /// <summary>
        /// This overload finds a dialog button by its caption.
        /// </summary>
        private static Button Boton(Form dialog, string text)
        {
            return dialog.Controls.OfType<Button>().Single(b => b.Text == text);
        }

        [Fact]
        public void DialogButtonsDoTheirActions()
        {
            using (Form form = new Form())
            {
                RichTextBoxPanel panel = Editor(form);
                panel.Text = "hola";

                Form dialog = Util.Modal(() => Click(panel, "toolImprimir"), d => Boton(d, "OK").PerformClick());
                Assert.Equal("Print", dialog.Text);
                // After the four-character "hola" is printed, checkPrint equals its length, 4.
                Assert.Equal(4, (int)Util.Field(panel, "checkPrint"));
                dialog = Util.Modal(() => Click(panel, "toolConfigurarPagina"), d => Boton(d, "OK").PerformClick());
                Assert.Equal("Page Setup", dialog.Text);
                Assert.IsType<PrintPreviewDialog>(Util.Modal(() => Click(panel, "toolVistaPrevia"), d => d.Close()));

                panel.RtfControl.SelectAll();
                Util.Modal(() => Click(panel, "toolFuente"), d =>
                {
                    // The size list is the ListBox that reads "8" when the dialog opens; choosing
                    // 20 there must set the selection's size.
                    ListBox tamanos = d.Controls.OfType<ListBox>().First(l => l.Text == "8");
                    tamanos.SelectedIndex = tamanos.Items.Cast<object>().Select(t => t.ToString()).ToList().IndexOf("20");
                    Boton(d, "OK").PerformClick();
                });
                Assert.Equal(20, panel.RtfControl.SelectionFont.Size);

                string archivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
                File.WriteAllText(archivo, "texto plano");
                Util.Modal(() => Click(panel, "toolAbrir"), d =>
                {
                    // The editable combo box is the file name field; typing a path there and
                    // pressing Open loads the plain text into the panel.
                    d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = archivo;
                    Boton(d, "Open").PerformClick();
                });
                Assert.Equal("texto plano", panel.Text);
                File.Delete(archivo);

                // Mono opens no document with Process.Start, so the export ends in a message box.
                Util.Answer(() => Click(panel, "toolAbrirEnProcesador"), DialogResult.OK);
                // The export still writes temp.rtf under the startup folder before the message box
                // appears.
                Assert.True(File.Exists(Path.Combine(Application.StartupPath, "temp.rtf")));
            }
        }
    }
}
