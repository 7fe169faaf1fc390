using System;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;

namespace Once.Lib
{
    /// <summary>
    /// Funciones para el tratamiento del teclado
    /// </summary>
    public static class Key
    {
        // Lista actualizada al 29/04/19
        public static char[] sqlReservedCharacters = { '%', '*', char.Parse("'") };


        /// <summary>
        /// Only the characters in the public sqlReservedCharacters array count. Changing that array
        /// at runtime affects both checks here.
        /// </summary>
        public static bool IsSQLReservedCharacter(char keyChar)
        {
            foreach (char chTmp in sqlReservedCharacters)
            {
                if (keyChar == chTmp)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsBackspaceOrCTRL(char ch)
        {
            // Backspace plus Ctrl+C, Ctrl+V and Ctrl+X as they arrive in KeyPress, so these
            // editing shortcuts get through the filters. Other control characters such as Ctrl+Z
            // do not.
            if (ch == '\b' || ch == '\x3' || ch == '\x16' || ch == '\x18')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cancela la entrada de caracteres reservados de SQL en el Keypress de un control
        /// </summary>
        /// <param name="e"></param>
        public static void PreventSQLReservedCharacters_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled drops the character before it reaches the control's text.
            foreach (char chTmp in sqlReservedCharacters)
            {
                if (e.KeyChar == chTmp)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Cancela la entrada de letras en el Keypress de un control
        /// </summary>
        /// <param name="e"></param>
        public static void PreventAlphaCharacters_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsLetter(e.KeyChar))
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// Cancela la entrada de digitos en el Keypress de un control
        /// </summary>
        /// <param name="e"></param>
        public static void PreventNumericCharacters_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Cancela la entrada de la coma en el Keypress de un control
        /// </summary>
        /// <param name="e"></param>
        public static void PreventDecimalSeparatorCharacter_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Uses the currency decimal separator, which in some cultures differs from the number
            // separator.
            string separador = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;

            if (e.KeyChar.ToString() == separador)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Admite sólamente enteros en el Keypress de un control
        /// </summary>
        public static void JustInteger_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (IsBackspaceOrCTRL(e.KeyChar) == false)
            {
                // Only ASCII digits pass. Ctrl+V is let through, so pasted text is never checked.
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Admite sólamente enteros que pueden ser negativos en el Keypress de un control
        /// </summary>
        public static void JustSignedInteger_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A sign is allowed only while the box is empty. The check looks at the whole text,
            // not the caret, so a sign cannot be added before existing digits.
            string strTmp = ((Control)sender).Text;
            if (strTmp.Length == 0 && IsBackspaceOrCTRL(e.KeyChar) == false && e.KeyChar != '+' && e.KeyChar != '-')
            {
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                return;
                }
            }
            // Once there is text, only digits and editing keys pass.
            if (strTmp.Length > 0  && IsBackspaceOrCTRL(e.KeyChar) == false)
            {
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Admite sólamente decimales positivos en el Keypress de un control
        /// </summary>
        public static void JustDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            string strTmp = ((Control)sender).Text;

            string separador = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;

            // Once a separator is present only digits pass, so a second separator is refused.
            if (strTmp.IndexOf(separador) >= 0)
            {
                if (IsBackspaceOrCTRL(e.KeyChar) == false && (e.KeyChar < '0' || e.KeyChar > '9'))
                {
                    e.Handled = true;
                return;
                }
            }
            else
            {
                // In an empty box a separator falls through to the digit check below and is
                // refused.
                if (strTmp.Length > 0)
                {
                    // With text and no separator yet, any of . , ; : is taken as a decimal point.
                    // The culture's separator passes as typed, and the others are swallowed.
                    if (e.KeyChar == '.' || e.KeyChar == ',' || e.KeyChar == ';' || e.KeyChar == ':')
                    {
                        if (e.KeyChar.ToString() != separador)
                        {
                            e.Handled = true;
                            // SendKeys raises a new KeyPress with the real separator, which takes
                            // the branch above that lets it through.
                            SendKeys.Send(separador);
                    return;
                        }
                        return;
                    }
                }

                if (IsBackspaceOrCTRL(e.KeyChar) == false)
                {
                    if (e.KeyChar < '0' || e.KeyChar > '9')
                    {
                        e.Handled = true;
                    }
                }

            }
        }

        /// <summary>
        /// Admite sólamente decimales con signo en el Keypress de un control
        /// </summary>
        public static void JustSignedDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            string strTmp = ((Control)sender).Text;

            string separador = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;

            // In an empty box a sign, a digit or an editing key is accepted.
            if (strTmp.Length == 0 && IsBackspaceOrCTRL(e.KeyChar) == false && e.KeyChar != '+' && e.KeyChar != '-')
            {
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                    return;
                }
            }
            if (strTmp.Length > 0)
            {
                // After text exists, the same separator rules as JustDecimal apply, so "-." is
                // allowed.
                if (strTmp.IndexOf(separador) >= 0)
                {
                    if (IsBackspaceOrCTRL(e.KeyChar) == false && (e.KeyChar < '0' || e.KeyChar > '9'))
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else
                {
                    if (strTmp.Length > 0)
                    {
                        if (e.KeyChar == '.' || e.KeyChar == ',' || e.KeyChar == ';' || e.KeyChar == ':')
                        {
                            if (e.KeyChar.ToString() != separador)
                            {
                                e.Handled = true;
                                SendKeys.Send(separador);
                                return;
                            }
                            return;
                        }
                    }

                    if (IsBackspaceOrCTRL(e.KeyChar) == false && e.KeyChar != '\b')
                    {
                        if (e.KeyChar < '0' || e.KeyChar > '9')
                        {
                            e.Handled = true;
                        }
                    }

                }
            }
        }


        /// <summary>
        /// EventHandler para cerrar la ventana con Escape
        /// </summary>
        public static void EscClose_KeyDown(object sender, KeyEventArgs e)
        {
            // FindForm returns the containing form, so this works whether it is attached to the
            // form itself or to a child control.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                ((Control)sender).FindForm().Close();
            }
        }

        /// <summary>
        /// Establece que al pulsar Escape la ventana se cierra se cierra
        /// </summary>
        public static void SetEscToClose(Form frm)
        {
            // KeyPreview lets the form see keys before the focused control, so Escape closes it
            // from any child.
            frm.KeyPreview = true;
            frm.KeyDown += new KeyEventHandler(EscClose_KeyDown);
        }

        /// <summary>
        /// Declara un EventHandler con la acción Tab al pulsar Enter
        /// </summary>
        public static KeyEventHandler tabToEnter = new KeyEventHandler(TabToEnter_KeyDown);

        /// <summary>
        /// EventHandler Tab al pulsar Enter
        /// </summary>
        public static void TabToEnter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                // SuppressKeyPress stops the Enter character from reaching the control, so a
                // multiline box gets no new line.
                e.SuppressKeyPress = true;
                e.Handled = true;
                // Focus then moves as a Tab press would, following TabIndex order.
                System.Windows.Forms.SendKeys.Send("{TAB}");
            }
        }

