/*
 * Pairs a file string with an MdbId and a name, with no behavior.
 */
namespace BPMIntegrationPlugin.Models
{
    internal class ExportMediaplanFileData
    {
        public string File { get; set; }
        public int MdbId { get; set; }
        public string Name { get; set; }
    }
}
