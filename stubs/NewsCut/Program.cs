// Stand-in for newscut.exe, the interactive video editor that 055's SkylarkService starts with
// "--disable-file-menu --load-clip=<edit list>". No editor runs here: the stand-in checks that the
// edit list it is given exists and ends as a user who closes the editor without saving it, so the
// list is left as it was. Exit code 0; 2 when the list is not given or not found.
using System;
using System.IO;
using System.Linq;

namespace NewsCut
{
    public static class Program
    {
        private const string LOAD_CLIP = "--load-clip=";

        public static int Main(string[] args)
        {
            var clip = args.FirstOrDefault(a => a.StartsWith(LOAD_CLIP));
            if (clip == null || !File.Exists(clip.Substring(LOAD_CLIP.Length).Trim('"')))
            {
                Console.Error.WriteLine("newscut: no edit list");
                return 2;
            }

            return 0;
        }
    }
}
