/*
 * Converts broadcasts between the Entity Framework row type BROADCASTS and the Broadcast model,
 * and marks deleted broadcasts for a soft delete. Every public extension method forwards to one
 * private Converter instance held in a static field. Converter's own creation methods call back
 * into these extensions, so each conversion passes through that instance twice. ToModel passes
 * each fresh model, together with UpdateModel as the copy step, to an IModelCache and then flags
 * the model the cache returns as loaded.
 */
using BroadcastBL.DataModel.Caches;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.Model.Models;
using CommonUtils.ModelProviders;
using D23API.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BroadcastBL.DataModel.ModelExtensions
{
    /// <summary> Методы расширения для трасляций </summary>
    public static class BroadcastExtensions
    {
        /// <summary>
        /// The five copy methods implement the interface explicitly, so they can be reached only
        /// through the interface-typed _converter field; ToModel and ToModels are ordinary public
        /// members.
        /// </summary>
        class Converter : IModelConverter<BROADCASTS, Broadcast>
        {

            Broadcast IModelConverter<BROADCASTS, Broadcast>.GetModel(BROADCASTS data_model)
            {
                return new Broadcast().UpdateFromDataModel(data_model);
            }

            BROADCASTS IModelConverter<BROADCASTS, Broadcast>.GetDataModel(Broadcast model)
            {
                return new BROADCASTS().UpdateFromModel(model);
            }

            /// <summary>
            /// Copies the same seven fields as the data-model mappings but leaves the target's
            /// model state unchanged.
            /// </summary>
            Broadcast IModelConverter<BROADCASTS, Broadcast>.UpdateModel(Broadcast model, Broadcast another_model)
            {
                model.Id = another_model.Id;
                model.NetworkId = another_model.NetworkId;
                model.Deleted = another_model.Deleted;
                model.Name = another_model.Name;
                model.Description = another_model.Description;
                model.Color = another_model.Color;
                model.DurationDefault = another_model.DurationDefault;               
                return model;
            }

            /// <summary>
            /// Maps each column to its model property, with color_rgb going to Color and duration
            /// to DurationDefault, then sets the Load state with false as the second argument;
            /// ToModel sets Load again with true after caching.
            /// </summary>
            Broadcast IModelConverter<BROADCASTS, Broadcast>.UpdateFromDataModel(Broadcast model, BROADCASTS data_model)
            {
                model.Id = data_model.id;
                model.NetworkId = data_model.network_id;
                model.Deleted = data_model.deleted;
                model.Name = data_model.name;
                model.Description = data_model.description;
                model.Color = data_model.color_rgb;
                model.DurationDefault = data_model.duration;              
                model.SetModelState(ModelStateEnum.Load, false);
                return model;
            }

            /// <summary>
            /// This is the inverse of the mapping above, column for column, and it never reads or
            /// writes the model state.
            /// </summary>
            BROADCASTS IModelConverter<BROADCASTS, Broadcast>.UpdateFromModel(BROADCASTS data_model, Broadcast model)
            {
                data_model.id = model.Id;
                data_model.network_id = model.NetworkId;
                data_model.deleted = model.Deleted;
                data_model.name = model.Name;
                data_model.description = model.Description;
                data_model.color_rgb = model.Color;
                data_model.duration = model.DurationDefault;
                return data_model;
            }

            public Broadcast ToModel(BROADCASTS data_model, IModelCache cache)
            {
                // The model is built from the row first; the instance the cache returns is the one
                // callers must use, and only that instance gets the Load state.
                var model = cache.AddOrUpdate(data_model.GetModel(), BroadcastExtensions.UpdateModel);
                model.SetModelState(ModelStateEnum.Load, true);
                return model;
            }

            public IEnumerable<Broadcast> ToModels(IEnumerable<BROADCASTS> data_models, IModelCache cache)
            {
                // Select is deferred: nothing is converted or cached until the result is
                // enumerated, and enumerating it twice runs ToModel on every row again.
                return data_models.Select(x => x.ToModel(cache));                
            }
        }

        /// <summary>
        /// Created during static initialization, before any extension method below can run, and
        /// shared by all callers; Converter holds no fields of its own.
        /// </summary>
        private static readonly IModelConverter<BROADCASTS, Broadcast> _converter = new Converter();

        /// <summary> Преобразование модели данных entityframework в модель </summary>
        public static Broadcast GetModel(this BROADCASTS entity)
        {
            return _converter.GetModel(entity);
        }

        /// <summary> Преобразование модели в модель даннных entityframework  </summary>
        public static BROADCASTS GetDataModel(this Broadcast model)
        {
            return _converter.GetDataModel(model);
        }

        /// <summary> Обновление модели </summary>
        public static Broadcast UpdateModel(this Broadcast model, Broadcast another_model)
        {
            return _converter.UpdateModel(model, another_model);
        }

        /// <summary> Обновление модели из модели данных entityframework </summary>
        public static Broadcast UpdateFromDataModel(this Broadcast model, BROADCASTS entity)
        {
            return _converter.UpdateFromDataModel(model, entity);
        }

        /// <summary> Обновление модели данных entityframework из модели </summary>
        public static BROADCASTS UpdateFromModel(this BROADCASTS entity, Broadcast model)
        {
            return _converter.UpdateFromModel(entity, model);
        }

        /// <summary> Преобразование из модели данных entityframework в модель с добавлением в кеш </summary>
        public static Broadcast ToModel(this BROADCASTS data_model, IModelCache cache)
        {
            return _converter.ToModel(data_model, cache);
        }

        /// <summary> Преобразование коллекции моделей данных entityframework в коллекцию моделей </summary>
        public static IEnumerable<Broadcast> ToModel(this IEnumerable<BROADCASTS> data_models, IModelCache cache)
        {
            return _converter.ToModels(data_models, cache);
        }

        /// <summary>
        /// A broadcast is deleted softly: one marked Deleted is saved as an update that sets its
        /// deleted flag, so the row stays for the templates and releases that name it.
        /// </summary>
        public static Broadcast UpdateSoftDeleted(this Broadcast model)
        {
            // Any state other than Deleted returns the model as it is, so callers may apply this
            // to a whole batch before saving.
            if (model.ModelState != ModelStateEnum.Deleted)
                return model;
            model.Deleted = 1;
            model.SetModelState(ModelStateEnum.Updated, true);
            return model;
        }
    }
}
