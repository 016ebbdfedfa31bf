/*
 * Tests the IO extensions, namely directory copy, size and emptying, process runs that capture
 * exit code and output, XDocument text with and without the XML declaration, and binary
 * serialization to bytes, compressed bytes and files. xUnit creates a new instance for each test,
 * so every test gets its own temporary root directory, and Dispose deletes that directory
 * recursively afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using Alrato.Telamon.Framework.General.Extensions;
using Alrato.Telamon.Framework.General.Extensions.IO;
using Alrato.Telamon.Framework.General.Helper.Serialization;
using Xunit;

namespace Alrato.Telamon.Framework.General.Tests
{
    [Serializable]
    public class Payload
    {
        public string Name;
        public List<int> Values;
    }

    public class IoTests : IDisposable
    {
        /// <summary>
        /// A GUID name keeps each test's root separate from the others and from earlier runs.
        /// </summary>
        readonly DirectoryInfo root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

        public void Dispose()
        {
            root.Delete(true);
        }

        [Fact]
        public void DirectoryTreeIsCopiedMeasuredAndEmptied()
        {
            var source = root.CreateSubdirectory("source");
            File.WriteAllText(Path.Combine(source.FullName, "a.txt"), "abc");
            File.WriteAllText(Path.Combine(source.CreateSubdirectory("sub").FullName, "b.log"), "12345");
            var target = new DirectoryInfo(Path.Combine(root.FullName, "target"));

            // The copy is recursive, so sub/b.log arrives as well.
            source.Copy(target);

            Assert.Equal("abc", File.ReadAllText(Path.Combine(target.FullName, "a.txt")));
            Assert.Equal("12345", File.ReadAllText(Path.Combine(target.FullName, "sub", "b.log")));
            Assert.Equal(3, target.GetSize(SearchOption.TopDirectoryOnly));
            // Only a.txt (3 bytes) is at the top; counting all directories adds b.log's 5 bytes,
            // for 8.
            Assert.Equal(8, target.GetSize(SearchOption.AllDirectories));

            // With a pattern, matching files are deleted in subdirectories too, while directories
            // and other files remain.
            target.Empty("*.log");
            Assert.True(File.Exists(Path.Combine(target.FullName, "a.txt")));
            Assert.True(Directory.Exists(Path.Combine(target.FullName, "sub")));
            Assert.False(File.Exists(Path.Combine(target.FullName, "sub", "b.log")));

            target.Empty();
            Assert.Empty(target.GetFileSystemInfos());
        }

        [Fact]
        public void CopyOverwritesOnlyWhenAsked()
        {
            var source = root.CreateSubdirectory("source");
            var target = root.CreateSubdirectory("target");
            File.WriteAllText(Path.Combine(source.FullName, "a.txt"), "new");
            File.WriteAllText(Path.Combine(target.FullName, "a.txt"), "old");

            // Without overwrite, an existing target file causes an IOException and keeps its old
            // content.
            Assert.Throws<IOException>(() => source.Copy(target, false));
            Assert.Equal("old", File.ReadAllText(Path.Combine(target.FullName, "a.txt")));

            source.Copy(target, true);
            Assert.Equal("new", File.ReadAllText(Path.Combine(target.FullName, "a.txt")));
        }

        static Process Shell(string script)
        {
            // The script is wrapped in double quotes after -c, so the scripts here contain none
            // themselves, and a POSIX shell must exist.
            return new Process { StartInfo = new ProcessStartInfo("/bin/sh", "-c \"" + script + "\"") };
        }

        [Fact]
        public void ProcessExitCodeAndBothStreamsAreCaptured()
        {
            string output, error;
            Assert.Equal(3, Shell("echo out1; echo out2; echo err 1>&2; exit 3").StartAndWaitForExitWithCapture(out output, out error));
            // Splitting on both CR and LF and dropping empty entries makes the comparison
            // independent of line endings.
            Assert.Equal(new[] { "out1", "out2" }, output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal("err", error.Trim());
        }

        [Fact]
        public void ProcessOneStreamOnlyIsCaptured()
        {
            string output, error;
            Assert.Equal(0, Shell("echo out").StartAndWaitForExitWithStandardOutputCapture(out output));
            Assert.Equal("out", output.Trim());
            Assert.Equal(4, Shell("echo err 1>&2; exit 4").StartAndWaitForExitWithStandardErrorCapture(out error));
            Assert.Equal("err", error.Trim());
        }

        [Fact]
        public void XDocumentTextWithAndWithoutHeader()
        {
            var document = new XDocument(new XElement("root", new XElement("a", 1), new XElement("b", 2)));

            Assert.StartsWith("<?xml", document.ToStringWithHeader());
            var withoutHeader = document.ToStringWithoutHeader();
            Assert.StartsWith("<root>", withoutHeader);
            Assert.Contains("<b>2</b>", withoutHeader);

            var file = Path.Combine(root.FullName, "doc.xml");
            document.SaveWithoutHeader(file);
            // The saved file must match ToStringWithoutHeader character for character.
            Assert.Equal(withoutHeader, File.ReadAllText(file));
        }

        [Fact]
        public void BinarySerializationRoundTrips()
        {
            var payload = new Payload { Name = "p", Values = new List<int> { 1, 2, 3 } };
            var file = Path.Combine(root.FullName, "payload.bin");
            // The existing 4096-byte file makes the equality below show that ObjectToFile leaves
            // nothing of the old content behind.
            File.WriteAllBytes(file, new byte[4096]);
            BinarySerialization.ObjectToFile(payload, file);
            Assert.Equal(BinarySerialization.ObjectToBinary(payload), File.ReadAllBytes(file));
            var compressed = BinarySerialization.ObjectToCompressedBinary(payload);

            // All four read paths must give back equal copies of the payload.
            foreach (var copy in new[] {
                BinarySerialization.BytesToObject<Payload>(BinarySerialization.ObjectToBinary(payload)),
                BinarySerialization.CompressedBytesToObject<Payload>(compressed),
                BinarySerialization.CompressedBytesToObjectWithFile<Payload>(compressed),
                BinarySerialization.FileToObject<Payload>(file) })
            {
                Assert.Equal("p", copy.Name);
                Assert.Equal(payload.Values, copy.Values);
            }
        }
    }
}
