/*
 * Calls the keyboard helpers of Key directly. Each KeyPress filter gets a fresh TextBox holding
 * some text plus one typed character, and the test reads back whether the key was handled, which
 * means stopped. Other tests check that Escape closes a form, the tab order built from control
 * positions, and the Enter helpers on a shown form.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Once.Lib.Tests
{
    public class KeyTests
    {
        /// <summary>Whether the filter stops keyChar typed into a box that holds text.</summary>
        private static bool Stops(KeyPressEventHandler filter, string text, char keyChar)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(keyChar);
            filter(new TextBox { Text = text }, e);
            return e.Handled;
        }

        [Fact]
        public void FiltersLetKeysThroughOrStopThem()
        {
            // Digits pass and letters stop. Backspace passes, so the box can still be edited.
            Assert.False(Stops(Key.JustInteger_KeyPress, "", '5'));
            Assert.True(Stops(Key.JustInteger_KeyPress, "", 'a'));
            Assert.False(Stops(Key.JustInteger_KeyPress, "1", '\b'));
            // A quote and a percent sign both count as SQL reserved characters.
            Assert.True(Stops(Key.PreventSQLReservedCharacters_KeyPress, "", '\''));
            Assert.False(Stops(Key.PreventSQLReservedCharacters_KeyPress, "", 'a'));
            Assert.True(Stops(Key.PreventAlphaCharacters_KeyPress, "", 'a'));
            Assert.False(Stops(Key.PreventAlphaCharacters_KeyPress, "", '1'));
            Assert.True(Stops(Key.PreventNumericCharacters_KeyPress, "", '1'));
            Assert.False(Stops(Key.PreventNumericCharacters_KeyPress, "", 'a'));
            Util.InCulture("", () =>
            {
                Assert.True(Stops(Key.PreventDecimalSeparatorCharacter_KeyPress, "", '.'));
                Assert.False(Stops(Key.PreventDecimalSeparatorCharacter_KeyPress, "", ','));
            });
            Assert.True(Key.IsSQLReservedCharacter('%'));
            Assert.False(Key.IsSQLReservedCharacter('a'));
            Assert.True(Key.IsDirectionKey(Keys.Left));
            Assert.False(Key.IsDirectionKey(Keys.Enter));
        }

        [Fact]
        public void SignsGoOnlyFirst()
        {
            foreach (KeyPressEventHandler filter in new KeyPressEventHandler[] { Key.JustSignedInteger_KeyPress, Key.JustSignedDecimal_KeyPress })
            {
                // A sign passes only into an empty box. After -1 a second minus is stopped while
                // digits still pass. The unsigned decimal filter refuses a minus even at the
                // start.
                Assert.False(Stops(filter, "", '-'));
                Assert.False(Stops(filter, "", '+'));
                Assert.True(Stops(filter, "", 'a'));
                Assert.True(Stops(filter, "-1", '-'));
                Assert.False(Stops(filter, "-1", '2'));
            }
            Assert.True(Stops(Key.JustDecimal_KeyPress, "", '-'));
        }

        [Fact]
        public void DecimalsTakeOneSeparator()
        {
            Util.InCulture("", () =>
            {
                foreach (KeyPressEventHandler filter in new KeyPressEventHandler[] { Key.JustDecimal_KeyPress, Key.JustSignedDecimal_KeyPress })
                {
                    // The first dot passes and a second is stopped; letters stop whether or not a
                    // dot is already there.
                    Assert.False(Stops(filter, "1", '.'));
                    Assert.True(Stops(filter, "1.5", '.'));
                    Assert.True(Stops(filter, "1.5", 'a'));
                    Assert.False(Stops(filter, "1.5", '7'));
                    Assert.True(Stops(filter, "1", 'a'));
                }
            });
        }

        [Fact]
        public void EscapeClosesTheForm()
        {
            Form form = new Form();
            Key.SetEscToClose(form);
            form.Show();
            // Escape must close the shown form. Closing a shown modeless form disposes it, which
            // IsDisposed reports.
            Util.Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void TabOrderRunsLeftToRightThenTopToBottom()
        {
            // Controls are added out of order, so the numbers can only come from their positions:
            // top to bottom, then left to right for equal tops. The inner panel's own controls are
            // numbered too, a before b.
            Panel panel = new Panel { Size = new Size(300, 300) };
            Button abajo = new Button { Location = new Point(0, 100) };
            Button derecha = new Button { Location = new Point(150, 10) };
            Button izquierda = new Button { Location = new Point(10, 10) };
            Panel interior = new Panel { Location = new Point(100, 200), Size = new Size(100, 80) };
            Button fuera = new Button { Location = new Point(10, 400) };
            TextBox b = new TextBox { Location = new Point(50, 0) };
            TextBox a = new TextBox { Location = new Point(0, 0) };
            interior.Controls.AddRange(new Control[] { b, a });
            panel.Controls.AddRange(new Control[] { fuera, abajo, interior, derecha, izquierda });
            Key.SetTabOrderI(panel);
            Assert.True(izquierda.TabIndex < derecha.TabIndex && derecha.TabIndex < abajo.TabIndex && abajo.TabIndex < interior.TabIndex);
            // A control below the panel's display area comes last.
            Assert.True(interior.TabIndex < fuera.TabIndex);
            Assert.True(a.TabIndex < b.TabIndex);
        }

        [Fact]
        public void EnterHelpersActOnTheContainersControls()
        {
            using (Form form = new Form())
            {
                // Both boxes hold text, so select-all on enter can be measured through the
                // selection length.
                TextBox uno = new TextBox { Name = "uno", Text = "hola", Location = new Point(0, 0) };
                TextBox dos = new TextBox { Name = "dos", Text = "adiós", Location = new Point(0, 30) };
                form.Controls.AddRange(new Control[] { uno, dos });
                Key.SetTabToEnter(form);
                // SetTabToEnter accepts a container or an array of controls, and dos is passed
                // through both.
                Key.SetTabToEnter(new Control[] { dos });
                Key.SetLastEnter(form);
                Key.SetSelectAllOnEnter(form);
                form.Show();

                // Entering dos records its name in lastEnterControlName and selects all of its
                // text.
                Util.Raise(dos, "OnEnter", System.EventArgs.Empty);
                Assert.Equal("dos", Key.lastEnterControlName);
                Assert.Equal(dos.Text.Length, dos.SelectionLength);

                KeyEventArgs enter = new KeyEventArgs(Keys.Return);
                // Return is sent straight to the handler, and the handler suppresses the key
                // press.
                Key.TabToEnter_KeyDown(uno, enter);
                Assert.True(enter.SuppressKeyPress);
            }
        }
    }
}
