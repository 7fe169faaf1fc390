/*
 * Exercises Log against a fresh temporary folder: xUnit builds a new instance for each test, so
 * the constructor points Log.dir at a new folder and Dispose deletes it with everything written
 * there. One test appends errors and counts the Error elements in errors.xml by parsing the file.
 * It then removes entries through the log form's grid and its single button. The other test
 * appends SQL commands and checks that the form lists them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Once.Lib.Tests
{
    public class LogTests : IDisposable
    {
        /// <summary>
        /// The trailing slash matters because Count builds paths by concatenation, as in dir +
        /// "errors.xml".
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + "/";

        public LogTests() { Log.dir = dir; }

        public void Dispose() { Directory.Delete(dir, true); }

        private int Count(string file, string element)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(dir + file);
            return doc.GetElementsByTagName(element).Count;
        }

        [Fact]
        public void ShowLogDeletesTheSelectedEntries()
        {
            // The markup characters in these descriptions make Count's XML parse throw unless the
            // file stays well-formed.
            Log.AppendError(Log.ErrorType.Warning, 7, "<uno>", "origen", "traza", 1);
            Log.AppendError(Log.ErrorType.Terminal, 8, "dos & tres", "origen", "traza", 1);
            Assert.Equal(2, Count("errors.xml", "Error"));

            Log.ShowLog(Log.LogType.errors);
            // The log form is taken as the last open form, so no other form may open between
            // ShowLog and this lookup.
            Form form = Application.OpenForms.Cast<Form>().Last();
            DataGridView grd = (DataGridView)form.Controls["grd"];
            Assert.StartsWith("Log Hasta:", form.Text);
            Assert.Equal(2, grd.Rows.Count);
            Assert.Equal("<uno>", grd.Rows[0].Cells["Description"].Value);

            Button borrar = form.Controls.OfType<Button>().Single();
            grd.ClearSelection();
            // Only the first of the two rows is selected before the click, so exactly one entry
            // should go.
            grd.Rows[0].Selected = true;
            borrar.PerformClick();
            Assert.Equal(1, Count("errors.xml", "Error"));
            // The rewritten file still takes appends.
            Log.AppendError(Log.ErrorType.Info, 9, "cuatro", "origen", "traza", 1);
            Assert.Equal(2, Count("errors.xml", "Error"));
            grd.Rows[0].Selected = true;
            borrar.PerformClick();
            // Deleting the last remaining entry is expected to remove the file rather than leave
            // an empty one.
            Assert.False(File.Exists(dir + "errors.xml"));
            form.Close();

            // An empty log opens too, and its button has nothing to delete.
            Log.ShowLog(Log.LogType.errors);
            form = Application.OpenForms.Cast<Form>().Last();
            Assert.Equal(0, ((DataGridView)form.Controls["grd"]).Rows.Count);
            // The click on an empty grid must not throw.
            form.Controls.OfType<Button>().Single().PerformClick();
            form.Close();
        }

        [Fact]
        public void SqlCommandsGrowAndStayWellFormed()
        {
            Log.AppendSqlCommand("SELECT * FROM t WHERE a < 'b'", 0, 1);
            Log.AppendSqlCommand("DELETE FROM t", 3, 1);
            Assert.Equal(2, Count("sqlCommands.xml", "SqlCommand"));
            Log.ShowLog(Log.LogType.sqlCommands);
            Form form = Application.OpenForms.Cast<Form>().Last();
            Assert.Equal(2, ((DataGridView)form.Controls["grd"]).Rows.Count);
            form.Close();
        }
    }
}
