/*
 * Keeps one instance per model id for each model type, in a two-level concurrent map from runtime
 * type to id to model. AddOrUpdate merges an incoming item into the stored instance through the
 * caller's delegate. Removal by predicate and listing look the inner map up by typeof(TModel), so
 * they reach only entries stored under exactly that type and not under a subclass.
 */
using CommonUtils.ModelProviders;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace BroadcastBL.DataModel.Caches
{
    public partial class UniqueModelCache : IModelCache
    {
        public TModel AddOrUpdate<TModel>(TModel item, UpdateModelDelegate<TModel> update_model_delegate) where TModel : BaseModel
        {
            // The inner map is keyed by the item's runtime type, not by TModel, and is created on
            // the first add for that type.
            var model_cache = _cache.GetOrAdd(item.GetType(), new ConcurrentDictionary<int, BaseModel>());
            // A stored instance is updated from the item and stays the one stored, so references
            // held elsewhere see the new values; the stored instance is given back.
            return (TModel)model_cache.AddOrUpdate(item.Id, item, (id, existing) => update_model_delegate((TModel)existing, item));
        }

        public void Remove(Type type, int id)
        {
            ConcurrentDictionary<int, BaseModel> model_cache;
            if (!_cache.TryGetValue(type, out model_cache))
                return;
            BaseModel removed_item;
            // An unknown type or an absent id is a no-op, and the removed item is discarded.
            model_cache.TryRemove(id, out removed_item);
        }

        public void RemoveWhere<TModel>(Func<TModel, bool> predicate) where TModel : BaseModel
        {
            ConcurrentDictionary<int, BaseModel> model_cache;
            if (!_cache.TryGetValue(typeof(TModel), out model_cache))
                return;
            // Matching ids are gathered into a list first and then each is removed; an id already
            // removed meanwhile is skipped by TryRemove.
            model_cache.Select(x => x.Value).OfType<TModel>().Where(predicate).Select(x => x.Id).ToList()
                .ForEach(id =>
                    {
                        BaseModel removed;
                        model_cache.TryRemove(id, out removed);
                    });
        }

        public List<TModel> GetModels<TModel>() where TModel : BaseModel
        {
            ConcurrentDictionary<int, BaseModel> model_cache;

            if (!_cache.TryGetValue(typeof(TModel), out model_cache))
                return new List<TModel>();

            return (model_cache.Select(x => x.Value).OfType<TModel>().ToList());
        }

        public void Clear()
        {
            _cache.Clear();
        }

        private readonly ConcurrentDictionary<Type, ConcurrentDictionary<int, BaseModel>> _cache = new ConcurrentDictionary<Type, ConcurrentDictionary<int, BaseModel>>();

        #region IDisposable implementation
        public void Dispose()
        {
            Clear();
        }
        #endregion
    }
}
