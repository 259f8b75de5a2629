/*
 * Checks XrecordStore against the AutoCAD stubs. The tests cover storing and reading back records
 * in a blank drawing, overwriting a record, and listing record names with "*". They also cover the
 * messages printed for missing entries, turning profset groups into dictionaries, and the quoting
 * rules of Su.CsvToArray.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace SmartLib
{
    // One class: its tests share the static DocumentManager and Console, so they run one after another.
    public class XrecordStoreTests
    {
        public XrecordStoreTests()
        {
            // Each test gets a new Document and so a blank Database, so records stored by an
            // earlier test are not seen by the next one.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument = new Document();
        }

        /// <summary>
        /// Builds a buffer with one DxfCode.Text value per string, in argument order, so its
        /// AsArray can be compared with what Get returns.
        /// </summary>
        static ResultBuffer Texts(params string[] values)
        {
            ResultBuffer buffer = new ResultBuffer();
            foreach (string value in values) buffer.Add(new TypedValue((int)DxfCode.Text, value));
            return buffer;
        }

        [Fact]
        public void SetStoresIntoABlankDrawingAndGetReadsItBack()
        {
            XrecordStore.Set("pipes", "P1", Texts("a", "b"));
            Assert.Equal(Texts("a", "b").AsArray(), XrecordStore.Get("pipes", "P1").AsArray());
        }

        [Fact]
        public void SetAddsToExistingDictionariesAndOverwritesARecord()
        {
            XrecordStore.Set("pipes", "P1", Texts("old"));
            XrecordStore.Set("pipes", "P2", Texts("two"));
            // Setting P1 a second time must replace its data, and adding a second dictionary must
            // leave the first one's records intact.
            XrecordStore.Set("pipes", "P1", Texts("new"));
            XrecordStore.Set("nodes", "N1", Texts("node"));
            Assert.Equal(Texts("new").AsArray(), XrecordStore.Get("pipes", "P1").AsArray());
            Assert.Equal(Texts("two").AsArray(), XrecordStore.Get("pipes", "P2").AsArray());
            Assert.Equal(Texts("node").AsArray(), XrecordStore.Get("nodes", "N1").AsArray());
        }

        [Fact]
        public void GetSaysWhatIsMissingAndReturnsNull()
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Assert.Null(XrecordStore.Get("pipes", "P1"));
            XrecordStore.Set("pipes", "P1", Texts("a"));
            Assert.Null(XrecordStore.Get("nodes", "P1"));
            Assert.Null(XrecordStore.Get("pipes", "P9"));
            // Every message starts with a newline and ends with a space. The first Get, before any
            // Set, expects smartutils to be named. After a Set, a missing dictionary name is
            // named, and then a missing record name.
            Assert.Equal("\nNo smartutils \nNo nodes \nNo P9 ", output.ToString());
        }

        [Fact]
        public void GetStarListsTheRecordNames()
        {
            XrecordStore.Set("pipes", "P2", Texts("a"));
            XrecordStore.Set("pipes", "P1", Texts("b"));
            TypedValue[] names = XrecordStore.Get("pipes", "*").AsArray();
            // The names are expected as P1 then P2, the reverse of the order they were set, and
            // with the LispDataType.Text code (5005) rather than DxfCode.Text.
            Assert.Equal(new[] { new TypedValue((int)LispDataType.Text, "P1"), new TypedValue((int)LispDataType.Text, "P2") }, names);
        }

        [Fact]
        public void ToProfsetTurnsEachGroupIntoADictionary()
        {
            XrecordStore.Set("profset", "S1", Texts("Diameter=300,Thickness=25", "Color=2"));
            // Group 0 holds two comma-separated pairs, so it gives two entries; group 1 holds one.
            Assert.Equal(new Dictionary<string, string> { ["Diameter"] = "300", ["Thickness"] = "25" }, XrecordStore.ToProfset("S1", 0));
            Assert.Equal(new Dictionary<string, string> { ["Color"] = "2" }, XrecordStore.ToProfset("S1", 1));
        }

        [Fact]
        public void ToProfsetReturnsNullForAMissingStyleOrAnItemWithoutEquals()
        {
            XrecordStore.Set("profset", "S1", Texts("Diameter=300,Thickness"));
            Assert.Null(XrecordStore.ToProfset("S2", 0));
            // "Thickness" has no equals sign, so the whole group gives null, not a dictionary
            // holding only Diameter.
            Assert.Null(XrecordStore.ToProfset("S1", 0));
        }

        [Fact]
        public void CsvToArrayKeepsQuotedCommasAndDoubledQuotes()
        {
            // The quoted first field keeps its inner comma, and each pair of doubled quotes
            // becomes one quote. The second field keeps its leading space because TrimWhiteSpace
            // is off.
            Assert.Equal(new[] { "Layer=\"P\", 1", " Color=2" }, Su.CsvToArray("\"Layer=\"\"P\"\", 1\", Color=2"));
        }
    }
}
