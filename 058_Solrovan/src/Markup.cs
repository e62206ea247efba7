using System.Collections.Generic;

namespace Solrovan
{
    /// <summary>
    /// Audio marks of a media item, in samples, with the item's sampling frequency and total size
    /// (IMediaElem.CurrentMarkup). A mark that was never set reads as 0.
    /// </summary>
    public class Markup
    {
        /// <summary>
        /// The marks 044 copies from the native label record, with the other names parts use for
        /// them. 004 and 031 compute the run time from the same four marks, so their names pair
        /// up: Start/CueIn, Load/FadeIn, FadeOutStart/FadeOut, FadeOutEnd/CueOut.
        /// </summary>
        public enum LabelId
        {
            RollIn,
            RollOut,
            Position,
            Start,
            FadeIn,
            FadeOut,
            IntroTime,
            IntroSpan,
            IntroDelay,
            Outro,
            CueOut,

            CueIn = Start,
            Load = FadeIn,
            FadeOutStart = FadeOut,
            FadeOutEnd = CueOut,
        }

        private readonly Dictionary<LabelId, int> _marks = new Dictionary<LabelId, int>();

        public int SamplingFrequency;
        public int SmplTotalSize;

        public Markup()
        {
        }

        public Markup(int sampling_frequency)
        {
            SamplingFrequency = sampling_frequency;
        }

        /// <summary>
        /// Samples the item plays before the next one starts: the Start mark, to which the host
        /// adds the next item's own start offset to find where this one ends.
        /// </summary>
        public int Playtime
        {
            get { return GetMark(LabelId.Start); }
        }

        public int GetMark(LabelId id)
        {
            int value;
            return _marks.TryGetValue(id, out value) ? value : 0;
        }

        public void SetMark(LabelId id, int value)
        {
            _marks[id] = value;
        }
    }
}
