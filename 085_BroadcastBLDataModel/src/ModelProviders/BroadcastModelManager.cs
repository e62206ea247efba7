/*
 * Reads and writes broadcast data: networks, broadcasts, template positions, release positions and
 * signed days. Each public method creates its own database context from the factory and disposes
 * it before returning. Every call catches any exception, logs it and returns null or false, so
 * callers cannot tell a failure from a missing row. Rows become models through ToModel/ToModels,
 * and those share one model cache. The Update methods build a change set, attach each data model
 * with the state its model reports and save once. Then they copy keys back to the models and mark
 * them Unchanged. SignDay and UnsignDay change a day and then re-read it through GetBroadcastDays.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using D23API.Base;
using D23API.Broadcasts.Models;
using BroadcastBL.DataModel.Caches;
using CommonUtils.ModelProviders;
using BroadcastBL.DataModel.Contexts;
using BroadcastBL.DataModel.ModelExtensions;
using BroadcastBL.DataModel.ModelProviders.Helpers;
using BroadcastBL.DataModel.Support;
using BroadcastBL.Model;
using BroadcastBL.Model.Managers;
using BroadcastBL.Model.Models.Days;
using BroadcastBL.Model.Models.Positions;
using CommonUtils.Log.Helpers;

namespace BroadcastBL.DataModel.ModelProviders
{
    /// <summary>
    /// Класс отвечает за работу с данными инфоканалов
    /// </summary>
    public class BroadcastModelManager : IBroadcastModelManager
    {
        #region Fields

        /// <summary>
        /// Invoked once per public call, and the using block disposes that context, so no tracked
        /// entities carry over from one call to the next.
        /// </summary>
        private readonly Func<BroadcastDbEntities> _contextFactory;
        /// <summary>
        /// The same cache is passed to the row-to-model conversions and the day and position
        /// helpers. UpdateReleasePositions writes into it, UnsignDay evicts entries and ClearCache
        /// empties it.
        /// </summary>
        private readonly IModelCache _cache;

        #endregion


        #region Init

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="context_factory">Фабрика контекста базы</param>
        /// <param name="cache">Кэш</param>
        public BroadcastModelManager(Func<BroadcastDbEntities> context_factory, IModelCache cache)
        {
            // Both dependencies are checked here, so the per-call null check below only guards
            // against a factory that returns null.
            _contextFactory = context_factory ?? throw new ArgumentNullException(nameof(context_factory));
            _cache = cache ?? throw new ArgumentNullException(nameof(cache));
        }

        #endregion


        #region IBroadcasLayer

        /// <summary>
        /// Получить все сети
        /// </summary>
        /// <returns>Идентификаторы и наименования всех сете</returns>
        public Dictionary<int, string> GetNetworks()
        {
            try
            {
                using (var context = _contextFactory())
                {
                    // The throw is inside the try, so a null context is logged and the method
                    // returns null like any other failure.
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    // Loads every network row into memory, then keys the result by id.
                    // ToDictionary throws on a repeated key, and that exception is caught and
                    // turns into a null result.
                    var query = context.NETWORKS.ToList();
                    return query.ToDictionary(x => x.id, y => y.name);
                }
            }
            catch (Exception ex)
            {
                AppModel.DebugLog?.Error("GetNetworks failed", ExceptionExpander.Expand(ex));
            }

            // Null means the read failed. An empty table gives an empty dictionary instead.
            return null;
        }

        /// <summary>
        /// Получить информационный канал
        /// </summary>
        /// <param name="broadcast_id">Идентификатор инфоканала</param>
        /// <returns>Инфоканал</returns>
        public IBroadcast GetBroadcast(int broadcast_id)
        {
            try
            {
                using (var context = _contextFactory())
                {
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    // The rows are only converted to models and never saved through this context,
                    // so change tracking is skipped.
                    var query = context.BROADCASTS.AsNoTracking();

                    // An unknown id yields null through the null-conditional call, which is the
                    // same value returned on failure.
                    var result = query.FirstOrDefault(x => x.id == broadcast_id)
                        ?.ToModel(_cache);

                    return result;
                }
            }
            catch (Exception ex)
            {
                AppModel.DebugLog?.Error("GetBroadcast failed", ExceptionExpander.Expand(ex));
            }

            return null;
        }

        /// <summary>
        /// Получить перечень инфоканалов сети
        /// </summary>
        /// <param name="network_id">Идентификатор сети</param>
        /// <returns>Перечень инфоканалов</returns>
        public IEnumerable<IBroadcast> GetBroadcasts(int? network_id, bool include_deleted)
        {
            try
            {
                using (var context = _contextFactory())
                {
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    List<Model.Models.Broadcast> result;

                    // With a network given, shared broadcasts (network_id null) are returned
                    // together with that network's own. For network 5, rows with network_id 5 or
                    // null come back, and rows of network 7 do not. Without a network, only shared
                    // broadcasts come back.
                    if (network_id != null)
                    {
                        // include_deleted true turns off the deleted filter, otherwise only
                        // deleted == 0 passes. The filter runs in SQL, and ToList materialises the
                        // rows before ToModel runs in memory.
                        result = context.BROADCASTS.AsNoTracking()
                            .Where(x => (include_deleted || x.deleted == 0)
                                && (x.network_id == null || x.network_id == network_id)).ToList()
                            .ToModel(_cache).ToList();
                    }
                    else
                    {
                        result = context.BROADCASTS.AsNoTracking()
                            .Where(x => (include_deleted || x.deleted == 0) && x.network_id == null).ToList()
                            .ToModel(_cache).ToList();
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                AppModel.DebugLog?.Error("GetBroadcasts failed", ExceptionExpander.Expand(ex));
            }

            return null;
        }

        /// <summary>
        /// Обновить информационные каналы
        /// </summary>
        /// <param name="broadcasts">Перечень инфоканалов</param>
        /// <returns>True-Успешно, False-Провал</returns>
        public bool UpdateBroadcasts(ICollection<IBroadcast> broadcasts)
        {
            try
            {
                // ReSharper disable once SuspiciousTypeConversion.Global
                var change_set = broadcasts.Distinct().OfType<Model.Models.Broadcast>()
                    .Select(x => x.UpdateSoftDeleted()).Select(x => new
                    {
                        Model = x,
                        DataModel = x.GetDataModel()
                    }).ToList();

                using (var context = _contextFactory())
                {
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    // Each data model is attached with the EntityState its model reports.
                    // SaveChanges then issues an insert, update or delete per row according to
                    // that state.
                    foreach (var row in change_set)
                        context.Entry(row.DataModel).State = row.Model.GetEntityState();

                    // A single SaveChanges for the whole set, so the rows go to the database in
                    // one call.
                    context.SaveChanges();
                }

                // Runs only after SaveChanges succeeded. For added rows the database-generated key
                // now sits on the data model and is copied to the model. If saving threw, the
                // models keep their old ids and states.
                foreach (var row in change_set)
                {
                    row.Model.Id = row.DataModel.id;
                    row.Model.SetModelState(ModelStateEnum.Unchanged);
                }

                return true;
            }
            catch (Exception ex)
            {
                AppModel.DebugLog?.Error("UpdateBroadcasts failed", ExceptionExpander.Expand(ex));
            }

            return false;
        }

        /// <summary>
        /// Проверить, если сообщение уже используется в плейлистах
        /// </summary>
        /// <param name="broadcast_id">Идентификатор сообщения</param>
        /// <returns></returns>
        public bool CheckBroadcastIsUsing(int broadcast_id)
        {
            try
            {
                using (var context = _contextFactory())
                {
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    // 1. Проверить есть ли привязки к плейлистам
                    if (context.PLAY_BLOCKS.Any(x => x.broadcast_id == broadcast_id))
                        return true;

                    // 2. Проверить есть ли привязки к шаблонам инфоэфира
                    if (context.BROADCAST_TEMPLATES.Any(x => x.broadcasts_id == broadcast_id))
                        return true;

                    // 3. Прорверить есть ли привязки к выпускам
                    return context.BROADCAST_RELEASES.Any(x => x.broadcasts_id == broadcast_id);
                }
            }
            catch (Exception ex)
            {
                AppModel.DebugLog?.Error("CheckBroadcastIsUsing failed", ExceptionExpander.Expand(ex));
            }

            // A database error also lands here, so a failure reads as "not used". Steps 1 to 3
            // stop at the first table that references the broadcast.
            return false;
        }

        /// <summary>
        /// Обновить позции
        /// </summary>
        /// <param name="releases">Перечень поизций</param>
        /// <returns>True - успешно, False - провал</returns>
        public bool UpdateReleasePositions(IEnumerable<BroadcastReleasePosition> releases)
        {
            try
            {
                // Unlike UpdateBroadcasts there is no type filter here. Every distinct position is
                // converted and saved.
                var change_set = releases
                    .Distinct().Select(x => new
                    {
                        Model = x,
                        DataModel = x.GetDataModel()
                    }).ToList();

                using (var context = _contextFactory())
                {
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    foreach (var row in change_set)
                        context.Entry(row.DataModel).State = row.Model.GetEntityState();

                    context.SaveChanges();
                }

                foreach (var row in change_set)
                {
                    row.Model.Id = row.DataModel.id;
                    row.Model.SetModelState(ModelStateEnum.Unchanged);
                    // Done after the id and state are reset, so the cached copy carries the new
                    // key. UpdateModel is handed to the cache for the case where the entry already
                    // exists.
                    _cache.AddOrUpdate(row.Model, BroadcastReleasePositionExtensions.UpdateModel);
                }

                return true;
            }
            catch (Exception ex)
            {
                AppModel.DebugLog?.Error("UpdateReleasePositions failed", ExceptionExpander.Expand(ex));
            }

            return false;
        }

        /// <summary>
        /// Рузультат сетки инфоэфира
        /// </summary>
        /// <param name="network_id"></param>
        /// <param name="start_date">Дата начала сетки</param>
        /// <param name="day_count">Количество дней, которые нужно вернуть сервисом</param>
        /// <returns>Перечень дней со списком выпусков в каждом</returns>
        public IEnumerable<IBroadcastDay> GetBroadcastDays(int network_id, DateTime start_date, int day_count)
        {
            var start_day = start_date.Date;
            // The range spans day_count days counted from midnight of start_date. Starting on day
            // D with day_count 3 gives D to D+2. With day_count 0 or negative the end equals the
            // start, and the loop below runs zero times and returns an empty list.
            var end_day = start_date.Date + TimeSpan.FromDays(Math.Max(day_count - 1, 0));

            try
            {
                using (var context = _contextFactory())
                {
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    // Called once for the whole range before the per-day loop. The same open
                    // context is then passed to every BuildBroadcastDay call.
                    BroadcastDayHelper.PrepareContextCache(context, network_id, start_day, end_day);

                    var result = new List<IBroadcastDay>();

                    for (var index = 0; index < day_count; index++)
                    {
                        // Day index 0 is start_day itself, so day_count days are built in date
                        // order.
                        var day_to_build = start_day + TimeSpan.FromDays(index);

                        // Загружаем, построенный день с выпусками
                        var day = BroadcastDayHelper.BuildBroadcastDay(context, _cache, network_id, day_to_build);
                        result.Add(day);
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                AppModel.DebugLog?.Error("GetBroadcastDays failed", ExceptionExpander.Expand(ex));
            }

            return null;
        }

        /// <summary>
        /// Подписать день
        /// </summary>
        /// <param name="unsigned_day">Неподписанный день</param>
        /// <returns>Результат сетки инфоэфира после подписывания дня</returns>
        public IBroadcastDay SignDay(BroadcastUnsignedDay unsigned_day)
        {
            try
            {
                // Only the calendar date is kept, so the lookup and the stored signed-day row
                // ignore the time of day.
                var date = unsigned_day.Date.Date;

                using (var context = _contextFactory())
                {
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    // 1. Проверяем, ести ли уже этот день
                    var signed_day = context.BROADCAST_SIGNED_DAYS.AsNoTracking().FirstOrDefault(x => x.date == date
                        && x.network_id == unsigned_day.NetworkId);
                    // A day already signed for this network makes the whole call fail: the
                    // exception is logged, null is returned and nothing is saved, because
                    // SaveChanges is never reached.
                    if (signed_day != null)
                        throw new Exception("BROADCAST_SIGNED_DAYS already exits");

                    // 2. Добавляем новый подписанный день
                    context.BROADCAST_SIGNED_DAYS.Add(new BROADCAST_SIGNED_DAYS
                    {
                        network_id = unsigned_day.NetworkId,
                        date = date
                    });

                    // 3. Добавляем порции из шаблонов
                    var template_list = unsigned_day.Positions.OfType<BroadcastTemplatePosition>().Distinct()
                        .Select(x => x.CreateReleaseDataModel(unsigned_day.NetworkId, date, true));

                    // The Select is lazy and is enumerated by AddRange. The template-derived rows
                    // carry the network, the date and the flag true, and they are saved together
                    // with the signed-day row at SaveChanges.
                    context.BROADCAST_RELEASES.AddRange(template_list);

                    // 4. Добавляем порции из блоков
                    var block_list = unsigned_day.Positions.OfType<BroadcastBlockPosition>().Distinct()
                        .Select(x => x.CreateReleaseDataModel(true));

                    // Block positions produce their release rows in the same way, and all three
                    // inserts go to the database in the one SaveChanges below.
                    context.BROADCAST_RELEASES.AddRange(block_list);

                    context.SaveChanges();
                }

                // The day is re-read through GetBroadcastDays with a fresh context. If that read
                // fails, null is returned even though the signing was already saved.
                return GetBroadcastDays(unsigned_day.NetworkId, date, 1)?.FirstOrDefault();
            }
            catch (Exception ex)
            {
                AppModel.DebugLog?.Error("SignDay failed", ExceptionExpander.Expand(ex));
            }

            return null;
        }

        /// <summary>
        /// Отменить подписывание дня
        /// </summary>
        /// <param name="network_id"></param>
        /// <param name="date">Дата дня</param>
        /// <returns>Результат сетки инфоэфира после отмены подписывания дня</returns>
        public IBroadcastDay UnsignDay(int network_id, DateTime date)
        {
            try
            {
                // The time part is dropped, so comparisons with TruncateTime in SQL match the
                // whole calendar day.
                var target_date = date.Date;

                using (var context = _contextFactory())
                {
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    // 1. Удаляем отметку о подписи
                    context.BROADCAST_SIGNED_DAYS.RemoveRange(context.BROADCAST_SIGNED_DAYS.Where(x
                        => x.network_id == network_id && DbFunctions.TruncateTime(x.date) == target_date));

                    // 2. Оставляем только порции из блоков
                    BroadcastDayHelper.PrepareContextCache(context, network_id, date, date);

                    // TruncateTime lets SQL match releases at any time of the target day. The
                    // from_template flag selects the rows that SignDay created from template
                    // positions. These entities are tracked, which lets Remove below delete them.
                    var template_releases = context.BROADCAST_RELEASES.Where(x
                        => x.network_id == network_id
                        && DbFunctions.TruncateTime(x.start_datetime) == target_date
                        && x.from_template).ToList();

                    // Only the block positions of the rebuilt unsigned day are used. They decide
                    // which template-derived releases are deleted.
                    var block_position = BroadcastDayHelper.BuildUnsignedBroadcastDay(context, _cache,
                        network_id, date, false).Positions;

                    foreach (var release in template_releases)
                    {
                        // A release matches a block position only on the same day, start time and
                        // duration. A release at 10:00 lasting 5 minutes is matched only by a
                        // block position starting at 10:00 for 5 minutes. Releases with no match
                        // are left in place.
                        if (block_position.FirstOrDefault(x
                            => x.Date == release.start_datetime.Date
                            && x.TimeStart == release.start_datetime.TimeOfDay
                            && x.Duration == release.duration) != null)
                        {

                            // A matched release that carries edited description or theme text
                            // stays in the database. Only matched releases without either text are
                            // deleted.
                            if (!string.IsNullOrEmpty(release.description_text)
                                || !string.IsNullOrEmpty(release.theme_text))
                            {
                                // просто перемещаем редактирование из шаблона в плейлис
                                // оставляем его, как редактирование для плейлиса
                            }
                            else
                            {
                                // The release was loaded by this context, so Remove marks it
                                // Deleted and the delete runs at SaveChanges.
                                context.BROADCAST_RELEASES.Remove(release);
                            }
                        }
                    }

                    // The signed-day removal and the release deletions are committed by this one
                    // call.
                    context.SaveChanges();
                }

                // 3. Сбрасываем кэш
                _cache.RemoveWhere<BroadcastSignedDay>(x => x.Date.Date == date.Date);
                // Eviction runs only after the save succeeded. It matches on the date alone, so
                // cached signed days and release positions of every network on that date are
                // dropped, and the next read reloads them.
                _cache.RemoveWhere<BroadcastReleasePosition>(x => x.Date.Date == date.Date);

                // 4. Возвращаем обновлённый день
                return GetBroadcastDays(network_id, date.Date, 1)?.FirstOrDefault();
            }
            catch (Exception ex)
            {
                AppModel.DebugLog?.Error("UnsignDay failed", ExceptionExpander.Expand(ex));
            }

            return null;
        }

        /// <summary>
        /// Получить позиции в шаблоне для сети
        /// </summary>
        /// <param name="network_id"></param>
        /// <returns>Перечень положений в шаблоне для интересующей сети</returns>
        public IEnumerable<BroadcastTemplatePosition> GetTemplatePositions(int network_id)
        {
            try
            {
                using (var context = _contextFactory())
                {
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    // 1. Загружаем шаблон для требуемой сети
                    var query = context.BROADCAST_TEMPLATES.Include(x => x.BROADCASTS);
                    // Include fills the BROADCASTS navigation of each template in the same query.
                    // Templates are kept when their broadcast is not deleted and belongs to this
                    // network or to no network.
                    var template = query.Where(x => x.BROADCASTS.deleted == 0
                                                    && (x.BROADCASTS.network_id == network_id || x.BROADCASTS.network_id == null))
                        .ToList()
                        .ToModels(_cache).ToList();

                    // A list is built here, so the models do not depend on the context after
                    // disposal.
                    return template;
                }
            }
            catch (Exception ex)
            {
                AppModel.DebugLog?.Error("GetTemplatePositions failed", ExceptionExpander.Expand(ex));
            }

            return null;
        }

        /// <summary>
        /// Обновить положения в шаблоне
        /// </summary>
        /// <param name="templates">Перечень положений в шаблоне</param>
        /// <returns>True - успешно, False - провал</returns>
        public bool UpdateTemplatePositions(ICollection<BroadcastTemplatePosition> templates)
        {
            try
            {
                // Every distinct template position is saved, with no type filter. Ids and states
                // are copied back after a successful save, but the cache is not updated here.
                var change_set = templates.Distinct().Select(x => new
                {
                    Model = x,
                    DataModel = x.GetDataModel()
                }).ToList();

                using (var context = _contextFactory())
                {
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    foreach (var row in change_set)
                        context.Entry(row.DataModel).State = row.Model.GetEntityState();

                    context.SaveChanges();
                }

                // Only reached if SaveChanges succeeded, so a failed save leaves the models in
                // their previous state.
                foreach (var row in change_set)
                {
                    row.Model.Id = row.DataModel.id;
                    row.Model.SetModelState(ModelStateEnum.Unchanged);
                }

                return true;
            }
            catch (Exception ex)
            {
                AppModel.DebugLog?.Error("UpdateTemplatePositions failed", ExceptionExpander.Expand(ex));
            }

            return false;
        }

        /// <summary>
        /// Получить перечень позиций для инфоканала на определённые дни
        /// </summary>
        /// <param name="broadcast"></param>
        /// <param name="network_id"></param>
        /// <param name="start_date"></param>
        /// <param name="day_count"></param>
        /// <returns></returns>
        public List<IBroadcastPosition> GetBroadcastPositions(int network_id, IBroadcast broadcast, DateTime start_date, int day_count)
        {
            var start_day = start_date.Date;
            // The same range rule as GetBroadcastDays applies: day_count 3 covers the start day
            // plus two more, and zero or less yields an empty list. A null broadcast throws on
            // broadcast.Id inside the try and yields null.
            var end_day = start_date.Date + TimeSpan.FromDays(Math.Max(day_count - 1, 0));

            try
            {
                using (var context = _contextFactory())
                {
                    if (context == null)
                        throw new NullReferenceException(nameof(context));

                    // 1. Подготавливаем кэши за период
                    BroadcastPositionHelper.PrepareContextCache(context, broadcast.Id, network_id, start_day, end_day);

                    // 2. Получаем перечни позиций для каждого дня
                    var result = new List<IBroadcastPosition>();
                    // The positions of each day are appended in date order, so the result is one
                    // flat list rather than a list per day.
                    for (var index = 0; index < day_count; index++)
                    {
                        var current_date = start_day + TimeSpan.FromDays(index);

                        var positions = BroadcastPositionHelper.GetDayPositions(context, _cache, broadcast.Id,
                            network_id, current_date);

                        result.AddRange(positions);
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                // The message differs from the other methods' log entries, but the failure still
                // yields null.
                AppModel.DebugLog?.Error("BroadcastLayer.GetBroadcastPositions() failed", ExceptionExpander.Expand(ex));
            }

            return null;
        }

        /// <summary>
        /// Очистить кэш
        /// </summary>
        public void ClearCache()
        {
            // Removes every cached model. Later reads rebuild entries through the ToModel
            // conversions and the helpers.
            _cache.Clear();
        }

        /// <summary>
        /// Происходит, если данные в менеджере менялись не локальным контекстом
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Сгенерировать событие
        /// </summary>
        public void FireDataChanged()
        {
            var ev = DataChanged;
            // Each handler is invoked asynchronously through its own BeginInvoke with an empty
            // callback. The caller is not blocked and never sees handler exceptions. Copying the
            // delegate into a local first keeps a concurrent unsubscribe from nulling it between
            // the check and the call.
            if (ev != null)
                foreach (EventHandler handler in ev.GetInvocationList())
                    handler.BeginInvoke(this, EventArgs.Empty, ar => { }, null);
        }

        #endregion
    }
}
