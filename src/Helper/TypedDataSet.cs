/*
 * Derives a table name by removing each "DataTable" from the type's name, e.g. OrdersDataTable
 * gives Orders.
 */
using System;

namespace Alrato.Telamon.Framework.General.Helper
{
    public static class TypedDataSet
    {
        public static String GetTableName(Type tableType)
        {
            return tableType.Name.Replace("DataTable", "");
        }
    }
}
