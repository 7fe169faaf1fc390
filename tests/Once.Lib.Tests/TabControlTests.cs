/*
 * Checks that NorraVo.TabControl, docked on a shown form, selects its second page by index and
 * shows that page's child control.
 */
using System.Windows.Forms;
using Xunit;

namespace Once.Lib.Tests
{
    public class TabControlTests
    {
        [Fact]
        public void HostsPagesOnAForm()
        {
            using (Form form = new Form())
            {
                NorraVo.TabControl tabs = new NorraVo.TabControl { Dock = DockStyle.Fill };
                tabs.TabPages.Add("uno", "Uno");
                tabs.TabPages.Add("dos", "Dos");
                // Only the second page gets a control, so that control's visibility shows the
                // second page is the one displayed.
                tabs.TabPages["dos"].Controls.Add(new TextBox());
                form.Controls.Add(tabs);
                form.Show();
                tabs.SelectedIndex = 1;
                Assert.Equal("Dos", tabs.SelectedTab.Text);
                Assert.True(tabs.TabPages["dos"].Controls[0].Visible);
            }
        }
    }
}
