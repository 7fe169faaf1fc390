/*
 * Subclasses the Windows Forms tab control, and its constructor only chains to the base one.
 */
namespace NorraVo
{
    using System.Windows.Forms;

    public class TabControl : System.Windows.Forms.TabControl
    {
        public TabControl() :
            base()
        { }
    }
}
