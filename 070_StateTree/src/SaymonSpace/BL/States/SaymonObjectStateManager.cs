/*
 * Keeps a tree of SaymonObject nodes under RootObject and writes incoming JSON arrays into it by
 * backslash path, routed by the mapping rule of the source path. Unmapped and Normal arrays go
 * whole to one node, MapToProps and MapToItems spread items over nodes named by a property value,
 * and Skip drops them. A cycle runs MarkSaymonObjects, then the UpdateData calls, then
 * CleanUnMarkedSaymonObjects, which empties data the cycle did not touch. Init must run first,
 * since RootObject is null until then.
 */
using Newtonsoft.Json.Linq;
using StateTree.SaymonSpace.BL.Configs;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace StateTree.SaymonSpace.BL.States
{
	public class SaymonObjectStateManager
	{
		private readonly SaymonObjectConfigManager _configManager;
		private string _defaultClassID;

		public SaymonObject RootObject { get; private set; }

		public SaymonObjectStateManager(SaymonObjectConfigManager config_manager)
		{
			_configManager = config_manager;
		}

		public void Init(string root_id, string default_class_id)
		{
			// Path lookups always descend at least one level, so the root itself never receives
			// data.
			RootObject = new SaymonObject("", null, "root", null, 0, root_id);
			_defaultClassID = default_class_id;
		}

		public void MarkSaymonObjects()
		{
			DeepMarkObjects(RootObject);
		}

		private void DeepMarkObjects(SaymonObject saymon_object)
		{
			saymon_object.Updated = false;
			foreach (var child in saymon_object.Children.Values)
			{
				DeepMarkObjects(child);
			}
		}

		public void CleanUnMarkedSaymonObjects()
		{
			DeepCleanUnpMarkObjects(RootObject);
		}

		/// <summary>
		/// Nodes whose Data is null stay null. The empty array goes through the Data setter, which
		/// marks the node updated and zeroes its countdown if the old array had content.
		/// </summary>
		private void DeepCleanUnpMarkObjects(SaymonObject saymon_object)
		{
			if (!saymon_object.Updated && saymon_object.Data != null)
			{
				saymon_object.Data = new JArray();
			}

			foreach (var child in saymon_object.Children.Values)
			{
				DeepCleanUnpMarkObjects(child);
			}
		}

		public void UpdateData(string src_path, JArray data = null)
		{
			if (string.IsNullOrEmpty(src_path))
			{
				return;
			}

			// A null array counts as empty, so the target node is still marked updated.
			if (data == null)
			{
				data = new JArray();
			}

			if (!_configManager.Config.Maps.ContainsKey(src_path))
			{
				UpdateDataNormal(src_path, data);
				return;
			}

			var config = _configManager.Config.Maps[src_path];
			switch (config.Type)
			{
				case SaymonObjectMapType.Normal:
					UpdateDataNormal(config.DstPath, data);
					break;
				case SaymonObjectMapType.MapToProps:
					UpdateDataWithMapToProps(data, config);
					break;
				case SaymonObjectMapType.MapToItems:
					UpdateDataWithMapToItems(data, config);
					break;
				case SaymonObjectMapType.Skip:
					break;
			}
		}

		private void UpdateDataNormal(string src_path, JArray array, string sort_prop_name = null, bool desc = false)
		{
			GetOrAddSaymonObjectDataByPath(src_path).Data = SortJArray(array, sort_prop_name, desc);
		}

		private void UpdateDataWithMapToProps(JArray array, SaymonObjectMapConfig config)
		{
			if (string.IsNullOrEmpty(config.PropName))
			{
				return;
			}

			foreach (var item in array.Children<JObject>())
			{
				var prop = item.Children<JProperty>().FirstOrDefault(x => x.Name == config.PropName);
				if (prop?.Value == null)
				{
					continue;
				}

				// With DstPath "Net" and PropName "iface", {"iface":"eth0","rx":5} merges into the
				// first object of "Net\eth0". Items sharing a value merge into one object, and
				// properties from earlier merges stay.
				var dst_path = string.Format(@"{0}\{1}", config.DstPath, prop.Value);
				var saymon_object = GetOrAddSaymonObjectDataByPath(dst_path);
				if (saymon_object.Data == null)
				{
					saymon_object.Data = new JArray();
				}

				if (!saymon_object.Data.OfType<JObject>().Any())
				{
					saymon_object.Data.Add(new JObject());
				}

				// Merge edits the array in place without calling the Data setter, so Updated is
				// set by hand; otherwise the clean pass would empty the node.
				saymon_object.Updated = true;
				saymon_object.Data.OfType<JObject>().First().Merge(item);
			}
		}

		private void UpdateDataWithMapToItems(JArray array, SaymonObjectMapConfig config)
		{
			if (string.IsNullOrEmpty(config.PropName))
			{
				return;
			}

			// Groups items by the value's text. With PropName "host" and ChildClassName "Disk",
			// two items of host "a" and one of "b" give "DstPath\a\Disk" two items and
			// "DstPath\b\Disk" one.
			var buffer = new Dictionary<string, Tuple<SaymonObject, JArray>>();
			foreach (var item in array.Children<JObject>())
			{
				var prop = item.Children<JProperty>().FirstOrDefault(x => x.Name == config.PropName);
				if (prop?.Value == null)
				{
					continue;
				}

				var prop_value = prop.Value.ToString();
				var dst_path = string.Format(@"{0}\{1}\{2}", config.DstPath, prop_value, config.ChildClassName);
				var saymon_object = GetOrAddSaymonObjectDataByPath(dst_path);
				if (!buffer.ContainsKey(prop_value))
				{
					buffer.Add(prop_value, new Tuple<SaymonObject, JArray>(saymon_object, new JArray()));
				}

				buffer[prop_value].Item2.Add(item);
			}

			foreach (var item in buffer.Values)
			{
				var array_items = item.Item2;
				var object_config = _configManager.TryGetObjectConfig(item.Item1.Path);
				if (object_config != null && !string.IsNullOrEmpty(object_config.SortPropName))
				{
					array_items = SortJArray(array_items, object_config.SortPropName, object_config.SortDesc);
				}

				item.Item1.Data = array_items;
			}

			// Children of the DstPath node whose names got no items this call get their own Data
			// emptied. The DstPath node is created if absent.
			foreach (var item in GetOrAddSaymonObjectDataByPath(config.DstPath).Children
				.Where(x => !buffer.ContainsKey(x.Key))
				.Select(x => x.Value))
			{
				item.Data = new JArray();
			}
		}

		/// <summary>
		/// New nodes take class and interval from settings matched on the accumulated path:
		/// "Net\eth0" checks "\Net" and then "\Net\eth0". Without settings or a class id, they get
		/// the default class and DEFAULT_INTERVAL.
		/// </summary>
		private SaymonObject GetOrAddSaymonObjectDataByPath(string path)
		{
			string current_path = string.Empty;
			var saymon_object = RootObject;
			if (saymon_object == null)
			{
				return null;
			}

			var names = SplitPath(path.TrimStart('\\'));
			for (int x = 0; x < names.Length; x++)
			{
				var saymon_object_name = names[x];
				current_path += string.Format(@"\{0}", saymon_object_name);
				saymon_object = saymon_object.Children.GetOrAdd(saymon_object_name, s =>
				{
					var object_config = _configManager.TryGetObjectConfig(current_path);
					if (object_config == null || string.IsNullOrEmpty(object_config.ClassId))
					{
						return new SaymonObject(path, saymon_object, saymon_object_name, _defaultClassID, SaymonObjectConfig.DEFAULT_INTERVAL);
					}
					else
					{
						return new SaymonObject(path, saymon_object, saymon_object_name, object_config.ClassId, object_config.SendInterval);
					}
				});
			}
			return ReferenceEquals(saymon_object, RootObject) ? null : saymon_object;
		}

		private string[] SplitPath(string path)
		{
			return path.Split(SaymonObjectConfigManager.PATH_SEPARATOR);
		}

		/// <summary>
		/// A null property name returns the input array itself; otherwise the result is a new array
		/// ordered by each item's value of that property.
		/// </summary>
		private JArray SortJArray(JArray array, string prop_name, bool desc)
		{
			if (prop_name == null)
			{
				return array;
			}

			return desc ? new JArray(array.OrderByDescending(x => x[prop_name])) : new JArray(array.OrderBy(x => x[prop_name]));
		}
	}
}
