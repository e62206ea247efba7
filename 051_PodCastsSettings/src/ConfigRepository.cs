/*
 * Loads and saves the plugin settings as JSON in a folder under the current root path, and keeps
 * the YouTube publish profiles in step with the key files in a file-store subfolder. Load and Save
 * both run ValidateYouTube. It first deletes store files that belong to no profile, then drops
 * profiles whose key file is missing, so after either call the two sets match. Each folder getter
 * creates its folder when it is asked for it. Failures are logged through PluginLog and not
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using static Solrovan.SolrovanEnvironment;
using Google.Apis.Util.Store;
using Newtonsoft.Json;
using PodCasts.Infrastructure.YouTube;
using PodCasts.Settings.Models;
using PodCasts.Settings.Models.YouTube;

namespace PodCasts.Settings
{
    public static class ConfigRepository
    {
        public const uint AUTH_TIMEOUT = 60;
        private const string SECRETS_FILENAME = "client_secrets.json";
        private const string SECRETS_FOLDER = "client_secrets";
        private const string FILE_STORE_FOLDER = "file_store";
        private const string CONFIG_DIR_PATH = "PodCastsConfig";
        private const string FILE_CONFIG_NAME = "PluginConfig.json";

        public static String GetSecretsPath()
        {
            // Only the config folder is created here; the client_secrets subfolder is not, so the
            // returned path can point into a folder that does not exist yet.
            return Path.Combine(GetConfigFolder(), SECRETS_FOLDER, SECRETS_FILENAME);
        }

        public static String GetFileStoreDirectory()
        {
            String path = Path.Combine(GetConfigFolder(), FILE_STORE_FOLDER);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Falls back to a fresh default config when the file is absent, when its ConfigVersion is
        /// not 1, or on any exception, such as a read or parse failure.
        /// </summary>
        public static PodCastsConfig Load()
        {
            try
            {
                String  config_file_path = ConfigRepository.GetConfigFilePath();
                if (!File.Exists(config_file_path))
                    return new PodCastsConfig();

                PodCastsConfig config = JsonConvert.DeserializeObject<PodCastsConfig>(File.ReadAllText(config_file_path));
                config = config.ConfigVersion == 1 ? config : new PodCastsConfig();
                // Adds the default when the list is empty, so a successful load never hands back a
                // config with no encoding templates.
                if (config.VideoEncodingTemplates.Count == 0)
                    config.VideoEncodingTemplates.Add(Models.Templates.VideoEncodingTemplate.Default);

                return ValidateYouTube(config);
            }
            catch (Exception ex)
            {
                PluginLog.LogException(ex);
                return new PodCastsConfig();
            }
        }

        public static void Save(PodCastsConfig config)
        {
            try
            {
                // ValidateYouTube removes entries from config's own profile list, so the caller's
                // object changes along with the saved copy.
                config = ValidateYouTube(config);

                // Stamped as version 1 so that Load accepts this file; Load discards a file with
                // any other version.
                config.ConfigVersion = 1;
                String serialized    = JsonConvert.SerializeObject(config);
                String file_path     = ConfigRepository.GetConfigFilePath();

                File.WriteAllText(file_path, serialized);
            }
            catch (Exception ex)
            {
                PluginLog.LogException(ex);
            }
        }

        private static String GetConfigFolder()
        {
            String folder = Path.Combine(ConfigurationImpl.GetCurrentRootPath(), CONFIG_DIR_PATH);
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            return folder;
        }

        private static String GetConfigFilePath()
        {
            return Path.Combine(ConfigRepository.GetConfigFolder(), FILE_CONFIG_NAME);
        }

        private static PodCastsConfig ValidateYouTube(PodCastsConfig config)
        {
            try
            {
                // проверка ключа для записи на канал

                Type               data_type             = GoogleAuthorizationHelper.GetStoredType();
                // Key names come from each profile's UserId and the stored type. For profiles A
                // and B with store files for A and C, this pass deletes C's file and the next pass
                // drops profile B, because no file for it is left.
                List<String>       profile_key_names     = config.YouTubePublishProfiles
                                                                 .Select(x => x.UserId)
                                                                 .Select(x => FileDataStore.GenerateStoredKey(x, data_type))
                                                                 .ToList();
                IEnumerable<String> not_profile_key_names = Directory.EnumerateFiles(GetFileStoreDirectory())
                                                                     .Where(x => !profile_key_names.Contains(Path.GetFileName(x)));

                // ToList collects the file list before any deletion, so the directory is not
                // changed while it is still being enumerated.
                foreach (String file_path in not_profile_key_names.ToList())
                    File.Delete(file_path);

                // проверка наличия файла



                List<String> key_files = Directory.EnumerateFiles(GetFileStoreDirectory())
                                                  .Select(Path.GetFileName)
                                                  .ToList();
                // Selects the profiles whose generated key is not among the bare file names left
                // in the store.
                IEnumerable<YouTubePublishProfile> profiles_with_key_files = config.YouTubePublishProfiles.Where(x => !key_files.Contains(FileDataStore.GenerateStoredKey(x.UserId, data_type)));

                // The ToList copy lets profiles be removed from the same list the query reads.
                foreach (YouTubePublishProfile profile in profiles_with_key_files.ToList())
                {
                    config.YouTubePublishProfiles.Remove(profile);
                }
            }
            catch (Exception ex)
            {
                // On an exception, any cleanup that already ran stays in place and the config is
                // returned as it stands.
                PluginLog.LogException(ex);
            }

            return config;
        }
    }
}
