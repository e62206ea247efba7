using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using PodCasts.Infrastructure.Domain;
using PodCasts.Infrastructure.Skylark.SkylarkExceptions;

namespace PodCasts.Infrastructure.Skylark
{
    public static class CpMediaProcess
    {
        private const string PRESENTATION = "--presentation";
        private const string MIME_TYPE = "--mime-type";
        private const string ANSI_STRING = "--ansi-string";
        private const string CODEC_AUDIO = "--codec-audio";
        private const string BITRATE_AUDIO = "--bitrate-audio";
        private const string CHANNELS_AUDIO = "--channels-audio";
        private const string CODEC_VIDEO = "--codec-video";
        private const string BITRATE_VIDEO = "--bitrate-video";
        private const string HEIGHT = "--height";
        private const string WIDTH = "--width";
        private const string SAR = "--sar";
        private const string RATE = "--rate";

        public static async Task Run(IVideoEncodingTemplate settings, string exe_path, string slc_filename,
            string output_filename, Action<int> progress_updated, CancellationToken token)
        {
            var arguments =
                PRESENTATION + "=" + "\"" + slc_filename + "\"" + " " +
                MIME_TYPE + "=" + "video/mp4" + " " +
                ANSI_STRING + "=" + "\"" + output_filename + "\"" + " " +
                CODEC_AUDIO + "=" + settings.AudioCodec + " " +
                BITRATE_AUDIO + "=" + (int)settings.AudioBitRate + " " +
                CHANNELS_AUDIO + "=" + settings.AudioChannels + " " +
                CODEC_VIDEO + "=" + settings.VideoCodec + " " +
                BITRATE_VIDEO + "=" + (int)settings.VideoBitRate + " " +
                HEIGHT + "=" + settings.Height + " " +
                WIDTH + "=" + settings.Width + " " +
                SAR + "=" + (settings.AspectRatio == Solrovan.AspectRatio.Standard ? "4x3" : "16x9") + " " +
                RATE + "=" + settings.Rate;
            await Process(exe_path, arguments, progress_updated, token);
        }

        private static async Task Process(string exe_path, string arguments, Action<int> progress_updated,
            CancellationToken token)
        {
            var process = new Process
            {
                StartInfo =
                {
                    FileName = exe_path,
                    WorkingDirectory = Path.GetDirectoryName(exe_path) ?? string.Empty,
                    Arguments = arguments,
                    CreateNoWindow = true,
                    UseShellExecute = false,
#if !DEBUG
                    WindowStyle = ProcessWindowStyle.Maximized
#endif
                }
            };

            process.Start();

            while (!process.HasExited)
            {
                if (token.IsCancellationRequested)
                {
                    process.Kill();
                    token.ThrowIfCancellationRequested();
                }

                await Task.Delay(200).ConfigureAwait(false);
            }

            var error_code = process.ExitCode;
            if (error_code != (int)CpMediaExitCode.NOERROR)
            {
                throw new CpMediaException(error_code);
            }
        }
    }
}
