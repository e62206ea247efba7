using System;
using System.Collections.Generic;
using System.Text;
using Host;
using MdbImportFromFileExtender.Model;
using Solrovan;
using Xunit;

namespace PlayerImport.Tests
{
    /// <summary>
    /// The file import (084) of one row as its import run takes it: its window and view models need
    /// WPF's PresentationFramework, which Mono lacks, so the row's lookup and mapping are run here.
    /// No media database runs: the item number is not found and a new media element is made.
    /// </summary>
    public class MdbImportFromFileTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
        }

        [Fact]
        public void RowNotFoundByItsNumberBecomesANewElementWithItsMappedValues()
        {
            var row = new ParsedMediaRow(new[] { "x", "A-17", "Morning jingle" });
            var columns = new Dictionary<string, int> { { "IdNumber", 1 }, { "Name", 2 } };
            var report = new StringBuilder();
            bool created = false;

            var elem = row.GetMediaElem(columns, true, MediaType.MJingle, new AttribDb(null), ref created, ref report);
            row.SetValuesFrom(elem, columns, MediaType.MJingle, null);

            Assert.True(created);
            Assert.Equal(MediaType.MJingle, elem.Type);
            Assert.Equal("A-17", elem.IdNumber);
            Assert.Equal("Morning jingle", elem.Name);
        }

        [Fact]
        public void RowWithTextInANumericColumnIsNotTakenAsImported()
        {
            var row = new ParsedMediaRow(new[] { "A-18", "loud" });
            var columns = new Dictionary<string, int> { { "IdNumber", 0 }, { "Energy", 1 } };

            Assert.Throws<FormatException>(() => row.SetValuesFrom(Solrovan.Sys.MdbEngine.CreateNewMediaElem(), columns, MediaType.MJingle, null));
        }
    }
}
