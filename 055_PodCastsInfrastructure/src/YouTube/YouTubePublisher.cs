using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Http;
using Google.Apis.Upload;
using Newtonsoft.Json.Linq;
using PodCasts.Infrastructure.Domain;

namespace PodCasts.Infrastructure.YouTube
{
    /// <summary>
    /// YouTube Data API client of a signed-in profile: regions, video categories of a region, and
    /// resumable video upload with progress and the video's URL.
    /// </summary>
    public class YouTubePublisher : IPublisher<YouTubeVideoFile>, IDisposable
    {
        /// <summary>
        /// Address of the API service.
        /// </summary>
        public static string BaseUri { get; set; } = "https://www.googleapis.com/";

        private const string VIDEO_URL = "https://www.youtube.com/watch?v=";

        private readonly ConfigurableHttpClient _httpClient;

        public YouTubePublisher(UserCredential credential)
        {
            _httpClient = new HttpClientFactory().CreateHttpClient(new CreateHttpClientArgs { ApplicationName = "PodCasts" });
            credential.Initialize(_httpClient);
        }

        /// <summary>
        /// Region code and name pairs.
        /// </summary>
        public async Task<List<KeyValuePair<string, string>>> GetRegions(CancellationToken token)
        {
            var items = await GetItems("youtube/v3/i18nRegions?part=snippet", token).ConfigureAwait(false);
            return items.Select(x => new KeyValuePair<string, string>((string)x["snippet"]["gl"], (string)x["snippet"]["name"])).ToList();
        }

        /// <summary>
        /// Category id and title pairs of a region.
        /// </summary>
        public async Task<List<KeyValuePair<string, string>>> GetCategories(string region_code, CancellationToken token)
        {
            var items = await GetItems("youtube/v3/videoCategories?part=snippet&regionCode=" + Uri.EscapeDataString(region_code ?? string.Empty), token).ConfigureAwait(false);
            return items.Select(x => new KeyValuePair<string, string>((string)x["id"], (string)x["snippet"]["title"])).ToList();
        }

        private async Task<JArray> GetItems(string path, CancellationToken token)
        {
            using (var response = await _httpClient.GetAsync(new Uri(new Uri(BaseUri), path), token).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                var json = JObject.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                return (JArray)json["items"] ?? new JArray();
            }
        }

        /// <summary>
        /// Uploads the file with its title, description, tags, category and privacy. Progress and a
        /// failure come through progress_changed; the video's URL through response_received.
        /// </summary>
        public async Task PublishAsync(YouTubeVideoFile pod_cast, Action<UploadResult> progress_changed, Action<string> response_received,
            CancellationToken cancellation_token)
        {
            var metadata = new JObject
            {
                ["snippet"] = new JObject
                {
                    ["title"] = pod_cast.Name,
                    ["description"] = pod_cast.Description,
                    ["tags"] = new JArray(pod_cast.Tags ?? new List<string>()),
                    ["categoryId"] = pod_cast.CategoryId
                },
                ["status"] = new JObject
                {
                    ["privacyStatus"] = pod_cast.PrivacyStatus.ToString().ToLowerInvariant()
                }
            };

            using (var stream = new FileStream(pod_cast.Filename, FileMode.Open, FileAccess.Read))
            {
                var upload = new VideoUpload(_httpClient, metadata.ToString(), stream);
                upload.ProgressChanged += progress => progress_changed?.Invoke(new UploadResult
                {
                    Status = (Domain.UploadStatus)Enum.Parse(typeof(Domain.UploadStatus), progress.Status.ToString()),
                    Exception = progress.Exception,
                    BytesSent = progress.BytesSent
                });

                await upload.UploadAsync(cancellation_token).ConfigureAwait(false);

                if (upload.VideoId != null)
                    response_received?.Invoke(VIDEO_URL + upload.VideoId);
            }
        }

        public void Dispose()
        {
            _httpClient.Dispose();
        }

        /// <summary>
        /// Resumable upload session of one video: opened with the video's metadata; the answer to
        /// the last chunk is the video resource.
        /// </summary>
        private class VideoUpload : ResumableUpload
        {
            private readonly HttpClient _client;
            private readonly string _metadata;

            public string VideoId { get; private set; }

            public VideoUpload(HttpClient client, string metadata, Stream stream)
                : base(stream, new ResumableUploadOptions { HttpClient = client })
            {
                _client = client;
                _metadata = metadata;
            }

            public override async Task<Uri> InitiateSessionAsync(CancellationToken cancellationToken = default(CancellationToken))
            {
                var request = new HttpRequestMessage(HttpMethod.Post,
                    new Uri(new Uri(BaseUri), "upload/youtube/v3/videos?uploadType=resumable&part=snippet,status"))
                {
                    Content = new StringContent(_metadata, Encoding.UTF8, "application/json")
                };
                request.Headers.Add("X-Upload-Content-Type", "video/*");
                request.Headers.Add("X-Upload-Content-Length", ContentStream.Length.ToString());

                using (var response = await _client.SendAsync(request, cancellationToken).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    return response.Headers.Location;
                }
            }

            protected override void ProcessResponse(HttpResponseMessage httpResponse)
            {
                var json = JObject.Parse(httpResponse.Content.ReadAsStringAsync().Result);
                VideoId = (string)json["id"];
            }
        }
    }
}
