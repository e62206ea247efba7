using CommonUtils.ModelProviders;
using System;
using System.Collections.Concurrent;

namespace BroadcastBL.DataModel.Caches
{
    public partial class UniqueModelCache
    {
        /// <summary>
        /// Stores the item unless one with its id is there; gives back the stored instance.
        /// </summary>
        public TModel AddOrGet<TModel>(TModel item) where TModel : BaseModel
        {
            var model_cache = _cache.GetOrAdd(item.GetType(), new ConcurrentDictionary<int, BaseModel>());
            return (TModel)model_cache.GetOrAdd(item.Id, item);
        }

        public bool TryGetModel<TModel>(Type type, int id, out TModel item) where TModel : BaseModel
        {
            item = null;
            ConcurrentDictionary<int, BaseModel> model_cache;
            BaseModel model;
            if (!_cache.TryGetValue(type, out model_cache) || !model_cache.TryGetValue(id, out model))
                return false;
            item = model as TModel;
            return item != null;
        }
    }
}
