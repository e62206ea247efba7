// Stand-in for Wintellect.PowerCollections.Pair<TFirst, TSecond> (PowerCollections is not served):
// two values kept together. Written from its callers.
using System;

namespace Wintellect.PowerCollections
{
    [Serializable]
    public struct Pair<TFirst, TSecond>
    {
        public TFirst First;
        public TSecond Second;

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }
    }
}
