/*
 * Relays changes to one DataRow's columns as property-change notifications: the constructor
 * subscribes to the row's table ColumnChanged event, and the handler ignores other rows and passes
 * the column name to OnPropertyChanged.
 */
using System.Data;
using System.ComponentModel;

namespace Alrato.Telamon.Framework.General.Helper.Binding
{
    public class DataRowBindingHelper
    {
        private DataRow dataRow;
        private IBindingHelper iBindingHelper;

        /// <summary>
        /// The argument must itself be a DataRow; otherwise the as-cast yields null and the
        /// subscription below throws.
        /// </summary>
        public DataRowBindingHelper(IBindingHelper dataRow)
        {
            this.dataRow = dataRow as DataRow;
            this.iBindingHelper = dataRow;
            this.dataRow.Table.ColumnChanged += new DataColumnChangeEventHandler(Table_ColumnChanged);
        }

        void Table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Row != dataRow)
            {
                return;
            }
            this.iBindingHelper.OnPropertyChanged(dataRow, new PropertyChangedEventArgs(e.Column.ColumnName));
        }
    }
}
