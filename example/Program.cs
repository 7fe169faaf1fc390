using System;
using System.Drawing;
using System.Windows.Forms;
using Once.Lib.Controls;

namespace Example
{
    /// <summary>
    /// A form that joins the library's controls: a NorraVo.TabControl with the rich text editor on
    /// one page and the date entry box beside a TextBox on the other, under a tool strip that holds
    /// the colour and font pickers.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Mono's MonthCalendar lays out no days in its default 8.25 pt font; the date box's
            // calendar takes the form's font.
            Form form = new Form { Text = "Once.Lib", Size = new Size(800, 600), Font = new Font(FontFamily.GenericSansSerif, 8) };

            TabPage texto = new TabPage("Texto");
            texto.Controls.Add(new RichTextBoxPanel { Dock = DockStyle.Fill });
            TabPage fecha = new TabPage("Fecha");
            fecha.Controls.Add(new MaskedDateTimePicker { Location = new Point(10, 10) });
            fecha.Controls.Add(new TextBox { Location = new Point(130, 10) });
            NorraVo.TabControl tabs = new NorraVo.TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.AddRange(new[] { texto, fecha });

            ToolStrip barra = new ToolStrip();
            barra.Items.Add(new ToolStripColorPanel());
            barra.Items.Add(new ToolStripFontPanel());

            form.Controls.Add(tabs);
            form.Controls.Add(barra);
            Application.Run(form);
        }
    }
}
