/*
 * Carries a user's integer Id and name, with no behavior.
 */
namespace BPMIntegrationPlugin.Models
{
    internal class ExportUser
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
