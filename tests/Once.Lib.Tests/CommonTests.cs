/*
 * Exercises the general helpers of Common and ObjectCopier: text validators, an input dialog,
 * starting processes, serialising and copying objects, converting and cropping images, ages and
 * date formats, a reversible text cipher, and helpers that act on forms, combos and grids. Dialogs
 * are driven through Util, whose Answer call closes the box with the given result and hands back
 * its title and text. Images and folders go into a fresh temporary folder named by a new GUID.
 * Tests across the assembly run one at a time, since some change an environment variable or the
 * culture and others open forms and message boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Xunit;
using Once.Lib;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Once.Lib.Tests
{
    public class CommonTests
    {
        [Fact]
        public void ValidatesTypedValues()
        {
            // Both a dot and a comma are accepted as decimal marks here.
            Assert.True(Common.IsNumeric("1.5"));
            Assert.True(Common.IsNumeric("1,5"));
            Assert.False(Common.IsNumeric("abc"));
            Assert.True(Common.IsDate("2026-12-13"));
            Assert.False(Common.IsDate("mañana"));
            // Spaces round an address are accepted. An address with no dot in its domain is
            // refused, and so is one buried inside other words.
            Assert.True(Common.IsEmail(" ana@correo.es "));
            Assert.False(Common.IsEmail("ana@correo"));
            Assert.False(Common.IsEmail("escriba a ana@correo.es"));
            Assert.True(Common.IsCommaSeparatedEmailList("ana@correo.es, luis@correo.com"));
            // One bad entry makes the whole list fail.
            Assert.False(Common.IsCommaSeparatedEmailList("ana@correo.es,luis"));
            Assert.True(Common.HaySeparadorDecimal("1,5"));
            Assert.False(Common.HaySeparadorDecimal("15"));
            // The search ignores case, so manzana finds Manzana.
            Assert.True(Common.BuscarEnListaString(new List<string> { "pera", "Manzana" }, "manzana"));
            Assert.False(Common.BuscarEnListaString(new List<string> { "pera", "Manzana" }, "uva"));
        }

        [Fact]
        public void InputBoxReturnsTheTypedText()
        {
            string value = "antes", title = null, prompt = null;
            DialogResult result = DialogResult.None;
            // Util.Modal runs the dialog call and passes the open form to the second delegate.
            // That delegate reads the title and prompt, types a name and presses the accept
            // button.
            Util.Modal(() => result = Common.InputBox("Título", "Escriba su nombre", ref value), f =>
            {
                title = f.Text;
                prompt = f.Controls.OfType<Label>().Single().Text;
                f.Controls.OfType<TextBox>().Single().Text = "Ana";
                ((Button)f.AcceptButton).PerformClick();
            });
            Assert.Equal("Título", title);
            Assert.Equal("Escriba su nombre", prompt);
            Assert.Equal(DialogResult.OK, result);
            // The ref value starts as antes, so finding Ana here proves the typed text was written
            // back.
            Assert.Equal("Ana", value);
        }

        [Fact]
        public void ExecuteStartsProgramsAndWarnsOfMissingOnes()
        {
            // These runs need a Unix-like system with /bin/true and /bin/sh. The second run passes
            // its arguments through the shell, so exit code 3 comes back on the process.
            using (var proceso = Common.Execute("/bin/true"))
            {
                Assert.True(proceso.WaitForExit(10000));
            }
            using (var proceso = Common.Execute("/bin/sh", "-c \"exit 3\""))
            {
                Assert.True(proceso.WaitForExit(10000));
                Assert.Equal(3, proceso.ExitCode);
            }
            // missing starts as a real Process, so the Null assertions prove that Execute returned
            // null rather than leaving the variable as it was.
            System.Diagnostics.Process missing = new System.Diagnostics.Process();
            string[] box = Util.Answer(() => missing = Common.Execute("/no/such/program"), DialogResult.OK);
            Assert.Equal("Aviso", box[0]);
            Assert.Null(missing);
            Util.Answer(() => missing = Common.Execute("/no/such/program", "-x"), DialogResult.OK);
            Assert.Null(missing);
        }

        /// <summary>
        /// The binary round trip and ObjectCopier.Clone work on this marked type. Cliente lacks the
        /// mark, and cloning it throws ArgumentException.
        /// </summary>
        [Serializable]
        public class Persona
        {
            public string Nombre { get; set; }
            public int Edad { get; set; }
        }

        public class Cliente
        {
            public string Nombre { get; set; }
            /// <summary>
            /// Edad2 matches no property of Persona, so CopyPropertys fills Nombre and leaves Edad2
            /// as x.
            /// </summary>
            public string Edad2 { get; set; }
        }

        [Fact]
        public void CopiesAndSerialisesObjects()
        {
            Persona ana = new Persona { Nombre = "Ana", Edad = 30 };
            Persona copia = (Persona)Common.GetObject(Common.GetBinarySerializableString(ana));
            Assert.NotSame(ana, copia);
            Assert.Equal("Ana", copia.Nombre);
            Assert.Equal(30, copia.Edad);
            Persona clon = ObjectCopier.Clone(ana);
            Assert.NotSame(ana, clon);
            Assert.Equal(30, clon.Edad);

            Cliente cliente = new Cliente { Edad2 = "x" };
            Common.CopyPropertys(ana, cliente);
            Assert.Equal("Ana", cliente.Nombre);
            Assert.Equal("x", cliente.Edad2);

            var lista = new List<Persona> { new Persona { Nombre = "Luis" }, ana };
            // The search compares the value of the named property. It returns the same instance it
            // found, null when nothing matches, and throws an exception naming the property when
            // no such property exists.
            Assert.Same(ana, Common.SearchInList(lista, "Nombre", "Ana"));
            Assert.Null(Common.SearchInList(lista, "Nombre", "Eva"));
            Exception ex = Assert.Throws<Exception>(() => Common.SearchInList(lista, "Apellido", "Ana"));
            Assert.Equal("La propiedad 'Apellido' no exite en los objetos de la lista.", ex.Message);
            Assert.Throws<ArgumentException>(() => ObjectCopier.Clone(cliente));
        }

        [Fact]
        public void ConvertsAndCropsImages()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // A plain red 100 by 50 bitmap, so every pixel inside a crop is red and the corners
            // show what the crop puts outside.
            Bitmap rojo = new Bitmap(100, 50);
            using (Graphics g = Graphics.FromImage(rojo)) g.Clear(Color.Red);
            string png = Path.Combine(dir, "rojo.png");
            rojo.Save(png, ImageFormat.Png);

            Assert.True(Common.ConvertirAJpeg(rojo, Path.Combine(dir, "a.jpg")));
            using (Image jpg = Image.FromFile(Path.Combine(dir, "a.jpg"))) Assert.Equal(ImageFormat.Jpeg, jpg.RawFormat);
            Assert.True(Common.ConvertirAGif(rojo, Path.Combine(dir, "a.gif")));
            using (Image gif = Image.FromFile(Path.Combine(dir, "a.gif"))) Assert.Equal(ImageFormat.Gif, gif.RawFormat);

            // From a file, the thumbnail takes the asked size. A bitmap already smaller than that
            // size comes back as the same instance, and a missing file gives null.
            Assert.Equal(new Size(20, 10), Common.CreateThumbnail(png, 20, 10).Size);
            Bitmap pequeno = new Bitmap(10, 5);
            Assert.Same(pequeno, Common.CreateThumbnail(pequeno, 20, 10));
            Assert.Null(Common.CreateThumbnail(Path.Combine(dir, "no.png"), 20, 10));

            // CropToCircle keeps the size and fills outside the circle with the given colour, so
            // the corner is white while the centre stays red. CropImageToCircle2 yields a 30 by 30
            // square whose corner has alpha 0.
            Bitmap circulo = (Bitmap)Common.CropToCircle(rojo, Color.White);
            Assert.Equal(rojo.Size, circulo.Size);
            Assert.Equal(Color.White.ToArgb(), circulo.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), circulo.GetPixel(50, 25).ToArgb());
            foreach (Bitmap c in new[] { (Bitmap)Common.CropImageToCircle2(png, 30), (Bitmap)Common.CropImageToCircle2(rojo, 30) })
            {
                Assert.Equal(new Size(30, 30), c.Size);
                Assert.Equal(0, c.GetPixel(0, 0).A);
                Assert.Equal(Color.Red.ToArgb(), c.GetPixel(15, 15).ToArgb());
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void GetEdadCountsYearsMonthsAndDays()
        {
            // Worked: 26 whole years reach the 15th of March, 8 more months reach the 15th of
            // November, and since November has 30 days, 28 days remain to the 13th of December. A
            // start after the end gives back no text.
            Assert.Equal("26 Año(s), 8 Mes(es), 28 Día(s)", Common.GetEdad(new DateTime(2000, 3, 15), new DateTime(2026, 12, 13)));
            Assert.Equal("", Common.GetEdad(new DateTime(2026, 12, 14), new DateTime(2026, 12, 13)));
        }

        [Fact]
        public void DatesFollowTodayAndTheCulture()
        {
            // Today less 30 years counts as a birthday; tomorrow does not.
            Assert.True(Common.IsBirthDay(DateTime.Today.AddYears(-30)));
            Assert.False(Common.IsBirthDay(DateTime.Today.AddDays(1)));
            Util.InCulture("", () =>
            {
                // The separators are quoted, so the picker shows them literally instead of
                // replacing them with the culture's own.
                Assert.Equal("MM'/'dd'/'yyyy HH':'mm", Common.GetDateTimeShortCustomFormatForDateTimePicker());
                Assert.Equal("HH':'mm", Common.GetTimeShortCustomFormatForDateTimePicker());
            });
        }

        [Fact]
        public void EncriptaRoundTrips()
        {
            // The same seed both encodes and decodes, and the encoded text must differ from the
            // plain text.
            string cifrada = Common.Encripta("clave123", "semilla");
            Assert.NotEqual("clave123", cifrada);
            Assert.Equal("clave123", Common.DesEncripta(cifrada, "semilla"));
            // 'é' + 'z' passes 255 and wraps round.
            Assert.Equal("éñü", Common.DesEncripta(Common.Encripta("éñü", "zz"), "zz"));
        }

        [Fact]
        public void FormHelpers()
        {
            // The form stands at 100,100 and is 400 by 300. It holds a label, plus a button and a
            // text box inside a panel at 10,20, so nested controls are reached too.
            using (Form form = new Form { Name = "origen", Location = new Point(100, 100), Size = new Size(400, 300) })
            {
                Panel panel = new Panel { Location = new Point(10, 20) };
                Label copiar = new Label { Name = "Copiar", Text = "?" };
                Button negrita = new Button { Name = "Negrita", Location = new Point(5, 6) };
                TextBox caja = new TextBox { Name = "Nada", Text = "algo" };
                panel.Controls.AddRange(new Control[] { negrita, caja });
                form.Controls.AddRange(new Control[] { copiar, panel });

                // Controls named Copiar and Negrita take their text from the resources under the
                // RtfPanel_ prefix, even inside the panel. The one named Nada keeps its text.
                Common.SetTextResources(form, new ResourceManager("Once.Lib.Properties.Resources", typeof(Common).Assembly), "RtfPanel_");
                Assert.Equal("Copiar", copiar.Text);
                Assert.Equal("Negrita", negrita.Text);
                Assert.Equal("algo", caja.Text);

                // Worked: the panel's 10,20 plus the button's 5,6 gives 15,26; the form's own
                // location is not added.
                Assert.Equal(new Point(15, 26), Common.GetControlPos(negrita));

                // Only the TextBox is cleared; the Label keeps its text.
                Common.LimpiarTexts(form);
                Assert.Equal("", caja.Text);
                Assert.Equal("Copiar", copiar.Text);

                using (Form destino = new Form { Name = "destino", Size = new Size(200, 100) })
                {
                    // Worked: 100 + (400 - 200) / 2 = 200 across, and 100 + (300 - 100) / 2 = 200
                    // down.
                    Common.CenterForm(form, destino);
                    Assert.Equal(new Point(200, 200), destino.Location);
                }
            }

            ComboBox cmb = new ComboBox();
            cmb.Items.AddRange(new object[] { "a", "b", "c" });
            Common.SelectedIndex(cmb, 1);
            Assert.Equal(1, cmb.SelectedIndex);
            // An index past the end selects the last item, index 2.
            Common.SelectedIndex(cmb, 5);
            Assert.Equal(2, cmb.SelectedIndex);

            DataGridView grd = new DataGridView();
            grd.DoubleBufferedDataGridView(true);
            // DoubleBuffered is protected on Control, so the test reads it through reflection.
            Assert.True((bool)typeof(Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(grd));
        }
    }
}
