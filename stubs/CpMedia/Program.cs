// Stand-in for cpmedia.exe, the renderer that 055's SkylarkService runs as
// "--presentation=<edit list> --mime-type=video/mp4 --ansi-string=<output> --codec-audio=... ".
// No renderer runs here: the stand-in "renders" the presentation by writing its arguments, one a
// line, and then the edit list into the output file. Exit codes are cpmedia's: 0 done, -3 an
// unknown argument, -6 the presentation cannot be read, -8 the output file already exists.
using System;
using System.Collections.Generic;
using System.IO;

namespace CpMedia
{
    public static class Program
    {
        private static readonly string[] Known =
        {
            "--presentation", "--mime-type", "--ansi-string", "--codec-audio", "--bitrate-audio", "--channels-audio",
            "--codec-video", "--bitrate-video", "--height", "--width", "--sar", "--rate"
        };

        public static int Main(string[] args)
        {
            var values = new Dictionary<string, string>();
            foreach (var arg in args)
            {
                var eq = arg.IndexOf('=');
                var name = eq < 0 ? arg : arg.Substring(0, eq);
                if (Array.IndexOf(Known, name) < 0)
                    return -3;
                values[name] = eq < 0 ? string.Empty : arg.Substring(eq + 1).Trim('"');
            }

            string presentation, output;
            if (!values.TryGetValue("--presentation", out presentation) || !File.Exists(presentation))
                return -6;
            if (!values.TryGetValue("--ansi-string", out output) || File.Exists(output))
                return -8;

            using (var writer = new StreamWriter(output))
            {
                foreach (var arg in args)
                    writer.WriteLine(arg);
                writer.Write(File.ReadAllText(presentation));
            }

            return 0;
        }
    }
}
