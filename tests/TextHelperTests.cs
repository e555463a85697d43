/*
 * Unit tests that pin down how the text helpers parse plain strings: machine parameters written as
 * "name:value" pairs separated by "|", UDL files holding an OLE DB connection string, lists of
 * reference designators, and "refdes.pin" strings. Each test builds an object from a literal
 * string or file and checks its getters, so the asserted values document the exact output format.
 */
using System.IO;
using System.Linq;
using WeldeNorHelper;
using WeldeNorHelper.Utilities;
using Xunit;

namespace WeldeNor.Tests
{
    public class TextHelperTests
    {
        [Fact]
        public void MachineParametersParseAndWriteBack()
        {
            // The pair "a:b:c" has more than one colon: it reads back as an empty value and is
            // left out of ToString, while the spaces in "Head: 2" are trimmed.
            var pm = new PartMachineParameters("Speed:5 | Head: 2 | a:b:c");
            Assert.Equal(5, pm.GetParameterAsInt("Speed"));
            Assert.Equal("2", pm.GetParameter("Head"));
            Assert.Equal("", pm.GetParameter("a"));
            // A bool is written as "True" and appended after the parameters already read.
            pm.AddParameter("Glue", true);
            Assert.Equal("Speed:5 | Head:2 | Glue:True", pm.ToString());
            Assert.True(new PartMachineParameters(pm.ToString()).GetParameterAsBool("Glue"));
        }

        [Fact]
        public void MachineParameterAbsentGivesZeroFalse()
        {
            // A value that does not parse as a number gives 0.0, and a missing name gives 0 or
            // false rather than throwing.
            var pm = new PartMachineParameters("Speed:fast");
            Assert.Equal(0.0, pm.GetParameterAsDouble("Speed"));
            Assert.Equal(0, pm.GetParameterAsInt("Missing"));
            Assert.False(pm.GetParameterAsBool("Missing"));
        }

        [Fact]
        public void UdlFileGivesConnectionStringWithoutProvider()
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[] { "[oledb]", "; Everything after this line is an OLE DB initstring",
                "Provider=SQLOLEDB.1;Data Source=S;Initial Catalog=C" });
            var udl = new UDLConn(path);
            // The file is deleted before the properties are read, so the constructor must read it
            // completely.
            File.Delete(path);
            Assert.True(udl.HasConnectionString);
            // The Provider clause is removed and the rest of the init string is kept as it is.
            Assert.Equal("Data Source=S;Initial Catalog=C", udl.ConnectionString);
        }

        [Fact]
        public void UdlMissingFileHasNoConnectionString()
        {
            // A missing file does not throw; it gives a null connection string.
            var udl = new UDLConn(Path.Combine(Path.GetTempPath(), "no-such-file.udl"));
            Assert.False(udl.HasConnectionString);
            Assert.Null(udl.ConnectionString);
        }

        [Fact]
        public void TextToListGivesUniqueRefDes()
        {
            // Each item is cut at its first dot and loses its quotes. Commas, slashes, whitespace
            // and newlines all split the text, and duplicates are dropped, keeping the order of
            // first appearance.
            var t = new TextToList("U1.2, U3/'U1'\nR5");
            Assert.Equal(new[] { "U1", "U3", "R5" }, t.GetTextList());
            Assert.Equal(new[] { "U1" }, new TextToList("\tU1,\tU1.2").GetTextList());
        }

        [Fact]
        public void TextToListModifiersChangeCase()
        {
            Assert.Equal(new[] { "U1", "R2" }, new TextToList("u1,R2").GetTextList(TextToListModifiers.TOUpper));
            // Case is changed before duplicates are removed, so "u1" and "U1" give a single entry.
            Assert.Equal(new[] { "U1" }, new TextToList("u1,U1").GetTextList(TextToListModifiers.TOUpper));
            Assert.Equal(new[] { "u1", "r2" }, new TextToList("u1,R2").GetTextList(TextToListModifiers.ToLowerInvaRiant));
            // The delimeters argument replaces the default separators.
            Assert.Equal(new[] { "a", "b" }, new TextToList("a;b").GetTextList(delimeters: new[] { ';' }));
        }

        [Fact]
        public void RefDesPartPinSplitsOnDot()
        {
            // Only the text before the first dot becomes RefDes, and only the text between the
            // first and second dots becomes Pin.
            var pp = new RefDesPartPin("U1.3.x");
            Assert.True(pp.IsValid);
            Assert.Equal("U1", pp.RefDes);
            Assert.Equal("3", pp.Pin);
        }

        [Fact]
        public void RefDesPartPinWithoutDotIsInvalid()
        {
            // Without a dot, both parts stay null.
            var pp = new RefDesPartPin("U1");
            Assert.False(pp.IsValid);
            Assert.Null(pp.RefDes);
            Assert.Null(pp.Pin);
        }
    }
}
