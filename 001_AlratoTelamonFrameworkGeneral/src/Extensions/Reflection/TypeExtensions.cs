using System;
using System.Linq;
using System.Reflection;

namespace Alrato.Telamon.Framework.General.Extensions.Reflection
{
    /// <summary>
    /// Helper methods for System.Type.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Returns true if TAttribute assigned to the type
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="type">the object's type</param>
        /// <returns></returns>
        public static bool HasAttribute<TAttribute>(this Type type) where TAttribute : Attribute
        {
            return GetAttribute<TAttribute>(type) != null;
        }

        /// <summary>
        /// Retrieve the list of attribute of a given type associated to the given type, inherited ones included.
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="type">the object's type</param>
        /// <returns>Attribute instances of type TAttribute</returns>
        public static TAttribute[] GetAttributes<TAttribute>(this Type type) where TAttribute : Attribute
        {
            TAttribute[] result = (TAttribute[])type.GetCustomAttributes(typeof(TAttribute), true);
            return result;
        }

        /// <summary>
        /// Retrieve the first attribute of a given type associated to the given type.
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="type">the object's type</param>
        /// <returns>Attribute instance of type TAttribute, or null</returns>
        public static TAttribute GetAttribute<TAttribute>(this Type type) where TAttribute : Attribute
        {
            TAttribute[] result = GetAttributes<TAttribute>(type);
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
            return type.GetProperties().Where(pi => pi.GetAttribute<TAttribute>() != null).ToArray();
        }
    }
}
