/*
 * Works through the loudness journal one pending item at a time and measures each block in three
 * passes: the zone before the block, the block itself, and the zone after it.
 * IterateOverJournalElements gets the next item from the provider, stores it in _processedItem and
 * calls CalculateLoudness. CalculateLoudness fills the first missing reading from the audio log,
 * lets ProcessCalcResult and CheckLoudness set the control result and error text, and saves the
 * row. When the row is no longer in progress, ProcessResult queues a mail chosen by its state.
 * _processedItem is the state these methods share, and it is reset to null after each pass of the
 * loop.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LoudnessComponent.Models;
using CommonHandlers.EmailSender;
using Solrovan;
using Solrovan.Actions;
using Solrovan.SolrovanMedia;
using Solrovan.Sys;
using LoudnessComponent.Properties;

namespace LoudnessComponent.TaskScheduler
{
    /// <summary>
    /// Операция по расчету громкости
    /// </summary>
    internal class CalculationOperation
    {
        /// <summary>
        /// May be null; ProcessResult then skips all mailing.
        /// </summary>
        private readonly IEmailSender _sender;
        private readonly LoudnessSettings _loudnessSettings;
        private readonly ISpfConfiguration _spfConfiguration;
        /// <summary>
        /// How long missing log data is still awaited after the end of a requested interval before
        /// the item is marked as failed.
        /// </summary>
        private readonly TimeSpan _thresholdLogs = TimeSpan.FromMinutes(TaskLoudnessCalculation.MINUTES_TO_WAIT_LOGS);
        /// <summary>
        /// Элемент из журнала громкости
        /// </summary>
        private Journal _processedItem;
        /// <summary>
        /// Data access used to fetch pending journal items and to save updated rows.
        /// </summary>
        private readonly Provider _provider;

        /// <summary>
        /// ctor
        /// </summary>
        public CalculationOperation(Provider provider, LoudnessSettings loudness_settings, ISpfConfiguration spf_configuration, IEmailSender sender)
        {
            _sender = sender;
            _loudnessSettings = loudness_settings;
            _spfConfiguration = spf_configuration;
            _provider = provider;
        }

        /// <summary>
        /// Итерация по журналу
        /// </summary>
        /// <param name="callback">Индикатор хода выполнения</param>
        public void IterateOverJournalElements(IProgressCallback callback)
        {
            // Starts at int.MaxValue and is replaced by the id of each item that is finished or
            // still waiting for data; it is passed to GetNotProcessedItem on every pass.
            int item_id = int.MaxValue;
            // Runs until cancellation is requested or the provider returns no item.
            while (!callback.Cancellable.IsCancelRequested)
            {
                try
                {
                    callback.Text = "Getting next item to process from journal";
                    _processedItem = _provider.GetNotProcessedItem(item_id);
                    if (_processedItem == null)
                    {
                        callback.Text = "There is no more ready records to calculate";

                        break;
                    }

                    callback.Text = "Processing item from journal";

                    // Nothing can be measured without a log path. A row that is in progress is
                    // marked with errors and saved, and the loop continues with this item's id.
                    if (string.IsNullOrEmpty(_processedItem.Streams.LogPath))
                    {
                        DebugLog.DoDbgLog(
                            "LoudnessComponents",
                            "CalculateBlockAction stop",
                            "Path to logs has not specified.",
                            EVT_LOG_TYPE.Evt_DebugWarning);

                        if (_processedItem.LoudnessJournal.ControlResult == (int)Journal.ControlState.InProgress)
                        {
                            _processedItem.LoudnessJournal.ControlResult = (int)Journal.ControlState.WithErrors;
                            _processedItem.LoudnessJournal.ErrorText = "Path to logs has not specified.";
                            _provider.UpdateJournal(_processedItem.LoudnessJournal);
                        }
                        item_id = _processedItem.Id; continue;
                    }

                    // длина и хвост будут определены сейчас тоже.
                    var calc_result = CalculateLoudness(callback);
                    // A row still in progress after this pass either lacks log data or has only
                    // some of its three readings.
                    if (_processedItem.LoudnessJournal.ControlResult == (int) Journal.ControlState.InProgress)
                    {
                        // A success with no value means the data is not there yet, so item_id
                        // moves to this item; when a reading was stored, item_id keeps its
                        // previous value for the next lookup.
                        if (calc_result.IsSuccess && !calc_result.Result.HasValue)
                        {
                            // Не хватает данных - пошли дальше
                            item_id = _processedItem.Id;
                        }
                    }
                    else
                    {
                        // Any final state (normal, warning or errors) triggers the mail
                        // notification before the loop moves on.
                        ProcessResult();

                        item_id = _processedItem.Id;
                    }

                    callback.Text = "Finishing calculating item from journal";

                }
                catch (Exception e)
                {
                    // The exception is logged, and the row is put back in progress with the
                    // exception message and saved; item_id is not changed, so the next pass uses
                    // the same lookup argument.
                    DigiException.AssertAndLog("Error while calculating loudness", e);
                    if (_processedItem != null)
                    {
                        _processedItem.LoudnessJournal.ControlResult = (int)Journal.ControlState.InProgress;
                        _processedItem.LoudnessJournal.ErrorText = e.Message;
                        
                        _provider.UpdateJournal(_processedItem.LoudnessJournal);
                    }
                }
                finally
                {
                    // Cleared in every case so that an item is not carried into the next pass.
                    _processedItem = null;
                }
            }

            // Logged once the loop ends, whether it stopped on cancellation or on running out of
            // items.
            DebugLog.DoDbgLog("LoudnessComponents", "CalculateBlockAction stop", "There is no more records to calculate.", EVT_LOG_TYPE.Evt_Debug);
        }

        /// <summary>
        /// Measures only the first reading that is still missing, in the order before, block,
        /// after, so a fresh row needs three calls to be complete; the row is saved after every
        /// call.
        /// </summary>
        private LoudnessCalcResult CalculateLoudness(IProgressCallback callback)
        {
            if (_processedItem == null)
            {
                throw new ApplicationException("_processedItem == null");
            }

            DateTime calc_start;
            DateTime calc_end;
            LoudnessCalcResult calc_result;
            var msg = String.Format(
                "Journal ID:{0} Schedule:{1} Stream:{2}\r\nRequest loudness calculation part of ",
                    _processedItem.Id,
                    _processedItem.Schedule,
                    _processedItem.Streams.Name);
            if (!_processedItem.LoudnessJournal.LufsBefore.HasValue)
            {
                // The before zone is in seconds: with ZoneSizeBefore 30 and BlockBegin 12:00:00
                // the interval is 11:59:30 to 12:00:00.
                calc_start = _processedItem.LoudnessJournal.BlockBegin.AddSeconds(-_loudnessSettings.ZoneSizeBefore);
                calc_end = _processedItem.LoudnessJournal.BlockBegin;

                msg += string.Format(
                    "before block [{0} - {1}] ",
                    _processedItem.LoudnessJournal.BlockBegin,
                    _processedItem.LoudnessJournal.BlockEnd);

                calc_result = TryCalculate(calc_start, calc_end, callback, ref msg);
                // A success with no data stores null here, so the same part is requested again on
                // a later pass.
                _processedItem.LoudnessJournal.LufsBefore = calc_result.Result;
            }
            else if (!_processedItem.LoudnessJournal.LufsBlock.HasValue)
            {
                calc_start = _processedItem.LoudnessJournal.BlockBegin;
                calc_end = _processedItem.LoudnessJournal.BlockEnd;

                msg += string.Format(
                    "block [{0} - {1}] ",
                    _processedItem.LoudnessJournal.BlockBegin,
                    _processedItem.LoudnessJournal.BlockEnd);

                calc_result = TryCalculate(calc_start, calc_end, callback, ref msg);
                _processedItem.LoudnessJournal.LufsBlock = calc_result.Result;
            }
            else if (!_processedItem.LoudnessJournal.LufsAfter.HasValue)
            {
                calc_start = _processedItem.LoudnessJournal.BlockEnd;
                // The after zone runs from BlockEnd for ZoneSizeAfter seconds, and calc_end is
                // also the point from which the log wait timeout is counted.
                calc_end = _processedItem.LoudnessJournal.BlockEnd.AddSeconds(_loudnessSettings.ZoneSizeAfter);

                msg += string.Format(
                    "after block [{0} - {1}] ",
                    _processedItem.LoudnessJournal.BlockBegin,
                    _processedItem.LoudnessJournal.BlockEnd);

                calc_result = TryCalculate(calc_start, calc_end, callback, ref msg);
                _processedItem.LoudnessJournal.LufsAfter = calc_result.Result;
            }
            else
            {
                DebugLog.DoDbgLog("LoudnessComponents", "CalculateBlockAction incorrect", "State of stream is not correct.", EVT_LOG_TYPE.Evt_DebugWarning);
                // All three readings already exist, so the stored after value is reused as a
                // successful result and CheckLoudness runs again on the full set.
                calc_result = new LoudnessCalcResult { IsSuccess = true, Result = _processedItem.LoudnessJournal.LufsAfter };
                calc_end = _processedItem.LoudnessJournal.BlockEnd.AddMinutes(_loudnessSettings.ZoneSizeAfter);
            }

            // calc_end is the interval end without the signal delay shift, because TryCalculate
            // shifts only its own copies of the times.
            ProcessCalcResult(calc_result, calc_end, msg);

            // Saved whether or not a reading was obtained, so the control result and error text
            // set above are stored.
            _provider.UpdateJournal(_processedItem.LoudnessJournal);

            return calc_result;
        }

        /// <summary>
        /// Пытается посчитать громкость
        /// </summary>
        /// <param name="time_from">Начало отрезка запроса</param>
        /// <param name="time_to">Конец отрезка запроса</param>
        /// <param name="callback">Индикатор хода выполнения</param>
        /// <param name="msg">дополняет сообщение о текущем состоянии</param>
        private LoudnessCalcResult TryCalculate(
            DateTime time_from,
            DateTime time_to,
            IProgressCallback callback,
            ref string msg)
        {
            if (_processedItem == null)
            {
                throw new ApplicationException("_processedItem == null");
            }

            // Добавляем задержку сигнала.
            if (_processedItem.Streams.SignalDelay.HasValue)
            {
                // Both ends move by the stream's delay in milliseconds; with SignalDelay 1500 the
                // interval 12:00:00 to 12:00:30 becomes 12:00:01.5 to 12:00:31.5.
                time_from = time_from.AddMilliseconds(_processedItem.Streams.SignalDelay.Value);
                time_to = time_to.AddMilliseconds(_processedItem.Streams.SignalDelay.Value);
            }

            // Дополняем для вывода.
            msg += string.Format("Log interval:[{0} - {1}]", time_from, time_to);

            DebugLog.DoDbgLog("LoudnessComponents", "CalculateBlockAction try calculate", msg, EVT_LOG_TYPE.Evt_Debug);
           
            // The measurement is handed to the environment's audio log loudness calculation with
            // the stream's log path, the shifted interval and the level correction, using 0.0 when
            // no correction is set.
            return SolrovanEnvironment.DmManagerImpl.CalculateAudioLogLoudness(
                _processedItem.Streams.LogPath,
                time_from,
                time_to,
                _processedItem.Streams.LevelCorrection ?? 0.0,
                callback); 
        }

        // Интервал после для которого может быть расчитана громкость.

        private void ProcessCalcResult(LoudnessCalcResult calc_result, DateTime time_to, string msg)
        {
            if (_processedItem == null)
            {
                throw new ApplicationException("_processedItem == null");
            }

            // msg is a local copy here, so the text added below appears only in this method's log
            // entries.
            msg += "\r\nResult: ";

            if (!calc_result.IsSuccess) // неудачный запрос стоит пропустить.
            {
                msg += string.Format("{0}", Journal.ControlState.WithErrors);
                DebugLog.DoDbgLog("LoudnessComponents", "CalculateBlockAction Calculation failed", msg, EVT_LOG_TYPE.Evt_DebugError);
                // A failed request closes the row with errors at once and keeps the failure
                // message as error text.
                _processedItem.LoudnessJournal.ControlResult = (int)Journal.ControlState.WithErrors;
                _processedItem.LoudnessJournal.ErrorText = calc_result.ErrMsg;
            }
            else if (!calc_result.Result.HasValue)// Если данных нет, то расчет пропускаем и пытаемся позже.
            {
                // Example: with an interval end of 10:00 and the time now 11:02 the gap is 62
                // minutes, more than the 61-minute wait, so the row is closed with errors; at
                // 10:30 it would stay in progress and be retried.
                if (DateTime.Now - time_to > _thresholdLogs)
                {
                    msg += string.Format("{0}", Journal.ControlState.WithErrors);
                    DebugLog.DoDbgLog("LoudnessComponents", "CalculateBlockAction Calculation timeout exceeded", msg, EVT_LOG_TYPE.Evt_DebugError);
                    _processedItem.LoudnessJournal.ControlResult = (int)Journal.ControlState.WithErrors;
                    _processedItem.LoudnessJournal.ErrorText = calc_result.ErrMsg;
                }
                else
                {
                    _processedItem.LoudnessJournal.ControlResult = (int)Journal.ControlState.InProgress;
                    _processedItem.LoudnessJournal.ErrorText = calc_result.ErrMsg;
                }
            }
            else
            {
                // A value was obtained, and CheckLoudness sets the state; the row stays in
                // progress until all three readings exist.
                CheckLoudness(msg);
            }
        }

        /// <summary>
        /// Проверяет громкость
        /// </summary>
        private void CheckLoudness(string msg)
        {
            if (_processedItem == null)
            {
                throw new ApplicationException("_processedItem == null");
            }

            // Если значения громкости не определены, ничего не делаем.
            if (!_processedItem.LoudnessJournal.LufsBefore.HasValue
                || !_processedItem.LoudnessJournal.LufsBlock.HasValue
                || !_processedItem.LoudnessJournal.LufsAfter.HasValue)
            {
                // Not all parts are measured yet, so the row stays open and the loop keeps working
                // on it.
                _processedItem.LoudnessJournal.ControlResult = (int)Journal.ControlState.InProgress;
                return;
            }

            // Вывод информации.
            // Разницы громкостей.
            double block_before;
            double block_after;

            // Проверяем граничные значения.
            if (_loudnessSettings.MinLoudnessValue.HasValue
                && (_processedItem.LoudnessJournal.LufsBefore < _loudnessSettings.MinLoudnessValue
                    || _processedItem.LoudnessJournal.LufsBlock < _loudnessSettings.MinLoudnessValue
                    || _processedItem.LoudnessJournal.LufsAfter < _loudnessSettings.MinLoudnessValue))
            {
                // A single reading below the minimum gives a warning and skips the range check;
                // when no minimum is set, this test is skipped.
                _processedItem.LoudnessJournal.ControlResult = (int)Journal.ControlState.WithWarning;
                _processedItem.LoudnessJournal.ErrorText = Resources.MinThreshold;

                msg += string.Format("Min threshold value {0} is exceeded\r\nBefore:{1},Block:{2},After:{3}",
                    _loudnessSettings.MinLoudnessValue,
                    _processedItem.LoudnessJournal.LufsBefore,
                    _processedItem.LoudnessJournal.LufsBlock,
                    _processedItem.LoudnessJournal.LufsAfter);
                DebugLog.DoDbgLog("LoudnessComponents", "CalculateBlockAction warning", msg, EVT_LOG_TYPE.Evt_Debug);

                return;
            }

            // The maximum test runs only after the minimum test has passed, so a row with one
            // reading too low and another too high reports only the minimum.
            if (_loudnessSettings.MaxLoudnessValue.HasValue
                && (_processedItem.LoudnessJournal.LufsBefore > _loudnessSettings.MaxLoudnessValue
                    || _processedItem.LoudnessJournal.LufsBlock > _loudnessSettings.MaxLoudnessValue
                    || _processedItem.LoudnessJournal.LufsAfter > _loudnessSettings.MaxLoudnessValue))
            {
                _processedItem.LoudnessJournal.ControlResult = (int)Journal.ControlState.WithWarning;
                _processedItem.LoudnessJournal.ErrorText = Resources.MaxThreshold;

                msg += string.Format("Max threshold value {0} is exceeded\r\nBefore:{1},Block:{2},After:{3}",
                    _loudnessSettings.MaxLoudnessValue,
                    _processedItem.LoudnessJournal.LufsBefore,
                    _processedItem.LoudnessJournal.LufsBlock,
                    _processedItem.LoudnessJournal.LufsAfter);
                DebugLog.DoDbgLog("LoudnessComponents", "CalculateBlockAction warning", msg, EVT_LOG_TYPE.Evt_Debug);

                return;
            }

            // The differences are absolute, so a block louder or quieter than its neighbours by
            // the same amount is judged the same way.
            block_before = Math.Abs(_processedItem.LoudnessJournal.LufsBlock.Value - _processedItem.LoudnessJournal.LufsBefore.Value);
            block_after = Math.Abs(_processedItem.LoudnessJournal.LufsBlock.Value - _processedItem.LoudnessJournal.LufsAfter.Value);

            // Both differences must be strictly below MaxLoudnessRange. With a range of 3 and
            // readings of -23 before, -20 in the block and -21 after, the before difference is 3,
            // which is not below 3, so the row gets a warning.
            if (block_after < _loudnessSettings.MaxLoudnessRange && block_before < _loudnessSettings.MaxLoudnessRange) // успешно
            {
                _processedItem.LoudnessJournal.ControlResult = (int)Journal.ControlState.Normal;
                _processedItem.LoudnessJournal.ErrorText = null;

                msg += string.Format("{0}", Journal.ControlState.Normal);
                DebugLog.DoDbgLog("LoudnessComponents", "CalculateBlockAction OK", msg, EVT_LOG_TYPE.Evt_Debug);
                
            }
            else
            {
                _processedItem.LoudnessJournal.ControlResult = (int)Journal.ControlState.WithWarning;
                _processedItem.LoudnessJournal.ErrorText = Resources.WarningMsg;

                msg += string.Format("{0}\r\nThreshold is [{1}].\r\nCalculated: |[Iblock-Ibefore]| = {2} & |[Iblock-Iafter]| = {3}",
                    Journal.ControlState.WithWarning,
                    _loudnessSettings.MaxLoudnessRange,
                    block_before,
                    block_after);
                DebugLog.DoDbgLog("LoudnessComponents", "CalculateBlockAction Warning", msg, EVT_LOG_TYPE.Evt_Debug);
            }
        }

        /// <summary>
        /// Обрабатывает результат
        /// </summary>
        private void ProcessResult()
        {
            if (_processedItem == null)
            {
                throw new ApplicationException("_processedItem == null");
            }
            // With no sender there is nothing to notify, and the subject and body are not built.
            if (_sender == null)
            {
                return;
            }

            // The subject and body templates are filled from the configuration and the processed
            // item; the state then decides which address, if any, receives them.
            var replacer = new LoudnessFormatsReplacer(_spfConfiguration, _processedItem);
            var subject = replacer.Replace(_loudnessSettings.MailSubject);
            var body = replacer.Replace(_loudnessSettings.MailBody);

            try
            {
                // A null control result is read as 0. Any value other than the three final states
                // goes to the default branch and is only logged.
                switch (_processedItem.LoudnessJournal.ControlResult.GetValueOrDefault())
                {
                    case (int)Journal.ControlState.WithErrors:
                        // Each state sends mail only when its own setting is on, and each goes to
                        // its own address.
                        if (_loudnessSettings.FailsMeasuring)
                        {
                            _sender.Queue(_loudnessSettings.FailMeasuringEmail, subject, body);
                        }
                        break;

                    case (int)Journal.ControlState.WithWarning:
                        if (_loudnessSettings.ViolationsMeasuring)
                        {
                            _sender.Queue(_loudnessSettings.ViolationsEmail, subject, body);
                        }
                        break;

                    case (int)Journal.ControlState.Normal:
                        if (_loudnessSettings.SuccessMeasuring)
                        {
                            _sender.Queue(_loudnessSettings.SuccessMeasuringEmail, subject, body);
                        }
                        break;

                    default:
                        DebugLog.DoDbgLog(
                            "LoudnessComponents",
                            "ProcessResult",
                            string.Format("Abnormal control result of {0}-{1}.", _processedItem.Stream, _processedItem.Schedule),
                            EVT_LOG_TYPE.Evt_DebugWarning);
                        break;
                }
            }
            catch (Exception e)
            {
                // A mailing failure is logged here and does not stop the journal loop.
                DigiException.AssertAndLog("Failed to send mail", e);
            }
        }
    }
}
