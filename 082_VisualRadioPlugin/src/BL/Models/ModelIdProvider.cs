using CommonUtils.ModelProviders;

namespace VisualRadioPlugin.BL.Models
{
    /// <summary>
    /// Gives new models the next id of their type from the config's id storage.
    /// </summary>
    public class ModelIdProvider
    {
        private readonly ModelIdStorage _storage;

        public ModelIdProvider(ModelIdStorage storage)
        {
            _storage = storage;
        }

        public int GenerateId(BaseModel model)
        {
            var key = model.GetType().Name;
            _storage.LastIds.TryGetValue(key, out var last_id);
            _storage.LastIds[key] = ++last_id;
            return last_id;
        }
    }
}
