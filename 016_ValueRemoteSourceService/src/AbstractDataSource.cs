/*
 * Polls one configured document source on a timer and forwards the values it extracts as events.
 * The constructor checks the node and then builds and starts a one-shot timer. Each tick runs
 * TryParseDataSource under a lock on the timer. A subclass overrides that method to load the
 * document and then calls the base version, which runs each variable's selectors through
 * SelectorSwitcher and stores the joined text under the variable's name. If parsing succeeds,
 * SendToValueServer fires one event per stored variable. The tick then re-arms the timer unless a
 * stop was requested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using System.Xml;
using Solrovan;
using Solrovan.Events;
using Solrovan.Sys;
using ValueRemoteSource.Client;
using ValueRemoteSource.Client.Model;
using ValueRemoteSource.Client.Properties;
using ValueRemoteSource.Client.ViewModel;
using Timer = System.Timers.Timer;

namespace ValueRemoteSource.Service
{
   abstract class AbstractDataSource : IDisposable
   {
      /// <summary>
      /// Data-source node contract: Current holds the source settings, and Childrens are the
      /// variable nodes, each of which has selector nodes as children.
      /// </summary>
      public readonly PropertyTreeNodeContract RootNode;

      /// <summary>
      /// RootNode.Current, cast once; read for the source path, encoding, frequency and event
      /// address.
      /// </summary>
      protected readonly DataSourcePropertyTreeNode _dataSourceNode;
      /// <summary>
      /// One-shot timer that also serves as the lock object for ticks, stop requests, Dispose and
      /// the plugin's reconfiguration of this source.
      /// </summary>
      public readonly Timer Timer;
      private const string _startedProp = "Started";
      private const string _stopedProp = "Stopped";
      private const string _disposedProp = "Disposed";
      private const string _timerAssertion = "ValueRemoteSource.Service: Timer can not {0}, because it's already {1}";

      /// <summary>
      /// Collects one variable's selector results; it is cleared after each variable and again at
      /// the end of every tick.
      /// </summary>
      private readonly StringBuilder _stringBuilderOfSelector = new StringBuilder();
      /// <summary>
      /// Shared by both selector handlers, each of which clears it first, so a handler's returned
      /// string must be used before the next handler call.
      /// </summary>
      private readonly StringBuilder _stringBuilderOfHandler = new StringBuilder();
      /// <summary>
      /// Latest extracted text per variable name, overwritten on every successful parse and read by
      /// SendToValueServer.
      /// </summary>
      private readonly Dictionary<string, string> _variablesDictionary;

      private bool _disposed;
      /// <summary>
      /// Set by OnTimerStop and cleared by OnTimerStart; the tick handler reads it to decide
      /// whether to re-arm the timer.
      /// </summary>
      private bool _stopRequested;

      protected AbstractDataSource(PropertyTreeNodeContract dataSourceNode)
      {
         // On any failed check the constructor returns early, leaving Timer null; later calls such
         // as OnTimerStart or lock(Timer) on that object then throw.
         if (null == (RootNode = dataSourceNode))
         {
            DigiException.AssertAndLog("ValueRemoteSource.Service: DataSourceNode can not be a null");
            return;
         }

         if (null == (_dataSourceNode = RootNode.Current as DataSourcePropertyTreeNode))
         {
            DigiException.AssertAndLog("ValueRemoteSource.Service: DataSourceNode can not be a null");
            return;
         }

         // The capacity is only a hint, sized to the variable count at construction.
         _variablesDictionary = new Dictionary<string, string>(RootNode.Childrens.Count);

         // FrequencyRequest is in seconds; OnTimerStart multiplies it by 1000, so 5 gives a 5000
         // ms interval.
         if (_dataSourceNode.FrequencyRequest < 1)
         {
            DigiException.AssertAndLog("ValueRemoteSource.Service: Frequency request can not be less than 1 second");
            return;
         }

         // With AutoReset false the timer fires once per Start, and TimerEventHandler re-arms it
         // only after its work ends, so the next tick is scheduled one interval after the previous
         // run finishes.
         Timer = new Timer
         {
            AutoReset = false,
         };
         Timer.Elapsed += TimerEventHandler;

         OnTimerStart();
      }

      protected abstract string SelectorSwitcher(PropertyTreeNodeContract selectorNode, string Context);

      public void OnTimerStart()
      {
         if (_disposed)
         {
            DigiException.AssertAndLog(string.Format(_timerAssertion, _startedProp, _disposedProp));
            return;
         }

         if (Timer.Enabled)
         {
            DigiException.AssertAndLog(string.Format(_timerAssertion, _startedProp, _startedProp));
            return;
         }

         // The frequency is reread from the node on every start, so a changed FrequencyRequest
         // takes effect at the next restart.
         Timer.Interval = (RootNode.Current as DataSourcePropertyTreeNode).FrequencyRequest * 1000;
         _stopRequested = false;
         Timer.Start();
         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, nameof(OnTimerStart), _dataSourceNode.ToString(), EVT_LOG_TYPE.DL_NONE);
      }

      public void OnTimerStop()
      {
         if (_disposed)
         {
            DigiException.AssertAndLog(string.Format(_timerAssertion, _stopedProp, _disposedProp));
            return;
         }

         // Taking the lock waits for a running tick to finish, so that tick's finally block sees
         // the stop flag before the timer is stopped.
         lock (Timer)
         {
            // Only a repeated stop is reported; a timer that is idle between ticks without a stop
            // request is still marked stopped.
            if (!Timer.Enabled && _stopRequested)
            {
               DigiException.AssertAndLog(string.Format(_timerAssertion, _stopedProp, _stopedProp));
               return;
            }

            _stopRequested = true;
            Timer.Stop();
         }
         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, nameof(OnTimerStop), _dataSourceNode.ToString(), EVT_LOG_TYPE.DL_NONE);
      }

      /// <summary>
      /// Runs on a thread-pool thread; the lock keeps it from interleaving with OnTimerStop,
      /// Dispose and ReceivedChanges in the plugin.
      /// </summary>
      private void TimerEventHandler(object sender, ElapsedEventArgs e)
      {
         lock (Timer)
         {
            try
            {
               // Events are sent only when parsing succeeded, so a failed load sends nothing on
               // that tick.
               if (TryParseDataSource())
                  SendToValueServer();
            }
            finally
            {
               // Clearing here drops partial text left behind when a selector throws partway
               // through a variable; the timer is re-armed even after an exception.
               _stringBuilderOfSelector.Clear();
               if (!_stopRequested)
                  OnTimerStart();
            }
         }
      }

      public static AbstractDataSource CreateDataSource(PropertyTreeNode current)
      {
         return CreateDataSource(new PropertyTreeNodeContract(current));
      }

      /// <summary>
      /// Returns null for a missing node or a non-data-source node, and for any document type other
      /// than XML or Text.
      /// </summary>
      public static AbstractDataSource CreateDataSource(PropertyTreeNodeContract dataSourceNode)
      {
         AbstractDataSource dataSource = null;

         //Check is a parameter of method after constructing the object DataSourcePropertyTreeNode
         if ((null == dataSourceNode) || !(dataSourceNode.Current is DataSourcePropertyTreeNode))
         {
            DigiException.AssertAndLog("ValueRemoteSource.Service: DataSourceNode can not be a null");
            return dataSource;
         }

         switch ((dataSourceNode.Current as DataSourcePropertyTreeNode).SelectedDocumentType)
         {
            case DocumentTypeEnum.XML:
               dataSource = new XMLDataSource(dataSourceNode);
               break;
            case DocumentTypeEnum.Text:
               dataSource = new Model.TextDataSource(dataSourceNode);
               break;
         }

         return dataSource;
      }

      /// <summary>
      /// Base pass, which subclasses call after loading their document. AppendLine adds a line
      /// break after each selector result, which already ends in one, so a single XPath match "7"
      /// is stored as "7" followed by two line breaks.
      /// </summary>
      protected virtual bool TryParseDataSource()
      {
         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Beginning TryParseDataSource", string.Format("Base Implementation. {0}", _dataSourceNode.ToString()), EVT_LOG_TYPE.DL_NONE);
         var result = true;

         foreach (var variableNode in RootNode.Childrens)
         {
            var variable = variableNode.Current as VariablePropertyTreeNode;

            foreach (var oneSelector in variableNode.Childrens)
            {
               var rootSelector = SelectorSwitcher(oneSelector, null);
               _stringBuilderOfSelector.AppendLine(rootSelector);
            }

            // The same text goes to the node's PreviousValue, which GetNodes reports to clients,
            // and to the dictionary that is sent; variables with the same name overwrite each
            // other's entry.
            variable.PreviousValue = _variablesDictionary[variable.Name] = _stringBuilderOfSelector.ToString();
            _stringBuilderOfSelector.Clear();
         }

         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Finished TryParseDataSource", string.Format("Base Implementation. {0}", _dataSourceNode.ToString()), EVT_LOG_TYPE.DL_NONE);
         return result;
      }

      /// <summary>
      /// Logs and returns null when the path is empty, the file is missing or opening throws;
      /// otherwise the caller disposes the returned stream.
      /// </summary>
      protected Stream GetStream()
      {
         Stream stream = null;

         if (string.IsNullOrEmpty(_dataSourceNode.Value))
         {
            DigiException.AssertAndLog("ValueRemoteSource.Service: Source path can not be a null");
            return stream;
         }

         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Beginning GetStream", _dataSourceNode.ToString(), EVT_LOG_TYPE.DL_NONE);
         try
         {
            // Any source type other than URL or File leaves the stream null.
            switch (_dataSourceNode.SelectedDocumentSource)
            {
               case DocumentSourceEnum.URL:
                  var client = new System.Net.WebClient();
                  stream = client.OpenRead(_dataSourceNode.Value);
                  break;
               case DocumentSourceEnum.File:
                  if (!File.Exists(_dataSourceNode.Value))
                  {
                     DigiException.AssertAndLog(string.Format("ValueRemoteSource.Service: File does not exist in file system, path: {0}",
                        _dataSourceNode.Value));
                     return stream;
                  }
                  stream = File.OpenRead(_dataSourceNode.Value);
                  break;
            }
         }
         catch (Exception e)
         {
            DigiException.AssertAndLog(string.Format("ValueRemoteSource.Service: Can not get stream from file: {0}",
               _dataSourceNode.Value), e);
            return null;
         }

         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Finished GetStream", _dataSourceNode.ToString(), EVT_LOG_TYPE.DL_NONE);
         return stream;
      }

      /// <summary>
      /// Returns null for an unknown setting, which XMLDataSource treats as a failed parse.
      /// </summary>
      protected Encoding GetEncoding()
      {
         Encoding encoding = null;

         switch (_dataSourceNode.SelectedEncoding)
         {
            case EncodingEnum.Default:
               encoding = Encoding.Default;
               break;
            case EncodingEnum.Windows1251:
               encoding = Encoding.GetEncoding(1251);
               break;
            case EncodingEnum.Windows1252:
               encoding = Encoding.GetEncoding(1252);
               break;
            case EncodingEnum.UTF8:
               encoding = Encoding.UTF8;
               break;
            case EncodingEnum.UTF16:
               encoding = Encoding.Unicode;
               break;
            default:
               DigiException.AssertAndLog(string.Format("ValueRemoteSource.Service: Unknown Encoding type: {0}",
                  _dataSourceNode.SelectedEncoding.ToString()));
               break;
         }

         return encoding;
      }

      /// <summary>
      /// Each matched node's trimmed inner text becomes one line, and whitespace-only nodes are
      /// skipped; for nodes " 5 " and " ", the result is "5" plus a line break.
      /// </summary>
      protected string XPathSelectorHandler(XmlNode source, string selector)
      {
         if (string.IsNullOrEmpty(selector))
         {
            DigiException.AssertAndLog("ValueRemoteSource.Service: Selector can not be a null or empty");
            return string.Empty;
         }

         _stringBuilderOfHandler.Clear();
         foreach (XmlNode node in source.SelectNodes(selector))
         {
            if (string.IsNullOrEmpty(node.InnerText))
               continue;

            var nodeAfterTrim = node.InnerText.Trim();
            if (string.IsNullOrEmpty(nodeAfterTrim))
               continue;

            _stringBuilderOfHandler.AppendLine(nodeAfterTrim);
         }

         return _stringBuilderOfHandler.ToString();
      }

      /// <summary>
      /// Each match's whole text becomes one line and capture groups are ignored, so a pattern with
      /// no match yields an empty string.
      /// </summary>
      protected string RegExpSelectorHandler(string source, string selector)
      {
         if (string.IsNullOrEmpty(selector))
         {
            DigiException.AssertAndLog("ValueRemoteSource.Service: Selector can not be a null or empty");
            return string.Empty;
         }

         _stringBuilderOfHandler.Clear();
         var matches = Regex.Matches(source, selector);
         foreach (Match match in matches)
            _stringBuilderOfHandler.AppendLine(match.Value);

         return _stringBuilderOfHandler.ToString();
      }

      /// <summary>
      /// Fires one event per variable, with type SET_VALUE:&lt;variable name&gt;, plain format and
      /// the multi-line text as the value, to the node's configured address.
      /// </summary>
      private void SendToValueServer()
      {
         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Beginning SendToValueServer", _dataSourceNode.ToString(), EVT_LOG_TYPE.DL_NONE);
         if (!_variablesDictionary.Any())
            return;

         foreach (var pair in _variablesDictionary)
         {
            IEvent evt;
            evt = EventManager.CreateDigiEvent();
            evt.Sender = "UNDEFINED";
            evt.Receiver = _dataSourceNode.EventAddress.Address;
            evt.Type = string.Format("SET_VALUE:{0}", pair.Key);
            evt.SetValue("format", "plain");
            evt.SetValue("value", pair.Value);

            if (!EventManager.FireEvent(evt))
               DigiException.AssertAndLog(string.Format("ValueRemoteSource.Service: Can not send event with Type {0} to Reciever {1}",
                  evt.Type, evt.Receiver));

            // Each event that implements IDisposable is released whether or not firing succeeded.
            if (evt is IDisposable)
               (evt as IDisposable).Dispose();
         }
         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Finished SendToValueServer", _dataSourceNode.ToString(), EVT_LOG_TYPE.DL_NONE);
      }

      /// <summary>
      /// The finalizer disposes the source if Dispose was never called.
      /// </summary>
      ~AbstractDataSource()
      {
         if (!_disposed)
            Dispose();
      }

      /// <summary>
      /// Returns at once when construction stopped before creating the timer. Otherwise the flag is
      /// set under the lock, so a running tick finishes first and later OnTimerStart or OnTimerStop
      /// calls are refused.
      /// </summary>
      public void Dispose()
      {
         if (_disposed || null == Timer)
            return;

         lock (Timer)
         {
            _disposed = true;
            Timer.Stop();
            Timer.Dispose();
         }
      }
   }
}
