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
        /// <param name="pi">the object's type</param>
        /// <returns></returns>
        public static bool HasAttribute<TAttribute>(this MethodInfo pi) where TAttribute : Attribute
        {
            return GetAttribute<TAttribute>(pi) != null;
        }

        /// <summary>
        /// Retrieve the list of attribute of a given type associated to the given method.
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="pi">the object's type</param>
        /// <returns>Attribute instance of type TAttribute</returns>
        public static TAttribute[] GetAttributes<TAttribute>(this MethodInfo pi) where TAttribute : Attribute
        {
            TAttribute[] result = (TAttribute[])pi.GetCustomAttributes(typeof(TAttribute), true);
            return result;
        }

        /// <summary>
        /// Retrieve the first attribute of a given type associated to the given method.
        /// </summary>
        /// <typeparam name="TAttribute">the type of the attribute that must be retrieved</typeparam>
        /// <param name="pi">the object's type</param>
        /// <returns>Attribute instance of type TAttribute</returns>
        public static TAttribute GetAttribute<TAttribute>(this MethodInfo pi) where TAttribute : Attribute
        {
            TAttribute[] result = GetAttributes<TAttribute>(pi);
            if (result == null || result.Length == 0)
            {
                return null;
            }

            return result[0];
        }
    }
}
