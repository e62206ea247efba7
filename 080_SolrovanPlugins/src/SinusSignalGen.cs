/*
 * Test source that ramps a level on a worker thread from 0 down to -60 and back up, one step every
 * 40 ms. It raises Metr with that level times 10 as both peaks and both RMS values: -10, -20, down
 * to -600, then back up to 0. A full sweep takes 120 steps, about 4.8 s, and subscribers run on
 * the worker thread.
 */
using System;
using System.Threading;

namespace Solrovan.Plugins
{
    public class SinusSignalGen : IDisposable
    {
        public delegate void MetrDataHandler(int peakL, int peakR, int rmsL, int rmsR);
        public event MetrDataHandler Metr;

        private ManualResetEvent _ThrDoEvent;
        private Thread _ThrDo;

        public void Start()
        {
            if (_ThrDoEvent != null)
                Stop();

            _ThrDoEvent = new ManualResetEvent(false);
            _ThrDo = new Thread(() =>
                {
                    double v = 0;
                    int d = 40;
                    int dir = 1;

                    // The wait serves as both the 40 ms step delay and the stop signal that Stop
                    // sets.
                    while (!_ThrDoEvent.WaitOne(d, true))
                    {
                        if (dir == 1)
                        {
                            v--;
                            if (v == -60)
                                dir = 0;
                        }
                        else
                        {
                            v++;
                            if (v == 0)
                                dir = 1;
                        }
                        int i = (int)v * 10;
                        int j = (int)v * 10;

                        if (Metr != null)
                            Metr(i, i, j, j);
                    }
                });
            _ThrDo.Start();
        }

        public void Stop()
        {
            // Returns at once if the generator was never started or is already signalled.
            // Otherwise it waits up to 10 s for the loop to exit before aborting the thread.
            if (_ThrDoEvent == null || _ThrDoEvent.WaitOne(0, true))
                return;

            _ThrDoEvent.Set();
            if (!_ThrDo.Join(10000))
                _ThrDo.Abort();

            _ThrDo = null;

            _ThrDoEvent.Close();
            _ThrDoEvent = null;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
