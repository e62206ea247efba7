using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using ImportFromSoundEmpire;
using Solrovan;
using Xunit;
using Importer = ImportFromSoundEmpire.ImportFromSoundEmpire;

namespace PlayerImport.Tests
{
    /// <summary>
    /// The SoundEmpire import (068, a library) reads the tables of the test's own database into the
    /// host's media database. The Paradox ODBC driver is not here: the test's connection answers
    /// the import's queries from its tables.
    /// </summary>
    public class ImportFromSoundEmpireTests : IDisposable, Importer.IThreadedParams
    {
        private readonly PluginHost _host = new PluginHost();
        private bool? _result;

        public void Dispose()
        {
            _host.Shutdown();
        }

        public bool Aborting => false;
        public Importer.Progress Progress => (percent, max, finished, result) => { if (finished) _result = result; };

        private static DataTable Table(string name, string[] columns, params object[][] rows)
        {
            var table = new DataTable(name);
            foreach (var c in columns)
                table.Columns.Add(c);
            foreach (var r in rows)
                table.Rows.Add(r);
            return table;
        }

        [Fact]
        public void ImportInsertsAdvertsJinglesAndSongsWithTheirDayRules()
        {
            var db = new DataSet();
            db.Tables.Add(Table("AdvRoll", new[] { "FPath", "FName" }, new object[] { @"\ad1.wav", "Ad one" }));
            db.Tables.Add(Table("Beats", new[] { "FPath", "FGroup", "FName" }, new object[] { @"\id.wav", "Idents", "Ident" }));
            db.Tables.Add(Table("BaseSong", new[] { "FPath", "FCategory", "FName", "FAuthorM", "FAuthorT", "FStyle", "FMood", "FTemp", "FArtist", "FSex", "FLanguage",
                "FDOW0", "FDOW1", "FDOW2", "FDOW3", "FDOW4", "FDOW5", "FDOW6" },
                new object[] { @"\tune.wav", "Rock", "Tune", "", "", "", "", "", "Band", "", "", 3, 0, 0, 0, 0, 0, 0 }));
            var import = new ImportParams
            {
                SERootPath = @"C:\SE",
                SourceTypes = SESourceType.Advertisment | SESourceType.Jingle | SESourceType.Music,
                MediaType = MediaType.MUSIC,
                SexAttribId = -1,
                StyleAttribId = -1,
            };

            Importer.DoImport(new TablesConnection(db), import, this);

            Assert.True(_result);
            var items = _host.MdbEngine.Inserted;
            Assert.Equal(new[] { "Ad one", "Ident", "Tune" }, items.Select(e => e.Name));
            Assert.Equal(@"C:\SE\Advertising\ad1.wav", items[0].FileName);
            Assert.Equal("Idents", items[1].Category.Single().Name);
            Assert.Equal("Band", items[2].Artist.Single().Name);
            Assert.False(items[2].DayTimeRestriction[0][1]);
            Assert.True(items[2].DayTimeRestriction[0][2]);
        }

        [Fact]
        public void SongWithoutADayPartRowIsImportedWithEveryHourAllowed()
        {
            var db = new DataSet();
            db.Tables.Add(Table("BaseSong", new[] { "FPath", "FCategory", "FName", "FAuthorM", "FAuthorT", "FStyle", "FMood", "FTemp", "FArtist", "FSex", "FLanguage",
                "FDOW0", "FDOW1", "FDOW2", "FDOW3", "FDOW4", "FDOW5", "FDOW6" },
                new object[] { @"\tune.wav", "Rock", "Tune", "", "", "", "", "", "Band", "", "", null, null, null, null, null, null, null }));
            var import = new ImportParams { SERootPath = @"C:\SE", SourceTypes = SESourceType.Music, MediaType = MediaType.MUSIC, SexAttribId = -1, StyleAttribId = -1 };

            Importer.DoImport(new TablesConnection(db), import, this);

            Assert.True(_result);
            Assert.True(_host.MdbEngine.Inserted.Single().DayTimeRestriction.All(day => day.All(hour => hour)));
        }

        /// <summary>
        /// Answers "SELECT COUNT(*) FROM t" and "SELECT ... FROM t ..." from the data set's tables.
        /// </summary>
        private class TablesConnection : DbConnection
        {
            private readonly DataSet _db;
            public TablesConnection(DataSet db) { _db = db; }
            public override string ConnectionString { get; set; }
            public override string Database => "";
            public override string DataSource => "";
            public override string ServerVersion => "";
            public override ConnectionState State => ConnectionState.Open;
            public override void ChangeDatabase(string databaseName) { }
            public override void Close() { }
            public override void Open() { }
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
            protected override DbCommand CreateDbCommand() { return new TablesCommand(_db); }
        }

        private class TablesCommand : DbCommand
        {
            private readonly DataSet _db;
            public TablesCommand(DataSet db) { _db = db; }
            private DataTable Table => _db.Tables[Regex.Match(CommandText, @"FROM (\w+)").Groups[1].Value];
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbParameterCollection DbParameterCollection => null;
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            public override int ExecuteNonQuery() { throw new NotSupportedException(); }
            public override object ExecuteScalar() { return Table.Rows.Count; }
            protected override DbParameter CreateDbParameter() { throw new NotSupportedException(); }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Table.CreateDataReader(); }
        }
    }
}
