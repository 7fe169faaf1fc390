/*
 * Checks the combo helpers against a small three-row table. It covers filling a ComboBox from a
 * data reader with or without a value column, finding an item's index by its data value or by a
 * bound value member, and where the selection lands after an item is deleted.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Once.Lib.Tests
{
    public class ComboListTests
    {
        /// <summary>
        /// Builds a fresh table on every call, with Id 1 to 3 named Uno, Dos and Tres, so each fill
        /// reads from its own reader starting at the first row.
        /// </summary>
        private static DataTable Tabla()
        {
            DataTable tabla = new DataTable();
            tabla.Columns.Add("Id", typeof(int));
            tabla.Columns.Add("Nombre");
            tabla.Rows.Add(1, "Uno");
            tabla.Rows.Add(2, "Dos");
            tabla.Rows.Add(3, "Tres");
            return tabla;
        }

        [Fact]
        public void FillsAndSearchesTheList()
        {
            ComboBox nombres = new ComboBox();
            ComboList.FillCombo(ref nombres, Tabla().CreateDataReader(), "Nombre");
            Assert.Equal(new[] { "Uno", "Dos", "Tres" }, nombres.Items.Cast<string>());

            ComboBox items = new ComboBox();
            ComboList.FillCombo(items, Tabla().CreateDataReader(), "Nombre", "Id");
            Assert.Equal("Tres", items.Items[2].ToString());
            Assert.Equal(1, ComboList.IndexByItemData(2, items));
            Assert.Equal(-1, ComboList.IndexByItemData(9, items));

            // The combo sits on no form, so it is given its own BindingContext; without one its
            // DataSource would not fill the list.
            ComboBox enlazado = new ComboBox { BindingContext = new BindingContext(), DataSource = Tabla(), DisplayMember = "Nombre", ValueMember = "Id" };
            Assert.Equal(2, ComboList.IndexByValueMember(enlazado, "Id", 3));
            Assert.Equal(-1, ComboList.IndexByValueMember(enlazado, "Id", 9));
        }

        [Fact]
        public void DeleteKeepsThePosition()
        {
            ComboBox cmb = new ComboBox();
            cmb.Items.AddRange(new object[] { "a", "b", "c", "d", "e" });
            // Deleting the selected last item moves the selection to the new last item, index 3.
            // Deleting from the middle keeps index 1, which then holds c.
            cmb.SelectedIndex = 4;
            object item = "e";
            ComboList.Delete(ref cmb, ref item);
            Assert.Equal(3, cmb.SelectedIndex);

            cmb.SelectedIndex = 1;
            item = "b";
            ComboList.Delete(ref cmb, ref item);
            Assert.Equal(1, cmb.SelectedIndex);
            Assert.Equal("c", cmb.SelectedItem);

            // Once the only item is gone there is nothing left to select, so the index falls to
            // -1.
            ComboBox uno = new ComboBox();
            uno.Items.Add("x");
            uno.SelectedIndex = 0;
            item = "x";
            ComboList.Delete(ref uno, ref item);
            Assert.Equal(-1, uno.SelectedIndex);
        }
    }
}
