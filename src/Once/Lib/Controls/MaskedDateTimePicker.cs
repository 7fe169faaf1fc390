/*
 * A masked text box for dates in the current culture's order. The constructor derives an input
 * mask and a matching four-digit-year format from the short date pattern, and that one format is
 * used both to write Text and to read it back into the private value. On focus it puts a
 * MonthCalendar in a panel on the containing form; picking a date writes it to the box, removes
 * the panel and sends Tab. Up and Down step the date by one day. The panel is removed when the
 * form's visibility changes or when a hooked control on the form gets focus.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;


namespace Once.Lib.Controls
{
    public class MaskedDateTimePicker : MaskedTextBox
    {
        private string separador;
        /// <summary>
        /// Format for both writing and parsing Text; its two-digit day and month and four-digit
        /// year line up with the mask.
        /// </summary>
        private string convertFormat;
        private string maskVacio;
        /// <summary>
        /// Panel holding the calendar; null once it has been removed.
        /// </summary>
        private AntiFlickPanel pnl;
        private MonthCalendar dtp;
        /// <summary>
        /// Looked up on the first focus and reused afterwards.
        /// </summary>
        private Form containerForm;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Value { 
            get { return value; } 
            set { 
                this.value = value; 
                if (value != DateTime.MinValue)
                    this.Text = value.ToString(convertFormat);
                else
                    this.Text = "";
            } 
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string Mask 
        { 
            get { 
                return base.Mask;
            } 
            set { 
                base.Mask = value;
            } 
        }
        private DateTime value;

        /// <summary>
        /// Remembers hooked controls, so walking the form again on each focus adds no second
        /// handler.
        /// </summary>
        private List<Control> controlesAsignadosAGotFocus = new List<Control>();

        public MaskedDateTimePicker()
            : base()
        {
            separador = CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
            // The comparison ignores case; day-first and month-first patterns share the same 2-2-4
            // mask.
            if (CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.StartsWith("y", true, null))
            {
                maskVacio = "0000" + separador + "00" + separador + "00";
            }
            else
                maskVacio = "00" + separador + "00" + separador + "0000";
            this.Mask = maskVacio;
            // The case-insensitive positions of d, m and y choose the order. For "M/d/yyyy", iD=2,
            // iM=0 and iY=4, so day is not first and month precedes year, giving MM/dd/yyyy.
            int iD = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.IndexOf("d", StringComparison.InvariantCultureIgnoreCase);
            int iM = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.IndexOf("m", StringComparison.InvariantCultureIgnoreCase);
            int iY = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.IndexOf("y", StringComparison.InvariantCultureIgnoreCase);
            if (iD < iM && iD < iY)
            {
                convertFormat = "dd" + separador + "MM" + separador + "yyyy";
            }
            else
                if (iM < iY)
                {
                    convertFormat = "MM" + separador + "dd" + separador + "yyyy";
                }
                else
                {
                    convertFormat = "yyyy" + separador + "MM" + separador + "dd";
                }

            this.GotFocus += new EventHandler(MaskedDateTimePicker_GotFocus);
            this.KeyDown += new KeyEventHandler(MaskedDateTimePicker_KeyDown);
            this.TextChanged += new EventHandler(MaskedDateTimePicker_TextChanged);
        }

        /// <summary>
        /// Typing, the arrow keys and the today fill-in change only Text, so Value follows it here:
        /// the date shown (a Value set on that same day keeps its time), or MinValue when the box
        /// shows no whole date.
        /// </summary>
        private void MaskedDateTimePicker_TextChanged(object sender, EventArgs e)
        {
            DateTime d;
            if (!DateTime.TryParseExact(this.Text, convertFormat, CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out d))
                value = DateTime.MinValue;
            else if (d != value.Date)
                value = d;
        }

        private void MaskedDateTimePicker_GotFocus(object sender, EventArgs e)
        {
            if (this.ReadOnly) return;
            if (containerForm == null) containerForm = ((Control)sender).FindForm();
            
            // Each focus builds a fresh calendar, so any earlier panel is taken off the form
            // and disposed first.
            if (pnl != null)
            {
                containerForm.Controls.Remove(pnl);
                pnl.Dispose();
            }

            pnl = new AntiFlickPanel();
            dtp = new MonthCalendar();
            dtp.MaxSelectionCount = 1;

            MaskedTextBox mtbx = (MaskedTextBox)sender;
            
            
            pnl.Name = "___cal";
            pnl.Visible = false;
            dtp.TabStop = false;
            // Lets dtp_DateSelected find the box from the calendar alone.
            dtp.Tag = sender;
            pnl.AutoSize = true;
            pnl.Size = new Size(dtp.Width - 5, dtp.Height);
            pnl.Controls.Add(dtp);

            containerForm.Controls.Add(pnl);
            // Removed first, so that repeated focuses leave the form with one handler.
            containerForm.VisibleChanged -= new EventHandler(killDtp_GotFocus);
            containerForm.VisibleChanged += new EventHandler(killDtp_GotFocus);
            AsignarKillGotFocusAControlesParaEliminarElCalendario(containerForm);
            Point screenpoint = Common.GetControlPos(mtbx);
           
            pnl.Left = screenpoint.X;
            // The panel goes 3 pixels below the box when the remaining form height exceeds its
            // height. For example, with a form 600 high and a 20-high box at Y 500, only 77 pixels
            // remain, so a taller calendar is placed above the box.
            if ((containerForm.Height - (screenpoint.Y + mtbx.Height + 3)) > pnl.Height)
            {
                pnl.Top = screenpoint.Y + mtbx.Height + 3;
            }
            else
            {
                pnl.Top = screenpoint.Y - 3 - dtp.Height;
            }
            pnl.BringToFront();
            pnl.Visible = true;
            // With no date set, value is DateTime.MinValue, which MonthCalendar rejects, so the
            // calendar then keeps its own date.
            if (this.value != DateTime.MinValue)
                dtp.SelectionStart = this.value;
            // Subscribed on each new calendar; the previous one went away with its disposed panel.
            dtp.DateSelected += dtp_DateSelected;
        }
        /// <summary>
        /// Only leaf controls of the listed types get the handler; containers are walked, not
        /// hooked. A MaskedTextBox, this control included, derives from TextBoxBase rather than
        /// TextBox, so it is not hooked.
        /// </summary>
        private void AsignarKillGotFocusAControlesParaEliminarElCalendario(Control c)
        {
            if (c.Controls.Count == 0)
            {
                if ((c is ComboBox || c is TextBox || c is Button || c is CheckBox || c is ListBox) && !controlesAsignadosAGotFocus.Contains(c))
                {
                    controlesAsignadosAGotFocus.Add(c);
                    c.GotFocus += new EventHandler(killDtp_GotFocus);
                    return;
                }
            }
            else
            {
                foreach (Control ctrl in c.Controls)
                {
                    AsignarKillGotFocusAControlesParaEliminarElCalendario(ctrl);
                }
            }

        }
        /// <summary>
        /// Sender is the form or a hooked control, so FindForm works for both. Setting pnl to null
        /// stops a later call from removing it twice.
        /// </summary>
        private void killDtp_GotFocus(object sender, EventArgs e)
        {
            if (containerForm == null) containerForm = ((Control)sender).FindForm();
               if (pnl != null)
                {
                    containerForm.Controls.Remove(pnl);
                    pnl.Dispose();
                    pnl = null;
                }
        }

        private void MaskedDateTimePicker_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.ReadOnly) return;
            // An empty mask holds only blanks and separators, e.g. "  /  /" or, year first,
            // "    /  /"; an arrow key then fills in today.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
                if (this.Text.Replace(separador, "").Trim() == "") { this.Text = DateTime.Now.ToString(convertFormat); dtp.SelectionStart = DateTime.Now; e.Handled = true; return; }

            // Up moves one day earlier and Down one day later; Handled keeps the box from also
            // acting on the key.
            if (e.KeyCode == Keys.Up && Common.IsDate(this.Text))
            {
                DateTime d = DateTime.ParseExact(this.Text, convertFormat, CultureInfo.CurrentCulture.DateTimeFormat);
                d = d.AddDays(-1);
                this.Text = d.ToString(convertFormat);
                dtp.SelectionStart = d;
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Down && Common.IsDate(this.Text))
            {
                DateTime d = DateTime.ParseExact(this.Text, convertFormat, CultureInfo.CurrentCulture.DateTimeFormat);
                d = d.AddDays(1);
                this.Text = d.ToString(convertFormat);
                dtp.SelectionStart = d;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Writing Text already updates value through TextChanged; e.Start is then assigned
        /// directly.
        /// </summary>
        private void dtp_DateSelected(object sender, DateRangeEventArgs e)
        {
            MaskedTextBox mtbx = (MaskedTextBox)((MonthCalendar)sender).Tag;
            mtbx.Text = e.Start.ToString(convertFormat);
            value = e.Start; 
            // Focus can raise GotFocus, which builds a new panel, so killDtp_GotFocus runs after
            // it to remove that panel before Tab moves on.
            mtbx.Focus();
            killDtp_GotFocus(mtbx, new EventArgs());
            System.Windows.Forms.SendKeys.Send("{TAB}");
        }
    }

   
}
