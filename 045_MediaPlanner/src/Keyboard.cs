/*
 * Named integer key codes that match Windows virtual-key values, such as 13 for Enter and 37 to 40
 * for the arrow keys; UpKey and Up have the same value.
 */
using System;

namespace MediaPlanner
{
    class Keyboard
    {
        internal const Int32 UpKey = 38;
        internal const Int32 Home = 36;
        internal const Int32 End = 35;
        internal const Int32 Insert = 45;
        internal const Int32 Delete = 46;
        internal const Int32 Enter = 13;
        internal const Int32 Left = 37;
        internal const Int32 Right = 39;
        internal const Int32 Up = 38;
        internal const Int32 Down = 40;
        internal const Int32 PageUp = 33;
        internal const Int32 PageDown = 34;
    }
}
