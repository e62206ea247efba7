/*
 * Loads the integration settings from a JSON file beside the running assembly and answers which
 * per-object settings apply to a backslash-separated path. Build falls back to an empty
 * configuration when the file is missing or reading it throws; in the second case it logs the
 * exception. The constructor splits each settings key into segments once. TryGetObjectConfig scans
 * those cached masks and returns the settings of the first mask whose segments all match, where a
 * "*" segment matches any single segment.
 */
using D3API.Common.Helpers;
using Solrovan.Sys;
using Newtonsoft.Json;
using StateTree.SaymonSpace.BL.States;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace StateTree.SaymonSpace.BL.Configs
{
	public class SaymonObjectConfigManager
	{
		internal const char PATH_SEPARATOR = '\\';
		internal const string PATH_MASK_ANY = "*";

		private readonly List<Tuple<string, string[]>> _dstPathCache;

		public SaymonConfig Config { get; private set; }

		protected SaymonObjectConfigManager(SaymonConfig config)
		{
			Config = config;
			// Masks are ordered by key text, descending, and the first match in this order wins
			// when several masks fit one path. Keys added to Config.Configs later are not cached.
			_dstPathCache = Config.Configs.Keys.Select(x => new Tuple<string, string[]>(x, x.Split(PATH_SEPARATOR))).OrderByDescending(x => x).ToList();
		}

		public static SaymonObjectConfigManager Build()
		{
			SaymonConfig config = null;
			try
			{
				config = LoadConfigsUnsafe();
			}
			catch (Exception ex)
			{
				DebugLog.DoDbgLog(nameof(SaymonObjectConfigManager), nameof(Build), ExceptionToStringExpander.GetExpandedException(ex), EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
			}

			return new SaymonObjectConfigManager(config ?? new SaymonConfig());
		}

		private static SaymonConfig LoadConfigsUnsafe()
		{
			var config_path = Path.Combine(Assembly.GetExecutingAssembly().Location, "../PluginConfigs/SaymonConfig/IntegrationConfig.json");
			if (!File.Exists(config_path))
			{
				return null;
			}

			return JsonConvert.DeserializeObject<SaymonConfig>(File.ReadAllText(config_path));
		}

		public SaymonObjectConfig TryGetObjectConfig(string dst_path)
		{
			// A leading backslash yields an empty first segment, so a mask must start the same
			// way: "\Net\*" splits to ["", "Net", "*"] and matches "\Net\eth0", but not
			// "\Net\eth0\Rx", since segment counts must be equal.
			var dst_path_args = dst_path.Split(PATH_SEPARATOR);
			if (dst_path_args.Length == 0)
			{
				return null;
			}

			foreach (var item in _dstPathCache)
			{
				if (ComparePaths(item.Item2, dst_path_args) && Config.Configs.ContainsKey(item.Item1))
				{
					return Config.Configs[item.Item1];
				}
			}

			return null;
		}

		private bool ComparePaths(string[] mask_path, string[] real_path)
		{
			if (mask_path.Length != real_path.Length || mask_path.Length == 0)
			{
				return false;
			}

			for (int x = 0; x < mask_path.Length; x++)
			{
				if (mask_path[x] != real_path[x] && mask_path[x] != PATH_MASK_ANY)
				{
					return false;
				}
			}
			return true;
		}
	}
}
