using System;
using System.Linq;
using System.Windows.Forms;
using TaskProgressIndication.ViewModels;

namespace TaskProgressIndication.Helpers
{
    /// <summary>
    /// One progress window at a time: the tasks of a batch with their progress, and a button that
    /// cancels them.
    /// </summary>
    public static class TaskProgressHelper
    {
        private static Form _window;

        public static void ShowProgressWindow(TaskBatchViewModel batch, IWin32Window owner)
        {
            CloseProgressWindow();
            var list = new ListBox { Dock = DockStyle.Fill };
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
            cancel.Click += (s, e) =>
            {
                foreach (var item in batch.Items.Where(i => i.Cancellable != null))
                    item.Cancellable.Cancel();
            };
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                list.Items.Clear();
                foreach (var item in batch.Items)
                    list.Items.Add(string.Format("{0}: {1:0}%", item.Title, item.Progress * 100));
            };
            _window = new Form { Text = "Progress", Width = 360, Height = 200, StartPosition = FormStartPosition.CenterParent };
            _window.Controls.Add(list);
            _window.Controls.Add(cancel);
            _window.FormClosed += (s, e) => timer.Dispose();
            timer.Start();
            _window.Show(owner);
        }

        public static void CloseProgressWindow()
        {
            if (_window == null)
                return;
            _window.Close();
            _window = null;
        }
    }
}
