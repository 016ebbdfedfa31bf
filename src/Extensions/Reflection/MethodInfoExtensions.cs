using System;
using System.Reflection;

namespace Alrato.Telamon.Framework.General.Extensions.Reflection
{
    /// <summary>
    /// Helper methods for System.Reflection.MethodInfo.
    /// </summary>
    public static class MethodInfoExtensions
    {
        /// <summary>
        /// Returns true if TAttribute assigned to MemberInfo
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="mi">the method</param>
        /// <returns></returns>
        public static bool HasAttribute<TAttribute>(this MethodInfo mi) where TAttribute : Attribute
        {
            return GetAttribute<TAttribute>(mi) != null;
        }

        /// <summary>
        /// Retrieve the list of attribute of a given type associated to the given method.
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="mi">the method</param>
        /// <returns>Attribute instance of type TAttribute</returns>
        public static TAttribute[] GetAttributes<TAttribute>(this MethodInfo mi) where TAttribute : Attribute
        {
            return (TAttribute[])mi.GetCustomAttributes(typeof(TAttribute), true);
        }

        /// <summary>
        /// Retrieve the first attribute of a given type associated to the given method.
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="mi">the method</param>
        /// <returns>Attribute instance of type TAttribute</returns>
        public static TAttribute GetAttribute<TAttribute>(this MethodInfo mi) where TAttribute : Attribute
        {
            TAttribute[] result = GetAttributes<TAttribute>(mi);
            if (result == null || result.Length == 0)
            {
                return null;
            }

            return result[0];
        }
    }
}
