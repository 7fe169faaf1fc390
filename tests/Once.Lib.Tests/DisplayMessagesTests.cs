/*
 * Opens each message box through Util.Answer, which closes it with the given result and returns
 * its title and text. The test checks each box's Spanish title and message, and that Yes confirms
 * a question while No does not.
 */
using System.Windows.Forms;
using Xunit;

namespace Once.Lib.Tests
{
    public class DisplayMessagesTests
    {
        [Fact]
        public void BoxesShowTheirTitlesAndYesConfirms()
        {
            DialogResult r = DialogResult.None;
            Assert.Equal(new[] { "Pregunta", "¿Seguro?" }, Util.Answer(() => r = DisplayMessages.Pregunta("¿Seguro?"), DialogResult.Yes));
            Assert.Equal(DialogResult.Yes, r);
            Assert.Equal(new[] { "Información", "Hecho" }, Util.Answer(() => DisplayMessages.Informacion("Hecho"), DialogResult.OK));
            // The overload that takes an owner form gives the same title as the one without.
            using (Form owner = new Form())
            {
                owner.Show();
                Assert.Equal(new[] { "Información", "Listo" }, Util.Answer(() => DisplayMessages.Informacion(owner, "Listo"), DialogResult.OK));
            }
            Assert.Equal(new[] { "Aviso", "Cuidado" }, Util.Answer(() => DisplayMessages.AvisoCritico("Cuidado"), DialogResult.OK));
            Assert.Equal(new[] { "Error", "Falló" }, Util.Answer(() => DisplayMessages.Error("Falló"), DialogResult.OK));
            bool confirmado = false;
            // The confirmation keeps its placeholder text as written, and it turns Yes into true
            // and No into false.
            Assert.Equal(new[] { "Pregunta", "¿Desea eliminar {0}?" }, Util.Answer(() => confirmado = DisplayMessages.ConfirmarEliminacion(), DialogResult.Yes));
            Assert.True(confirmado);
            Util.Answer(() => confirmado = DisplayMessages.ConfirmarEliminacion(), DialogResult.No);
            Assert.False(confirmado);
        }
    }
}
