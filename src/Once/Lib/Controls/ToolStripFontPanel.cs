/*
 * Hosts a FontPanel on a ToolStrip and passes its Font straight through; it is kept out of the
 * Toolbox.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Once.Lib.Controls
{
    [ToolboxItem(false)]
    public class ToolStripFontPanel : ToolStripControlHost
    {
        public ToolStripFontPanel()
            : base(new FontPanel())
        {
        }
        public FontPanel EditingControl
        {
            get { return this.Control as FontPanel; }
        }

        /// <summary>
        /// Hides the host's own Font and forwards to the hosted panel instead.
        /// </summary>
        public Font Font
        {
            get { return this.EditingControl.Font; }
            set { this.EditingControl.Font = value; }
        }
    }
}
