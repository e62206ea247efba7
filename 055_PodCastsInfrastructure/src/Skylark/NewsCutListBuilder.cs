/*
 * Builds the ComplexClip cut list: an optional intro, the recording and an optional outro, placed
 * end to end on one frame-based timeline. The recording goes on the first track pair. Intro and
 * outro share a second pair, which is added only if the template supplied at least one of them.
 * Each clip starts at the running total of the lengths placed before it.
 */
using System;
using System.Collections.Generic;
using PodCasts.Infrastructure.Domain;

namespace PodCasts.Infrastructure.Skylark
{
    public static class NewsCutListBuilder
    {
        public static ComplexClip Build(IVideoEncodingTemplate settings, IVideoTemplate template, string filename,
            Func<string, int> duration_in_frames)
        {
            // Running timeline position in frames. It becomes the start of each next clip and, at
            // the end, the total Duration.
            var duration = 0;
            // IDs are pre-incremented, so clips get 101, 102 and 103 in placement order, or 101
            // for the recording when there is no intro. A video clip and its audio partner share
            // one ID.
            var link_id = 100;

            var template_video_track = new VideoTrack() { VideoClips = new List<VideoClip>() };
            var template_audio_track = new AudioTrack() { AudioClips = new List<AudioClip>() };

            var recording_video_track = new VideoTrack() { VideoClips = new List<VideoClip>() };
            var recording_audio_track = new AudioTrack() { AudioClips = new List<AudioClip>() };

            if (template != null && template.IntroFilename != null)
            {
                var (video, audio) = GetVideoAudioClips(settings, template.IntroFilename, duration,
                    ++link_id, duration_in_frames, null);
                // In is always 0, so Out equals the clip length and advances the timeline by
                // exactly that clip.
                duration += video.Out;
                template_video_track.VideoClips.Add(video);
                template_audio_track.AudioClips.Add(audio);
            }

            // The recording's length is measured once here and passed in, so the callback is not
            // called again for it.
            var media_info_duration = duration_in_frames(filename);

            var (recording_video, recording_audio) =
                GetVideoAudioClips(settings, filename, duration, ++link_id, duration_in_frames, media_info_duration);
            duration += recording_video.Out;
            recording_video_track.VideoClips.Add(recording_video);
            recording_audio_track.AudioClips.Add(recording_audio);

            if (template != null && template.OutroFilename != null)
            {
                var (video, audio) = GetVideoAudioClips(settings, template.OutroFilename, duration,
                    ++link_id, duration_in_frames, null);
                template_video_track.VideoClips.Add(video);
                template_audio_track.AudioClips.Add(audio);
                // Example: a 250-frame intro and a 1000-frame recording start the outro at 1250; a
                // 100-frame outro makes Duration 1350.
                duration += video.Out;
            }

            var complex_clip = ComplexClip(settings, duration, recording_video_track, recording_audio_track);

            // The recording tracks come first. Template tracks are appended only when non-empty,
            // so a template with neither intro nor outro leaves a single track pair.
            if (template_video_track.VideoClips.Count > 0)
            {
                complex_clip.VideoTracks.Add(template_video_track);
            }

            if (template_audio_track.AudioClips.Count > 0)
            {
                complex_clip.AudioTracks.Add(template_audio_track);
            }

            return complex_clip;
        }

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

        private static string GetSchemaPath(string filename)
        {
            var folder = new Uri(System.IO.Path.GetDirectoryName(filename)).ToString().Replace("///", "//");
            var name = System.IO.Path.GetFileNameWithoutExtension(filename);
            return "idonly://" + folder + '$' + name;
        }
    }
}
