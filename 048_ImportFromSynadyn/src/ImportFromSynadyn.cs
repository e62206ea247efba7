/*
 * Imports a folder tree of audio files into the media database on a background thread. Start
 * launches a worker that walks the tree with FindMedia, which counts files for progress. FindMedia
 * then passes each .wav_dig or .mp3_dig file, and optionally bare .wav and .mp3 files, to a
 * callback along with a category built from the folder path. The callback reads the companion INI
 * through IniReader and IniGetter, creates a media element, sets its attributes and markers,
 * inserts it and reports progress. The public settings must be set before Start; Abort sets a flag
 * the callback checks and then waits for the worker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ImportFromSynadyn
{
    class ImportFromSynadyn
    {
        #region IniGetter Class
        /// <summary>
        /// Wraps an IniReader that may be null, so a missing reader, section, option or unparsable
        /// number all give back the caller's default. This lets files without a .dig companion go
        /// through the same reading code.
        /// </summary>
        internal class IniGetter
        {
            private IniReader _ini;

            public IniGetter(IniReader ini)
            {
                _ini = ini;
            }

            /// <summary>
            /// Returns the option parsed as an int, e.g. "1500" gives 1500, while "1.5" or "abc"
            /// fail TryParse and give def_val.
            /// </summary>
            public int ReadInt(string group, string option, int def_val = 0)
            {
                if (_ini == null)
                    return def_val;

                int parsed = 0;
                string val = _ini[group, option];
                if (val != null && int.TryParse(val, out parsed))
                    return parsed;

                return def_val;
            }

            public string ReadString(string group, string option, string def_val = "")
            {
                if (_ini == null)
                    return def_val;

                string val = _ini[group, option];
                // The reader stores empty values as null, so an option written as "Title=" also
                // falls back to def_val here.
                if (val == null)
                    return def_val;

                return val;
            }
        }
        #endregion

        #region Data

        /// <summary>
        /// Set path of media library to import. This path will be scanned recursive.
        /// </summary>
        public string PathFrom = string.Empty;
        /// <summary>
        /// Set Category name for imported items.
        /// </summary>
        public string CategoryName = string.Empty;
        /// <summary>
        /// Set Genre attribute id
        /// </summary>
        public int GenreAttributeID = -1;
        /// <summary>
        /// Is included Synadyn audio files are without .dig ini files.
        /// </summary>
        public bool WithoutDig = false;
        /// <summary>
        /// Media type defined, what type of mdb will be imported files.
        /// </summary>
        public Solrovan.MediaType MdbType = Solrovan.MediaType.UNDEFINED;

        /// <summary>
        /// Callback supplied to Start. The worker calls it after every file and once more with
        /// finished set when the walk ends.
        /// </summary>
        Progressing _MethodProgressing;
        public delegate void Progressing(double progress, double max, bool finished);
        /// <summary>
        /// Set by Abort and read by the worker at the top of each file callback; Start clears it
        /// before launching a new worker.
        /// </summary>
        bool aborting = false;
        Thread worker;
        /// <summary>
        /// Running totals kept on the instance: FindMedia adds each directory's file counts to
        /// progress_max and the callback increments progress_val. They persist across calls on one
        /// instance; the form creates a new instance for every import.
        /// </summary>
        int progress_max;
        int progress_val;
        #endregion

        /// <summary>
        /// Start import synadyn chain in background. Operation running will aborted with Abort() function call.
        /// </summary>
        /// <param name="progressing"></param>
        internal void Start(Progressing progressing)
        {
            // A second Start while the worker is still running is ignored, so one instance never
            // runs two walks at once.
            if (worker != null && worker.IsAlive)
                return;

            // Any exception outside the per-file callback, such as a missing root folder, is
            // logged and ends the walk. Either way the final finished report is sent afterwards.
            worker = new Thread(
                () =>
                {
                    try
                    {
                    // The callback gets the category and a full file name. It returns false to
                    // leave the current directory's loop or true to go on; a failure on one file
                    // is logged and the walk continues.
                    FindMedia(new DirectoryInfo(PathFrom), new Func<string, string, bool>(
                        (category, filename) =>
                        {
                            try
                            {
                                // Checked before each file, so Abort lets the file already in
                                // progress finish.
                                if (aborting)
                                    return false;

                                // With an UNDEFINED type every callback returns false here, so
                                // nothing is inserted.
                                if (MdbType == Solrovan.MediaType.UNDEFINED)
                                {
                                    Solrovan.Sys.DebugLog.DoDbgLog("MAIN", "ImportFromSynadyn", "Type MDB is UNDEFINED!", Solrovan.Sys.EVT_LOG_TYPE.LOG_ERROR);
                                    // undefined media type
                                    return false;
                                }

                                // A companion is recognised by the _dig suffix, e.g.
                                // "Song.wav_dig"; removing its last four characters gives the
                                // audio file "Song.wav". Without a companion the reader is null
                                // and every IniGetter read returns its default.
                                bool has_dig = filename.ToLower().EndsWith("_dig");
                                IniGetter ini = new IniGetter(has_dig ? new IniReader(filename) : null);
                                string audio_filename = has_dig ? filename.Substring(0, filename.Length - 4) : filename;

                                // A companion whose audio file is gone is logged and skipped, but
                                // returning true keeps the walk going.
                                if (!File.Exists(audio_filename))
                                {
                                    Solrovan.Sys.DebugLog.DoDbgLog("MAIN", "ImportFromSynadyn", $"Media file {audio_filename} not found!", Solrovan.Sys.EVT_LOG_TYPE.LOG_ERROR);
                                    // media file no exists
                                    return true;
                                }

                                // initialize import values
                                string file_title = ini.ReadString("Audio", "Title", "");
                                // An empty or missing title falls back to the audio file name
                                // without extension, e.g. "Song.wav" gives "Song".
                                if (string.IsNullOrEmpty(file_title))
                                    file_title = Path.GetFileNameWithoutExtension(audio_filename);

                                string file_artist = ini.ReadString("Audio", "Artist", "");
                                // All these values are in milliseconds and default to 0 when
                                // absent.
                                int msStartOffset = ini.ReadInt("Audio", "msStartOffset", 0);   // Vorplatz
                                int msStopOffset = ini.ReadInt("Audio", "msStopOffset", 0);     // Nachplatz
                                int msIntro = ini.ReadInt("Audio", "msIntro", 0);               // fadein dauer
                                int msOutro = ini.ReadInt("Audio", "msOutro", 0);               // fadeout dauer 
                                int msVocalStart = ini.ReadInt("Audio", "msVocalStart", 0);     // Gesangsbeginn 
                                int msVocalEnd = ini.ReadInt("Audio", "msVocalEnd", 0);         // Gesangsende
                                int msLevelStart = ini.ReadInt("Audio", "msLevelStart", 0);     // ansagefrei (Pegel) ab  
                                int msLevelStop = ini.ReadInt("Audio", "msLevelStop", 0);       // ansagefrei (Pegel) bis  

                                // insert element into mdb
                                Solrovan.IMediaElem md = Solrovan.Sys.MdbEngine.CreateMediaElemFromFile(audio_filename);
                                // A companion's title always overrides the name from the engine.
                                // For bare audio files the file title is used only when the engine
                                // gave no name.
                                if (has_dig || string.IsNullOrEmpty(md.Name))
                                    md.Name = file_title;

                                List<Solrovan.AttributeValue> attribs_list;

                                if (has_dig)
                                {
                                    attribs_list = new List<Solrovan.AttributeValue>();
                                    // to attribute Artist = 2
                                    if (!string.IsNullOrEmpty(file_artist))
                                        attribs_list.Add(new Solrovan.AttributeValue() { Name = file_artist });
                                    // Attribute id 2 receives the artist; when the companion has
                                    // none, an empty list is passed.
                                    md.SetAttibuteValues(new Solrovan.Attribute(2), attribs_list);

                                    // to attribute Genre = GenreAttributeID
                                    if (GenreAttributeID != -1)
                                    {
                                        // Genre is written only when a genre attribute was chosen
                                        // (not -1) and the companion has a non-empty Genre value.
                                        // The id is cast to uint for the attribute constructor.
                                        string file_type = ini.ReadString("Audio", "Genre", "");
                                        if (!string.IsNullOrEmpty(file_type))
                                        {
                                            attribs_list = new List<Solrovan.AttributeValue>();
                                            attribs_list.Add(new Solrovan.AttributeValue() { Name = file_type });
                                            md.SetAttibuteValues(new Solrovan.Attribute((uint)GenreAttributeID), attribs_list);
                                        }
                                    }
                                }

                                // to attribute Category = 1
                                attribs_list = new List<Solrovan.AttributeValue>();
                                // Attribute id 1 receives the folder-derived category for every
                                // file, with an empty list when the category is empty.
                                if (!string.IsNullOrEmpty(category))
                                    attribs_list.Add(new Solrovan.AttributeValue() { Name = category });
                                md.SetAttibuteValues(new Solrovan.Attribute(1), attribs_list);

                                // set mdb type
                                md.Type = MdbType;

                                // A new markup is seeded with the element's sampling frequency and
                                // total sample size. Every marker is then derived from the
                                // companion's millisecond values, converted to samples.
                                if (has_dig)
                                {
                                    // make markups
                                    Solrovan.Markup current_markup = new Solrovan.Markup()
                                    {
                                        SamplingFrequency = md.CurrentMarkup.SamplingFrequency,
                                        SmplTotalSize = md.CurrentMarkup.SmplTotalSize
                                    };

                                    // Example: a Playtime of 441000 samples at 44100 Hz gives
                                    // 10000 ms; with msStopOffset 500 the end point is 9500 ms.
                                    int total_ms = SamplesToMilliseconds(current_markup.Playtime, current_markup.SamplingFrequency);      // hole Dauer
                                    int msStopOffsetEnd = total_ms - msStopOffset;

                                    // Start and end vocal marks take the absolute start offset and
                                    // the computed end point, e.g. msStartOffset 200 at 44100 Hz
                                    // gives 8820 samples.
                                    current_markup.SetMark(Solrovan.Markup.LabelId.StartVocal, MillisecondsToSamples(msStartOffset, current_markup.SamplingFrequency));
                                    current_markup.SetMark(Solrovan.Markup.LabelId.EndVocal, MillisecondsToSamples(msStopOffsetEnd, current_markup.SamplingFrequency));

                                    // The remaining marks are differences. Intro, vocal start and
                                    // level start are taken minus msStartOffset, while outro,
                                    // vocal end and level stop are subtracted from the end point.
                                    // With msIntro 1200 and msStartOffset 200 the FadeIn mark is
                                    // 1000 ms, or 44100 samples at 44100 Hz.
                                    current_markup.SetMark(Solrovan.Markup.LabelId.OverlapStartFade, MillisecondsToSamples(msLevelStart - msStartOffset, current_markup.SamplingFrequency));
                                    current_markup.SetMark(Solrovan.Markup.LabelId.OverlapEndFade, MillisecondsToSamples(msStopOffsetEnd - msLevelStop, current_markup.SamplingFrequency));

                                    current_markup.SetMark(Solrovan.Markup.LabelId.SustainStart, MillisecondsToSamples(msVocalStart - msStartOffset, current_markup.SamplingFrequency));
                                    current_markup.SetMark(Solrovan.Markup.LabelId.SustainEnd, MillisecondsToSamples(msStopOffsetEnd - msVocalEnd, current_markup.SamplingFrequency));

                                    current_markup.SetMark(Solrovan.Markup.LabelId.FadeIn, MillisecondsToSamples(msIntro - msStartOffset, current_markup.SamplingFrequency));
                                    current_markup.SetMark(Solrovan.Markup.LabelId.FadeOut, MillisecondsToSamples(msStopOffsetEnd - msOutro, current_markup.SamplingFrequency));

                                    // The built markup replaces the element's current one before
                                    // insertion.
                                    md.CurrentMarkup = current_markup;
                                }

                                // A null result from MdbInsert is treated as a failed insert and
                                // logged; the walk still continues.
                                if (Solrovan.Sys.MdbEngine.MdbInsert(md) == null)
                                    Solrovan.Sys.DebugLog.DoDbgLog("MAIN", "ImportFromSynadyn", $"inserting the element from file {audio_filename} in the database failed.", Solrovan.Sys.EVT_LOG_TYPE.LOG_ERROR);
                            }
                            catch (Exception ex)
                            {
                                // Any exception on one file is logged here so the next file is
                                // still processed. This includes a missing or malformed companion
                                // rejected by IniReader.
                                Solrovan.Sys.DebugLog.DoDbgLog("MAIN", "ImportFromSynadyn", ex.ToString(), Solrovan.Sys.EVT_LOG_TYPE.LOG_ERROR);
                            }
                            finally
                            {
                                // The finally block runs on every path, including the early false
                                // returns, so each callback call raises progress_val by one.
                                if (_MethodProgressing != null)
                                    _MethodProgressing(++progress_val, progress_max, false);
                            }

                            return true;

                        }), WithoutDig);
                    }
                    catch (Exception ex)
                    {
                        Solrovan.Sys.DebugLog.DoDbgLog("MAIN", "ImportFromSynadyn", ex.ToString(), Solrovan.Sys.EVT_LOG_TYPE.LOG_ERROR);
                    }

                    // Sent once after the walk, with zeros and finished set, so the listener can
                    // reset itself.
                    _MethodProgressing(0, 0, true);
                });

            _MethodProgressing = progressing;
            aborting = false;

            worker.Start();
        }

        /// <summary>
        /// Computes in double so large products do not overflow int, e.g. 60000 ms at 44100 Hz is
        /// 2646000000 before dividing by 1000. The cast truncates toward zero, giving 2646000.
        /// </summary>
        private int MillisecondsToSamples(int milliseconds, int freq)
        {
            return (int)((double)milliseconds * freq / 1000.0);
        }

        /// <summary>
        /// Divides first and scales after, in double, e.g. 22050 samples at 44100 Hz gives 500 ms;
        /// fractions are truncated.
        /// </summary>
        private int SamplesToMilliseconds(int samples, int freq)
        {
            return (int)((double)samples / freq * 1000.0);
        }

        /// <summary>
        /// Map and importing all wav_dig in media library recursive.
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="action">string category, string audiofile</param>
        void FindMedia(DirectoryInfo dir, Func<string, string, bool> action, bool without_dig)
        {
            // Counts this directory's candidate files into progress_max before recursing, so the
            // maximum keeps growing while subfolders are processed. Subdirectories are walked
            // before this directory's own files, so the deepest folders are imported first and the
            // root's files last.
            FileInfo[] files_wav_dig = dir.GetFiles("*.wav_dig");
            progress_max += files_wav_dig.Length;

            // without dig on audio file only
            FileInfo[] files_wav = without_dig ? getFilesWithoutDigi(dir, "wav", files_wav_dig) : null;
            // Bare files are gathered only when without_dig is set. Otherwise files_wav and
            // files_mp3 stay null and the loops that read them are skipped.
            if (files_wav != null)
                progress_max += files_wav.Length;

            FileInfo[] files_mp3_dig = dir.GetFiles("*.mp3_dig");
            progress_max += files_mp3_dig.Length;

            FileInfo[] files_mp3 = without_dig ? getFilesWithoutDigi(dir, "mp3", files_mp3_dig) : null;
            if (files_mp3 != null)
                progress_max += files_mp3.Length;

            // go recursive
            foreach (DirectoryInfo d in dir.GetDirectories())
                FindMedia(d, action, without_dig);

            // mak category absoulte from relative
            string category, category_rel = CategoryName;
            string relative = null;

            // The category is the directory path relative to PathFrom, compared
            // case-insensitively, with leading separators trimmed. Example: PathFrom "D:\Media",
            // folder "D:\Media\Pop\80s" and CategoryName "Music" give "Music\Pop\80s", or
            // "Pop\80s" with no CategoryName. The root folder itself gets CategoryName as is.
            if (dir.FullName.ToLower().StartsWith(PathFrom.ToLower()) && dir.FullName.Length > PathFrom.Length)
                relative = dir.FullName.Substring(PathFrom.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            if (relative != null)
            {
                if (!string.IsNullOrEmpty(CategoryName))
                    category = CategoryName + Path.DirectorySeparatorChar + relative;
                else
                    category = relative;
            }
            else
                category = category_rel;

            // run function for each file
            foreach (FileInfo fi in files_wav_dig)
                if (!action(category, fi.FullName))
                    return;

            // Within a directory, .wav_dig files go first, then .mp3_dig, then bare .wav and .mp3.
            // A false result leaves only this directory and the caller's loop carries on, but
            // while aborting each further directory stops at its first file.
            foreach (FileInfo fi in files_mp3_dig)
                if (!action(category, fi.FullName))
                    return;

            if (without_dig)
            {
                foreach (FileInfo fi in files_wav)
                    if (!action(category, fi.FullName))
                        return;

                foreach (FileInfo fi in files_mp3)
                    if (!action(category, fi.FullName))
                        return;
            }
        }

        /// <summary>
        /// Returns the files with the given extension in this directory that have no companion. A
        /// file is dropped when any companion name starts with its own name, case-insensitively,
        /// e.g. "Song.wav" is dropped because "Song.wav_dig" exists.
        /// </summary>
        private FileInfo[] getFilesWithoutDigi(DirectoryInfo dir, string searchExtention, FileInfo[] digFiles)
        {
            searchExtention = searchExtention.ToLower();

            var files_audio = dir.GetFiles("*." + searchExtention, SearchOption.TopDirectoryOnly);
            var files_list = new List<FileInfo>();
            foreach (var file in files_audio)
            {
                // A three-letter pattern such as "*.wav" can also return longer extensions like
                // .wav_dig, so this suffix check keeps only real audio files.
                if (!file.FullName.ToLower().EndsWith(searchExtention))
                    continue;

                string audioFileName = Path.GetFileName(file.FullName).ToLower();
                var dig = digFiles.Where(df =>
                {
                    return Path.GetFileName(df.FullName).ToLower().StartsWith(audioFileName);
                }).FirstOrDefault();

                if (dig == null)
                    files_list.Add(file);
            }

            return files_list.ToArray();
        }

        /// <summary>
        /// Abort working import thread.
        /// </summary>
        internal void Abort()
        {
            // Does nothing when no worker runs. Otherwise it sets the flag and blocks the caller
            // until the worker finishes the current file and ends.
            if (worker == null || !worker.IsAlive)
                return;

            aborting = true;
            worker.Join();
        }
    }

    /// <summary>
    /// Parses INI text into sections of option/value pairs held in Groups. The indexer returns null
    /// for a missing section or option, and names are matched case-sensitively.
    /// </summary>
    class IniReader
    {
        public Dictionary<string, Dictionary<string, string>> Groups;

        public string this[string group, string option]
        {
            get
            {
                if (!Groups.ContainsKey(group) || !Groups[group].ContainsKey(option))
                    return null;

                return Groups[group][option];
            }
        }

        Regex reg_group = new Regex(@"^\[(.*)\]$", RegexOptions.IgnoreCase);
        Regex reg_option = new Regex(@"(.*)=(.*)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);

        public IniReader(string filename)
        {
            LoadFile(filename, Encoding.Default);
        }

        public IniReader(string filename, Encoding encoding)
        {
            LoadFile(filename, encoding);
        }

        void LoadFile(string filename, Encoding encoding)
        {
            Groups = new Dictionary<string, Dictionary<string, string>>();
            // A missing file throws, which the import callback catches and logs.
            if (!File.Exists(filename))
                throw new Exception($"File {filename} is not found.");

            var lines = File.ReadAllLines(filename, encoding);

            Dictionary<string, string> current_group = null;

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                // Lines are trimmed first; blank lines and lines starting with # are skipped.
                if (line.StartsWith("#") || string.IsNullOrEmpty(line))
                    continue;

                Match m = reg_group.Match(line);
                if (m.Groups.Count == 2)
                {
                    // The trimmed text between the brackets names the section; Dictionary.Add
                    // throws on a section name seen twice in one file.
                    string new_group = m.Groups[1].Value.Trim();
                    current_group = new Dictionary<string, string>();
                    Groups.Add(new_group, current_group);
                }
                else
                {
                    // An option line before any section throws.
                    if (current_group == null)
                        throw new Exception("INI structure is failed.");

                    Match o = reg_option.Match(line);
                    if (o.Groups.Count == 3)
                    {
                        // The name is trimmed on both sides and the value only at its start;
                        // TrimStart with no characters removes whitespace. An empty value is
                        // stored as null, and a repeated option name in one section throws.
                        string option = o.Groups[1].Value.Trim();
                        string value = o.Groups[2].Value;
                        value = value.TrimStart(new char[] { });
                        if (string.IsNullOrEmpty(value))
                            value = null;
                        current_group.Add(option, value);
                    }
                }
            }
        }
    }
}
