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
        /// The marks 044 copies from the native label record (RollIn to Outro), with the other
        /// names parts use for them. 004 and 031 compute the run time from the same four marks,
        /// so their names pair up: Start/CueIn, Load/FadeIn, FadeOutStart/FadeOut,
        /// FadeOutEnd/CueOut. The marks from CueOut on are set by parts only (048 writes the vocal,
        /// overlap and sustain marks of imported items).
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
            StartVocal,
            EndVocal,
            OverlapStartFade,
            OverlapEndFade,
            SustainStart,
            SustainEnd,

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
        /// Whole play length in samples (048 reads it as the whole duration right after setting
        /// SmplTotalSize).
        /// </summary>
        public int Playtime
        {
            get { return SmplTotalSize; }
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
