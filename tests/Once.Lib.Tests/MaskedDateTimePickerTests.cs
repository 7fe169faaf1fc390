/*
 * Drives MaskedDateTimePicker by invoking its protected overrides through reflection. Focus must
 * open a calendar panel named "___cal" on the parent form. Picking a date must fill Text and Value
 * and remove that panel, and Up and Down must move the date by one day. A theory checks that the
 * mask and the day, month and year order follow the thread culture, set through Util.InCulture so
 * it is restored afterwards. A read-only picker must open no panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using Once.Lib.Controls;

namespace Once.Lib.Tests
{
    public class MaskedDateTimePickerTests
    {
        [Fact]
        public void CalendarPicksTheDateAndArrowsStepADay()
        {
            // The culture is fixed so that the day/month/year text asserted below does not depend
            // on the machine running the tests.
            Util.InCulture("es-ES", () =>
            {
                using (Form form = new Form { Size = new Size(400, 400) })
                {
                    MaskedDateTimePicker picker = new MaskedDateTimePicker { Location = new Point(10, 10) };
                    form.Controls.AddRange(new Control[] { picker, new TextBox { Location = new Point(10, 300) } });
                    form.Show();
                    Util.Raise(picker, "OnGotFocus", EventArgs.Empty);
                    // The panel is looked up among the form's controls, not the picker's.
                    Control panel = form.Controls["___cal"];
                    Assert.True(panel.Visible);

                    MonthCalendar calendar = (MonthCalendar)panel.Controls[0];
                    DateTime date = new DateTime(2026, 12, 13);
                    Util.Raise(calendar, "OnDateSelected", new DateRangeEventArgs(date, date));
                    Assert.Equal("13/12/2026", picker.Text);
                    Assert.Equal(date, picker.Value);
                    Assert.Null(form.Controls["___cal"]);

                    Util.Raise(picker, "OnGotFocus", EventArgs.Empty);
                    // Up goes back a day, so 13/12 becomes 12/12; the two Downs that follow then
                    // reach 14/12.
                    Util.Raise(picker, "OnKeyDown", new KeyEventArgs(Keys.Up));
                    Assert.Equal("12/12/2026", picker.Text);
                    Assert.Equal(date.AddDays(-1), picker.Value);
                    Util.Raise(picker, "OnKeyDown", new KeyEventArgs(Keys.Down));
                    Util.Raise(picker, "OnKeyDown", new KeyEventArgs(Keys.Down));
                    Assert.Equal("14/12/2026", picker.Text);
                    Assert.Equal(date.AddDays(1), picker.Value);

                    // Typed text and the today fill-in of an empty box set Value too.
                    picker.Text = "20/12/2026";
                    Assert.Equal(new DateTime(2026, 12, 20), picker.Value);
                    // MinValue leaves the box empty, as the theory below shows, so Down has no
                    // date to step from and fills in today's.
                    picker.Value = DateTime.MinValue;
                    Util.Raise(picker, "OnKeyDown", new KeyEventArgs(Keys.Down));
                    Assert.Equal(DateTime.Today, picker.Value);
                }
            });
        }

        [Theory]
        [InlineData("es-ES", "00/00/0000", "13/12/2026")]
        [InlineData("en-US", "00/00/0000", "12/13/2026")]
        [InlineData("ja-JP", "0000/00/00", "2026/12/13")]
        public void MaskAndFormatFollowTheCulture(string culture, string mask, string text)
        {
            Util.InCulture(culture, () =>
            {
                MaskedDateTimePicker picker = new MaskedDateTimePicker { Value = new DateTime(2026, 12, 13) };
                Assert.Equal(mask, picker.Mask);
                Assert.Equal(text, picker.Text);
                picker.Value = DateTime.MinValue;
                // Once Value is MinValue, only the mask's separators and blanks may remain in
                // Text.
                Assert.Equal("", picker.Text.Replace("/", "").Trim());
            });
        }

        [Fact]
        public void ReadOnlyPickerOpensNoCalendar()
        {
            using (Form form = new Form())
            {
                MaskedDateTimePicker picker = new MaskedDateTimePicker { ReadOnly = true };
                form.Controls.Add(picker);
                form.Show();
                Util.Raise(picker, "OnGotFocus", EventArgs.Empty);
                Assert.Null(form.Controls["___cal"]);
            }
        }
    }
}
