/*
 * Element for a converted file, carrying its path, size and a settable duration; DbId is copied
 * from a SimpleElement source and is 0 for any other element kind.
 */
using Solrovan;
using System;

namespace FZ77 {
    public class ConvertedElement : Element {
        public string FileName {
            get;
            set;
        }

        public long FileSize {
            get;
            set;
        }

        public override TimeSpan Duration { get; set; }

        public uint DbId {
            get;
            private set;
        }

        public ConvertedElement(Element element) : base (element) {
            var mediaElem = element as SimpleElement;
            DbId = mediaElem == null ? 0 : mediaElem.DbId;
        }

    }
}
