// Stand-in for the routing matrix server: one pin of the matrix it pretends to be.
using System.Collections.Generic;

namespace MatrixServer
{
    public class MatrixServerPin
    {
        // MatrixTypes (007) numbers as the matrix protocol carries them
        public const int TypeInput = 0;
        public const int TypeOutput = 1;
        public const int CapsCuePin = 0x0080;
        public const int StateProtected = 0x0040;
        public const int OpStateOnline = 0x0002;

        public string Id;
        public string UserName;
        public int Type;
        public int DefCaps;
        public int StateFlags;
        /// <summary>
        /// Ids of the inputs routed to this output.
        /// </summary>
        public readonly List<string> Mixes = new List<string>();
    }
}
