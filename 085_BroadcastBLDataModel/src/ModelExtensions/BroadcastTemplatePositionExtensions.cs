/*
 * Converts between BROADCAST_TEMPLATES rows and BroadcastTemplatePosition models through a private
 * Converter held in a static field, mostly by way of forwarding extension methods. A row becomes a
 * model with GetModel. ToModel then passes it through the model cache with UpdateModel as the
 * merge step, attaches the broadcast when the row included it, and marks the result InSync. The
 * template row stores no network id, so the model takes it from the loaded broadcast, and this
 * shapes how UpdateModel merges.
 */
using BroadcastBL.DataModel.Caches;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.Model.Models.Positions;
using System.Collections.Generic;
using System.Linq;

namespace BroadcastBL.DataModel.ModelExtensions
{
    public static class BroadcastTemplatePositionExtensions
    {
        static readonly IModelConverter<BROADCAST_TEMPLATES, BroadcastTemplatePosition> _converter = new Converter();

        private class Converter : IModelConverter<BROADCAST_TEMPLATES, BroadcastTemplatePosition>
        {
            BroadcastTemplatePosition IModelConverter<BROADCAST_TEMPLATES, BroadcastTemplatePosition>.GetModel(BROADCAST_TEMPLATES data_model)
            {
                // Broadcast is left unset here, and NetworkId gets a real value only if BROADCASTS
                // was loaded with the row.
                return new BroadcastTemplatePosition().UpdateFromDataModel(data_model);
            }

            BROADCAST_TEMPLATES IModelConverter<BROADCAST_TEMPLATES, BroadcastTemplatePosition>.GetDataModel(BroadcastTemplatePosition model)
            {
                // NetworkId has no column on the row, so it is not written back; the new row's
                // BROADCASTS stays null.
                return new BROADCAST_TEMPLATES().UpdateFromModel(model);
            }

            /// <summary>
            /// Used by the cache to refresh an existing instance in place; copies Broadcast and
            /// NetworkId as well, unless the other model has no broadcast and the broadcast id is
            /// the same.
            /// </summary>
            BroadcastTemplatePosition IModelConverter<BROADCAST_TEMPLATES, BroadcastTemplatePosition>.UpdateModel(BroadcastTemplatePosition model, BroadcastTemplatePosition another_model)
            {
                model.Id = another_model.Id;
                // NetworkId sits inside this branch because a model built from a row without
                // BROADCASTS carries the default network id. Example: a cached model with
                // Broadcast.Id 5 and NetworkId 3 meets an incoming model with BroadcastId 5, no
                // Broadcast and the default NetworkId; it keeps 3 and the cached broadcast.
                if (another_model.Broadcast != null || model.Broadcast?.Id != another_model.BroadcastId)
                {
                    model.NetworkId = another_model.NetworkId;
                    model.Broadcast = another_model.Broadcast;
                }
                // BroadcastId is copied after the check, because the check compares the cached
                // Broadcast with the incoming id.
                model.BroadcastId = another_model.BroadcastId;
                model.StartDate = another_model.StartDate;
                model.EndDate = another_model.EndDate;
                model.TimeStart = another_model.TimeStart;
                model.Duration = another_model.Duration;
                model.WeekDay = another_model.WeekDay;
                model.Week = another_model.Week;
                model.MonthNum = another_model.MonthNum;
                model.MonthDay = another_model.MonthDay;

                return model;
            }

            BroadcastTemplatePosition IModelConverter<BROADCAST_TEMPLATES, BroadcastTemplatePosition>.UpdateFromDataModel(BroadcastTemplatePosition model, BROADCAST_TEMPLATES data_model)
            {
                model.Id = data_model.id;
                model.BroadcastId = data_model.broadcasts_id;
                // This falls back to the default value both when BROADCASTS was not loaded and
                // when the broadcast's network_id is null.
                model.NetworkId = data_model.BROADCASTS?.network_id ?? default;
                model.StartDate = data_model.start_date;
                model.EndDate = data_model.end_date;
                model.TimeStart = data_model.start_time;
                model.Duration = data_model.duration;
                model.WeekDay = data_model.week_day;
                model.Week = data_model.week;
                model.MonthNum = data_model.month_num;
                model.MonthDay = data_model.month_day;

                return model;
            }

