/*
 * Runs the Skylark editing pipeline. It writes a cut list for the source and template to a
 * temporary .slc file and opens that file in the editor. It then requires the list to have been
 * saved there and renders it to the destination with the renderer. Both executables are located in
 * a folder resolved from the system path.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using static Solrovan.SolrovanEnvironment;
using PodCasts.Infrastructure.Domain;
using PodCasts.Infrastructure.Skylark.SkylarkExceptions;

namespace PodCasts.Infrastructure.Skylark
{
    public class SkylarkService : IVideoEditor
    {
        private const string WORK_DIR = @"..\newscut";
        private const string VIDEO_EDITOR = "newscut.exe";
        private const string VIDEO_RENDERER = "cpmedia.exe";

        private readonly string _videoEditorPath;
        private readonly string _videoRendererPath;

        public SkylarkService()
        {
            // WORK_DIR is relative, so GetFullPath resolves the .. against the system path into
            // one absolute folder.
            var base_directory = Path.GetFullPath(Path.Combine(ConfigurationImpl.GetSystemPath(), WORK_DIR));
            _videoEditorPath = Path.Combine(base_directory, VIDEO_EDITOR);
            _videoRendererPath = Path.Combine(base_directory, VIDEO_RENDERER);
        }

        public bool Exists => File.Exists(_videoEditorPath) && File.Exists(_videoRendererPath);

        public async Task EditAsync(IVideoEncodingTemplate settings, IVideoTemplate template, string src_filename, string dest_filename,
            Action<int> progress_updated, CancellationToken token)
        {
            var tmp_folder = Path.GetTempPath();
            var name = Path.GetRandomFileName();
            name = Path.ChangeExtension(name, ".slc");
            var slc_filename = Path.Combine(tmp_folder, name);

            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(ComplexClip));

            // Frame counts are RealSize times the frame rate divided by 1000, rounded half away
            // from zero. For example, 10000 at 25 fps gives 250 frames.
            var complex_clip = NewsCutListBuilder.Build(settings, template, src_filename, filename => (int)Math.Round(MdbEngineImpl.CreateMediaElemFromFile(filename).RealSize * settings.FrameRate / 1000, MidpointRounding.AwayFromZero));
            
            using (FileStream stream = new FileStream(slc_filename, FileMode.Create))
            {
                serializer.Serialize(stream, complex_clip);
            }

            // A false result means the editor did not save the list, so nothing is rendered.
            if (!await NewsCutProcess.Run(_videoEditorPath, slc_filename, token))
            {
                throw new NewsCutListWasNotModifiedException();
            }

            await CpMediaProcess.Run(settings, _videoRendererPath, slc_filename, dest_filename, progress_updated, token);

            // Deletion happens only after a successful render. An earlier exception or
            // cancellation leaves the file in the temp folder, and delete errors are ignored.
            try
            {
                File.Delete(slc_filename);
            }
            catch
            {
                // never mind
            }

        }
    }
}
