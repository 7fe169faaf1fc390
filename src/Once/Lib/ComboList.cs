using System.Windows.Forms;
using System.Data.Common;

namespace Once.Lib
{
    public class ComboList
    {
        #region CLASE
        /// <summary>
        /// Clase que maneja los controles combobox.
        /// ItemData: Establece el valor que se almacenara en la propiedad Tag de la referencia a la clase ComboBoxItem
        /// que resguarda el Item agregado al control.
        /// StrValue: Establece el valor del campo Display del control.
        /// </summary>
        public class ComboBoxItem
        {
            private object itemData;

            public object ItemData
            {
                get { return itemData; }
                set { itemData = value; }
            }

            private string strValue = "";

            public string StrValue
            {
                get { return strValue; }
                set { strValue = value; }
            }

            public ComboBoxItem(object itemData, string strValue)
            {
                this.strValue = strValue; this.itemData = itemData;
            }

            public override string ToString()
            {
                return strValue;
            }
        }
        #endregion CLASE 

        /// <summary>
        /// Llena la lista con el nombre de campo indicado
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="reader"></param>
        /// <param name="nombreCampo"></param>
        public static void FillCombo(ref ComboBox cmb, DbDataReader reader, string nombreCampo)
        {
            // BeginUpdate and EndUpdate keep the list from repainting after every row. Items are
            // appended to whatever the list already holds.
            cmb.BeginUpdate();
            // The reader is read to its end and left open. Closing it is up to the caller.
            while (reader.Read())
            {
                cmb.Items.Add(reader[nombreCampo].ToString());
            }
            cmb.EndUpdate();
        }

        /// <summary>
        /// Llena una lista con las propiedades StrValue e ItemData de un ComboBoxItem.
        /// </summary>
        /// <param name="cmb">ComboBox que se está llenando.</param>
        /// <param name="reader">DbDataReader de donde se extraen los datos.</param>
        /// <param name="nombreCampo">Campo que contiene la descripción o nombre de los items agregados a la lista.</param>
        /// <param name="nombreItemData">Campo que contiene los datos o valores almacenados en los items agregados a la lista.</param>
        public static void FillCombo(ComboBox cmb, DbDataReader reader, string nombreCampo, string nombreItemData)
        {
            cmb.BeginUpdate();
            while (reader.Read())
            {
                // ItemData is stored as a string, whatever type the column has, so lookups must
                // compare text.
                cmb.Items.Add(new ComboBoxItem(reader[nombreItemData].ToString(), reader[nombreCampo].ToString()));
            }
            cmb.EndUpdate();
        }

        /// <summary>
        /// Busca un item con el Dato indiacado y devuelve su índice.
        /// </summary>
        /// <param name="itemData">Dato a buscar.</param>
        /// <param name="cmb">Combo en donde se realiza la búsqueda.</param>
        /// <returns></returns>
        public static int IndexByItemData(object itemData, ComboBox cmb)
        {
            int cont = 0;

            // Every item must be a ComboBoxItem, or the cast in the loop throws. Items match on
            // ToString, the first match wins, and -1 means no match.
            foreach (ComboList.ComboBoxItem temp in cmb.Items)
            {
                if (temp.ItemData.ToString() == itemData.ToString())
                    return cont;
                cont++;
            }

            return -1;
        }

        public static void Delete(ref ComboBox cmb, ref object obj)
        {
            // This keeps the same position selected, so the next item moves under the selection.
            // Example: with five items and index 4 selected, removing one leaves four, so index 3
            // is selected. An empty list is left with no selection.
            int indexActual = cmb.SelectedIndex;

            cmb.Items.Remove(obj);

            if (cmb.Items.Count >= indexActual + 1)
                cmb.SelectedIndex = indexActual;
            else
            {
                if (cmb.Items.Count > 0)
                    cmb.SelectedIndex = cmb.Items.Count - 1;
            }
        }

        public static int IndexByValueMember(ComboBox cmb, string valueMemberName, object value)
        {
            object item;
            int index = -1;
            int count;

            for (count = 0; count < cmb.Items.Count; ++count)
            {
                item = cmb.Items[count];
                // Each item must expose a string indexer (get_Item(string)), such as a
                // DataRowView, or the reflection call fails. Values match on ToString.
                if (cmb.Items[count].GetType().GetMethod("get_Item", new System.Type[] { typeof(string) }).Invoke(item, new object[] { valueMemberName }).ToString() == value.ToString())
                {
                    index = count;
                    break;
                }
            }

            return index;
        }
    }
}
