using System;
using System.Diagnostics;
using System.Threading;

namespace TORBEVIA.Core
{
    /// <summary>
    /// Scoped Monitor lock for a using block. Reentrant, like lock(). A positive lockTimeOut (in
    /// seconds) only reports a long wait through Trace; the lock is still taken before the block
    /// runs.
    /// </summary>
    public sealed class DbgLock : IDisposable
    {
        private readonly object _obj;
        private bool _taken;

        public DbgLock(object obj, string name = null, long lockTimeOut = 0)
        {
            _obj = obj;
            if (lockTimeOut > 0)
            {
                Monitor.TryEnter(_obj, TimeSpan.FromSeconds(lockTimeOut), ref _taken);
                if (_taken)
                    return;
                Trace.WriteLine(string.Format("DbgLock {0}: waiting longer than {1} s", name ?? _obj.GetType().FullName, lockTimeOut));
            }
            Monitor.Enter(_obj, ref _taken);
        }

        public void Dispose()
        {
            if (!_taken)
                return;
            _taken = false;
            Monitor.Exit(_obj);
        }
    }
}