            BROADCAST_TEMPLATES IModelConverter<BROADCAST_TEMPLATES, BroadcastTemplatePosition>.UpdateFromModel(BROADCAST_TEMPLATES data_model, BroadcastTemplatePosition model)
            {
                data_model.id = model.Id;
                data_model.broadcasts_id = model.BroadcastId;
                data_model.start_date = model.StartDate;
                data_model.end_date = model.EndDate;
                // start_time is a plain TimeSpan with no date joined to it, unlike a release's
                // start_datetime.
                data_model.start_time = model.TimeStart;
                data_model.duration = model.Duration;
                data_model.week_day = model.WeekDay;
                data_model.week = model.Week;
                data_model.month_num = model.MonthNum;
                data_model.month_day = model.MonthDay;

                return data_model;
            }

            public BroadcastTemplatePosition ToModel(BROADCAST_TEMPLATES data_model, IModelCache cache)
            {
                // The cache returns the instance to complete, which can be one already held and
                // refreshed through UpdateModel rather than the fresh model.
                var result = cache.AddOrUpdate(data_model.GetModel(), BroadcastTemplatePositionExtensions.UpdateModel);

                if (data_model.BROADCASTS != null)
                {
                    // Assigning Broadcast here does not refresh NetworkId; that value came from
                    // GetModel, which read it from the same BROADCASTS.
                    result.Broadcast = data_model.BROADCASTS.ToModel(cache);
                }

                result.SetModelState(D23API.Base.ModelStateEnum.InSync);

                return result;
            }

            public IEnumerable<BroadcastTemplatePosition> ToModels(IEnumerable<BROADCAST_TEMPLATES> data_models, IModelCache cache)
            {
                // ToList converts every row at once, calling the cache once per row, so the result
                // can be enumerated again without converting again.
                return data_models.Select(x => x.ToModel(cache)).ToList();
            }
        }

        public static BroadcastTemplatePosition GetModel(this BROADCAST_TEMPLATES entity)
        {
            return _converter.GetModel(entity);
        }

        public static BROADCAST_TEMPLATES GetDataModel(this BroadcastTemplatePosition model)
        {
            return _converter.GetDataModel(model);
        }

        public static BroadcastTemplatePosition UpdateModel(this BroadcastTemplatePosition model, BroadcastTemplatePosition another_model)
        {
            // Both ToModel methods pass this method to cache.AddOrUpdate as the merge function.
            return _converter.UpdateModel(model, another_model);
        }

        public static BroadcastTemplatePosition UpdateFromDataModel(this BroadcastTemplatePosition model, BROADCAST_TEMPLATES entity)
        {
            return _converter.UpdateFromDataModel(model, entity);
        }

        public static BROADCAST_TEMPLATES UpdateFromModel(this BROADCAST_TEMPLATES entity, BroadcastTemplatePosition model)
        {
            return _converter.UpdateFromModel(entity, model);
        }

        /// <summary>
        /// This repeats the steps of Converter.ToModel instead of forwarding to it, so a change to
        /// one ToModel needs the same change in the other.
        /// </summary>
        public static BroadcastTemplatePosition ToModel(this BROADCAST_TEMPLATES data_model, IModelCache cache)
        {
            var result = cache.AddOrUpdate(data_model.GetModel(), UpdateModel);

            if (data_model.BROADCASTS != null)
            {
                result.Broadcast = data_model.BROADCASTS.ToModel(cache);
            }

            result.SetModelState(D23API.Base.ModelStateEnum.InSync);

            return result;
        }

        public static IEnumerable<BroadcastTemplatePosition> ToModels(this IEnumerable<BROADCAST_TEMPLATES> data_models, IModelCache cache)
        {
            return _converter.ToModels(data_models, cache);
        }
    }
}
