/*
 * Shows issues from a service URI, using a culture and a settings-node callback.
 */
using System.Globalization;
using Solrovan;

namespace D23API.Telemetry
{
    public interface IRedmineIssueManager
    {
        void ShowIssues(string service_uri, CultureInfo culture, System.Func<IValueContainerEditable> settings_node_provider_func);
    }
}
