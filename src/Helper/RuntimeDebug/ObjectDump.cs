/*
 * Builds a debug dump of an object's public properties, one "Name[Type]=Value" line each (e.g.
 * "Count[System.Int32]=3"), writing NULL for null values and a single "object is null" line for a
 * null object.
 */
using System;
using System.Text;
using System.Reflection;

namespace Alrato.Telamon.Framework.General.Helper.RuntimeDebug
{
    public static class ObjectDump
    {
        public static string ObjectPropertyToString(object obj)
        {
            StringBuilder sb = new StringBuilder();

            if (obj == null)
            {
                sb.AppendLine("object is null");
                return sb.ToString();
            }

            foreach (PropertyInfo objPropInfo in obj.GetType().GetProperties())
            {
                object objValue = objPropInfo.GetValue(obj, null);

                sb.AppendLine(String.Format("{0}[{1}]={2}", objPropInfo.Name, objPropInfo.PropertyType.ToString(),
                    (objValue != null ? objValue.ToString() : "NULL")));
            }

            return sb.ToString();
        }
    }
}
