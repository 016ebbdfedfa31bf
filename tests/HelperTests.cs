/*
 * Tests the general helpers: data-row change notification, array add and merge, enum parsing and
 * casting, culture-invariant text conversion, free-port search, regex group capture, object dumps,
 * start parameters from arguments and query strings, XML serialization, typed-dataset table names
 * and value equality. The types declared at the top are the fixtures for these tests. Colour and
 * Item are also used by the configuration and IO tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using Alrato.Telamon.Framework.General.Helper;
using Alrato.Telamon.Framework.General.Helper.Binding;
using Alrato.Telamon.Framework.General.Helper.Network;
using Alrato.Telamon.Framework.General.Helper.Parse;
using Alrato.Telamon.Framework.General.Helper.RuntimeDebug;
using Alrato.Telamon.Framework.General.Helper.StringFunctions;
using Alrato.Telamon.Framework.General.ValueComparer;
using Xunit;
using ArrayHelper = Alrato.Telamon.Framework.General.Helper.Collections.Array;
using Convert = Alrato.Telamon.Framework.General.Helper.Convert;

namespace Alrato.Telamon.Framework.General.Tests
{
    /// <summary>
    /// Red is 1, so the text "1" parses to Red, while 7 matches no member.
    /// </summary>
    public enum Colour { Red = 1, Green = 2 }

    public class Item
    {
        public string Name { get; set; }
        public string Nick { get; set; }
    }

    /// <summary>
    /// Both overrides are needed so that NewRow produces BoundRow instances, which the binding test
    /// casts to.
    /// </summary>
    public class OrdersDataTable : DataTable
    {
        protected override Type GetRowType() { return typeof(BoundRow); }
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new BoundRow(builder); }
    }

    public class BoundRow : DataRow, IBindingHelper
    {
        public BoundRow(DataRowBuilder builder) : base(builder) { }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The test expects column changes on the row to arrive here, with the row itself as
        /// sender.
        /// </summary>
        public void OnPropertyChanged(object sender, PropertyChangedEventArgs args) { PropertyChanged(sender, args); }
    }

    /// <summary>
    /// Passing itself as the type argument makes the factory methods return AppParameters and fill
    /// TypedInstance.
    /// </summary>
    public class AppParameters : StartParameters<AppParameters> { }

    public class HelperTests
    {
        [Fact]
        public void DataRowColumnChangeRaisesPropertyChanged()
        {
            var table = new OrdersDataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Amount", typeof(int));
            var row = (BoundRow)table.NewRow();
            table.Rows.Add(row);
            // The helper is not kept in a variable; the test expects it to go on forwarding
            // changes for this row anyway.
            new DataRowBindingHelper(row);
            var changed = new List<string>();
            row.PropertyChanged += (sender, e) => { Assert.Same(row, sender); changed.Add(e.PropertyName); };

            row["Name"] = "x";
            row["Amount"] = 3;
            // A second row in the same table, whose change must not be reported to the first row's
            // subscribers.
            var other = table.NewRow();
            table.Rows.Add(other);
            other["Name"] = "y";

            Assert.Equal(new[] { "Name", "Amount" }, changed);
        }

        [Fact]
        public void ArraysAreExtendedAndMerged()
        {
            Assert.Equal(new[] { 1, 2, 3 }, ArrayHelper.Add(new[] { 1, 2 }, 3));
            Assert.Equal(new[] { 1, 2, 3 }, ArrayHelper.Add(new[] { 1 }, new[] { 2, 3 }));
            Assert.Equal(new[] { 1, 2, 3 }, ArrayHelper.Merge(new[] { 1 }, new[] { 2, 3 }));
        }

        [Fact]
        public void MergeWithNulls()
        {
            Assert.Equal(new[] { 2 }, ArrayHelper.Merge(null, new[] { 2 }));
            Assert.Equal(new[] { 1 }, ArrayHelper.Merge(new[] { 1 }, null));
            // A null on either side counts as empty, and two nulls give an empty array rather than
            // null.
            Assert.Empty(ArrayHelper.Merge<int>(null, null));
        }

        [Fact]
        public void EnumsAreParsedByNameAndNumber()
        {
            Assert.Equal(Colour.Green, Convert.StringToEnum<Colour>("Green"));
            Assert.Equal(Colour.Red, Convert.StringToEnum<Colour>("1", true));
        }

        [Fact]
        public void EnumAndCastRules()
        {
            // With false, the undefined number 7 is cast through as it is; with true, the same
            // text throws, so the flag demands a defined member.
            Assert.Equal((Colour)7, Convert.StringToEnum<Colour>("7", false));
            Assert.Throws<Exception>(() => Convert.StringToEnum<Colour>("7", true));
            Assert.Throws<ArgumentNullException>(() => Convert.StringToEnum<Colour>(null));
            // Null becomes the type's default, 0 for int.
            Assert.Equal(0, Convert.Cast<int>(null));
            Assert.Equal("s", Convert.Cast<string>("s"));
        }

        [Fact]
        public void CultureInvariantValuesIgnoreTheCurrentCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a decimal comma and a different date order, so any dependence on the
            // current culture would show; the finally block restores the thread's culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var date = new DateTime(2024, 3, 1, 13, 45, 0);
                Assert.Equal(date, CultureInvariant.StringToDateTimeNullable(CultureInvariant.DateTimeToString(date)));
                // The invariant format is month/day/year with a 24-hour clock: 1 March at 13:45
                // gives "03/01/2024 13:45:00".
                Assert.Equal("03/01/2024 13:45:00", CultureInvariant.DateTimeToString(date));
                // The comma is read as an invariant thousands separator: "1,234.5" gives 1234.5.
                Assert.Equal(1234.5m, CultureInvariant.StringToDecimalNullable("1,234.5"));
                Assert.Equal("1.5", CultureInvariant.DecimalToString(1.5m));
                Assert.Equal(2.25f, CultureInvariant.StringToFloatNullable("2.25"));
                Assert.Equal("2.25", CultureInvariant.FloatToString(2.25f));
                Assert.Equal(0.125, CultureInvariant.StringToDoubleNullable("0.125"));
                Assert.Equal("0.125", CultureInvariant.DoubleToString(0.125));
                Assert.Equal(-42, CultureInvariant.StringToIntNullable("-42"));
                Assert.Equal("-42", CultureInvariant.IntToString(-42));
                Assert.Equal(true, CultureInvariant.StringToBoolNullable("True"));
                Assert.Equal("False", CultureInvariant.BoolToString(false));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CultureInvariantBadTextAndNulls()
        {
            int number;
            Assert.False(CultureInvariant.TryStringToInt("x", out number));
            // "1.5" is not an int, so the result is null rather than a truncated 1.
            Assert.Null(CultureInvariant.StringToIntNullable("1.5"));
            Assert.Null(CultureInvariant.StringToDateTimeNullable("not a date"));
            Assert.Null(CultureInvariant.StringToBoolNullable("maybe"));
            // A null input gives null back in both directions instead of throwing.
            Assert.Null(CultureInvariant.StringToDecimalNullable(null));
            Assert.Null(CultureInvariant.DecimalToString((decimal?)null));
            Assert.Null(CultureInvariant.DateTimeToString((DateTime?)null));
        }

        [Fact]
        public void FreePortIsInRangeAndNotListening()
        {
            // A snapshot of the TCP listeners, taken once before the loop.
            var listeners = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
            for (int i = 0; i < 5; i++)
            {
                int port = Port.GetAnAvailablePort("40000:40100", 50);
                // "40000:40100" gives ports from 40000 to 40099, so the end of the range is
                // exclusive.
                Assert.InRange(port, 40000, 40099);
                Assert.DoesNotContain(listeners, endPoint => endPoint.Port == port);
            }
        }

        [Fact]
        public void TakenPortRangeThrowsAfterMaxAttempts()
        {
            // Port 0 lets the operating system choose a free port, which the listener then holds.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // The range [port, port + 1) holds only the taken port, so all 3 attempts fail and
                // an ApplicationException follows.
                Assert.Throws<ApplicationException>(() => Port.GetAnAvailablePort(port, port + 1, 3));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void RegexNamedGroupsBecomeADictionary()
        {
            var values = RegexHelper.GetNameValuesFromGroups("user=ann id=7", @"user=(?<user>\w+) id=(?<id>\d+)");
            // Besides the named groups, the whole match appears under the key "0".
            Assert.Equal(new Dictionary<string, string> { { "0", "user=ann id=7" }, { "user", "ann" }, { "id", "7" } }, values);
            Assert.Empty(RegexHelper.GetNameValuesFromGroups("nothing", @"user=(?<user>\w+)"));
        }

        [Fact]
        public void ObjectDumpListsEachProperty()
        {
            // Each property becomes "Name[type]=value" followed by a newline, with a null value
            // written as NULL.
            Assert.Equal("Name[System.String]=Ann" + Environment.NewLine + "Nick[System.String]=NULL" + Environment.NewLine,
                ObjectDump.ObjectPropertyToString(new Item { Name = "Ann" }));
            Assert.Equal("object is null" + Environment.NewLine, ObjectDump.ObjectPropertyToString(null));
        }

        [Fact]
        public void StartParametersFromArgsAndQuery()
        {
            // "verbose" has no '=' and gets a null value; "db=Server=x;Port=1" is split at the
            // first '=' only.
            var fromArgs = AppParameters.CreateFromArgs(new[] { "mode=fast", "verbose", "db=Server=x;Port=1" });
            // CreateFromArgs also replaces the shared StartParameters.Instance.
            Assert.Same(fromArgs, StartParameters.Instance);
            Assert.True(fromArgs.HasParameter("verbose"));
            Assert.Null(fromArgs.GetParameter("verbose"));
            Assert.Equal("fast", fromArgs.GetParameter("mode"));
            Assert.Equal("Server=x;Port=1", fromArgs.GetParameter("db"));
            Assert.False(fromArgs.HasParameter("other"));

            var fromQuery = AppParameters.CreateFromQuery("?a=1&b=x&flag");
            Assert.Same(fromQuery, AppParameters.TypedInstance);
            // The leading '?' is dropped, and a name without '=' maps to null.
            Assert.Equal(new Dictionary<string, string> { { "a", "1" }, { "b", "x" }, { "flag", null } }, fromQuery);

            // An empty query and a bare "?" both give no parameters.
            Assert.Empty(AppParameters.CreateFromQuery(""));
            Assert.Empty(AppParameters.CreateFromQuery("?"));
        }

        [Fact]
        public void XmlSerializationRoundTrips()
        {
            var item = new Item { Name = "Ann", Nick = "A" };
            var withHeader = XmlFunctions.ObjectToXml(item);
            var withoutHeader = XmlFunctions.ObjectToXmlWithoutHeader(item);
            Assert.StartsWith("<?xml", withHeader);
            Assert.StartsWith("<Item", withoutHeader);
            // Text with or without the XML declaration must deserialize to the same values.
            foreach (var copy in new[] { XmlFunctions.XmlToObject<Item>(withHeader), XmlFunctions.XmlToObject<Item>(withoutHeader) })
            {
                Assert.Equal("Ann", copy.Name);
                Assert.Equal("A", copy.Nick);
            }

            var document = new XmlDocument();
            document.LoadXml("<?xml version=\"1.0\"?><r><a>1</a></r>");
            Assert.StartsWith("<?xml", XmlFunctions.XmlDocumentToString(document));
            Assert.StartsWith("<r>", XmlFunctions.XmlDocumentToStringWithoutHeader(document));
            Assert.Null(XmlFunctions.XmlDocumentToString(null));
            Assert.Null(XmlFunctions.XmlDocumentToStringWithoutHeader(null));
        }

        [Fact]
        public void TypedDataSetTableName()
        {
            // The DataTable suffix is removed from the type name, and a name without that suffix
            // is returned unchanged.
            Assert.Equal("Orders", TypedDataSet.GetTableName(typeof(OrdersDataTable)));
            Assert.Equal("BoundRow", TypedDataSet.GetTableName(typeof(BoundRow)));
        }

        [Fact]
        public void ValuesAreComparedForEquality()
        {
            Assert.True(ObjectEquality.AreEqual(2.5m, 2.5m));
            Assert.True(ObjectEquality.AreEqual("a", "a"));
            Assert.False(ObjectEquality.AreEqual(Colour.Red, Colour.Green));
            Assert.True(ObjectEquality.AreEqual(null, null));
            Assert.False(ObjectEquality.AreEqual(null, 1));
            Assert.False(ObjectEquality.AreEqual(1, null));
            // Two plain object instances are rejected with InvalidOperationException rather than
            // compared.
            Assert.Throws<InvalidOperationException>(() => ObjectEquality.AreEqual(new object(), new object()));
        }
    }
}
