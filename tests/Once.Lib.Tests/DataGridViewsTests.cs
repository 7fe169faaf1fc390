/*
 * Checks the grid helpers on a three-row grid of codes and names. It covers finding a row by
 * column index or name, with or without case, making a row current and selected, and telling
 * whether a row or the whole grid is empty, including checkbox and bound columns.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Once.Lib.Tests
{
    public class DataGridViewsTests
    {
        /// <summary>
        /// The grid goes on a shown form so it has a window and can take a current cell. It starts
        /// without the new-entry row.
        /// </summary>
        private static DataGridView Grilla(Form form)
        {
            DataGridView grd = new DataGridView { AllowUserToAddRows = false };
            grd.Columns.Add("Codigo", "Codigo");
            grd.Columns.Add("Nombre", "Nombre");
            grd.Rows.Add("1", "Ana");
            grd.Rows.Add("2", "Luis");
            grd.Rows.Add("3", "Eva");
            form.Controls.Add(grd);
            form.Show();
            return grd;
        }

        [Fact]
        public void FindsSelectsAndTellsEmptiness()
        {
            using (Form form = new Form())
            {
                DataGridView grd = Grilla(form);
                // Searches that miss pass the empty row for new entries.
                grd.AllowUserToAddRows = true;
                Assert.Equal(1, DataGridViews.Find(grd, 1, "Luis"));
                Assert.Equal(-1, DataGridViews.Find(grd, 1, "Pedro"));
                Assert.Equal(2, DataGridViews.Find(grd, "Codigo", "3"));
                // Find matches case exactly, so luis misses Luis, while FindCaseInvariant finds
                // Luis from LUIS.
                Assert.Equal(-1, DataGridViews.Find(grd, "Nombre", "luis"));
                Assert.Equal(1, DataGridViews.FindCaseInvariant(grd, "Nombre", "LUIS"));
                Assert.Equal(-1, DataGridViews.FindCaseInvariant(grd, "Nombre", "Pedro"));

                DataGridViews.SelectRow(grd, 2, -1);
                Assert.Equal(2, grd.CurrentCell.RowIndex);
                Assert.True(grd.Rows[2].Selected);
                Assert.False(DataGridViews.EsGrillaVacia(grd));
            }
        }

        [Fact]
        public void SelectRowSkipsHiddenColumnsAndBadIndexes()
        {
            using (Form form = new Form())
            {
                DataGridView grd = Grilla(form);
                grd.Columns[0].Visible = false;
                // Column 0 is hidden, so with -1 as the column the current cell lands on column 1.
                // A row index of 7, past the three rows, then leaves the current cell on row 1.
                DataGridViews.SelectRow(grd, 1, -1);
                Assert.Equal(1, grd.CurrentCell.ColumnIndex);
                Assert.Equal(1, grd.CurrentCell.RowIndex);
                DataGridViews.SelectRow(grd, 7, -1);
                Assert.Equal(1, grd.CurrentCell.RowIndex);
            }
        }

        [Fact]
        public void EmptinessCountsCheckedBoxesAndText()
        {
            DataGridView grd = new DataGridView { AllowUserToAddRows = false };
            // A grid with no rows at all counts as empty.
            Assert.True(DataGridViews.EsGrillaVacia(grd));
            grd.Columns.Add(new DataGridViewCheckBoxColumn());
            grd.Columns.Add("Texto", "Texto");
            grd.Rows.Add(false, "");
            // An unchecked box with empty text makes an empty row. A checked box counts as
            // content, and so does text of a single space.
            Assert.True(DataGridViews.IsEmptyRow(grd.Rows[0]));
            Assert.True(DataGridViews.EsGrillaVacia(grd));
            grd.Rows.Add(true, null);
            Assert.False(DataGridViews.IsEmptyRow(grd.Rows[1]));
            grd.Rows.Add(null, " ");
            Assert.False(DataGridViews.IsEmptyRow(grd.Rows[2]));
            Assert.False(DataGridViews.EsGrillaVacia(grd));

            // A database null in a bound checkbox column is no check.
            DataTable tabla = new DataTable();
            tabla.Columns.Add("Activo", typeof(bool));
            tabla.Rows.Add(DBNull.Value);
            DataGridView enlazada = new DataGridView { AllowUserToAddRows = false, BindingContext = new BindingContext(), DataSource = tabla };
            Assert.True(DataGridViews.IsEmptyRow(enlazada.Rows[0]));
        }
    }
}
