using System;
using System.ComponentModel;
using System.Reflection;

namespace Alrato.Telamon.Framework.General.Extensions.Reflection
{
    /// <summary>
    /// Helper methods for System.Reflection.PropertyInfo.
    /// </summary>
    public static class PropertyInfoExtensions
    {
        /// <summary>
        /// Retrieve the first attribute of a given type associated to the given property.
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="pi">the property</param>
        /// <returns>Attribute instance of type TAttribute, or null</returns>
        public static TAttribute GetAttribute<TAttribute>(this PropertyInfo pi) where TAttribute : Attribute
        {
            TAttribute[] result = (TAttribute[])pi.GetCustomAttributes(typeof(TAttribute), true);
            if (result == null || result.Length == 0)
            {
                return null;
            }

            return result[0];
        }

        /// <summary>
        /// Sets the property on target to the given text converted to the property's type, culture-invariant.
        /// </summary>
        /// <param name="pi">the property</param>
        /// <param name="target">the object whose property is set</param>
        /// <param name="value">the text of the value</param>
        public static void SetValueFromString(this PropertyInfo pi, object target, string value)
        {
            pi.SetValue(target, TypeDescriptor.GetConverter(pi.PropertyType).ConvertFromInvariantString(value), null);
        }
    }
}
