using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Alrato.Telamon.Framework.General.Extensions.Reflection
{
    /// <summary>
    /// Helper methods for System.Reflection.MemberInfo, such as System.Type and System.Reflection.PropertyInfo.
    /// </summary>
    public static class MemberInfoExtensions
    {
        /// <summary>
        /// Returns true if TAttribute assigned to MemberInfo
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="mi">the member, such as an object's type</param>
        /// <returns></returns>
        public static bool HasAttribute<TAttribute>(this MemberInfo mi) where TAttribute : Attribute
        {
            return GetAttribute<TAttribute>(mi) != null;
        }

        /// <summary>
        /// Retrieve the list of attribute of a given type associated to the given member, inherited ones included.
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="mi">the member, such as an object's type</param>
        /// <returns>Attribute instances of type TAttribute</returns>
        public static TAttribute[] GetAttributes<TAttribute>(this MemberInfo mi) where TAttribute : Attribute
        {
            return (TAttribute[])mi.GetCustomAttributes(typeof(TAttribute), true);
        }

        /// <summary>
        /// Retrieve the first attribute of a given type associated to the given member.
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="mi">the member, such as an object's type</param>
        /// <returns>Attribute instance of type TAttribute, or null</returns>
        public static TAttribute GetAttribute<TAttribute>(this MemberInfo mi) where TAttribute : Attribute
        {
            TAttribute[] result = GetAttributes<TAttribute>(mi);
            if (result == null || result.Length == 0)
            {
                return null;
            }

            return result[0];
        }

        /// <summary>
        /// Retrieve the public properties of the given type that carry TAttribute.
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute the properties must carry</typeparam>
        /// <param name="type">the object's type</param>
        /// <returns></returns>
        public static PropertyInfo[] GetPropertiesWithAttribute<TAttribute>(this Type type) where TAttribute : Attribute
        {
            return type.GetProperties().Where(pi => pi.HasAttribute<TAttribute>()).ToArray();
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
