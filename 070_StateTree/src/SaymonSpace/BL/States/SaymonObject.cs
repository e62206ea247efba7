/*
 * A tree node holding a JSON data array, with links to its parent and its children keyed by name,
 * and a countdown rationed by CheckSendInterval. Assigning Data marks the node updated and, when
 * the content changes, zeroes the countdown.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;

namespace StateTree.SaymonSpace.BL.States
{
	public class SaymonObject
	{
		private readonly int _sendInterval;
		private int _currentIntervalTick;
		private JArray _data;

		public string Id { get; set; }
		public string ClassId { get; private set; }
		public string Name { get; private set; }
		public string Path { get; private set; }
		public SaymonObject Parent { get; private set; }
		public ConcurrentDictionary<string, SaymonObject> Children { get; set; }
		public bool Updated { get; set; }
		public JArray Data
		{
			get
			{
				return _data;
			}
			// Updated is set even for the same array or equal content. The countdown resets only
			// when content differs by deep comparison or goes from null to non-null.
			set
			{
				Updated = true;
				if (ReferenceEquals(value, _data))
				{
					return;
				}

				var s = _data == null && value != null;
				var e = JToken.DeepEquals(_data, value);
				if (s || !e)
				{
					ResetSendInterval();
				}

				_data = value;
			}
		}

		public SaymonObject(string path, SaymonObject parent, string name, string class_id, int send_interval, string id = null)
		{
			_sendInterval = send_interval;
			Children = new ConcurrentDictionary<string, SaymonObject>();
			Path = path;
			Parent = parent;
			Name = name;
			ClassId = class_id;
			Id = id;
		}

		public void DecrementInterval()
		{
			_currentIntervalTick--;
		}

		/// <summary>
		/// Succeeds at or below zero and reloads the countdown: with interval 10, the next success
		/// needs ten DecrementInterval calls unless Data changes first. A new node starts at zero.
		/// </summary>
		public bool CheckSendInterval()
		{
			if (_currentIntervalTick > 0)
			{
				return false;
			}

			_currentIntervalTick = _sendInterval;
			return true;
		}

		public void ResetSendInterval()
		{
			_currentIntervalTick = 0;
		}
	}
}
