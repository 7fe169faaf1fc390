using System.Windows.Forms;

namespace Once.Lib
{
    public static class DisplayMessages
    {
        /// <summary>
        /// Pregunta: asks a question and returns DialogResult.Yes or DialogResult.No, because the
        /// buttons are YesNo.
        /// </summary>
        public enum TiposMensaje
        {
            Pregunta,
            Informacion,
            AvisoCritico,
            Error
        };

        /// <summary>
        /// Muestra un cuatro de diálogo de pregunta. El titulo es Atenciόn y los botones SI y NO.
        /// </summary>
        /// <param name="cadena">La cadena que se quiere mostrar en el cuadro de diálogo.</param>
        /// <returns>Retorna el valor del botón pulsado.</returns>
        public static DialogResult Pregunta(string cadena)
        {
            // The dialog titles come from the library resources, so they follow the culture those
            // resources provide.
            return MessageBox.Show(cadena, Once.Lib.Properties.Resources.Pregunta, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
        }

        /// <summary>
        /// Muestra un cuadro de diálogo de información. El título es Información y el botón OK.
        /// </summary>
        /// <param name="cadena">La cadena que se quiere mostrar en el cuadro de diálogo.</param>
        public static void Informacion(string cadena)
        {
            MessageBox.Show(cadena, Once.Lib.Properties.Resources.Informacion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        /// <summary>
        /// Muestra un cuadro de diálogo de información. El título es Información, el botón OK y es rquerido el owner.
        /// </summary>
        /// <param name="owner">El parámetro IWin32Window. Requerido para mostrar el mensaje en el contexto del formulario.</param>
        /// <param name="cadena">La cadena que se quiere mostrar en el cuadro de diálogo.</param>
        public static void Informacion(IWin32Window owner, string cadena)
        {
            // With an owner, the dialog belongs to that window and stays in front of it instead of
            // appearing unattached.
            System.Windows.Forms.MessageBox.Show(owner, cadena, Once.Lib.Properties.Resources.Informacion, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        /// <summary>
        /// Muestra un cuadro de diálogo de información Crítica. El título es AvisoCrítico, y el botón OK
        /// </summary>
        /// <param name="cadena">La cadena que se quiere mostrar en el cuadro de diálogo.</param>
        public static void AvisoCritico(string cadena)
        {
            // AvisoCritico uses the Exclamation icon, which is what tells it apart from Error,
            // which uses the Error icon.
            MessageBox.Show(cadena, Once.Lib.Properties.Resources.AvisoCritico, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Muestra un cuadro de diálogo de error. El título es Error, y el botón OK
        /// </summary>
        /// <param name="cadena">La cadena que se quiere mostrar en el cuadro de diálogo.</param>
        public static void Error(string cadena)
        {
            MessageBox.Show(cadena, Once.Lib.Properties.Resources.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        /// <summary>
        /// Muestra un cuadro de diálogo de pregunta con el título Atención y los botones SI y NO.
        /// </summary>
        /// <returns>Retorna el valor del botón pulsado.</returns>
        public static bool ConfirmarEliminacion()
        {
            // Pregunta offers only Yes and No, so only Yes returns true. Any other result means
            // the deletion was not confirmed.
            DialogResult resultado = Pregunta(Once.Lib.Properties.Resources.DeseaEliminar);

            if (resultado == DialogResult.OK || resultado == DialogResult.Yes)
                return true;
            else
                return false;
        }
    }
}
