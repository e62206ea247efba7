/*
 * Copies rows from a tabular database reached over ODBC into the media database, one media element
 * per row. ImportFromSEDB opens the connection and passes it to DoImport. DoImport runs the
 * advertisement, jingle and music importers in that fixed order, each only when its flag is set in
 * ImportParams.SourceTypes. The importers share one command object. Each first counts its table's
 * rows to get the progress maximum, then reads the rows and hands each to a record method that
 * builds an element from a file under the import root and inserts it. The caller's IThreadedParams
 * is polled between stages and before every row, and its Progress callback gets per-row counts
 * plus one final completion call.
 */
using Solrovan;
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace ImportFromSoundEmpire {
    /// <summary>
    /// Settings read by the importers. SourceTypes picks which tables are imported, and MediaType
    /// is set on every created element. An attribute id below zero skips that attribute, a null map
    /// skips mood or tempo, and SERootPath prefixes every file path.
    /// </summary>
    public class ImportParams {
        public string SERootPath;
        public SESourceType SourceTypes = 0;
        public MediaType MediaType = 0;
        public long SexAttribId;
        public long StyleAttribId;

        public Dictionary<string, Mood> MoodMap = null;
        public Dictionary<string, Tempo> TempoMap = null;
    }
    
    public static class ImportFromSoundEmpire {
        /// <summary>
        /// As called here, the first argument gets the number of rows done so far and the second
        /// gets the table's row count. The closing call passes 0, 0, finished true and the overall
        /// result.
        /// </summary>
        public delegate void Progress(int percent, int max, bool finished, bool result);

        /// <summary>
        /// Supplied by the caller and may be null. Aborting is polled between stages and before
        /// each row, and Progress may be null to skip reporting.
        /// </summary>
        public interface IThreadedParams {
            bool Aborting {
                get;
            }

            Progress Progress {
                get;
            }
        }

        /// <summary>
        /// Column names of the music table. Tempo is left out of the fallback query in
        /// ImportBaseSong.
        /// </summary>
        static class BaseSongQueryFields {
            public const string FilePath = "FPath";
            public const string Category = "FCategory";
            public const string Title = "FName";
            public const string AuthorMusic = "FAuthorM";
            public const string AuthorText = "FAuthorT";
            public const string Style = "FStyle";
            public const string Mood = "FMood";
            public const string Tempo = "FTemp";
            public const string Artist = "FArtist";
            public const string Sex = "FSex";
            public const string Language = "FLanguage";

            public const string Day1Rules = "FDOW0";
            public const string Day2Rules = "FDOW1";
            public const string Day3Rules = "FDOW2";
            public const string Day4Rules = "FDOW3";
            public const string Day5Rules = "FDOW4";
            public const string Day6Rules = "FDOW5";
            public const string Day7Rules = "FDOW6";

            /// <summary>
            /// Maps 0..6 to the seven day columns in order, so index 2 gives FDOW2. Any other index
            /// returns null.
            /// </summary>
            public static string GetDayRulesField(int index) {
                switch (index) {
                    case 0:
                    return Day1Rules;

                    case 1:
                    return Day2Rules;

                    case 2:
                    return Day3Rules;

                    case 3:
                    return Day4Rules;

                    case 4:
                    return Day5Rules;

                    case 5:
                    return Day6Rules;

                    case 6:
                    return Day7Rules;
                }

                return null;
            }
        }

        static class AdvertismentFields {
            public const string FilePath = "FPath";
            public const string Title = "FName";
        }

        static class JingleFields {
            public const string FilePath = "FPath";
            public const string Category = "FGroup";
            public const string Title = "FName";
        }

        /// <summary>
        /// The connection string combines the DSN with a fixed driver name and file-format option.
        /// The connection is disposed when DoImport returns or throws, and DoImport is skipped if
        /// the state is not Open after Open().
        /// </summary>
        public static void ImportFromSEDB(string dsn, ImportParams import_params, IThreadedParams thparams) {
            var conn_builder = new OdbcConnectionStringBuilder();
            conn_builder.Dsn = dsn;
            conn_builder.Driver = "Microsoft Paradox Driver (*.db)";
            conn_builder.Add("FIL", "Paradox 3.X");

            using (var connection = new OdbcConnection(conn_builder.ConnectionString)) {
                connection.Open();
                if (connection.State == ConnectionState.Open) {
                    DoImport(connection, import_params, thparams);
                }
            }
        }

        /// <summary>
        /// result becomes true only when every selected stage finished without an exception and
        /// without an abort.
        /// </summary>
        public static void DoImport(IDbConnection connection, ImportParams import_params, IThreadedParams thparams) {
            bool result = false;
            try {
                // One command is shared by all stages. Each stage overwrites its CommandText and
                // disposes its reader before the next stage runs.
                using (var cmd = connection.CreateCommand()) {
                    // Returning here still runs the finally block, but because Aborting is true no
                    // completion is reported.
                    if (thparams != null && thparams.Aborting) {
                        return;
                    }
                    if (import_params.SourceTypes.HasFlag(SESourceType.Advertisment)) {
                        ImportAdvertisment(cmd, import_params, thparams);
                    }
                    if (thparams != null && thparams.Aborting) {
                        return;
                    }
                    if (import_params.SourceTypes.HasFlag(SESourceType.Jingle)) {
                        ImportJingles(cmd, import_params, thparams);
                    }
                    if (thparams != null && thparams.Aborting) {
                        return;
                    }
                    if (import_params.SourceTypes.HasFlag(SESourceType.Music)) {
                        ImportBaseSong(cmd, import_params, thparams);
                    }
                    if (thparams != null && thparams.Aborting) {
                        return;
                    }
                    result = true;
                }
            }
            catch(Exception ex) {
                // An exception from any stage is logged and not rethrown, so the caller learns of
                // the failure only through the false result passed to Progress.
                DebugLog.DoDbgLog("MAIN", "ImportFromSoundEmpire", ex.ToString(), EVT_LOG_TYPE.ERROR);
            }
            finally {
                // The completion call is skipped while aborting, so an aborted import ends with no
                // finished notification.
                if (thparams != null && !thparams.Aborting && thparams.Progress != null) {
                    thparams.Progress(0, 0, true, result);
                }
            }            
        }

        static void ImportAdvertisment(IDbCommand cmd, ImportParams import_params, IThreadedParams thparams) {
            //count recs
            cmd.CommandText = "SELECT COUNT(*) FROM AdvRoll";
            // The count runs before the data query so that each progress call can pass the total.
            int max = (int)cmd.ExecuteScalar();

            // Stored paths are appended to this directory with no separator added. For example,
            // root D:\Root and stored value \a.wav give D:\Root\Advertising\a.wav.
            string src_path = import_params.SERootPath + "\\Advertising";
            
            cmd.CommandText = $"SELECT {AdvertismentFields.FilePath}, {AdvertismentFields.Title} FROM AdvRoll";
            int rec_count = 0;

            using (var reader = cmd.ExecuteReader()) {
                
                while (reader.Read()) {
                    // Aborting mid-table leaves the rows already inserted in place, and the using
                    // block still closes the reader.
                    if (thparams != null && thparams.Aborting) {
                        return;
                    }
                    CreateElemFromAdvertismentRecord(reader, import_params, src_path);
                    ++rec_count;

                    if (thparams != null && thparams.Progress != null) {
                        thparams.Progress(rec_count, max, false, true);
                    }
                }
            }
        }

        static void ImportBaseSong(IDbCommand cmd, ImportParams import_params, IThreadedParams thparams) {
            //count recs
            cmd.CommandText = "SELECT COUNT(*) FROM BaseSong";
            int max = (int)cmd.ExecuteScalar();
            // Cleared when the fallback query is used, which tells CreateElemFromBaseSongRecord
            // not to read the tempo column.
            bool new_db_format = true;

            string select_frag = ($"BS.{BaseSongQueryFields.FilePath}, BS.{BaseSongQueryFields.Category}, BS.{BaseSongQueryFields.Title}, " +
                    $"BS.{BaseSongQueryFields.AuthorMusic}, BS.{BaseSongQueryFields.AuthorText}, BS.{BaseSongQueryFields.Style}, BS.{BaseSongQueryFields.Mood}, " +
                    $"BS.{BaseSongQueryFields.Tempo}, BS.{BaseSongQueryFields.Artist}, BS.{BaseSongQueryFields.Sex}, BS.{BaseSongQueryFields.Language}");

            // Same list as select_frag minus the tempo column, used only by the fallback query.
            string select_frag_old_vers = ($"BS.{BaseSongQueryFields.FilePath}, BS.{BaseSongQueryFields.Category}, BS.{BaseSongQueryFields.Title}, " +
                    $"BS.{BaseSongQueryFields.AuthorMusic}, BS.{BaseSongQueryFields.AuthorText}, BS.{BaseSongQueryFields.Style}, BS.{BaseSongQueryFields.Mood}, " +
                    $"BS.{BaseSongQueryFields.Artist}, BS.{BaseSongQueryFields.Sex}, BS.{BaseSongQueryFields.Language}");

            //open src file
            string src_path = import_params.SERootPath + "\\Music";

            // The doubled braces survive interpolation as a {0} placeholder, which string.Format
            // fills with one of the two column lists. The left join keeps songs with no matching
            // day-part row, and their FDOW columns come back as DBNull.
            string cmd_frag = ($"SELECT {{0}}, DP.FDOW0, DP.FDOW1, DP.FDOW2, DP.FDOW3, DP.FDOW4, DP.FDOW5, DP.FDOW6 " +
                $"FROM ( SELECT * FROM BaseSong AS BS LEFT JOIN DayPart AS DP ON BS.FDayPart = DP.FName )");
            cmd.CommandText = string.Format(cmd_frag, select_frag);

            IDataReader reader;
            try {
                reader = cmd.ExecuteReader();
            }
            catch (OdbcException ex) {
                // Only an ODBC error with this exact code triggers one retry with the shorter
                // column list. Any other error is rethrown to DoImport, where it is logged.
                if(ex.ErrorCode == -2146232009) {
                    cmd.CommandText = string.Format(cmd_frag, select_frag_old_vers);
                    new_db_format = false;
                    reader = cmd.ExecuteReader();
                }
                else {
                    throw ex;
                }
            }

            int rec_count = 0;
            // The reader is not in a using block because it may come from either branch above.
            // This finally disposes it on a normal end, an abort return or an exception.
            try {
                while (reader.Read()) {
                    if (thparams != null && thparams.Aborting) {
                        return;
                    }
                    CreateElemFromBaseSongRecord(reader, new_db_format, import_params, src_path);
                    ++rec_count;

                    if (thparams != null && thparams.Progress != null) {
                        thparams.Progress(rec_count, max, false, true);
                    }
                }
            }
            finally {
                if(reader != null) {
                    reader.Dispose();
                }
            }
        }

        /// <summary>
        /// Same flow as ImportAdvertisment but against the Beats table, with the group column read
        /// as a category.
        /// </summary>
        static void ImportJingles(IDbCommand cmd, ImportParams import_params, IThreadedParams thparams) {
            //count recs
            cmd.CommandText = "SELECT COUNT(*) FROM Beats";
            int max = (int)cmd.ExecuteScalar();

            //open src file
            string src_path = import_params.SERootPath + "\\Jingles";

            cmd.CommandText = $"SELECT {JingleFields.FilePath}, {JingleFields.Category}, {JingleFields.Title} FROM Beats";
            int rec_count = 0;

            using (var reader = cmd.ExecuteReader()) {
                while (reader.Read()) {
                    if (thparams != null && thparams.Aborting) {
                        return;
                    }
                    CreateElemFromJingleRecord(reader, import_params, src_path);
                    ++rec_count;

                    if (thparams != null && thparams.Progress != null) {
                        thparams.Progress(rec_count, max, false, true);
                    }
                }
            }
        }

        static void CreateElemFromAdvertismentRecord(IDataRecord record, ImportParams import_params, string src_path) {

            // The element is created from the file at the joined path before any field is set, and
            // MdbInsert stores it once all fields are filled.
            var elem = MdbEngine.CreateMediaElemFromFile(src_path + record[AdvertismentFields.FilePath].ToString());
            elem.Type = import_params.MediaType;
            elem.Name = record[AdvertismentFields.Title].ToString();

            MdbEngine.MdbInsert(elem);
        }

        static void CreateElemFromJingleRecord(IDataRecord record, ImportParams import_params, string src_path) {

            var elem = MdbEngine.CreateMediaElemFromFile(src_path + record[JingleFields.FilePath].ToString());
            elem.Type = import_params.MediaType;
            elem.Name = record[JingleFields.Title].ToString();

            List<AttributeValue> lst;
            string category_str = record[JingleFields.Category].ToString();
            lst = new List<AttributeValue>();
            // The group text becomes a one-value category list, even when it is empty.
            lst.Add(new AttributeValue(category_str));
            elem.Category = lst;           

            MdbEngine.MdbInsert(elem);
        }

        static void CreateElemFromBaseSongRecord(IDataRecord record, bool new_db_format, ImportParams import_params, string src_path) {

            var elem = MdbEngine.CreateMediaElemFromFile(src_path + record[BaseSongQueryFields.FilePath].ToString());
            List<AttributeValue> lst;

            string category_str = record[BaseSongQueryFields.Category].ToString();
            elem.Type = import_params.MediaType;
            elem.Name = record[BaseSongQueryFields.Title].ToString();

            lst = new List<AttributeValue>();
            lst.Add(new AttributeValue(category_str));
            elem.Category = lst;

            lst = new List<AttributeValue>();
            lst.Add(new AttributeValue(record[BaseSongQueryFields.Artist].ToString()));
            elem.Artist = lst;

            // The tempo column is read only with the newer query, because the fallback query has
            // no such column. Text missing from the map leaves the tempo unchanged.
            if (new_db_format && (import_params.TempoMap != null)) {
                string tempo_str = record[BaseSongQueryFields.Tempo].ToString();
                if (import_params.TempoMap.ContainsKey(tempo_str)) {
                    elem.TempoStart = import_params.TempoMap[tempo_str];
                    // Start and end get the same mapped value, giving a constant tempo.
                    elem.TempoEnd = elem.TempoStart;
                }
            }

            if (import_params.MoodMap != null) {
                string mood_str = record[BaseSongQueryFields.Mood].ToString();
                if (import_params.MoodMap.ContainsKey(mood_str)) {
                    elem.Mood = import_params.MoodMap[mood_str];
                }
            }

            // A negative id disables this attribute. Otherwise the id is cast to uint and given a
            // one-value list holding the row's text.
            if (import_params.SexAttribId >= 0) {
                lst = new List<AttributeValue>();
                lst.Add(new AttributeValue(record[BaseSongQueryFields.Sex].ToString()));
                elem.SetAttibuteValues(new Solrovan.Attribute((uint)import_params.SexAttribId), lst);
            }

            if (import_params.StyleAttribId >= 0) {
                lst = new List<AttributeValue>();
                lst.Add(new AttributeValue(record[BaseSongQueryFields.Style].ToString()));
                elem.SetAttibuteValues(new Solrovan.Attribute((uint)import_params.StyleAttribId), lst);
            }

            // Builds a 7-by-24 table, one row per day column FDOW0..FDOW6 and one flag per hour.
            var drestr = new bool[7][];
            for (int i = 0; i < 7; i++) {
                // A null day-part value counts as 0, which makes every hour of that day true.
                int dr = record[BaseSongQueryFields.GetDayRulesField(i)] is DBNull ? 0 : Convert.ToInt32(record[BaseSongQueryFields.GetDayRulesField(i)]);
                drestr[i] = new bool[24];
                // Bit hr of the value drives hour hr, lowest bit first, and bits above 23 are
                // ignored. A set bit gives false and a clear bit gives true, so 5 (binary 101)
                // sets hours 0 and 2 to false and the other 22 to true.
                for (int hr = 0; hr < 24; hr++, dr >>= 1) {
                    drestr[i][hr] = ((dr & 1) == 0);
                }
            }
            elem.DayTimeRestriction = drestr;

            MdbEngine.MdbInsert(elem);
        }
    }
}
