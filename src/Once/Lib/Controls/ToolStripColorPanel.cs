/*
 * Hosts a ColorPanel on a ToolStrip and passes its Color straight through; it is kept out of the
 * Toolbox.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Once.Lib.Controls
{
    [ToolboxItem(false)]
    public class ToolStripColorPanel : ToolStripControlHost
    {
        public ToolStripColorPanel()
            : base(new ColorPanel())
        {
        }
        /// <summary>
        /// The constructor hosts a ColorPanel, so this cast succeeds.
        /// </summary>
        public ColorPanel EditingControl
        {
            get { return this.Control as ColorPanel; }
        }

        public Color Color
        {
            get { return this.EditingControl.Color; }
            set { this.EditingControl.Color = value; }
        }
    }
}
