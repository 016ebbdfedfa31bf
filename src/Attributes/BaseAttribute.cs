/*
 * Base attribute class whose static helpers forward to the HasAttribute, GetAttribute and
 * GetAttributes extension methods on Type from the reflection extensions namespace, so callers can
 * query a type's attributes through this class.
 */
using System;
using Alrato.Telamon.Framework.General.Extensions.Reflection;

namespace Alrato.Telamon.Framework.General.Attributes
{
    public class BaseAttribute : Attribute
    {
        public static bool HasAttribute<TAttribute>(Type type) where TAttribute : Attribute
        {
            return type.HasAttribute<TAttribute>();
        }

        public static TAttribute GetAttribute<TAttribute>(Type type) where TAttribute : Attribute
        {
            return type.GetAttribute<TAttribute>();
        }

        public static TAttribute[] GetAttributes<TAttribute>(Type type) where TAttribute : Attribute
        {
            return type.GetAttributes<TAttribute>();
        }
    }
}
