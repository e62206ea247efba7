/*
 * Converts between BROADCAST_RELEASES rows and BroadcastReleasePosition models through one private
 * Converter held in a static field; the public extension methods forward to it. Reading goes from
 * row to model with GetModel. ToModel then passes that fresh model through the model cache with
 * UpdateModel as the merge step, attaches the broadcast when the row carried it, and marks the
 * result InSync. Writing goes from model to row with GetDataModel or UpdateFromModel, which
 * rebuild start_datetime from Date and TimeStart. The CreateReleaseDataModel overloads build new,
 * unsaved rows from a template or block position.
 */
using BroadcastBL.DataModel.Caches;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.Model.Models.Positions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BroadcastBL.DataModel.ModelExtensions
{
    public static class BroadcastReleasePositionExtensions
    {
        /// <summary>
        /// The Converter has no fields and only copies values, so one shared instance serves every
        /// call.
        /// </summary>
        static readonly IModelConverter<BROADCAST_RELEASES, BroadcastReleasePosition> _converter = new Converter();

        private class Converter : IModelConverter<BROADCAST_RELEASES, BroadcastReleasePosition>
        {
            BroadcastReleasePosition IModelConverter<BROADCAST_RELEASES, BroadcastReleasePosition>.GetModel(BROADCAST_RELEASES data_model)
            {
                // The new model gets row fields only; Broadcast is left unset here, and ToModel
                // fills it in.
                return new BroadcastReleasePosition().UpdateFromDataModel(data_model);
            }

            BROADCAST_RELEASES IModelConverter<BROADCAST_RELEASES, BroadcastReleasePosition>.GetDataModel(BroadcastReleasePosition model)
            {
                // Fields outside the mapping, such as stamp and the navigation properties, keep
                // the new entity's defaults.
                return new BROADCAST_RELEASES().UpdateFromModel(model);
            }

            /// <summary>
            /// Copies every model field, Broadcast too unless the other model has none and the
            /// broadcast id is the same; used by the cache to refresh an existing instance in place
            /// so references held elsewhere see new values.
            /// </summary>
            BroadcastReleasePosition IModelConverter<BROADCAST_RELEASES, BroadcastReleasePosition>.UpdateModel(BroadcastReleasePosition model, BroadcastReleasePosition another_model)
            {
                model.Id = another_model.Id;
                // NetworkId is copied without condition because a release row carries its own
                // network_id, unlike a template, where the network comes from the broadcast.
                model.NetworkId = another_model.NetworkId;
                model.BroadcastId = another_model.BroadcastId;
                // Example: the cached Broadcast.Id is 5. An incoming model with BroadcastId 5 and
                // no Broadcast keeps the cached object, while one with BroadcastId 7 and no
                // Broadcast sets it to null.
                if (another_model.Broadcast != null || model.Broadcast?.Id != another_model.BroadcastId)
                {
                    model.Broadcast = another_model.Broadcast;
                }
                model.Date = another_model.Date;
                model.TimeStart = another_model.TimeStart;
                model.Duration = another_model.Duration;
                model.Theme = another_model.Theme;
                model.Description = another_model.Description;
                model.CreatedFromTemplate = another_model.CreatedFromTemplate;
                model.Deleted = another_model.Deleted;

                return model;
            }

            BroadcastReleasePosition IModelConverter<BROADCAST_RELEASES, BroadcastReleasePosition>.UpdateFromDataModel(BroadcastReleasePosition model, BROADCAST_RELEASES data_model)
            {
                model.Id = data_model.id;
                model.NetworkId = data_model.network_id;
                model.BroadcastId = data_model.broadcasts_id;
                // Example: a start_datetime at 18:30 gives a Date at midnight of that day and a
                // TimeStart of 18:30.
                model.Date = data_model.start_datetime.Date;
                model.TimeStart = data_model.start_datetime.TimeOfDay;
                model.Duration = data_model.duration;
                model.Theme = data_model.theme_text;
                model.Description = data_model.description_text;
                model.CreatedFromTemplate = data_model.from_template;
                model.Deleted = data_model.deleted;

                return model;
            }

            BROADCAST_RELEASES IModelConverter<BROADCAST_RELEASES, BroadcastReleasePosition>.UpdateFromModel(BROADCAST_RELEASES data_model, BroadcastReleasePosition model)
            {
                data_model.id = model.Id;
                data_model.network_id = model.NetworkId;
                data_model.broadcasts_id = model.BroadcastId;
                // Date.Date drops any time part of Date before TimeStart is added. A TimeStart of
                // 25:00 rolls into 01:00 of the next day, which reads back as that next day with
                // TimeStart 01:00.
                data_model.start_datetime = model.Date.Date + model.TimeStart;
                data_model.duration = model.Duration;
                data_model.theme_text = model.Theme;
                data_model.description_text = model.Description;
                data_model.from_template = model.CreatedFromTemplate;
                data_model.deleted = model.Deleted;

                return data_model;
            }

            public BroadcastReleasePosition ToModel(BROADCAST_RELEASES data_model, IModelCache cache)
            {
                // GetModel builds a fresh model with no Broadcast. The instance the cache returns,
                // not that fresh model, is the one completed and returned, with UpdateModel passed
                // as the merge step.
                var result = cache.AddOrUpdate(data_model.GetModel(), BroadcastReleasePositionExtensions.UpdateModel);

                // With lazy loading off, BROADCASTS is null unless it was included in the query;
                // then Broadcast stays as the update from the row left it (the cached one
                // while the broadcast id is the same, else none).
                if (data_model.BROADCASTS != null)
                {
                    // The same cache is handed on to the broadcast conversion.
                    result.Broadcast = data_model.BROADCASTS.ToModel(cache);
                }

                // The state is set after Broadcast is assigned, so it is the last change made to
                // the returned instance.
                result.SetModelState(D23API.Base.ModelStateEnum.InSync);

                return result;
            }

            public IEnumerable<BroadcastReleasePosition> ToModels(IEnumerable<BROADCAST_RELEASES> data_models, IModelCache cache)
            {
                // Select is lazy: no row is converted until the result is enumerated, and every
                // enumeration converts all rows and calls the cache again. The template version
                // returns a list instead.
                return data_models.Select(x => x.ToModel(cache));
            }
        }

        public static BroadcastReleasePosition GetModel(this BROADCAST_RELEASES entity)
        {
            return _converter.GetModel(entity);
        }

        public static BROADCAST_RELEASES GetDataModel(this BroadcastReleasePosition model)
        {
            return _converter.GetDataModel(model);
        }

        /// <summary>
        /// This method is passed as the merge function to cache.AddOrUpdate in ToModel.
        /// </summary>
        public static BroadcastReleasePosition UpdateModel(this BroadcastReleasePosition model, BroadcastReleasePosition another_model)
        {
            return _converter.UpdateModel(model, another_model);
        }

        public static BroadcastReleasePosition UpdateFromDataModel(this BroadcastReleasePosition model, BROADCAST_RELEASES entity)
        {
            return _converter.UpdateFromDataModel(model, entity);
        }

        public static BROADCAST_RELEASES UpdateFromModel(this BROADCAST_RELEASES entity, BroadcastReleasePosition model)
        {
            return _converter.UpdateFromModel(entity, model);
        }

        public static BroadcastReleasePosition ToModel(this BROADCAST_RELEASES data_model, IModelCache cache)
        {
            return _converter.ToModel(data_model, cache);
        }

        public static IEnumerable<BroadcastReleasePosition> ToModels(this IEnumerable<BROADCAST_RELEASES> data_models, IModelCache cache)
        {
            return _converter.ToModels(data_models, cache);
        }

        /// <summary>
        /// Builds a new row for the given network and day from a template; start_datetime is date
        /// plus TimeStart, and date is not truncated, so any time part it carries is added to the
        /// start. id, theme_text, description_text and deleted keep their defaults (0 or null).
        /// </summary>
        public static BROADCAST_RELEASES CreateReleaseDataModel(this BroadcastTemplatePosition entity, int network_id, DateTime date, bool from_template)
        {
            var release = new BROADCAST_RELEASES()
            {
                network_id = network_id,
                broadcasts_id = entity.BroadcastId,
                start_datetime = date + entity.TimeStart,
                duration = entity.Duration,
                from_template = from_template,
            };

            return release;
        }

        /// <summary>
        /// Works like the overload above, but the network and day come from the block position
        /// itself.
        /// </summary>
        public static BROADCAST_RELEASES CreateReleaseDataModel(this BroadcastBlockPosition entity, bool from_template)
        {
            var release = new BROADCAST_RELEASES()
            {
                network_id = entity.NetworkId,
                broadcasts_id = entity.BroadcastId,
                start_datetime = entity.Date + entity.TimeStart,
                duration = entity.Duration,
                from_template = from_template,
            };

            return release;
        }
    }
}
