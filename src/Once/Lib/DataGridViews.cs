using System.Windows.Forms;

namespace Once.Lib
{
    public static class DataGridViews
    {
        /// <summary>
        /// Busca en una columna de un dataGridView un texto de acuerdo a un índice de columna indicado.
        /// </summary>
        /// <param name="grd"></param>
        /// <param name="columnIndex"></param>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public static int Find(DataGridView grd, int columnIndex, string searchFor)
        {
            // A cell with no Value, such as that of the new row, matches nothing. The match is
            // exact and case-sensitive, the first row wins, and -1 means not found.
            for (int count = 0; count < grd.Rows.Count; count++)
            {
                if (grd.Rows[count].Cells[columnIndex].Value != null && grd.Rows[count].Cells[columnIndex].Value.ToString() == searchFor.ToString())
                {
                    return count;
                }
            }
            return -1;
        }

        /// <summary>
        /// Busca en una columna de un dataGridView un texto de acuerdo a un nombre de columna indicado. Diferencia mayúsculas o minúsculas al hacer la búsqueda.
        /// </summary>
        /// <param name="grd"></param>
        /// <param name="columnName"></param>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public static int Find(DataGridView grd, string columnName, string searchFor)
        {
            // The same search as above, but the column is found by name, so an unknown name
            // throws.
            for (int count = 0; count < grd.Rows.Count; count++)
            {
                if (grd.Rows[count].Cells[columnName].Value != null && grd.Rows[count].Cells[columnName].Value.ToString() == searchFor.ToString())
                {
                    return count;
                }
            }
            return -1;
        }

        /// <summary>
        /// Busca en una columna de un dataGridView un texto de acuerdo a un nombre de columna indicado. No diferencia mayúsculas o minúsculas al hacer la búsqueda.
        /// </summary>
        /// <param name="grd"></param>
        /// <param name="columnName"></param>
        /// <param name="searchFor"></param>
        /// <returns></returns>
        public static int FindCaseInvariant(DataGridView grd, string columnName, string searchFor)
        {
            for (int count = 0; count < grd.Rows.Count; count++)
            {
                // ToLower uses the current culture, so the result can differ between machines with
                // different cultures.
                if (grd.Rows[count].Cells[columnName].Value != null && grd.Rows[count].Cells[columnName].Value.ToString().ToLower() == searchFor.ToString().ToLower())
                {
                    return count;
                }
            }
            return -1;
        }

        /// <summary>
        /// Selecciona una fila dada en un datagrid. El parámetro firstDisplayedRow indica cuál será la primera fila en ser mostrada en el datagrid. Cuando es -1, entonces la primera fila mostrada será siempre la que fue seleccionada.
        /// </summary>
        /// <param name="grd"></param>
        /// <param name="rowIndex">El índice de la fila a seleccionar.</param>
        /// <param name="firstDisplayedRow">El fíndice de la primera fila que se muestra en el datagrid.</param>
        public static void SelectRow(DataGridView grd, int rowIndex, int firstDisplayedRow)
        {
            // An index outside the rows does nothing and leaves the current selection as it is.
            if (rowIndex < 0 || grd.Rows.Count <= rowIndex)
                return;

            // Only the first selected row is cleared.
            if (grd.SelectedRows.Count > 0) //Desseleccionar la fila que está seleccionada actualmente
                grd.Rows[grd.SelectedRows[0].Index].Selected = false;

            int firstVisibleCell = -1;
            // CurrentCell cannot be set to a hidden cell, so the first visible column of the row
            // is looked up first. If no column is visible, nothing is selected.
            for (int count = 0; count < grd.Columns.Count; count++)
            {
                if (grd[count, rowIndex].Visible)
                {
                    firstVisibleCell = count;
                    break;
                }
            }

            if (firstVisibleCell != -1) //hay al menos una col visible
            {
                grd.CurrentCell = grd[firstVisibleCell, rowIndex];
                grd.Rows[rowIndex].Selected = true;                
                // This scrolls the selected row to the top. When firstDisplayedRow is -1, it stays
                // that way.
                grd.FirstDisplayedScrollingRowIndex = rowIndex; // Agregado para que se vea la selección.
                // A firstDisplayedRow inside the row range replaces the scroll position set just
                // above. A value outside the range is ignored.
                if (firstDisplayedRow != -1 && grd.Rows.Count > firstDisplayedRow)
                {
                    grd.FirstDisplayedScrollingRowIndex = firstDisplayedRow;
                }
            }
        }

        /// <summary>
        /// Consulta el estado de todas las celdas de una fila de acuerdo a su tipo de dato.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static bool IsEmptyRow(DataGridViewRow row)
        {
            foreach (DataGridViewCell cell in row.Cells)
            {
                if (cell is DataGridViewCheckBoxCell)
                {
                    // A checkbox cell counts as filled only when its value parses as true; null and a
                    // database null count as unchecked. Text that is neither True nor False makes
                    // bool.Parse throw.
                    if (cell.Value != null && cell.Value != System.DBNull.Value && bool.Parse(cell.Value.ToString()))
                        return false; //si aunque sea una celda es true, retorna false
                }
                else
                {
                    // Other cells are empty only when null or "". Whitespace counts as content.
                    if (cell.Value == null || cell.Value.ToString() == "")
                        continue; //no hay texto en la celda
                    else
                        return false; //si aunque sea una celda tiene texto, retorna false
                }
            }
            return true;
        }

        /// <summary>
        /// Retorna verdadero cuando la grilla está vacía
        /// </summary>
        /// <param name="grd"></param>
        /// <returns></returns>
        public static bool EsGrillaVacia(DataGridView grd)
        {
            // A grid with no rows counts as empty.
            foreach (DataGridViewRow row in grd.Rows)
            {
                if (!Once.Lib.DataGridViews.IsEmptyRow(row))
                    return false; //si en alguna fila llega a encontrar alguna celda con texto, retorna false
            }
            return true;
        }
    }
}
