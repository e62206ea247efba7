/*
 * Generates media plan reports on background threads. PrepareReports fills a work queue and starts
 * one worker per processor, each with its own DataLayer, and GetReportBlocking lets the main
 * thread poll finished report paths. A shared counter of outstanding plans tells the consumer when
 * generation is over. Plans whose report could not be built or uploaded are collected as failed.
 * CancelAndJoin is the final call and stops the workers and deletes report files that were never
 * consumed.
 */
using BPMIntegrationPlugin.Models;
using Solrovan.Actions;
using Solrovan.Sys;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using D3API.Common.Helpers;
using System.Globalization;

namespace BPMIntegrationPlugin
{
    internal class ReportsPreparator
    {
        public IEnumerable<ExportMediaPlan > FailedReports { get { return _failedReports; } }
         
        public ReportsPreparator(Func<DataLayer> data_layer_factory, D2LogStream log_stream, IProgressCallback callback)
        {
            _dataLayerFactory = data_layer_factory;
            _logStream = log_stream;
            _callback = callback;
        }

        public void PrepareReports(List<ExportMediaPlan > prepare_mediaplans)
        {
            foreach (var mediaplan in prepare_mediaplans)
            {
                _needReports.Enqueue(mediaplan);
            }
            // The counter is set to the whole batch before any worker starts. Each worker
            // decrements it once per plan, on success or failure, so zero means every plan has
            // been processed.
            _needReportsCount = prepare_mediaplans.Count;
            StartReportWorkers();
        }

        public Tuple<ExportMediaPlan, string> GetReportBlocking()
        {
            // Polls every 500 ms and returns null once cancelled, or when no plans are outstanding
            // and no finished reports are waiting. For an empty batch it returns null at once.
            while (!_callback.IsCancelled() && (_needReportsCount != 0 || _readyReports.Any()))
            {
                Tuple<ExportMediaPlan, string> result;
                if (_readyReports.TryDequeue(out result))
                {
                    return result;
                }
                Thread.Sleep(500);
            }
            return null;
        }

        private void StartReportWorkers()
        {
            for (int cpu = 0; cpu < Environment.ProcessorCount; ++cpu)
            {
                // Background threads do not keep the process alive if they are never joined.
                Thread thread = new Thread(ReportGenerator){IsBackground = true};
                _reportWorkersList.Add(thread);            
            }
            _reportWorkersList.ForEach(t => { t.Start(); });
        }
        
        private void ReportGenerator()
        {
            // Reports are built under the ru-RU culture whatever culture the host thread uses.
            var culture = new CultureInfo("ru-RU");
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            DataLayer data_layer = _dataLayerFactory();   
            ExportMediaPlan needreport;
            while(_needReports.TryDequeue(out needreport))
            {
                // Cancellation is checked only between plans, so a report already being generated
                // finishes first.
                if (_cancellationToken.Token.IsCancellationRequested)
                {
                    return;
                }
                try
                {
                    var report_path = data_layer.CreateMediaplanReport(needreport.MdbId);
                    _readyReports.Enqueue(new Tuple<ExportMediaPlan, string>(needreport, report_path));
                }
                catch (Exception e)
                {
                    AddFailedReport(needreport);
                    _logStream.Log("Error", "Error {0}", new object [] { e.GetExpandedException() } );
                    _logStream.Error("Sync reports","Sync reports. Report generation {0} failed", new object [] { needreport } );

                }
                Interlocked.Decrement(ref _needReportsCount);
            }
        }

        public void AddFailedReport(ExportMediaPlan mediaplan)
        {
            _failedReports.Enqueue(mediaplan);
        }

        public void CancelAndJoin(DataLayer data_layer)
        {
            // Joining waits for every worker to finish its current plan, and the token source is
            // disposed afterwards.
            using (_cancellationToken)
            {
                _cancellationToken.Cancel();
                _reportWorkersList.ForEach(t => { t.Join(); });
            }

            //cleanup reports
            Tuple<ExportMediaPlan, string> mp_report;
            // Reports that were generated but never uploaded are deleted through the caller's
            // DataLayer.
            while(_readyReports.TryDequeue(out mp_report))
            {
                data_layer.DeleteReportFile(mp_report);
            }
        }

        private volatile int _needReportsCount = 0;
        private readonly D2LogStream _logStream;
        private readonly Func<DataLayer> _dataLayerFactory;
        private readonly IProgressCallback _callback;
        private readonly CancellationTokenSource _cancellationToken = new CancellationTokenSource();
        private readonly List<Thread> _reportWorkersList = new List<Thread>();
        private readonly ConcurrentQueue<ExportMediaPlan > _needReports = new ConcurrentQueue<ExportMediaPlan >();
        private readonly ConcurrentQueue<Tuple<ExportMediaPlan, string>> _readyReports = new ConcurrentQueue<Tuple<ExportMediaPlan, string>>();
        private readonly ConcurrentQueue<ExportMediaPlan > _failedReports = new ConcurrentQueue<ExportMediaPlan >();
    }
}
