/*
 * Window that counts down from a given number of seconds and closes itself at zero. A one-second
 * System.Timers tick starts on Loaded and stops on Closed. Each tick lowers the count and shows
 * it.
 */
using System;
using System.Timers;
using System.Windows;

namespace PodCasts.Settings.Views
{
    public partial class CountDownTimerWindow : Window
    {
        public CountDownTimerWindow(UInt32 timeout_sec)
        {
            _timeSec = timeout_sec;
            InitializeComponent();

            _timer = new Timer(1000);
            _timer.Elapsed += TimerTick;
        }

        private void TimerTick(Object sender, EventArgs e)
        {
            // Elapsed fires on a pool thread, so the update is marshalled to the window's
            // dispatcher.
            Dispatcher.Invoke(() =>
            {
                if (--_timeSec <= 0)
                    this.Close();

                this.TextBlock.Text = _timeSec.ToString();
            });
        }

        private void Window_Loaded(Object sender, RoutedEventArgs e)
        {
            _timer.Start();
        }

        private void Window_Closed(Object sender, EventArgs e)
        {
            _timer.Elapsed -= TimerTick;
            _timer.Stop();
        }

        private readonly Timer _timer;
        private          UInt32 _timeSec;
    }
}
