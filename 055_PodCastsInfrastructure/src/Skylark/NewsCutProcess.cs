using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PodCasts.Infrastructure.Skylark
{
    public static class NewsCutProcess
    {
        private const string LOAD_CLIP = "--load-clip";
        private const string DISABLE_FILE_MENU = "--disable-file-menu";

        public static async Task<bool> Run(string exe_path, string slc_filename, CancellationToken token)
        {
            var file_info = new FileInfo(slc_filename);
            var creation_time = file_info.CreationTime;
            var last_write_time = file_info.LastWriteTime;

            var arguments = DISABLE_FILE_MENU + " " + LOAD_CLIP + "=" + "\"" + file_info.FullName + "\"";
            await Process(exe_path, arguments, token);


            file_info.Refresh();
            var creation_time_after = file_info.CreationTime;
            var last_write_time_after = file_info.LastWriteTime;

            return creation_time_after == creation_time && last_write_time_after != last_write_time;
        }

        private static async Task Process(string exe_path, string arguments, CancellationToken token)
        {
            var process = new Process
            {
                StartInfo =
                {
                    FileName = exe_path,
                    WorkingDirectory = System.IO.Path.GetDirectoryName(exe_path) ?? string.Empty,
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
        }
    }
}
