/*
 * Finds recorded audio files for a calendar day. AudioLog holds the root folder, and OpenDay maps
 * a date to its yyyy-MM-dd subfolder. Day.GetRecords turns each file there whose name begins with
 * a time into a Record, carrying the file's full path and the date plus that time.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FZ77 {
    public class AudioLog {
        public AudioLog(string folder) => Folder = folder;

        public string Folder {
            get;
            private set;
        }

        public Day OpenDay(DateTime date) => new(Folder, date);

        public class Record {
            internal Record(string path, DateTime time) {
                Path = path;
                Time = time;
            }

            public string Path { get; private set; }
            public DateTime Time { get; private set; }

            public override string ToString() => System.IO.Path.GetFileName(Path);
        }

        public class Day {
            internal Day(string logFolder, DateTime date) {
                // Drops the time of day, so any moment on a date opens the same folder, and record
                // times are counted from midnight.
                Date = date.Date;
                DayFolder = System.IO.Path.Combine(logFolder, Date.ToString("yyyy-MM-dd"));
            }

            public string DayFolder {
                get;
                private set;
            }

            public DateTime Date {
                get;
                private set;
            }

            public List<Record> GetRecords() {
                var result = new List<Record>();
                var dir = new DirectoryInfo(DayFolder);
                if (dir.Exists) {
                    foreach (var file in dir.EnumerateFiles("??-??-??*.*")) {
                        string filename = file.Name;
                        // Hours, minutes and seconds are read from positions 0, 3 and 6. For
                        // example, "14-05-30 news.mp3" gives the day's date at 14:05:30. Files
                        // whose parts don't parse are skipped.
                        if (int.TryParse(filename.Substring(0, 2), out int hours)
                            && int.TryParse(filename.Substring(3, 2), out int minutes)
                            && int.TryParse(filename.Substring(6, 2), out int seconds)) {
                            result.Add(new Record(file.FullName, Date + new TimeSpan(hours, minutes, seconds)));
                        }
                    }
                }
                // A missing day folder yields an empty list; otherwise records come back ordered
                // by time, not in enumeration order.
                result.Sort((record1, record2) => record1.Time.CompareTo(record2.Time));
                return result;
            }


            public override string ToString() => Date.ToString();
        }
    }
}
