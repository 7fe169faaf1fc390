using System.Windows.Forms;

namespace Once.Lib.Controls
{
    /// <summary>
    /// Panel that paints double-buffered, so the calendar it holds does not flicker.
    /// </summary>
    public class AntiFlickPanel : Panel
    {
        public AntiFlickPanel()
            : base()
        {
            this.DoubleBuffered = true;
        }
    }
}
