/*
 * Reads and writes machine-scope plugin settings by path. SetIValueContainer must run before any
 * value is stored or read.
 */
using Solrovan;
using Solrovan.Plugins;
namespace MediaPlanner.ObjectModel {
	public class ExternalSettings {

		public IValueContainer Container;

		public ExternalSettings() { }

		public void SetIValueContainer(IPluginSitePersist sitePersist) {
			Container = sitePersist.GetSettingsNode(SettingsScope.MachineSettings);
		}

		public void SetValue(string path, object value) {
			// Until a container is set, writes are dropped and reads return null.
			if (Container == null)
				return;
			Container.SetValue(path, value);
		}

		public object GetValue(string path) {
			if (Container == null)
				return null;
			return Container.GetValue(path);
		}
	}
}
