/*
 * Declares conversions in both directions between a data model and a model, merges of one into the
 * other, and conversions that go through an IModelCache.
 */
using BroadcastBL.DataModel.Caches;
using CommonUtils.ModelProviders;
using System.Collections.Generic;

namespace BroadcastBL.DataModel.ModelExtensions
{
    interface IModelConverter<TDataModel, TModel>
    {
        TModel GetModel(TDataModel data_model);
        TDataModel GetDataModel(TModel model);
        /// <summary>
        /// Has the UpdateModelDelegate shape, so it can be passed to IModelCache.AddOrUpdate.
        /// </summary>
        TModel UpdateModel(TModel model, TModel another_model);
        TModel UpdateFromDataModel(TModel model, TDataModel data_model);
        TDataModel UpdateFromModel(TDataModel data_model, TModel model);
        TModel ToModel(TDataModel data_model, IModelCache cache);
        IEnumerable<TModel> ToModels(IEnumerable<TDataModel> data_models, IModelCache cache);
    }
}
