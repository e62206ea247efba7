using System.Collections;
using System.Collections.Generic;

namespace D3API.Common.Generic
{
    /// <summary>
    /// Enumerator over a snapshot of a ThreadSafeList; each step is taken under the list's lock.
    /// </summary>
    public class ThreadSafeEnumerator<T> : IEnumerator<T>
    {
        private readonly IEnumerator<T> _inner;
        private readonly object _sync;

        public ThreadSafeEnumerator(IEnumerator<T> inner, object sync)
        {
            _inner = inner;
            _sync = sync;
        }

        public T Current => _inner.Current;

        object IEnumerator.Current => _inner.Current;

        public bool MoveNext()
        {
            lock (_sync)
                return _inner.MoveNext();
        }

        public void Reset()
        {
            lock (_sync)
                _inner.Reset();
        }

        public void Dispose()
        {
            _inner.Dispose();
        }
    }
}
