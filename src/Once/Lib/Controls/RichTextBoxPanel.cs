/*
 * Hosts a print-capable rich-text editor under a toolbar and a context menu, inside a panel.
 * Iniciar sets up the buttons and menu items, docks the editor and toolbar, and wires their clicks
 * to Botones_Click, which picks an action by the sender's Name rather than by reference.
 * rtf_SelectionChanged copies the caret's font style and alignment back into the toggle buttons.
 * The ShowOpenImport, ShowPrinter and ShowCopyCutPaste setters add or remove whole button groups
 * at run time. Printing uses one PrintDocument shared by the page-setup, preview and print
 * dialogs, whose BeginPrint and PrintPage handlers share the checkPrint position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Once.Lib.Controls
{
    /// <summary>
    /// Subclasses Panel so the toolbar and the editor can be placed on a form as a single control;
    /// the parameterless and sized constructors both end in Iniciar, so every instance gets the
    /// same toolbar layout.
    /// </summary>
    public class RichTextBoxPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Created at declaration so the Show* setters and TooStripMenu always have a strip to work
        /// on, even before Iniciar has filled it.
        /// </summary>
        private System.Windows.Forms.ToolStrip barra = new System.Windows.Forms.ToolStrip();

        /// <summary>
        /// Built in Iniciar rather than at declaration, and assigned there as the editor's
        /// right-click menu.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip menu;
        /// <summary>
        /// These menu items are given the same Name as the matching toolbar buttons in Iniciar, so
        /// Botones_Click runs the same branch whether a command comes from the menu or the toolbar.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem menuCopiar = new System.Windows.Forms.ToolStripMenuItem();
        private System.Windows.Forms.ToolStripMenuItem menuCortar = new System.Windows.Forms.ToolStripMenuItem();
        private System.Windows.Forms.ToolStripMenuItem menuPegar = new System.Windows.Forms.ToolStripMenuItem();

        /// <summary>
        /// The preview, print and page-setup dialogs are all pointed at printDocument1 in Iniciar,
        /// so page settings chosen in setup carry into preview and printing.
        /// </summary>
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
        private System.Windows.Forms.PrintDialog printDialog1 = new System.Windows.Forms.PrintDialog();
        private System.Drawing.Printing.PrintDocument printDocument1 = new System.Drawing.Printing.PrintDocument();
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();

        /// <summary>
        /// Each button group ends with its own separator field (toolSep1, toolSep2, toolSep3) so
        /// that a Show* setter can remove the group and its separator together; the other
        /// separators are created inline in Iniciar and stay on the strip.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolImportar = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolExportar = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripSeparator toolSep1 = new System.Windows.Forms.ToolStripSeparator();

        private System.Windows.Forms.ToolStripButton toolImprimir = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolVistaPrevia = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolConfigurarPagina = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripSeparator toolSep2 = new System.Windows.Forms.ToolStripSeparator();

        private System.Windows.Forms.ToolStripButton toolCortar = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolCopiar = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolPegar = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripSeparator toolSep3 = new System.Windows.Forms.ToolStripSeparator();

        private System.Windows.Forms.ToolStripButton toolBold = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolItalic = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolUnderline = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolLeft = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolCenter = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolRight = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolIndent = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolNoIndent = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolBullet = new System.Windows.Forms.ToolStripButton();
        private System.Windows.Forms.ToolStripButton toolFuente = new System.Windows.Forms.ToolStripButton();

        /// <summary>
        /// Starts true to match Iniciar, which puts the import and export buttons on the strip.
        /// </summary>
        private bool showOpenImport = true;

        /// <summary>
        /// Whatever strip this holds is the one the Show* setters add to and remove from. Iniciar
        /// docks and fills the strip held at construction time, so a strip assigned later is not
        /// the one shown inside the panel by this class.
        /// </summary>
        public System.Windows.Forms.ToolStrip TooStripMenu
        {
            set { barra = value; }
            get { return barra; }
        }

        public bool ShowOpenImport
        {
            get { return showOpenImport; }

            set
            {
                // The flag is stored before the strip is changed, so the getter reports the
                // requested state even if the strip was already in that state.
                showOpenImport = value;
                if (!value)
                {
                    barra.Items.Remove(toolImportar);
                    barra.Items.Remove(toolExportar);
                    barra.Items.Remove(toolSep1);
                }
                else
                {
                    // Only the first item of the group is checked. If it is present the group is
                    // taken as shown, and this check keeps repeated true assignments from adding
                    // duplicates.
                    if (!barra.Items.Contains(toolImportar))
                    {
                        // Add appends, so a re-shown group lands at the end of the strip, after
                        // the font button and the final separator, not back in its first position.
                        // For example, setting ShowOpenImport false and then true moves open,
                        // export and toolSep1 to the far right.
                        barra.Items.Add(toolImportar);
                        barra.Items.Add(toolExportar);
                        barra.Items.Add(toolSep1);
                    }
                }
            }
        }

        /// <summary>
        /// Starts true to match Iniciar, which puts the page-setup, preview and print buttons on
        /// the strip.
        /// </summary>
        private bool showPrinter = true;

        public bool ShowPrinter
        {
            get { return showPrinter; }

            set
            {
                showPrinter = value;
                if (!value)
                {
                    barra.Items.Remove(toolConfigurarPagina);
                    barra.Items.Remove(toolVistaPrevia);
                    barra.Items.Remove(toolImprimir);
                    barra.Items.Remove(toolSep2);
                }
                else
                {
                    // As with the import group, only toolConfigurarPagina is tested, and the four
                    // items are appended at the end of the strip when they come back.
                    if (!barra.Items.Contains(toolConfigurarPagina))
                    {
                        barra.Items.Add(toolConfigurarPagina);
                        barra.Items.Add(toolVistaPrevia);
                        barra.Items.Add(toolImprimir);
                        barra.Items.Add(toolSep2);
                    }
                }
            }
        }

        /// <summary>
        /// Starts true to match Iniciar, which puts the cut, copy and paste buttons on the strip.
        /// </summary>
        private bool showCopyCutPaste = true;

        public bool ShowCopyCutPaste
        {
            get { return showCopyCutPaste; }

            set
            {
                showCopyCutPaste = value;
                if (!value)
                {
                    barra.Items.Remove(toolCortar);
                    barra.Items.Remove(toolCopiar);
                    barra.Items.Remove(toolPegar);
                    barra.Items.Remove(toolSep3);
                }
                else
                {
                    // Presence of toolCortar stands for the whole group. Re-adding appends cut,
                    // copy, paste and toolSep3 after whatever items are last on the strip at that
                    // moment.
                    if (!barra.Items.Contains(toolCortar))
                    {
                        barra.Items.Add(toolCortar);
                        barra.Items.Add(toolCopiar);
                        barra.Items.Add(toolPegar);
                        barra.Items.Add(toolSep3);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the UI once per instance. rtfControl is already created by its field initializer,
        /// which runs before any constructor body, so it can be configured here.
        /// </summary>
        private void Iniciar()
        {
            menu = new ContextMenuStrip();
            rtfControl.ContextMenuStrip = menu;
            rtfControl.BorderStyle = BorderStyle.FixedSingle;

            // Layout is suspended while many items are added and configured, and resumed near the
            // end so the strip lays out once instead of after every change.
            barra.SuspendLayout();
            menu.SuspendLayout();
            //
            // menuCortar
            //
            menuCortar.Text = Once.Lib.Properties.Resources.RtfPanel_Cortar;
            // The Name, not the Text, is what Botones_Click matches, so it must equal the toolbar
            // button's Name ("toolCortar") for the menu item to cut.
            menuCortar.Name = "toolCortar";
            menuCortar.Click += new System.EventHandler(Botones_Click);
            //
            // menuCopiar
            //
            menuCopiar.Text = Once.Lib.Properties.Resources.RtfPanel_Copiar;
            menuCopiar.Name = "toolCopiar";
            menuCopiar.Click += new System.EventHandler(Botones_Click);
            //
            // menuPegar
            //
            menuPegar.Text = Once.Lib.Properties.Resources.RtfPanel_Pegar;
            menuPegar.Name = "toolPegar";
            menuPegar.Click += new System.EventHandler(Botones_Click);
            //
            // menu
            //
            menu.Items.AddRange(new System.Windows.Forms.ToolStripMenuItem[]{ menuCopiar, menuCortar, menuPegar});
            menu.Name = "contextMenuStrip";
            //
            // barra
            //
            barra.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            // This array fixes the left-to-right toolbar order at start-up: import/export,
            // printing, clipboard, then bold/italic/underline, alignment, indent/bullet and font,
            // with inline separators between groups.
            barra.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[] { 
                toolImportar, toolExportar, toolSep1,toolConfigurarPagina, toolVistaPrevia, toolImprimir, toolSep2,
                toolCortar, toolCopiar, toolPegar, toolSep3,
                toolBold, 
                toolItalic, 
                toolUnderline, 
                new System.Windows.Forms.ToolStripSeparator(),
                toolLeft,
                toolCenter,
                toolRight, 
                new System.Windows.Forms.ToolStripSeparator(),
                toolIndent,
                toolNoIndent,
                toolBullet,
                new System.Windows.Forms.ToolStripSeparator(),
                toolFuente, 
                new System.Windows.Forms.ToolStripSeparator()});
            // Docked to the top so the editor, docked Fill below, takes the remaining height.
            barra.Dock = System.Windows.Forms.DockStyle.Top;
            barra.Name = "toolStrip";
            // Keeps Tab moving focus to the editor and other controls instead of stopping on the
            // toolbar.
            barra.TabStop = false;
            //
            // toolCortar
            // 
            toolCortar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolCortar.Image = Once.Lib.Properties.Resources.CutHS;
            toolCortar.Name = "toolCortar";
            toolCortar.Size = new System.Drawing.Size(33, 32);
            toolCortar.Text = Once.Lib.Properties.Resources.RtfPanel_Cortar;
            toolCortar.Click += new System.EventHandler(Botones_Click);

            // toolCopiar
            // 
            toolCopiar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolCopiar.Image = Once.Lib.Properties.Resources.CopyHS;
            toolCopiar.Name = "toolCopiar";
            toolCopiar.Size = new System.Drawing.Size(23, 22);
            toolCopiar.Text = Once.Lib.Properties.Resources.RtfPanel_Copiar;
            toolCopiar.Click += new System.EventHandler(Botones_Click);

            // toolPegar
            // 
            toolPegar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolPegar.Image = Once.Lib.Properties.Resources.PasteHS;
            toolPegar.Name = "toolPegar";
            toolPegar.Size = new System.Drawing.Size(23, 22);
            toolPegar.Text = Once.Lib.Properties.Resources.RtfPanel_Pegar;
            toolPegar.Click += new System.EventHandler(Botones_Click);

            // 
            // toolBold
            // 
            toolBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBold.Image = Once.Lib.Properties.Resources.boldhs;
            toolBold.Name = "toolBold";
            toolBold.Size = new System.Drawing.Size(23, 22);
            toolBold.Text = Once.Lib.Properties.Resources.RtfPanel_Negrita;
            // CheckOnClick lets the button flip its own checked look on each click.
            // rtf_SelectionChanged then overwrites it from the actual font whenever the selection
            // moves.
            toolBold.CheckOnClick = true;
            toolBold.Click += new EventHandler(Botones_Click);
            // 
            // toolItalic
            // 
            toolItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolItalic.Image = Once.Lib.Properties.Resources.ItalicHS;
            toolItalic.Name = "toolItalic";
            toolItalic.Size = new System.Drawing.Size(23, 22);
            toolItalic.Text = Once.Lib.Properties.Resources.RtfPanel_Italic;
            toolItalic.CheckOnClick = true;
            toolItalic.Click += new EventHandler(Botones_Click);
            // 
            // toolUnderline
            // 
            toolUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolUnderline.Image = Once.Lib.Properties.Resources.underline;
            toolUnderline.Name = "toolUnderline";
            toolUnderline.Size = new System.Drawing.Size(23, 22);
            toolUnderline.Text = Once.Lib.Properties.Resources.RtfPanel_Subrayado;
            toolUnderline.CheckOnClick = true;
            toolUnderline.Click += new EventHandler(Botones_Click);
            // 
            // toolLeft
            // 
            toolLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolLeft.Image = Once.Lib.Properties.Resources.ParagraphLeftJustify;
            toolLeft.Name = "toolLeft";
            toolLeft.Size = new System.Drawing.Size(23, 22);
            toolLeft.Text = Once.Lib.Properties.Resources.RtfPanel_AlineacionIzquierda;
            toolLeft.Click += new EventHandler(Botones_Click);
            // The three alignment buttons act as a group. Each toggles itself on click, and
            // Botones_Click clears the other two.
            toolLeft.CheckOnClick = true;
            // Starts checked because new text in the editor is left-aligned.
            toolLeft.Checked = true;

            // 
            // toolCenter
            // 
            toolCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolCenter.Image = Once.Lib.Properties.Resources.ParagraphCenterJustify;
            toolCenter.Name = "toolCenter";
            toolCenter.Size = new System.Drawing.Size(23, 22);
            toolCenter.Text = Once.Lib.Properties.Resources.RtfPanel_AlineacionCentro;
            toolCenter.Click += new EventHandler(Botones_Click);
            toolCenter.CheckOnClick = true;

            // 
            // toolRight
            // 
            toolRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolRight.Image = Once.Lib.Properties.Resources.ParagraphRightJustify;
            toolRight.Name = "toolRight";
            toolRight.Size = new System.Drawing.Size(23, 22);
            toolRight.Text = Once.Lib.Properties.Resources.RtfPanel_AlineacionDerecha;
            toolRight.Click += new EventHandler(Botones_Click);
            toolRight.CheckOnClick = true;
            // toolIndent
            // 
            toolIndent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolIndent.Image = Once.Lib.Properties.Resources.IndentHS;
            toolIndent.Name = "toolIndent";
            toolIndent.Size = new System.Drawing.Size(23, 22);
            toolIndent.Text = Once.Lib.Properties.Resources.RtfPanel_AplicarSangria;
            // Indent and outdent have no CheckOnClick; they are one-shot commands, not toggles.
            toolIndent.Click += new EventHandler(Botones_Click);
            // 
            // toolNoIndent
            // 
            toolNoIndent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolNoIndent.Image = Once.Lib.Properties.Resources.OutdentHS;
            toolNoIndent.Name = "toolNoIndent";
            toolNoIndent.Size = new System.Drawing.Size(23, 22);
            toolNoIndent.Text = Once.Lib.Properties.Resources.RtfPanel_AnularSangria;
            toolNoIndent.Click += new EventHandler(Botones_Click);
            // 
            // toolBullet
            // 
            toolBullet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolBullet.Image = Once.Lib.Properties.Resources.List_BulletsHS;
            toolBullet.Name = "toolBullet";
            toolBullet.Size = new System.Drawing.Size(23, 22);
            toolBullet.Text = Once.Lib.Properties.Resources.RtfPanel_ListaElementos;
            toolBullet.Click += new EventHandler(Botones_Click);
            // 
            // toolFuente
            // 
            toolFuente.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolFuente.Image = Once.Lib.Properties.Resources.FontDialogHS;
            toolFuente.Name = "toolFuente";
            toolFuente.Size = new System.Drawing.Size(23, 22);
            toolFuente.Text = Once.Lib.Properties.Resources.RtfPanel_Fuente;
            toolFuente.Click += new EventHandler(Botones_Click);


            // 
            // toolImportar
            // 
            toolImportar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolImportar.Image = Once.Lib.Properties.Resources.openfolderHS;
            // This Name, not "toolImportar", is the key Botones_Click uses for the open action;
            // renaming it silently disconnects the button.
            toolImportar.Name = "toolAbrir";
            toolImportar.Size = new System.Drawing.Size(23, 22);
            toolImportar.Text = Once.Lib.Properties.Resources.RtfPanel_Abrir;
            toolImportar.Click += new EventHandler(Botones_Click);
            // 
            // toolExportar
            // 
            toolExportar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolExportar.Image = Once.Lib.Properties.Resources.OpenSelectedItemHS;
            // Likewise this Name, "toolAbrirEnProcesador", is what selects the export branch in
            // Botones_Click.
            toolExportar.Name = "toolAbrirEnProcesador";
            toolExportar.Size = new System.Drawing.Size(23, 22);
            toolExportar.Text = Once.Lib.Properties.Resources.RtfPanel_Exportar;
            toolExportar.Click += new EventHandler(Botones_Click);


            //
            // toolVistaPrevia
            //
            toolVistaPrevia.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolVistaPrevia.Image = Once.Lib.Properties.Resources.PrintPreviewHS;
            toolVistaPrevia.Name = "toolVistaPrevia";
            toolVistaPrevia.Size = new System.Drawing.Size(23, 22);
            toolVistaPrevia.Text = Once.Lib.Properties.Resources.RtfPanel_VistaPrevia;
            toolVistaPrevia.Click += new System.EventHandler(Botones_Click);
            //
            // toolConfigurarPagina
            //
            toolConfigurarPagina.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolConfigurarPagina.Image = Once.Lib.Properties.Resources.PrintSetupHS;
            toolConfigurarPagina.Name = "toolConfigurarPagina";
            toolConfigurarPagina.Size = new System.Drawing.Size(23, 22);
            toolConfigurarPagina.Text = Once.Lib.Properties.Resources.RtfPanel_ConfigurarPagina;
            toolConfigurarPagina.Click += new System.EventHandler(Botones_Click);
            //
            // toolImprimir
            //
            toolImprimir.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            toolImprimir.Image = Once.Lib.Properties.Resources.PrintHS;
            toolImprimir.Name = "toolImprimir";
            toolImprimir.Size = new System.Drawing.Size(23, 22);
            toolImprimir.Text = Once.Lib.Properties.Resources.RtfPanel_Imprimir;
            toolImprimir.Click += new System.EventHandler(Botones_Click);
            // 
            // printDocument1
            // 
            printDocument1.BeginPrint += new PrintEventHandler(printDocument1_BeginPrint);
            printDocument1.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);

            // All three dialogs share this one document, so margins or paper chosen in page setup
            // are what preview and print use.
            printPreviewDialog1.Document = printDocument1;
            pageSetupDialog1.Document = printDocument1;
            printDialog1.Document = printDocument1;


            barra.ResumeLayout(false);
            menu.ResumeLayout(false);

            // Fill makes the editor take all panel space the top-docked toolbar does not use.
            rtfControl.Dock = DockStyle.Fill;
            rtfControl.Name = "RichTextBox";
            // Keeps the style and alignment buttons in step with the caret as the user moves
            // through the text.
            rtfControl.SelectionChanged += new System.EventHandler(rtf_SelectionChanged);
            // The editor is added before the toolbar. Controls added later are docked first, so
            // the toolbar claims the top edge and the editor fills the rest; reversing these two
            // lines would let the editor lie under the toolbar.
            this.Controls.Add(rtfControl);
            this.Controls.Add(barra);

        }

        /// <summary>
        /// The single editor shown by the panel. The property below exposes it read-only, so
        /// callers can use it directly but cannot swap it for another.
        /// </summary>
        private RichTextBoxPrintCtrl rtfControl = new RichTextBoxPrintCtrl();
        public RichTextBoxPrintCtrl RtfControl
        {
            get
            {
                return rtfControl;
            }
        }

        /// <summary>
        /// Sets name and pixel size before Iniciar, so the docked children lay out against the
        /// requested size from the start.
        /// </summary>
        public RichTextBoxPanel(int pxAncho, int pxAlto, string nombre)
        {
            this.Name = nombre;
            this.Size = new System.Drawing.Size(pxAncho, pxAlto);
            Iniciar();
        }

        /// <summary>
        /// Keeps the Panel's default size; callers are expected to size or dock the panel
        /// themselves.
        /// </summary>
        public RichTextBoxPanel()
        {
            Iniciar();
        }

        /// <summary>
        /// The path is a plain concatenation of AppPath(), directorio and nombreArchivo, so the
        /// caller supplies the separators. For example, "notas\\" and "a.rtf" give
        /// AppPath()+"notas\\a.rtf". The directory is created if absent. A failed save shows the
        /// critical-warning box with the reason and returns false.
        /// </summary>
        public bool GuardarRTF(string directorio, string nombreArchivo)
        {
            try
            {
                // No separator is inserted between AppPath() and directorio, so directorio must
                // carry its own leading or trailing separators as AppPath() requires.
                string direccion = Once.Lib.IO.AppPath() + directorio;
                if (!System.IO.Directory.Exists(direccion))
                {
                    System.IO.Directory.CreateDirectory(direccion);
                }
                // SaveFile with only a path writes the content in RTF format, keeping formatting;
                // the file is overwritten if it already exists.
                rtfControl.SaveFile(direccion + nombreArchivo);
                return true;
            }
            catch (Exception ex)
            {
                DisplayMessages.AvisoCritico(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reading or writing the panel's Text goes to the editor's plain text. Formatting is not
        /// part of this value; use RtfCode for that.
        /// </summary>
        public override string Text
        {
            get
            {
                return rtfControl.Text;
            }
            set
            {
                rtfControl.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the editor content as RTF markup, so formatting survives a round trip.
        /// Setting markup the control cannot parse raises the control's own exception.
        /// </summary>
        public string RtfCode
        {
            get
            {
                return rtfControl.Rtf;
            }
            set
            {
                rtfControl.Rtf = value;
            }
        }

        /// <summary>
        /// Focus given to the panel is passed straight on to the editor, so tabbing into the panel
        /// lands the caret in the text.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            rtfControl.Focus();
        }

        /// <summary>
        /// Shared click handler for every toolbar button and context-menu item. It chooses the
        /// action by comparing the sender's Name with fixed strings, so a Name that matches no
        /// branch does nothing. Any exception from an action is shown in a message box and the
        /// panel keeps running.
        /// </summary>
        private void Botones_Click(Object sender, EventArgs e)
        {
            // Both ToolStripButton and ToolStripMenuItem derive from ToolStripItem, so this cast
            // holds for every sender wired in Iniciar.
            ToolStripItem btn = (System.Windows.Forms.ToolStripItem)sender;
            try
            {
                {
                    if (btn.Name == "toolAbrir")
                    {
                        System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
                        // The dialog's result is not checked; a cancelled dialog leaves FileName
                        // empty, which the next test relies on to skip loading.
                        openFileDialog1.ShowDialog();

                        if (openFileDialog1.FileName != "")
                        {
                            // Loads the chosen file as plain text, replacing the editor's content.
                            // Any markup in the file is shown as literal characters, not applied
                            // as formatting.
                            rtfControl.LoadFile(openFileDialog1.FileName, System.Windows.Forms.RichTextBoxStreamType.PlainText);
                        }
                        openFileDialog1.Dispose();
                    }
                    else if (btn.Name == "toolAbrirEnProcesador")
                    {
                        // Writes the content as RTF to a fixed file name under AppPath(),
                        // replacing the previous export each time, then hands that path to
                        // Process.Start so it opens outside this control.
                        this.rtfControl.SaveFile(Once.Lib.IO.AppPath() + "temp.rtf");
                        System.Diagnostics.Process.Start(Once.Lib.IO.AppPath() + "temp.rtf");
                    }
                    else if (btn.Name == "toolConfigurarPagina")
                    { pageSetupDialog1.ShowDialog(); }
                    else if (btn.Name == "toolVistaPrevia")
                    { printPreviewDialog1.ShowDialog(); }
                    else if (btn.Name == "toolImprimir")
                    {
                        // Prints only when the user confirms the printer dialog; Print then raises
                        // BeginPrint and PrintPage.
                        if (printDialog1.ShowDialog() == DialogResult.OK)
                        {
                            printDocument1.Print();
                        }
                    }
                    else if (btn.Name == "toolCortar")
                    { rtfControl.Cut(); }
                    else if (btn.Name == "toolCopiar")
                    { rtfControl.Copy(); }
                    else if (btn.Name == "toolPegar")
                    { rtfControl.Paste(); }
                    else if (btn.Name == "toolBold")
                    {
                        // SelectionFont is null when the selection mixes fonts; reading Bold then
                        // throws and the catch below shows the message. When bold is on, XOR
                        // clears only the Bold bit and keeps the other style bits; otherwise OR
                        // sets it. For example, Bold|Italic ^ Bold leaves Italic.
                        if (rtfControl.SelectionFont.Bold == true)
                        { rtfControl.SelectionFont = new System.Drawing.Font(rtfControl.SelectionFont.FontFamily, rtfControl.SelectionFont.Size, (rtfControl.SelectionFont.Style ^ FontStyle.Bold)); }
                        else
                        { rtfControl.SelectionFont = new System.Drawing.Font(rtfControl.SelectionFont.FontFamily, rtfControl.SelectionFont.Size, (rtfControl.SelectionFont.Style | FontStyle.Bold)); }
                    }
                    else if (btn.Name == "toolItalic")
                    {
                        // Same toggle as bold, applied to the Italic bit: XOR clears it if set, OR
                        // adds it if not, and the family and size are carried over from the
                        // current font.
                        if (rtfControl.SelectionFont.Italic == true)
                        { rtfControl.SelectionFont = new System.Drawing.Font(rtfControl.SelectionFont.FontFamily, rtfControl.SelectionFont.Size, (rtfControl.SelectionFont.Style ^ FontStyle.Italic)); }
                        else
                        { rtfControl.SelectionFont = new System.Drawing.Font(rtfControl.SelectionFont.FontFamily, rtfControl.SelectionFont.Size, (rtfControl.SelectionFont.Style | FontStyle.Italic)); }
                    }
                    else if (btn.Name == "toolUnderline")
                    {
                        // Same toggle again for the Underline bit, rebuilding the font from the
                        // current family, size and changed style.
                        if (rtfControl.SelectionFont.Underline == true)
                        { rtfControl.SelectionFont = new System.Drawing.Font(rtfControl.SelectionFont.FontFamily, rtfControl.SelectionFont.Size, (rtfControl.SelectionFont.Style ^ FontStyle.Underline)); }
                        else
                        { rtfControl.SelectionFont = new System.Drawing.Font(rtfControl.SelectionFont.FontFamily, rtfControl.SelectionFont.Size, (rtfControl.SelectionFont.Style | FontStyle.Underline)); }
                    }
                    else if (btn.Name == "toolLeft")
                    {
                        // Sets left alignment on the selected paragraphs. The other two buttons
                        // are cleared because CheckOnClick has already flipped this one before the
                        // handler runs.
                        rtfControl.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Left;
                        toolCenter.Checked = false;
                        toolRight.Checked = false;
                    }
                    else if (btn.Name == "toolCenter")
                    {
                        // Sets center alignment on the selected paragraphs and clears the left and
                        // right buttons.
                        rtfControl.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Center;
                        toolLeft.Checked = false;
                        toolRight.Checked = false;
                    }
                    else if (btn.Name == "toolRight")
                    {
                        // Sets right alignment on the selected paragraphs and clears the center
                        // and left buttons.
                        rtfControl.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Right;
                        toolCenter.Checked = false;
                        toolLeft.Checked = false;
                    }
                    else if (btn.Name == "toolIndent")
                    { rtfControl.SelectionIndent = 20; }
                    else if (btn.Name == "toolNoIndent")
                    { rtfControl.SelectionIndent = 0; }
                    else if (btn.Name == "toolBullet")
                    {
                        // Toggles bullets on the selected paragraphs. The bullet indent of 5
                        // pixels is set just before turning bullets on, so it applies to the new
                        // list.
                        if (rtfControl.SelectionBullet)
                        {
                            rtfControl.SelectionBullet = false;
                        }
                        else
                        {
                            rtfControl.BulletIndent = 5;
                            rtfControl.SelectionBullet = true;
                        }
                    }
                    else if (btn.Name == "toolFuente")
                    {
                        // ShowColor adds a color picker to the dialog. On OK, both the chosen
                        // color and the font are applied to the selection, replacing its family,
                        // size and style in one step.
                        System.Windows.Forms.FontDialog fuente = new System.Windows.Forms.FontDialog();
                        fuente.ShowColor = true;
                        if (fuente.ShowDialog() == DialogResult.OK)
                        {
                            rtfControl.SelectionColor = fuente.Color;
                            rtfControl.SelectionFont = fuente.Font;
                        }
                        // The dialog is created per click and disposed right after use, whether or
                        // not OK was pressed.
                        fuente.Dispose();
                    }
                    else if (btn.Name == "toolColor")
                    {
                        ColorDialog micolor = new ColorDialog();
                        if (micolor.ShowDialog() == DialogResult.OK)
                        {
                            rtfControl.SelectionColor = micolor.Color;
                        }
                        micolor.Dispose();
                    }
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Runs on every caret or selection move. It sets the bold, italic and underline buttons
        /// from the selection's font and the three alignment buttons from its alignment.
        /// </summary>
        private void rtf_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectionFont is null when the selection spans more than one font. In that case
                // the style buttons keep their previous states instead of throwing.
                if (rtfControl.SelectionFont != null)
                {
                    toolBold.Checked = rtfControl.SelectionFont.Bold;
                    toolItalic.Checked = rtfControl.SelectionFont.Italic;
                    toolUnderline.Checked = rtfControl.SelectionFont.Underline;
                }
                // Only the button for the current alignment is checked; the other two are cleared.
                toolLeft.Checked = rtfControl.SelectionAlignment == HorizontalAlignment.Left;
                toolCenter.Checked = rtfControl.SelectionAlignment == HorizontalAlignment.Center;
                toolRight.Checked = rtfControl.SelectionAlignment == HorizontalAlignment.Right;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void btnPageSetup_Click(object sender, EventArgs e)
        {
            pageSetupDialog1.ShowDialog();
        }

        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            printPreviewDialog1.ShowDialog();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                printDocument1.Print();
            }
        }

        /// <summary>
        /// Index of the first character not yet printed. It is shared between BeginPrint, which
        /// resets it, and PrintPage, which advances it.
        /// </summary>
        private int checkPrint;

        private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
        {
            // Resetting here lets a preview followed by a real print, or two prints in a row, each
            // start from character 0 instead of the end reached by the previous run.
            checkPrint = 0;
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The editor prints from checkPrint up to the end of the text, as much as fits on this
            // page, and returns the index where it stopped. That index becomes the start of the
            // next page.
            checkPrint =
               rtfControl.Print(checkPrint,
                  rtfControl.TextLength, e);

            // Stops only once the returned index reaches TextLength. For example, with 5000
            // characters and pages ending at 1800, 3600 and 5000, the first two pages set
            // HasMorePages and the third ends the job. For empty text the first call already meets
            // this, so one page is produced.
            if (checkPrint < rtfControl.TextLength)
            {
                e.HasMorePages = true;
                return;
            }
            else
                e.HasMorePages = false;
        }
    }
}
