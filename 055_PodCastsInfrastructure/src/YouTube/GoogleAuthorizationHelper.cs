using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Util.Store;

namespace PodCasts.Infrastructure.YouTube
{
    /// <summary>
    /// Google sign-in of a publish profile. The profile's user id keys its token in the token store
    /// folder; a stored token is used without asking, otherwise the user signs in in the browser.
    /// </summary>
    public static class GoogleAuthorizationHelper
    {
        private static readonly string[] Scopes =
        {
            "https://www.googleapis.com/auth/youtube.upload",
            "https://www.googleapis.com/auth/youtube.readonly"
        };

        public static async Task<UserCredential> AuthorizeAsync(string user_id, string secrets_path, string file_store_directory,
            CancellationToken token)
        {
            ClientSecrets secrets;
            using (var stream = new FileStream(secrets_path, FileMode.Open, FileAccess.Read))
            {
                secrets = GoogleClientSecrets.FromStream(stream).Secrets;
            }

            return await GoogleWebAuthorizationBroker.AuthorizeAsync(secrets, Scopes, user_id, token,
                new FileDataStore(file_store_directory, true)).ConfigureAwait(false);
        }

        /// <summary>
        /// Drops the user's stored token, so the next sign-in under that id asks the user again.
        /// </summary>
        public static Task ReauthorizeAsync(string user_id, string file_store_directory)
        {
            return new FileDataStore(file_store_directory, true).DeleteAsync<TokenResponse>(user_id);
        }

        /// <summary>
        /// The type whose name the token store puts in its file names.
        /// </summary>
        public static Type GetStoredType()
        {
            return typeof(TokenResponse);
        }
    }
}
