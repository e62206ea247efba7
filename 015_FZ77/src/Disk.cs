/*
 * Models one output disk with a size limit. Add places converted elements into the disk folder
 * until their summed FileSize would pass MaxSize, and Duration totals the durations of what was
 * added.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FZ77 {
    public class Disk {
        private List<Element> elements = new List<Element>();

        public Disk(string folder, long maxSize) {
            Folder = folder;
            MaxSize = maxSize;
        }

        public string Folder {
            get;
            private set;
        }

        public long MaxSize { get; private set; }

        public long Size { get; private set; }

        public TimeSpan Duration {
            get {
                TimeSpan result = TimeSpan.Zero;
                foreach (var element in elements) {
                    result += element.Duration;
                }
                return result;
            }
        }

        public long FreeSize => MaxSize - Size;

        public bool Add(ConvertedElement element) {
            // Rejects rather than splits; Report.Add tries the next disk when this returns false.
            if (element.FileSize > FreeSize) {
                return false;
            }

            string cutStr = element.Name.Trim().RemoveBadSymbols();

            int maxFileNameLength = 100;
            if (cutStr.Length > maxFileNameLength) {
                cutStr = cutStr.Substring(0, maxFileNameLength);
            }
            if (cutStr == "") {
                cutStr = "Untitled";
            }

            var file = new FileInfo(element.FileName);
            // Files are numbered by position and padded to two digits, so the third element
            // becomes "03 - name.mp3"; Directory.Create makes the disk folder on first use.
            var newFile = new FileInfo(System.IO.Path.Combine(Folder, ((elements.Count + 1).ToString().PadLeft(2, '0')) + " - " + cutStr + ".mp3"));
            newFile.Directory.Create();
            try {
                // A move is tried first; if it throws, the file is copied over any existing target
                // and the source stays where it was.
                file.MoveTo(newFile.FullName);
            }
            catch {
                file.CopyTo(newFile.FullName, true);
            }
            // The element now points at its file in the disk folder, so later reads use the new
            // path.
            element.FileName = newFile.FullName;

            elements.Add(element);
            Size += element.FileSize;
            return true;
        }

        public IList<Element> Elements { get { return elements.AsReadOnly(); } }
    }
}
