using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;


namespace Once.Lib
{
    /// <summary>
    /// Funciones varias
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Devulve si la aplicación actual está ya en ejecución
        /// </summary>
        public static bool ApplicationAlreadyRunning()
        {
            // Con una instancia es suficiente
            if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)).Length > 1)
            {
                // The current process always matches its own entry-assembly name, so only a count
                // above one means another instance is running.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when the start fails, after showing the message. It can also return null if
        /// Process.Start starts no new process.
        /// </summary>
        public static Process Execute(string path)
        {
            Process proceso = null;

            try
            {
                proceso = Process.Start(path);
            }
            catch (Exception ex)
            {
                DisplayMessages.AvisoCritico(ex.Message);
            }

            return proceso;
        }

        /// <summary>
        /// Same contract as the one-argument overload: null on failure, after a critical notice.
        /// </summary>
        public static Process Execute(string path, string arguments)
        {
            Process proceso = null;

            try
            {
                proceso = Process.Start(path, arguments);
            }
            catch (Exception ex)
            {
                DisplayMessages.AvisoCritico(ex.Message);
            }

            return proceso;
        }

        /// <summary>
        /// Muestra un cuadro de diálogo con un input
        /// </summary>
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;
            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.AutoSize = true;
            // AutoSize is set first so that label.Height is the measured text height the rows
            // below are placed from.
            label.SetBounds(9, 20, 372, label.Height);
            textBox.SetBounds(12, label.Location.Y + label.Height + 5, 372, 20);
            // Buttons sit 5 pixels below the 20-pixel text box row. For example, a label at Y 20
            // measuring 13 high puts the text box at 38 and the buttons at 63.
            buttonOk.SetBounds(228, textBox.Location.Y + 20 + 5, 75, 23);
            buttonCancel.SetBounds(309, textBox.Location.Y + 20 + 5, 75, 23);

            textBox.Anchor |= AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            // The height covers the buttons plus a 5-pixel margin. It is set before the controls
            // are added, so their anchors are measured against this size.
            form.ClientSize = new Size(396, buttonCancel.Location.Y + buttonCancel.Height + 5);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // The width is at least 300, or the label's right edge plus 10. The right-anchored
            // text box and buttons follow this change.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            // Read back before Dispose and whatever the result, so Cancel also overwrites value
            // with the edited text.
            value = textBox.Text;
            form.Dispose();
            return dialogResult;
        }

        /// <summary>
        /// Indica si el string pasado es numérico
        /// </summary>
        public static bool IsNumeric(object expresion)
        {
            // Variable para almacenar el valor convertido
            double retNum;

            // Devuelve True si el valor
            // de Expression se puede convertir a Double.

            bool isNum = Double.TryParse(Convert.ToString(expresion), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out retNum);

            // Falls back to the current culture's currency style, so local symbols and separators
            // also pass. A null argument becomes an empty string and gives false.
            if (!isNum)
            {
                isNum = Double.TryParse(Convert.ToString(expresion), NumberStyles.Currency, NumberFormatInfo.CurrentInfo, out retNum);
            }
            return isNum;
        }

        /// <summary>
        /// Indica si el string pasado es una fecha
        /// </summary>
        public static bool IsDate(string fecha)
        {
            DateTime dateTmp;

            // Parsed with the current culture. A null or empty string gives false.
            if (DateTime.TryParse(fecha, DateTimeFormatInfo.CurrentInfo, DateTimeStyles.AssumeLocal, out dateTmp))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Indica si el string pasado es un email como cadena secilla
        /// </summary>
        public static bool IsEmail(string email)
        {
            email = email.Trim();
            // The domain needs at least one dot, so a single-label host such as "localhost" is
            // rejected. Each domain label starts and ends with a letter or digit.
            if (Regex.IsMatch(email, @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?$"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Indica si el string pasado es una lista de emails separados por comas: email1,email2,email3...
        /// </summary>
        public static bool IsCommaSeparatedEmailList(string commaSeparatedEmailList)
        {
            // Every piece must be an email, so an empty string, a trailing comma or ",," makes the
            // whole list invalid.
            commaSeparatedEmailList = commaSeparatedEmailList.Trim();
            foreach (string email in commaSeparatedEmailList.Split(','))
            {
                if (!IsEmail(email.Trim()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Busca en una lista de string, si el item existe devuelve true, en caso contrario devuelve false
        /// </summary>
        public static bool BuscarEnListaString(List<string> lista, string item)
        {
            // One pass with the case-insensitive comparer; the caller's list keeps its order.
            if (lista.Exists(s => StringComparer.InvariantCultureIgnoreCase.Equals(s, item)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Devuelve si hay un separador de decimales en el texto pasado
        /// </summary>
        public static bool HaySeparadorDecimal(string cad)
        {
            // Either '.' or ',' counts, whatever the current culture uses, so a thousands
            // separator also returns true.
            if (cad.IndexOf('.') >= 0 || cad.IndexOf(',') >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// realiza el SelectedIndex teniendo en cuenta si hay ese número de indices, si no pone el último
        /// </summary>
        public static void SelectedIndex(ComboBox cmb, sbyte selectedIndex)
        {
            // An index past the end is clamped to the last item. With no items this sets -1, which
            // clears the selection.
            if (selectedIndex <= cmb.Items.Count - 1)
            {
                cmb.SelectedIndex = selectedIndex;
            }
            else
            {
                cmb.SelectedIndex = cmb.Items.Count - 1;
            }
        }

        /// <summary>
        /// Establece recursivamente al control el texto que tenga asociado en el resX en formato .Text
        /// </summary>
        /// <param name="ctr"> formulario "padre" </param>
        public static void SetTextResources(Control ctr, System.Resources.ResourceManager resourceManager, string prefixInRes)
        {
            object objResGetString = null;
            object[] args = new object[1];

            // Only children of ctr are given text, never ctr itself. Nested containers are handled
            // before their own text is set.
            for (int Pos = 0; Pos <= ctr.Controls.Count - 1; Pos++)
            {
                if (ctr.Controls[Pos].Controls.Count >= 1)
                {
                    SetTextResources(ctr.Controls[Pos], resourceManager, prefixInRes);                   // Control con controles
                }

                MethodInfo method = resourceManager.GetType().GetMethod("GetString", new Type[] { Type.GetType("System.String") });

                args[0] = prefixInRes + ctr.Controls[Pos].Name;
                objResGetString = method.Invoke(resourceManager, args);
                // A null result means the resources have no entry for prefix plus name, and the
                // control keeps its current text.
                if (objResGetString != null)
                {
                    ctr.Controls[Pos].Text = objResGetString.ToString();
                }
            }
        }

        /// <summary>
        /// Convierte un objeto en serializable y lo devuelve como un string en base 64
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static string GetBinarySerializableString(object o)
        {
            // Every object in the graph must be serializable, or Serialize throws.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, o);
            return (Convert.ToBase64String(stream.ToArray()));
        }

        /// <summary>
        /// Recupera un objeto de un string en base 64
        /// </summary>
        /// <returns></returns>
        public static object GetObject(string serializableInfo)
        {
            // Expects Base64 produced by GetBinarySerializableString. Other input makes
            // FromBase64String or Deserialize throw.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream(Convert.FromBase64String(serializableInfo));
            return (formatter.Deserialize(stream));
        }

        /// <summary>
        /// Copia las propiedades de un objeto a otro solo en las propiedades que tengo en común
        /// </summary>
        public static void CopyPropertys(object src, object tgt)
        {
            // Properties are matched by name only. A same-named property of another type makes
            // SetValue throw, and read-only target properties are skipped.
            PropertyInfo[] srcProps = src.GetType().GetProperties();
            PropertyInfo[] tgtProps = tgt.GetType().GetProperties();
            for (int j = 0; j < tgtProps.Length; j++)
            {
                if (tgtProps[j].CanWrite)
                {
                    for (int i = 0; i < srcProps.Length; i++)
                    {
                        if (tgtProps[j].Name == srcProps[i].Name)
                        {
                            tgtProps[j].SetValue(tgt, srcProps[i].GetValue(src, null), null);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Centra el fronmulario controlado respecto al formulario controlador
        /// </summary>
        public static void CenterForm(Form src, Form tgt)
        {
            // Manual is required, or the form's own StartPosition would replace the Location set
            // below.
            tgt.StartPosition = FormStartPosition.Manual;

            // Centres tgt over src. For example, src at Left 100 and 800 wide with tgt 400 wide
            // gives X = 400 - 200 + 100 = 300.
            System.Drawing.Point pTmp = new System.Drawing.Point(src.Width / 2 - tgt.Width / 2 + src.Left, src.Height / 2 - tgt.Height / 2 + src.Top);
            
            Form frm = Application.OpenForms[tgt.Name];
            if (frm != null)
            {
                // When forms with tgt's name are already open, the last one is used, and tgt is
                // cascaded 15 pixels right and down from it.
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Name == frm.Name)
                    {
                        frm = f;
                    }
                }
                pTmp.X = frm.Location.X + 15;
                pTmp.Y = frm.Location.Y + 15;
            }
            tgt.Location = pTmp;

            tgt.BringToFront();
        }

        /// <summary>
        /// Devuelve la posición de un control
        /// </summary>
        public static System.Drawing.Point GetControlPos(System.Windows.Forms.Control ctl)
        {
            // Offsets are summed up to, but not including, the outermost parent. For example, a
            // button at Left 10 inside a panel at Left 20 on a form gives X 30.
            System.Windows.Forms.Control c = ctl;
            int left = 0;
            int top = 0;

            while (c.Parent != null)
            {
                left += c.Left;
                c = c.Parent;
            }

            c = ctl;
            while (c.Parent != null)
            {
                top += c.Top;
                c = c.Parent;
            }

            System.Drawing.Point pTmp = new System.Drawing.Point(left, top);

            return (pTmp);
        }

        /// <summary>
        /// Busca una propiedad por string en una lista de objetos
        /// </summary>
        /// <param name="list"> lista </param>
        /// <param name="searchProperty"> propiedad de los objetos de la lista </param>
        /// <param name="searchValue"> contenido de la propiedad a buscar </param>
        /// <returns></returns>
        public static object SearchInList(System.Collections.IList list, string searchProperty, string searchValue)
        {

            // An empty list or an empty search string gives null without checking that the
            // property exists.
            if (list.Count == 0 || searchProperty == "" || searchValue == "")
            {
                return null;
            }
            
            System.Collections.IEnumerator myEnumerator = list.GetEnumerator();

            object propValue;

            while (myEnumerator.MoveNext())
            {
                // The property is looked up per item, so mixed types work as long as each item has
                // it. The first item without it throws.
                PropertyInfo pInfo = myEnumerator.Current.GetType().GetProperty(searchProperty);
                
                if (pInfo == null)
                {
                    throw (new Exception("La propiedad '" + searchProperty + "' no exite en los objetos de la lista."));
                }
                
                propValue = pInfo.GetValue(myEnumerator.Current, null);
                // Compares the ToString text exactly and case-sensitively. A null property value
                // never matches.
                if (propValue != null && propValue.ToString() == searchValue)
                {
                    return myEnumerator.Current;
                }
            }
            return null;
        }

        /// <summary>
        /// Convierte en JPG y reduce la calidad al 25%
        /// </summary>
        public static bool ConvertirAJpeg(System.Drawing.Bitmap image, string ruta)
        {
            bool result = false;
            System.Drawing.Imaging.ImageCodecInfo icjTmp = null;
            System.Drawing.Imaging.EncoderParameter epTmp;
            System.Drawing.Imaging.EncoderParameters epsTmp;

            var arrCodecInfo = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            foreach (var info in arrCodecInfo)
            {
                // If several encoders report this MIME type, the last one is used.
                if (info.MimeType == "image/jpeg")   //"image/jpeg"
                {
                    icjTmp = info;
                }
            }

            if (icjTmp != null)
            {
                var encoder = System.Drawing.Imaging.Encoder.Quality;      //Parameter Encoders

                epsTmp = new System.Drawing.Imaging.EncoderParameters(1);

                // Quality 25 on the encoder's 0 to 100 scale.
                epTmp = new System.Drawing.Imaging.EncoderParameter(encoder, 25L);
                epsTmp.Param[0] = epTmp;

                // Returns false when no JPEG encoder exists or Save throws. The exception itself
                // is discarded.
                try
                {
                    image.Save(ruta, icjTmp, epsTmp);
                    result = true;
                }
                catch 
                {}
            }

            return result;
        }

        /// <summary>
        /// Convierte en Gif y reduce la calidad al 25%
        /// </summary>
        public static bool ConvertirAGif(System.Drawing.Bitmap image, string ruta)
        {
            // Same flow as ConvertirAJpeg, using the GIF encoder and the same quality value.
            bool result = false;
            System.Drawing.Imaging.ImageCodecInfo icjTmp = null;
            System.Drawing.Imaging.EncoderParameter epTmp;
            System.Drawing.Imaging.EncoderParameters epsTmp;

            var arrCodecInfo = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            foreach (var info in arrCodecInfo)
            {
                if (info.MimeType == "image/gif")
                {
                    icjTmp = info;
                }
            }

            if (icjTmp != null)
            {
                var encoder = System.Drawing.Imaging.Encoder.Quality;      //Parameter Encoders

                epsTmp = new System.Drawing.Imaging.EncoderParameters(1);

                epTmp = new System.Drawing.Imaging.EncoderParameter(encoder, 25L);
                epsTmp.Param[0] = epTmp;

                try
                {
                    image.Save(ruta, icjTmp, epsTmp);
                    result = true;
                }
                catch
                { }
            }

            return result;
        }

        /// <summary>
        /// Devuelve la edad con el formato "x años, y meses, z dias"
        /// </summary>
        /// <returns></returns>
        public static string GetEdad(System.DateTime startDate, System.DateTime endDate)
        {

            // Compared by date only. A start after the end gives an empty string.
            if (startDate.Date > endDate.Date)
            {
                return "";
            }

            int anos = endDate.Year - startDate.Year;

            int mesesOffset = 0;
            int diasTmp = 0;

            // Drops a year if the anniversary in the end year is still ahead. For example, from
            // the 15th of June to the 1st of March nearly ten years later gives 9 years, 8 months
            // and 14 days, or 15 days when February has 29.
            if (endDate < startDate.AddYears(anos) && anos != 0)
            {
                anos--;
            }
            startDate = startDate.AddYears(anos);

            // Get the month period
            if (startDate.Year == endDate.Year) mesesOffset = endDate.Month - startDate.Month;
                else mesesOffset = 12 - startDate.Month + endDate.Month;

            // If we haven't reached the month anniversary, subtract one
            if (endDate < startDate.AddMonths(mesesOffset) && mesesOffset != 0) mesesOffset--;

            // Increment the startDate by the number of months
            startDate = startDate.AddMonths(mesesOffset);

            // Perform the calculation of the days by finding the difference between the dates
            diasTmp = (endDate - startDate).Days;

            // The unit words come from resources, so they follow the UI language.
            return anos + " " + Properties.Resources.g_Anos + ", " + mesesOffset + " " + Properties.Resources.g_Meses + ", " + diasTmp + " " + Properties.Resources.g_Dias;
        }

        /// <summary>
        /// Devuelve el formato de fecha y hora corto del sistema para rellenar DateTimePicker
        /// </summary>
        public static string GetDateTimeShortCustomFormatForDateTimePicker()
        {
            // Separators are quoted as literals so the DateTimePicker custom format keeps them as
            // typed. For example, dd/MM/yyyy becomes dd'/'MM'/'yyyy.
            return DateTimeFormatInfo.CurrentInfo.ShortDatePattern.Replace(DateTimeFormatInfo.CurrentInfo.DateSeparator, "'" + DateTimeFormatInfo.CurrentInfo.DateSeparator + "'") + " " + DateTimeFormatInfo.CurrentInfo.ShortTimePattern.Replace(DateTimeFormatInfo.CurrentInfo.TimeSeparator, "'" + DateTimeFormatInfo.CurrentInfo.TimeSeparator + "'");
        }

        /// <summary>
        /// Devuelve el formato hora corto del sistema para rellenar DateTimePicker
        /// </summary>
        public static string GetTimeShortCustomFormatForDateTimePicker()
        {
            return DateTimeFormatInfo.CurrentInfo.ShortTimePattern.Replace(DateTimeFormatInfo.CurrentInfo.TimeSeparator, "'" + DateTimeFormatInfo.CurrentInfo.TimeSeparator + "'");
        }
        
        // Indica si el día y el mes de la fecha pasada coinciden con los de hoy
        public static bool IsBirthDay(System.DateTime date)
        {

            // Year and time are ignored. A date on the 29th of February only matches in leap
            // years.
            if (date.Month == System.DateTime.Today.Month)
            {
                if (date.Day == System.DateTime.Today.Day)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Limpia los controles TextBox del controlContenedor
        /// </summary>
        /// <param name="containerControl"></param>
        public static void LimpiarTexts(Control containerControl)
        {
            // Only TextBox and its subclasses are cleared, and they are not searched further.
            // RichTextBox and MaskedTextBox derive from TextBoxBase, so they keep their text.
            if (containerControl is TextBox)
            {
                ((TextBox)containerControl).Text = "";
            }
            else
            {
                foreach (Control textBoxTmp in containerControl.Controls)
                {
                    LimpiarTexts(textBoxTmp);
                }
            }
        }

        /// <summary>
        /// Encripta la clave pasada con la semilla pasada. 29/05/2014 (11)
        /// </summary>
        /// <param name="clave"></param>
        /// <param name="semilla"></param>
        /// <returns></returns>
        public static string Encripta(string clave, string semilla)
        {
            string encriptado = "";
            int iTmp = -1;
            int cTmp = 0;

            for (int i = 0; i < clave.Length; i++)
            {
                // The seed index runs 0, 1, and so on up to Length-1, then restarts at 0. An empty
                // seed makes Substring throw.
                if (iTmp == semilla.Length - 1)
                {
                    iTmp = 0;
                }
                else
                {
                    iTmp++;
                }

                char carClave = char.Parse(clave.Substring(i, 1));
                char carSemilla = char.Parse(semilla.Substring(iTmp, 1));

                // Adds the two character codes, with 255 subtracted above 255. For example, 200
                // plus 100 gives 45, and DesEncripta reverses this with the same seed.
                int caracterEncriptado = carClave + carSemilla;
                cTmp = caracterEncriptado;
                if (cTmp > 255)
                {
                    cTmp = cTmp - 255;
                }

                encriptado = encriptado + ((char)cTmp).ToString();
            }

            return encriptado;
        }

        /// <summary>
        /// Desencripta la clave pasada con la semilla pasada 29/05/2014 (11)
        /// </summary>
        /// <param name="clave"></param>
        /// <param name="semilla"></param>
        /// <returns></returns>
        public static string DesEncripta(string clave, string semilla)
        {
            // Mirrors Encripta: it subtracts the seed codes in the same cycle and adds 255 to
            // negative results.
            string desentriptado = "";
            int iTmp = -1;
            int cTmp = 0;

            for (int i = 0; i < clave.Length; i++)
            {
                if (iTmp == semilla.Length - 1)
                {
                    iTmp = 0;
                }
                else
                {
                    iTmp++;
                }
                char carClave = char.Parse(clave.Substring(i, 1));
                char carSemilla = char.Parse(semilla.Substring(iTmp, 1));

                int caracterEncriptado = carClave - carSemilla;

                cTmp = caracterEncriptado;
                if (cTmp < 0)
                {
                    cTmp = cTmp + 255;
                }

                desentriptado = desentriptado + ((char)cTmp).ToString();
            }

            return desentriptado;
        }

        /// <summary>
        /// Any failure, including a missing or unreadable file, gives null.
        /// </summary>
        public static System.Drawing.Bitmap CreateThumbnail(string lcFilename, int lnWidth, int lnHeight)
        {
            try
            {
                //Load image filename
                Bitmap loBMP;
                // The image is copied, so it does not need the stream, which is closed here.
                using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(lcFilename)))
                using (System.Drawing.Image imagen = System.Drawing.Image.FromStream(ms))
                {
                    loBMP = new System.Drawing.Bitmap(imagen);
                }
                // The copy is handed over, so the overload below may dispose it or return it.
                return CreateThumbnail(loBMP, lnWidth, lnHeight);
            }
            catch
            {
                return null;
            }
        }

        public static System.Drawing.Bitmap CreateThumbnail(Bitmap source, int lnWidth, int lnHeight)
        {
            Bitmap bmpOut = null;

            try
            { 
                Bitmap loBMP = source;
                System.Drawing.Imaging.ImageFormat loFormat = loBMP.RawFormat;

                // If the image is smaller than a thumbnail just return it
                if (loBMP.Width < lnWidth && loBMP.Height < lnHeight)
                {
                    // Returned as is, without copying, when smaller than the target in both
                    // dimensions. The caller then holds the same instance it passed in.
                    return loBMP;
                }

                // Stretched to exactly lnWidth by lnHeight, so the aspect ratio is not kept. The
                // white fill shows through transparent pixels.
                bmpOut = new Bitmap(lnWidth, lnHeight);
                Graphics g = Graphics.FromImage(bmpOut);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.FillRectangle(Brushes.White, 0, 0, lnWidth, lnHeight);
                g.DrawImage(loBMP, 0, 0, lnWidth, lnHeight);
                g.Dispose();
                // The source is disposed once the thumbnail is drawn, so callers must not use it
                // afterwards.
                loBMP.Dispose();
            }
            catch 
            {
                return null;
            }

           return bmpOut;
        }

        /// <summary>
        /// Crops an image to the ellipse inscribed in it.
        /// </summary>
        /// <param name="srcImage">The image to crop to a circle</param>
        /// <param name="backGround">The color to use as a background.  Use Color.Transparent
        /// if the output is a PNG or GIF.</param>
        /// <returns>The modified image</returns>
        public static Image CropToCircle(Image srcImage, Color backGround)
        {
            // Keeps the source's size and pixel format. An indexed pixel format makes
            // Graphics.FromImage throw.
            Image dstImage = new Bitmap(srcImage.Width, srcImage.Height, srcImage.PixelFormat);
            Graphics g = Graphics.FromImage(dstImage);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            GraphicsPath gp;

            using (Brush brush = new SolidBrush(backGround))
            {
                g.FillRectangle(brush, 0, 0, dstImage.Width, dstImage.Height);
            }

            gp = new GraphicsPath();
            gp.AddEllipse(0, 0, dstImage.Width, dstImage.Height);
            // Clipping to the inscribed ellipse leaves the background fill visible in the corners.
            g.SetClip(gp);

            g.DrawImage(srcImage, 0, 0);
            g.Dispose();
            gp.Dispose();
            return dstImage;
        }

        public static Image CropImageToCircle2(string sourceFile, int circleDiameter)
        {
            // The file is closed as soon as it is read, so it is not left locked.
            Image archivo = Image.FromFile(sourceFile);
            Bitmap imagen = new Bitmap(archivo);
            archivo.Dispose();
            // The brush tiles the image at full size from the origin, so the circle shows the
            // top-left region. A diameter larger than the image repeats it.
            TextureBrush brush = new TextureBrush(imagen);
            Bitmap bitmapOut = new Bitmap(circleDiameter, circleDiameter);
            Graphics g = Graphics.FromImage(bitmapOut);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.FillEllipse(brush, 0, 0, circleDiameter, circleDiameter);
            g.Dispose();
            brush.Dispose();
            imagen.Dispose();
            return bitmapOut;
        }

        /// <summary>
        /// Same as the file overload. The caller keeps sourceFile, which is not disposed here.
        /// </summary>
        public static Image CropImageToCircle2(Bitmap sourceFile, int circleDiameter)
        {
            TextureBrush brush = new TextureBrush(sourceFile);
            Bitmap bitmapOut = new Bitmap(circleDiameter, circleDiameter);
            Graphics g = Graphics.FromImage(bitmapOut);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.FillEllipse(brush, 0, 0, circleDiameter, circleDiameter);
            g.Dispose();
            brush.Dispose();
            return bitmapOut;
        }

        /// <summary>
        /// Pone a buffer el dgv. Es el modo preferido para conseguir este efecto. Se ha sacadodel Foro de .Net
        /// https://social.msdn.microsoft.com/Forums/windows/en-US/775216a6-6bdc-4da9-8efe-d5d3b7cd0d2b/how-do-i-achieve-double-buffering-for-my-datagridview-full-source-
        /// </summary>
        public static void DoubleBufferedDataGridView(this System.Windows.Forms.DataGridView dgv, bool setting)
        {
            // DoubleBuffered is protected, so it is reached through reflection with NonPublic.
            Type dgvType = dgv.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered",
                  BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
    }
}
