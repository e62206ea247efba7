/*
 * Sends Panasonic commands as HTTP GET requests through an HttpClient given to it, and returns the
 * value part of each reply. SendCommand blocks on SendCommandAsync and turns a timeout or failure
 * into an empty string, plus a warning when error logging is on. SendCommandAsync lets the same
 * exceptions reach its caller. Dispose also disposes the client that was passed in.
 */
using CommonUtils.Log.Helpers;
using Solrovan.Sys;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace VisualRadioPlugin.Drivers.Panasonic
{
    /// <summary>
    /// Обозреватель протокола HTTP камеры Panasonic
    /// </summary>
    public class PanasonicHttpExplorer : System.IDisposable, IHttpExplorer
    {
        #region Private Fields

        private readonly IDebugLog _logger;
        private readonly HttpClient _client;
        private readonly bool _errorLog;

        #endregion

        #region Constructors

        public PanasonicHttpExplorer(HttpClient client, IDebugLog logger, bool error_log)
        {
            _logger = logger;
            _client = client;
            _errorLog = error_log;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Отправка команды
        /// </summary>
        /// <param name="command">Команда</param>
        /// <returns>Результат (если успешный)</returns>
        public string SendCommand(PanasonicCommand command)
        {
            var result = string.Empty;
            // Wait is called on the continuation, not on the request task, so a faulted or
            // canceled request does not throw here, and the result is set through the closure only
            // on success.
            SendCommandAsync(command).ContinueWith(task =>
            {
                if (task.Status == TaskStatus.RanToCompletion)
                {
                    result = task.Result;
                }
                // Hitting the 500 ms token limit ends as Canceled. ER1, ER2 and ER3 replies and
                // non-success HTTP codes end as Faulted instead.
                if (task.Status == TaskStatus.Canceled)
                {
                    LogWarning($"Command='{command.RequestWithValue}' was canceled by timeout");
                }
                if (task.Status == TaskStatus.Faulted && task.Exception != null)
                {
                    LogWarning($"Command='{command.RequestWithValue}' ends with error: {ExceptionExpander.Expand(task.Exception)}");
                }
            }).Wait();
            return result;
        }

        /// <summary>
        /// Отправка команды
        /// </summary>
        /// <param name="command">Команда</param>
        /// <returns>Результат (если успешный)</returns>
        public async Task<string> SendCommandAsync(PanasonicCommand command)
        {
            // The token cancels the GET after 500 ms and is passed only to GetAsync.
            using (var cts = new CancellationTokenSource(500))
            {
                var token = cts.Token;
                var uri = command.BuildHttpGetRequestUri();
                var response = await _client.GetAsync(uri, token).ConfigureAwait(false);
                // A non-2xx status throws here, before GetResponseValue strips the prefix.
                response.EnsureSuccessStatusCode();
                var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return command.GetResponseValue(result);
            }
        }

        public void Dispose()
        {
            _client?.Dispose();
        }

        #endregion

        #region Private Methods

        private void LogWarning(string message)
        {
            if (_errorLog)
            {
                // Warnings are written only when error_log was true at construction.
                _logger.DoDbgLog(nameof(PanasonicHttpExplorer), nameof(PanasonicHttpExplorer), message,
                    EVT_LOG_TYPE.EVT_WARN);
            }
        }

        #endregion
    }
}
