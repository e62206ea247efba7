/*
 * Extension helpers: reading media element attributes, air time and duration; converting between
 * DmTime, TimeSpan and seconds; formatting durations; cleaning file names; and finding an audio
 * stream and its NAudio format.
 */
using Solrovan;
using System;
using System.Collections.Generic;
using System.Text;
using NAudio.Wave;
using Solrovan.SolrovanMedia;

namespace FZ77 {
    public static class Extentions {
        public static string GetAttributeValue(this IMediaElem element, uint id) {
            var attr = element.GetAttibuteValues(new Solrovan.Attribute(id));
            // Values are joined with ";"; no values, or only empty names, give null instead of an
            // empty string.
            string result = attr == null ? "" : string.Join(";", attr.ConvertAll(value => value.Name));
            return result == "" ? null : result;
        }

        public static string GetAttributeValue(this IMediaElem element, string name) {
            var attr = element.GetAttributeValuesByName(name);
            string result = attr == null ? "" : string.Join(";", attr.ConvertAll(value => value.Name));
            return result == "" ? null : result;
        }

        public static TimeSpan? GetAirTime(this IMediaElem element) {
            // Only event commands with a non-negative StartTime have an air time. StartTime is
            // read as milliseconds, so 90000 gives 00:01:30.
            return element.Cmd.HasFlag(TypeCmd.c_Event) && element.StartTime >= 0 ? new TimeSpan(element.StartTime * TimeSpan.TicksPerMillisecond) : new TimeSpan?();
        }

        public static TimeSpan GetDuration(this IMediaElem element) {
            // Playtime counts samples, so 441000 samples at 44100 Hz give 10 s. Multiplying before
            // dividing keeps sub-second precision in integer ticks, and a zero frequency gives
            // zero instead of a division by zero.
            return element.CurrentMarkup.SamplingFrequency == 0 ? TimeSpan.Zero : new TimeSpan(TimeSpan.TicksPerSecond * element.CurrentMarkup.Playtime / element.CurrentMarkup.SamplingFrequency);
        }

        public static double AsSeconds(this DmTime time) {
            return (double)time.Value * (double)time.Ticks.Num / time.Ticks.Den;
        }

        public static TimeSpan AsTime(this DmTime time) {
            return TimeSpan.FromSeconds(AsSeconds(time));
        }

        public static DmTime AsDmTime(this TimeSpan time, DmFractional ticks) {
            // Inverse of AsSeconds: TimeSpan ticks times Den, divided by ticks per second times
            // Num, truncated by integer division.
            return new DmTime(time.Ticks * ticks.Den / (TimeSpan.TicksPerSecond * ticks.Num), ticks);
        }

        public static string AsDurationString(this TimeSpan time, bool showHours = false) {
            StringBuilder str = new StringBuilder();

            // TotalHours folds whole days into the hour count, so 1 day 2:03:04 prints as 26
            // hours, 03 minutes, 04 seconds. Hours are left out when zero unless showHours is set.
            int hours = (int)time.TotalHours;
            int minutes = time.Minutes;
            int seconds = time.Seconds;
            if(showHours || hours != 0) {
                str.Append(hours).Append(" ч. ");
            }
            str.Append(minutes.ToString().PadLeft(2, '0'))
                .Append(" мин. ");
            str.Append(seconds.ToString().PadLeft(2, '0'))
                .Append(" сек. ");
            return str.ToString();
        }

        public static DateTime EndOfDay(this DateTime dateTime) => dateTime.Date + new TimeSpan(23, 59, 59);

        public static string RemoveBadSymbols(this string path) {
            var badChars = new HashSet<char>(System.IO.Path.GetInvalidFileNameChars());

            var sb = new StringBuilder(path.Length);
            foreach (char c in path) {
                if (!badChars.Contains(c)) {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        public static WaveFormat AsWaveFormat(this IDmAudioFormat audioFormat) {
            return audioFormat.SampleType == AudioSampleTypes.Float ? WaveFormat.CreateIeeeFloatWaveFormat(audioFormat.SamplesPerSec, audioFormat.Channels) : new WaveFormat(audioFormat.SamplesPerSec, audioFormat.BitsPerSample, audioFormat.Channels);
        }

        /// <summary>
        /// Returns the format of the first audio stream and sets streamIndex to it. Formats of the
        /// non-audio streams passed over are disposed. With no audio stream, the result is null and
        /// the index is 0.
        /// </summary>
        public static IDmAudioFormat GetAudioFormat(this IDmSampleSrc sampleSrc, out int streamIndex) {
            streamIndex = 0;
            for (; streamIndex < sampleSrc.Streams.Count; ++streamIndex) {
                var info = sampleSrc.Streams[streamIndex];
                var format = info.Format;

                if (info.Format.Type == EDmType.Audio) {
                    return (IDmAudioFormat)format;
                }
                ((IDisposable)format).Dispose();
            }

            streamIndex = 0;
            return null;
        }
    }
}
