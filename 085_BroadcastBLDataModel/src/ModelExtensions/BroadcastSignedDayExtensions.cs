/*
 * Converts signed-day records between the Entity Framework row type BROADCAST_SIGNED_DAYS and the
 * BroadcastSignedDay model, following the same pattern as the broadcast extensions. The public
 * extension methods forward to one static Converter, and its creation methods call back into those
 * extensions. Only three fields are mapped: Id, NetworkId and Date. ToModel merges a row into an
 * IModelCache and marks the result as loaded, and ToModels applies that to a whole sequence at
 * once.
 */
using BroadcastBL.DataModel.Caches;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.Model.Models.Days;
using CommonUtils.ModelProviders;
using D23API.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BroadcastBL.DataModel.ModelExtensions
{
    /// <summary>
    /// BroadcastPositionHelper looks signed days up by date in the context; this class only
    /// converts them.
    /// </summary>
    public static class BroadcastSignedDayExtensions
    {
        class Converter : IModelConverter<BROADCAST_SIGNED_DAYS, BroadcastSignedDay>
        {

            BroadcastSignedDay IModelConverter<BROADCAST_SIGNED_DAYS, BroadcastSignedDay>.GetModel(BROADCAST_SIGNED_DAYS data_model)
            {
                return new BroadcastSignedDay().UpdateFromDataModel(data_model);
            }

            BROADCAST_SIGNED_DAYS IModelConverter<BROADCAST_SIGNED_DAYS, BroadcastSignedDay>.GetDataModel(BroadcastSignedDay model)
            {
                return new BROADCAST_SIGNED_DAYS().UpdateFromModel(model);
            }

            /// <summary>
            /// Copies the three mapped fields as they are; unlike UpdateFromModel, it keeps the
            /// time part of Date here.
            /// </summary>
            BroadcastSignedDay IModelConverter<BROADCAST_SIGNED_DAYS, BroadcastSignedDay>.UpdateModel(BroadcastSignedDay model, BroadcastSignedDay another_model)
            {
                model.Id = another_model.Id;
                model.NetworkId = another_model.NetworkId;
                model.Date = another_model.Date;                
                return model;
            }

            /// <summary>
            /// Unlike the broadcast converter, this mapping sets no model state; only ToModel does
            /// so, after caching.
            /// </summary>
            BroadcastSignedDay IModelConverter<BROADCAST_SIGNED_DAYS, BroadcastSignedDay>.UpdateFromDataModel(BroadcastSignedDay model, BROADCAST_SIGNED_DAYS data_model)
            {
                model.Id = data_model.id;
                // A row with a null network_id yields NetworkId 0, and writing that model back
                // stores 0 rather than null, so the null does not survive a round trip.
                model.NetworkId = data_model.network_id ?? 0;
                model.Date = data_model.date;
                return model;        
            }

            BROADCAST_SIGNED_DAYS IModelConverter<BROADCAST_SIGNED_DAYS, BroadcastSignedDay>.UpdateFromModel(BROADCAST_SIGNED_DAYS data_model, BroadcastSignedDay model)
            {
                data_model.id = model.Id;
                data_model.network_id = model.NetworkId;
                // Only the calendar day is stored: a model Date of some day at 14:30 is written as
                // that day at 00:00.
                data_model.date = model.Date.Date;
                return data_model;
            }

            public BroadcastSignedDay ToModel(BROADCAST_SIGNED_DAYS data_model, IModelCache cache)
            {
                // The cache receives the freshly built model along with UpdateModel as its copy
                // step, and the instance it returns is the one marked as loaded.
                var model = cache.AddOrUpdate(data_model.GetModel(), BroadcastSignedDayExtensions.UpdateModel);
                model.SetModelState(ModelStateEnum.Load, true);
                return model;
            }

            public IEnumerable<BroadcastSignedDay> ToModels(IEnumerable<BROADCAST_SIGNED_DAYS> data_models, IModelCache cache)
            {
                // ToList forces the conversion at call time, so each row is merged into the cache
                // exactly once, even if the caller never enumerates the result, and enumerating it
                // again does not repeat the merge.
                return data_models.Select(x=> x.ToModel(cache)).ToList();
            }
        }

        /// <summary>
        /// Static and shared; the creation methods in Converter reach it again through the
        /// extension methods.
        /// </summary>
        private static readonly IModelConverter<BROADCAST_SIGNED_DAYS, BroadcastSignedDay> _converter = new Converter();

        /// <summary> Преобразование модели данных entityframework в модель </summary>
        public static BroadcastSignedDay GetModel(this BROADCAST_SIGNED_DAYS entity)
        {
            return _converter.GetModel(entity);
        }

        /// <summary> Преобразование модели в модель даннных entityframework  </summary>
        public static BROADCAST_SIGNED_DAYS GetDataModel(this BroadcastSignedDay model)
        {
            return _converter.GetDataModel(model);
        }

        /// <summary> Обновление модели </summary>
        public static BroadcastSignedDay UpdateModel(this BroadcastSignedDay model, BroadcastSignedDay another_model)
        {
            return _converter.UpdateModel(model, another_model);
        }

        /// <summary> Обновление модели из модели данных entityframework </summary>
        public static BroadcastSignedDay UpdateFromDataModel(this BroadcastSignedDay model, BROADCAST_SIGNED_DAYS entity)
        {
            return _converter.UpdateFromDataModel(model, entity);
        }

        /// <summary> Обновление модели данных entityframework из модели </summary>
        public static BROADCAST_SIGNED_DAYS UpdateFromModel(this BROADCAST_SIGNED_DAYS entity, BroadcastSignedDay model)
        {
            return _converter.UpdateFromModel(entity, model);
        }

        /// <summary> Преобразование из модели данных entityframework в модель с добавлением в кеш </summary>
        public static BroadcastSignedDay ToModel(this BROADCAST_SIGNED_DAYS data_model, IModelCache cache)
        {
            return _converter.ToModel(data_model, cache);
        }

        /// <summary> Преобразование коллекции моделей данных entityframework в коллекцию моделей </summary>
        public static IEnumerable<BroadcastSignedDay> ToModels(this IEnumerable<BROADCAST_SIGNED_DAYS> data_models, IModelCache cache)
        {
            return _converter.ToModels(data_models, cache);
        }
    }
}
