using CommonUtils.ModelProviders;
using System;

namespace BroadcastBL.DataModel.Caches
{
    public interface IModelCache : IDisposable
    {
        TModel AddOrGet<TModel>(TModel item) where TModel : BaseModel;
        TModel AddOrUpdate<TModel>(TModel item, UpdateModelDelegate<TModel> update_model_delegate) where TModel : BaseModel;
        /// <summary>
        /// The type is passed separately from TModel, matching the cache keying by runtime type.
        /// </summary>
        bool TryGetModel<TModel>(Type type, int id, out TModel item) where TModel : BaseModel;
        void Remove(Type type, int id);
        void RemoveWhere<TModel>(Func<TModel, bool> predicate) where TModel : BaseModel;
        void Clear();
    }

    /// <summary>
    /// First argument is the stored item, updated from the second, the incoming one; the return
    /// value replaces the stored entry.
    /// </summary>
    public delegate TModel UpdateModelDelegate<TModel>(TModel model, TModel another_model);
}
