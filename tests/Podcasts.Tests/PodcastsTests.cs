using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Util.Store;
using Host;
using PodCasts.Infrastructure.Domain;
using PodCasts.Infrastructure.Skylark;
using PodCasts.Infrastructure.Skylark.SkylarkExceptions;
using PodCasts.Settings;
using PodCasts.Settings.Models;
using PodCasts.Settings.Models.Templates;
using PodCasts.Settings.Models.YouTube;
using Xunit;

namespace Podcasts.Tests
{
    /// <summary>
    /// The podcast settings plug-in and the video editor driver, with the
    /// host stand-in's configuration (root and system paths) in a folder of the test's own.
    /// </summary>
    public class PodcastsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "podcasts-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();

        public PodcastsTests()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllLines(Path.Combine(_dir, "podcasts.cfg"), new[] { "load PodCastsSettings" });
            _host.Load(Path.Combine(_dir, "podcasts.cfg"));
            Assert.Empty(_host.Errors);
        }

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private static Task StoreToken(string user_id, string token)
        {
            return new FileDataStore(ConfigRepository.GetFileStoreDirectory(), true).StoreAsync(user_id,
                new TokenResponse { AccessToken = token, TokenType = "Bearer", ExpiresInSeconds = 3600, IssuedUtc = DateTime.UtcNow });
        }

        [Fact]
        public async Task SettingsAreSavedUnderTheHostRootAndLoadedWithSignedInProfilesOnly()
        {
            Assert.Contains(_host.Actions["MainMenu"], a => a.Info.UID == "PodCasts.Settings");

            await StoreToken("signed", "t1");
            File.WriteAllText(Path.Combine(ConfigRepository.GetFileStoreDirectory(), "stray"), "");
            var config = new PodCastsConfig();
            config.CommonSettings.SourceArchiveDirectory = Path.Combine(_dir, "archive");
            config.VideoTemplates.Add(new VideoTemplate { Name = "News", IntroFilename = "intro.mp4" });
            config.VideoEncodingTemplates.Add(new VideoEncodingTemplate { Resolution = VideoResolution.HD, FrameRate = 50 });
            config.YouTubePublishProfiles.Add(new YouTubePublishProfile { UserId = "signed", Name = "Main", RegionCode = "RU" });
            config.YouTubePublishProfiles.Add(new YouTubePublishProfile { UserId = "never", Name = "Old" });
            ConfigRepository.Save(config);

            Assert.True(File.Exists(Path.Combine(_dir, "PodCastsConfig", "PluginConfig.json")));
            var loaded = ConfigRepository.Load();
            Assert.Equal(Path.Combine(_dir, "archive"), loaded.CommonSettings.SourceArchiveDirectory);
            Assert.Equal("intro.mp4", loaded.VideoTemplates.Single().IntroFilename);
            var encoding = loaded.VideoEncodingTemplates.Single();
            Assert.Equal("1280x720 50fps, MPEG4/AVC 7.5Mbps, AAC 256kbps", encoding.Description);
            Assert.Equal("Main", loaded.YouTubePublishProfiles.Single().Name);
            Assert.False(File.Exists(Path.Combine(ConfigRepository.GetFileStoreDirectory(), "stray")));
        }

        /// <summary>
        /// The editor and renderer stand-ins in the folder beside the host's system path where
        /// SkylarkService looks for them.
        /// </summary>
        private string InstallEditor()
        {
            var folder = Path.Combine(_dir, "newscut");
            Directory.CreateDirectory(folder);
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(bin, "newscut.exe"), Path.Combine(folder, "newscut.exe"));
            File.Copy(Path.Combine(bin, "cpmedia.exe"), Path.Combine(folder, "cpmedia.exe"));
            return folder;
        }

        [Fact]
        public async Task EditorClosedWithoutSavingTheListRendersNothing()
        {
            InstallEditor();
            var editor = new SkylarkService();
            Assert.True(editor.Exists);
            var source = Path.Combine(_dir, "show.mp4");
            File.WriteAllBytes(source, new byte[10]);
            var dest = Path.Combine(_dir, "edited.mp4");

            await Assert.ThrowsAsync<NewsCutListWasNotModifiedException>(() => editor.EditAsync(VideoEncodingTemplate.Default,
                new VideoTemplate { Name = "News", IntroFilename = Path.Combine(_dir, "intro.mp4") }, source, dest, p => { }, CancellationToken.None));
            Assert.False(File.Exists(dest));
        }

        [Fact]
        public async Task RendererGetsTheEditListAndTheTemplateAndRefusesAnExistingOutput()
        {
            var folder = InstallEditor();
            var template = new VideoEncodingTemplate { Resolution = VideoResolution.FullHD, FrameRate = 25 };
            var list = NewsCutListBuilder.Build(template,
                new VideoTemplate { IntroFilename = Path.Combine(_dir, "intro.mp4"), OutroFilename = Path.Combine(_dir, "outro.mp4") },
                Path.Combine(_dir, "show.mp4"), f => f.EndsWith("show.mp4") ? 9000 : 250);
            var slc = Path.Combine(_dir, "list.slc");
            using (var stream = File.Create(slc))
                new System.Xml.Serialization.XmlSerializer(typeof(ComplexClip)).Serialize(stream, list);
            var dest = Path.Combine(_dir, "edited.mp4");

            await CpMediaProcess.Run(template, Path.Combine(folder, "cpmedia.exe"), slc, dest, p => { }, CancellationToken.None);

            var rendered = File.ReadAllText(dest);
            Assert.Contains("--bitrate-video=8000", rendered);
            Assert.Contains("--sar=16x9", rendered);
            var xml = System.Xml.Linq.XDocument.Parse(rendered.Substring(rendered.IndexOf("<?xml")));
            Assert.Equal("9500", xml.Root.Element("Duration").Value);
            Assert.Equal(new[] { "0", "9250" }, xml.Descendants("VideoTrack").Last().Descendants("Pos").Select(p => p.Value));

            var error = await Assert.ThrowsAsync<CpMediaException>(() =>
                CpMediaProcess.Run(template, Path.Combine(folder, "cpmedia.exe"), slc, dest, p => { }, CancellationToken.None));
            // An exit code is a byte on Linux (-8 comes back as 248)
            Assert.Equal(CpMediaExitCode.EXISTS, (CpMediaExitCode)(sbyte)error.ErrorCode);
        }
    }
}
