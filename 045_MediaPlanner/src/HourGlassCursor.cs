/*
 * Shows the wait cursor while any instance is undisposed. A static count tracks live instances,
 * the default cursor comes back only when the last one is disposed, and a second Dispose does
 * nothing.
 */
using System;
using System.Windows.Forms;

namespace MediaPlanner
{
    public class HourGlassCursor : IDisposable
    {
        private static int usageCount = 0;

        private bool       disposed;

        public HourGlassCursor()
        {
            usageCount++;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            if (disposed)
                return;

            usageCount--;

            if (usageCount == 0)
                Cursor.Current = Cursors.Default;

            disposed = true;
        }
    }
}
