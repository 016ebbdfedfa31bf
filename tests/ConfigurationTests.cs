/*
 * Tests the configuration section handlers against the test program's exe.config: name-value and
 * type sections, custom sections, rows and grouped rows converted from XML attributes, and the
 * shared SectionManager reload. The row types and handlers declared first are the targets those
 * sections are read into. The rejection test calls Create directly on hand-written XML, while the
 * others go through the configuration file. ConfigurationFirst puts this class ahead of all other
 * test collections, and Program is run in a separate AppDomain to report which configuration file
 * that domain uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using Alrato.Telamon.Framework.General.Configuration;
using Alrato.Telamon.Framework.General.Configuration.Export;
using Alrato.Telamon.Framework.General.Exceptions;
using Xunit;
using Xunit.Abstractions;

// SectionManager's registry is shared, and under Mono the first use of System.Web's HttpUtility
// (StartParameters.CreateFromQuery) swaps the configuration system for one that finds no sections:
// test classes run one after the other, these first.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Alrato.Telamon.Framework.General.Tests.ConfigurationFirst", "Alrato.Telamon.Framework.General.Tests")]

namespace Alrato.Telamon.Framework.General.Tests
{
    public class Row : ExportRowBase
    {
        public int Count { get; set; }
        public bool Enabled { get; set; }
        public Colour Colour { get; set; }
    }

    public class Rows : Dictionary<string, Row> { }

    /// <summary>
    /// Used only by calling Create directly on XML built in the rejection test.
    /// </summary>
    public class RowSection : SectionExportByRow<Rows, Row>
    {
        public RowSection() : base("row") { }
    }

    public class Group : ExportGroupRowBase<GroupRow>
    {
        [DefaultValue(5)]
        public int Priority { get; set; }

        /// <summary>
        /// The test with Priority='-1' expects this exception to come out of Create unwrapped, so
        /// the check runs after the group's attributes have been set.
        /// </summary>
        public override void GuardValidity()
        {
            if (Priority < 0)
                throw new InvalidOperationException("negative priority in " + Name);
        }
    }

    public class GroupRow : ExportRowBase, IGroupOwner<Group, GroupRow>
    {
        [DefaultValue("none")]
        public string Note { get; set; }
        /// <summary>
        /// Set only through SetOwner, so a non-null Owner shows that the grouped reader linked the
        /// row to its group.
        /// </summary>
        public Group Owner { get; private set; }
        /// <summary>
        /// Records the group's Priority at the moment SetOwner runs, so a test can see whether
        /// group attributes were applied before the rows were linked.
        /// </summary>
        public int PriorityAtSetOwner { get; private set; }

        public void SetOwner(Group group)
        {
            Owner = group;
            PriorityAtSetOwner = group.Priority;
        }
    }

    public class Groups : Dictionary<string, Group> { }

    public class GroupedSection : SectionExportByGroupedRow<Groups, Group, GroupRow>
    {
        public GroupedSection() : base("group", "item") { }
    }

    /// <summary>
    /// One generic handler is enough to read any named section into any target type.
    /// </summary>
    public class SectionOf<TSection> : CustomSectionHandler<TSection>
    {
        public SectionOf(string sectionName) : base(sectionName) { }
    }

    public class OptionalStrings : StringSectionHandler
    {
        public OptionalStrings(string sectionName) : base(sectionName) { }
        /// <summary>
        /// Turning this off makes a missing section give SectionFound false and no names instead of
        /// the SectionException the plain handler raises.
        /// </summary>
        protected override bool RequireSection { get { return false; } }
    }

    public class CountingSection : SectionHandler<string>
    {
        /// <summary>
        /// Counts GetValue calls across the first load and every reload.
        /// </summary>
        public int Calls;
        /// <summary>
        /// When set, the next conversion throws, so a reload can be made to fail halfway.
        /// </summary>
        public bool Fail;
        public CountingSection(string sectionName) : base(sectionName) { }

        /// <summary>
        /// Converts each raw value by upper-casing it, which is how k1 and k2 end up as ONE and
        /// TWO.
        /// </summary>
        protected override string GetValue(string value)
        {
            Calls++;
            if (Fail)
                throw new FormatException(value);
            return value.ToUpperInvariant();
        }
    }

    public class ConfigurationTests
    {
        [Fact]
        public void ConfigFileIsTheRunningProgramsExeConfig()
        {
            // The child domain gets the same setup information, so it should resolve the same
            // configuration file as this one.
            var program = AppDomain.CreateDomain("program", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                program.ExecuteAssembly(typeof(Program).Assembly.Location);
                // Program.Main in the child stored the path under ConfigFileKey, so it is read
                // back from that domain's data.
                var configFile = (string)program.GetData(Program.ConfigFileKey);
                Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Alrato.Telamon.Framework.General.Tests.exe.config"), configFile);
                Assert.True(File.Exists(configFile));
            }
            finally
            {
                AppDomain.Unload(program);
            }
        }

        [Fact]
        public void NameValueAndTypeSectionsAreRead()
        {
            var strings = new StringSectionHandler("strings");
            Assert.True(strings.SectionFound);
            // The test expects exactly these two names, in this order.
            Assert.Equal(new[] { "greeting", "colour" }, strings.Names);
            Assert.Equal("hello", strings["greeting"]);
            Assert.True(strings.ContainsName("colour"));
            Assert.False(strings.ContainsName("other"));

            var types = new TypeSectionHandler("types");
            Assert.Equal(typeof(Item), types["item"]);
            // GetObject creates an instance of the configured type, and an unknown name gives null
            // instead of an exception.
            Assert.IsType<ArrayList>(types.GetObject("list"));
            Assert.IsType<Item>(types.GetObject<Item>("item"));
            Assert.Null(types.GetObject("unknown"));
        }

        [Fact]
        public void CustomSectionHoldsWhatItsHandlerBuilt()
        {
            var section = new SectionOf<Hashtable>("singleTag");
            Assert.True(section.SectionFound);
            // The values stay strings, just as the section's handler built them.
            Assert.Equal("1", section.Values["first"]);
            Assert.Equal("two", section.Values["second"]);
        }

        [Fact]
        public void RowsAreReadWithConvertedValues()
        {
            var rows = new SectionOf<Rows>("rows").Values;

            Assert.Equal(new[] { "a", "b" }, rows.Keys);
            Assert.Equal(3, rows["a"].Count);
            Assert.True(rows["a"].Enabled);
            // Enum attributes are converted from their names, in the same way that Count becomes
            // an int and Enabled a bool.
            Assert.Equal(Colour.Green, rows["a"].Colour);
            Assert.Equal(0, rows["b"].Count);
            Assert.Equal(Colour.Red, rows["b"].Colour);
        }

        [Fact]
        public void GroupedRowsAreReadWithDefaultsAndOwners()
        {
            var groups = new SectionOf<Groups>("groupedRows").Values;

            Assert.Equal(new[] { "g1", "g2" }, groups.Keys);
            Assert.Equal(9, groups["g1"].Priority);
            // g2 has no Priority of its own in these assertions and gets 5 from the DefaultValue
            // attribute on Priority.
            Assert.Equal(5, groups["g2"].Priority);
            Assert.Equal(new[] { "r1", "r2" }, groups["g1"].Keys);
            // r1's Note comes from DefaultValue("none"), while r2 carries its own value.
            Assert.Equal("none", groups["g1"]["r1"].Note);
            Assert.Equal("x", groups["g1"]["r2"].Note);
            Assert.Same(groups["g1"], groups["g1"]["r1"].Owner);
            // A value of 9 rather than 0 shows that Priority was set on g1 before SetOwner ran for
            // its rows.
            Assert.Equal(9, groups["g1"]["r1"].PriorityAtSetOwner);
            Assert.Same(groups["g2"], groups["g2"]["r3"].Owner);
        }

        /// <summary>
        /// Parses the text and returns its root element, which stands as the section node handed to
        /// Create.
        /// </summary>
        static XmlNode Section(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            return document.DocumentElement;
        }

        [Fact]
        public void RowReadersRejectUnknownAttributesAndInvalidGroups()
        {
            // An attribute with no matching property, here Size, is rejected with an Exception
            // whose message names it, on plain rows, on groups and on grouped items alike.
            var rowError = Assert.Throws<Exception>(() => new RowSection().Create(null, null, Section("<s><row Name='a' Colour='Red' Size='1'/></s>")));
            Assert.Contains("Size", rowError.Message);
            var groupError = Assert.Throws<Exception>(() => new GroupedSection().Create(null, null, Section("<s><group Name='g' Size='1'/></s>")));
            Assert.Contains("Size", groupError.Message);
            var itemError = Assert.Throws<Exception>(() => new GroupedSection().Create(null, null, Section("<s><group Name='g'><item Name='i' Size='1'/></group></s>")));
            Assert.Contains("Size", itemError.Message);
            Assert.Throws<InvalidOperationException>(() => new GroupedSection().Create(null, null, Section("<s><group Name='g' Priority='-1'/></s>")));
        }

        /// <summary>
        /// One test, so that the reload runs before any failing handler is registered.
        /// </summary>
        [Fact]
        public void ReloadRefillsEveryHandlerAndFailingHandlersStayRegistered()
        {
            var counting = new CountingSection("reloaded");
            // The section has two keys, so the first load converts two values.
            Assert.Equal(2, counting.Calls);

            SectionManager.ReloadAllSections();
            // A reload runs every conversion again: 2 more calls, 4 in all.
            Assert.Equal(4, counting.Calls);
            Assert.Equal(new[] { "ONE", "TWO" }, new[] { counting["k1"], counting["k2"] });
            counting.Fail = true;
            Assert.Throws<FormatException>(() => SectionManager.ReloadAllSections());
            counting.Fail = false;
            // The failed reload left the values from the last successful load in place.
            Assert.Equal(new[] { "ONE", "TWO" }, new[] { counting["k1"], counting["k2"] });

            var optional = new OptionalStrings("missingOptional");
            Assert.False(optional.SectionFound);
            Assert.Empty(optional.Names);

            // Construction throws for a required section that is missing; the handler still stays
            // in the registry.
            Assert.Equal("missingStrings", Assert.Throws<SectionException>(() => new StringSectionHandler("missingStrings")).SectionName);
            Assert.Equal("missingCustom", Assert.Throws<SectionException>(() => new SectionOf<Rows>("missingCustom")).SectionName);
            var typeError = Assert.Throws<TypeSectionException>(() => new TypeSectionHandler("badTypes"));
            Assert.Equal("No.Such.Type", typeError.TypeName);
            Assert.Equal("badTypes", typeError.SectionName);

            // The final reload stops on missingStrings, which shows that a handler whose
            // constructor threw is still registered.
            Assert.Equal("missingStrings", Assert.Throws<SectionException>(() => SectionManager.ReloadAllSections()).SectionName);
        }
    }

    public class ConfigurationFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // Collections whose name contains this class's full name get key 0 and all others get
            // 1; OrderBy is stable, so the others keep their given order.
            return testCollections.OrderBy(collection => collection.DisplayName.Contains(typeof(ConfigurationTests).FullName) ? 0 : 1);
        }
    }

    public static class Program
    {
        public const string ConfigFileKey = "configFile";

        public static void Main()
        {
            // Stores the configuration path in this domain's data so that the test in the parent
            // domain can read it with GetData.
            AppDomain.CurrentDomain.SetData(ConfigFileKey, ConfigFile.GetConfigFile());
        }
    }
}
