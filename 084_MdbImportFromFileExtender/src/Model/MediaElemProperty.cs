/*
 * Names one record property; the user-attribute flag is not saved to JSON.
 */
using Newtonsoft.Json;

namespace MdbImportFromFileExtender.Model
{
    public class MediaElemProperty
    {
        public string PropertyName { get; set; }
        [JsonIgnore]
        public bool IsUserAttribute { get; set; }
    }
}
