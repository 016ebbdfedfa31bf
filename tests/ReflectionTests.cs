/*
 * Tests attribute lookup on types through the static BaseAttribute helpers and on methods through
 * the MemberInfo extensions. It covers several attributes of one type, attributes inherited by a
 * derived class, and members that carry none.
 */
using System;
using System.Linq;
using Alrato.Telamon.Framework.General.Attributes;
using Alrato.Telamon.Framework.General.Extensions.Reflection;
using Xunit;

namespace Alrato.Telamon.Framework.General.Tests
{
    /// <summary>
    /// AllowMultiple lets Tagged carry two tags, and Inherited makes DerivedFromTagged report them
    /// as well.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
    public class TagAttribute : Attribute
    {
        public TagAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    [Tag("a"), Tag("b")]
    public class Tagged
    {
        [Tag("m")]
        public void Marked() { }

        public void Unmarked() { }
    }

    public class DerivedFromTagged : Tagged { }

    public class ReflectionTests
    {
        [Fact]
        public void TypeAttributesAreFoundInheritedOnesToo()
        {
            Assert.True(BaseAttribute.HasAttribute<TagAttribute>(typeof(Tagged)));
            // With two tags present, which one comes first is not fixed, so either name is
            // accepted.
            Assert.Contains(BaseAttribute.GetAttribute<TagAttribute>(typeof(Tagged)).Name, new[] { "a", "b" });
            // The names are sorted because the order of the returned attributes is not fixed.
            Assert.Equal(new[] { "a", "b" }, BaseAttribute.GetAttributes<TagAttribute>(typeof(DerivedFromTagged)).Select(t => t.Name).OrderBy(n => n));

            Assert.False(BaseAttribute.HasAttribute<TagAttribute>(typeof(ReflectionTests)));
            Assert.Null(BaseAttribute.GetAttribute<TagAttribute>(typeof(ReflectionTests)));
            // A member with no tag gives an empty array, not null.
            Assert.Empty(BaseAttribute.GetAttributes<TagAttribute>(typeof(ReflectionTests)));
        }

        [Fact]
        public void MethodAttributesAreFound()
        {
            var marked = typeof(Tagged).GetMethod("Marked");
            Assert.True(marked.HasAttribute<TagAttribute>());
            Assert.Equal("m", marked.GetAttribute<TagAttribute>().Name);
            // Only the method's own tag counts, not the two on its class.
            Assert.Single(marked.GetAttributes<TagAttribute>());

            var unmarked = typeof(Tagged).GetMethod("Unmarked");
            Assert.False(unmarked.HasAttribute<TagAttribute>());
            Assert.Null(unmarked.GetAttribute<TagAttribute>());
            Assert.Empty(unmarked.GetAttributes<TagAttribute>());
        }
    }
}
