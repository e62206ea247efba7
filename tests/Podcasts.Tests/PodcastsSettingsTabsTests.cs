using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using PodCasts.Infrastructure.Domain;
using PodCasts.Infrastructure.YouTube;
using PodCasts.Settings.Models.Templates;
using PodCasts.Settings.ViewModels.Templates;
using Xunit;

namespace Podcasts.Tests
{
    /// <summary>
    /// 051's settings tabs as far as they run without WPF (the profile, template-name and folder
    /// dialogs and the confirmations are WPF windows, which Mono lacks), and the region and
    /// category lists that the YouTube profile dialogs fill from the API.
    /// </summary>
    public class PodcastsSettingsTabsTests
    {
        [Fact]
        public void EncodingTemplatesTabSelectsTheFirstByDescriptionAndAddsTheDefaultOne()
        {
            var templates = new ObservableCollection<VideoEncodingTemplate>
            {
                new VideoEncodingTemplate { Resolution = VideoResolution.FullHD, FrameRate = 25 },
                new VideoEncodingTemplate { Resolution = VideoResolution.HD, FrameRate = 50 },
            };
            var tab = new VideoEncodingTemplatesTabViewModel(templates);
            tab.TabModelToViewModel();
            Assert.Same(templates[1], tab.SelectedItem);
            Assert.DoesNotContain(AudioBitRate.Copy, tab.AudioBitRates);

            tab.AddCommand.Execute(null);
            Assert.Equal(3, templates.Count);
            Assert.Same(templates[2], tab.SelectedItem);
            Assert.Equal(VideoEncodingTemplate.Default.Description, tab.SelectedItem.Description);
        }

        [Fact]
        public async Task PublisherListsTheRegionsAndTheCategoriesOfARegionFromTheApi()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string api = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
            free.Stop();
            YouTubePublisher.BaseUri = api;
            var listener = new HttpListener();
            listener.Prefixes.Add(api);
            listener.Start();
            var asked = new List<string>();
            var server = Task.Run(async () =>
            {
                foreach (var items in new[] { "{\"snippet\":{\"gl\":\"NO\",\"name\":\"Norway\"}},{\"snippet\":{\"gl\":\"SE\",\"name\":\"Sweden\"}}", "{\"id\":\"22\",\"snippet\":{\"title\":\"People\"}}" })
                {
                    var call = await listener.GetContextAsync();
                    asked.Add(call.Request.Headers["Authorization"] + " " + call.Request.Url.PathAndQuery);
                    using (var body = new StreamWriter(call.Response.OutputStream))
                        body.Write("{\"items\":[" + items + "]}");
                }
            });
            var flow = new GoogleAuthorizationCodeFlow(new GoogleAuthorizationCodeFlow.Initializer { ClientSecrets = new ClientSecrets { ClientId = "id", ClientSecret = "secret" } });
            var credential = new UserCredential(flow, "profile-1", new TokenResponse { AccessToken = "token-1", ExpiresInSeconds = 3600, IssuedUtc = DateTime.UtcNow });
            try
            {
                using (var publisher = new YouTubePublisher(credential))
                {
                    Assert.Equal(new[] { "NO Norway", "SE Sweden" }, (await publisher.GetRegions(CancellationToken.None)).Select(r => r.Key + " " + r.Value));
                    Assert.Equal("22 People", (await publisher.GetCategories("NO", CancellationToken.None)).Select(c => c.Key + " " + c.Value).Single());
                }
                await server;
            }
            finally
            {
                listener.Close();
            }
            Assert.Equal(new[] { "Bearer token-1 /youtube/v3/i18nRegions?part=snippet", "Bearer token-1 /youtube/v3/videoCategories?part=snippet&regionCode=NO" }, asked);
        }
    }
}