        /// <summary>
        /// Establece el TabToEnter en los controles directos del contenedor
        /// </summary>
        public static void SetTabToEnter(Control containerControl)
        {
            // Only direct children are hooked. Nested containers need their own call.
            System.Reflection.EventInfo evt;
            foreach (Control ctrCTR in containerControl.Controls)
            {
                evt = ctrCTR.GetType().GetEvent("KeyDown");
                if (evt != null)
                {
                    // Calling this twice attaches the shared handler twice, so one Enter then
                    // sends two Tabs.
                    evt.AddEventHandler(ctrCTR, tabToEnter);
                }
            }
        }

        /// <summary>
        /// Establece el TabToEnter en una lista de controles
        /// </summary>
        public static void SetTabToEnter(Control[] controlList)
        {
            System.Reflection.EventInfo evt;
            foreach (Control item in controlList)
            {
                evt = item.GetType().GetEvent("KeyDown");
                if (evt != null)
                {
                    evt.AddEventHandler(item, tabToEnter);
                }
            }
        }

        /// <summary>
        /// Establece el orden de tabulacion recursivamente en los controles
        /// De izquierda a derecha y de arriba a abajo
        /// </summary>
        public static void SetTabOrderI(Control ctr)
        {
            int minWidth = 0;
            int minHeight = 0;
            int Pos;
            int numTab = 0;
            int controlTmp = 0;
            Control activeControl;
            Control controlTmp1 = null;
            bool[] controlChecks;

            // Controls without children, and the children of a DataGridView, are not reordered.
            if (ctr.Controls.Count == 0)
            {
                return;
            }

            if (ctr is DataGridView)
            {
                return;
            }

            controlChecks = new bool[ctr.Controls.Count];

            bool todoCheck;                                                                                         //Nos servirá para salir del bucle DO
            do
            {
                // Each pass picks the topmost unassigned control, then the leftmost one at exactly
                // that Y.
                minWidth = int.MaxValue;                                                                            //Inicializamos los valores a buscar, también fuera del área visible
                minHeight = int.MaxValue;
                todoCheck = false;

                // For example, controls at (10,5), (50,5) and (10,30) get indexes 0, 1 and 2.
                for (Pos = 0; Pos <= ctr.Controls.Count - 1; Pos++)                                                 //Primero buscamos la posición más arriba
                {
                    if (controlChecks[Pos] == false)
                    {
                        activeControl = ctr.Controls[Pos];

                        if (activeControl.Location.Y < minHeight)
                        {
                            minHeight = activeControl.Location.Y;
                        }
                    }
                }

                for (Pos = 0; Pos <= ctr.Controls.Count - 1; Pos++)                                                 // Ahora el que esté más a la izquierda a esa altura
                {
                    if (controlChecks[Pos] == false)
                    {
                        activeControl = ctr.Controls[Pos];

                        // Only an exact Y match counts, so a control one pixel lower starts a new
                        // row.
                        if (activeControl.Location.Y == minHeight)
                        {                                                                                           // Si él está más a la izquierda nos lo quedamos (junto posicion)
                            if (activeControl.Location.X < minWidth)
                            {
                                minWidth = activeControl.Location.X;
                                controlTmp1 = activeControl;
                                controlTmp = Pos;
                            }
                        }
                        // Any unassigned control keeps the loop going for another pass.
                        todoCheck = true;
                    }
                }

                controlTmp1.TabIndex = numTab;

                numTab += 1;
                // Numbering stops once more than 1000 indexes have been given.
                if (numTab > 1000)
                {
                    break;
                }
                controlChecks[controlTmp] = true;                                                                   // Con esto controlamos que se haya asignado el control y no se le vuelva a dar otro Index
            } while (todoCheck);

            // Children are ordered after their parent. TabIndex is per container, so each
            // container numbers its own children from 0.
            for (Pos = 0; Pos <= ctr.Controls.Count - 1; Pos++)                                                     // Ahora a ver si tiene controles interiores que ordenar
            {
                if (ctr.Controls[Pos].Controls.Count >= 1)
                {
                    SetTabOrderI(ctr.Controls[Pos]);                                                                // Control con controles
                }
            }
        }

