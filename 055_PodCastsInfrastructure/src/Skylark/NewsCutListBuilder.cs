using System;
using System.Collections.Generic;
using PodCasts.Infrastructure.Domain;

namespace PodCasts.Infrastructure.Skylark
{
    /// <summary>
    /// Builds the edit list handed to the editor: the main recording on one track pair, intro and
    /// outro on a second pair that is attached only when it holds clips.
    /// </summary>
    public static class NewsCutListBuilder
    {
        public static ComplexClip Build(IVideoEncodingTemplate settings, IVideoTemplate template, string filename,
            Func<string, int> duration_in_frames)
        {
            // Running timeline position in frames; each clip starts where the previous one ended.
            var duration = 0;
            // Each clip pair gets its own link id, pre-incremented, so ids start at 101 and the
            // video and audio of one file share it.
            var link_id = 100;

            var video_tracks = new VideoTrack() { VideoClips = new List<VideoClip>() };
            var audio_tracks = new AudioTrack() { AudioClips = new List<AudioClip>() };

            var video_tracks2 = new VideoTrack() { VideoClips = new List<VideoClip>() };
            var audio_tracks2 = new AudioTrack() { AudioClips = new List<AudioClip>() };

            if (template != null && template.IntroFilename != null)
            {
                var (video, audio) = GetVideoAudioClips(settings, template.IntroFilename, duration,
                    ++link_id, duration_in_frames, null);
                // With a 250-frame intro the recording starts at frame 250.
                duration += video.Out;
                video_tracks.VideoClips.Add(video);
                audio_tracks.AudioClips.Add(audio);
            }

            // Measured once here and passed on, so the recording's length is not queried twice.
            var media_info_duration = duration_in_frames(filename);

            var (video1, audio1) =
                GetVideoAudioClips(settings, filename, duration, ++link_id, duration_in_frames, media_info_duration);
            duration += video1.Out;
            video_tracks2.VideoClips.Add(video1);
            audio_tracks2.AudioClips.Add(audio1);

            // The outro is placed after intro plus recording; for 250 + 9000 frames it starts at
            // 9250.
            if (template != null && template.OutroFilename != null)
            {
                var (video, audio) = GetVideoAudioClips(settings, template.OutroFilename, duration,
                    ++link_id, duration_in_frames, null);
                video_tracks.VideoClips.Add(video);
                audio_tracks.AudioClips.Add(audio);
                duration += video.Out;
            }

            // The recording's tracks come first in the lists; intro/outro tracks are appended
            // after them.
            var complex_clip = ComplexClip(settings, duration, video_tracks2, audio_tracks2);

            // Empty tracks are left out when the template is null or names neither intro nor
            // outro.
            if (video_tracks.VideoClips.Count > 0)
            {
                complex_clip.VideoTracks.Add(video_tracks);
            }

            if (audio_tracks.AudioClips.Count > 0)
            {
                complex_clip.AudioTracks.Add(audio_tracks);
            }

            return complex_clip;
        }

        /// <summary>
        /// Wraps the tracks in a clip carrying the encoding settings; any aspect ratio other than
        /// Standard is written as 16x9.
        /// </summary>
        private static ComplexClip ComplexClip(IVideoEncodingTemplate settings, int duration, VideoTrack video_track,
            AudioTrack audio_track)
        {
            var complex_clip = new ComplexClip
            {
                Sar = settings.AspectRatio == Solrovan.AspectRatio.Standard ? "4x3" : "16x9",
                Rate = settings.Rate,
                Channels = settings.AudioChannels,
                Width = settings.Width,
                Height = settings.Height,
                FrameTime = FrameRate.FrameTime(settings.FrameRate),
                Duration = duration,
                VideoTracks = new List<VideoTrack>() { video_track },
                AudioTracks = new List<AudioTrack>() { audio_track }
            };

            return complex_clip;
        }

        /// <summary>
        /// Returns a linked video/audio pair covering the whole file from frame 0; an explicit
        /// duration skips the length lookup.
        /// </summary>
        private static (VideoClip, AudioClip) GetVideoAudioClips(IVideoEncodingTemplate settings, string filename,
            int pos, int link_id,
            Func<string, int> duration_in_frames, int? media_info_duration = null)
        {
            var scheme = GetSchemaPath(filename);

            var length = media_info_duration ??
                         duration_in_frames(filename);

            var video_clip = new VideoClip()
            {
                Src = scheme,
                Pos = pos, // Position on the track
                In = 0,
                Out = length,
                LinkID = link_id,
                Speed = 10000,
                Title = System.IO.Path.GetFileNameWithoutExtension(filename)
            };

            var audio_clip = new AudioClip()
            {
                Src = scheme,
                Pos = pos, // Position on the track
                In = 0,
                Out = length,
                LinkID = link_id,
                Speed = 10000,
                Mix = string.Empty,
                Volume = 1.0
            };

            return (video_clip, audio_clip);
        }

        /// <summary>
        /// Builds the editor's source reference from the folder URI and the name without extension,
        /// joined by '$'.
        /// </summary>
        private static string GetSchemaPath(string filename)
        {
            // The folder URI's triple slash is reduced to two before the prefix is added.
            var folder = new Uri(System.IO.Path.GetDirectoryName(filename)).ToString().Replace("///", "//");
            var name = System.IO.Path.GetFileNameWithoutExtension(filename);
            var path = "idonly://" + folder + '$' + name;
            return path;
        }
    }
}