        /// <summary>
        /// Shared by every container wired with SetLastEnter. It holds only the name, so same-named
        /// controls on different forms cannot be told apart.
        /// </summary>
        public static string lastEnterControlName = "";

        /// <summary>
        /// Declara un EventHandler guarda el control con el último Enter con funcionabilidad TabStop
        /// </summary>
        public static EventHandler lastEnter = new EventHandler(LastEnter_Enter);

        /// <summary>
        /// EventHandler guarda el control con el último Enter
        /// </summary>
        public static void LastEnter_Enter(object sender, EventArgs e)
        {
            lastEnterControlName = ((Control)sender).Name;
        }

        /// <summary>
        /// Establece el control con el último Enter en los controles directos del contenedor que tengan
        /// funcionabilidad TabStop
        /// </summary>
        public static void SetLastEnter(Control container)
        {
            System.Reflection.EventInfo evt;

            foreach (Control ctr in container.Controls)
            {
                // Only controls that take focus by Tab are hooked. Like SetTabToEnter, this covers
                // direct children only.
                if (ctr.TabStop)
                {
                    evt = ctr.GetType().GetEvent("Enter");
                    if (evt != null)
                    {
                        evt.AddEventHandler(ctr, lastEnter);
                    }
                }
            }
        }

        /// <summary>
        /// Deliara un EventHandler con selección de todo el contenido al entrar
        /// </summary>
        public static EventHandler selectAll = new EventHandler(SelectAll_Enter);

        /// <summary>
        /// EventHandler selecciona todo el contenido al entrar
        /// </summary>
        public static void SelectAll_Enter(object sender, EventArgs e)
        {
            // Anything that is not a TextBox is ignored, so the shared handler can be attached
            // broadly.
            TextBox tb = sender as System.Windows.Forms.TextBox;
            if (tb != null)
            {
                tb.SelectAll();
            }
        }

        /// <summary>
        /// Establece la selección de todo el contenido al entrar en los controles directos del contenedor
        /// </summary>
        /// <param name="container"></param>
        public static void SetSelectAllOnEnter(Control container)
        {
            System.Reflection.EventInfo evt;

            foreach (Control ctr in container.Controls)
            {
                // Only TextBox and its subclasses get the select-all handler.
                if (ctr is TextBox)
                {
                    evt = ctr.GetType().GetEvent("Enter");
                    if (evt != null)
                    {
                        evt.AddEventHandler(ctr, selectAll);
                    }
                }
            }
        }

        /// <summary>
        /// Devuelve si la entrada corresponde con una tecla de dirección teclado
        /// </summary>
        public static bool IsDirectionKey(Keys key)
        {
            if (key == Keys.Up || key == Keys.Right || key == Keys.Down || key == Keys.Left)
            {
                return true;
            }
            return false;
        }

    }
}
