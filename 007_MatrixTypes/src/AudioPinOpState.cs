/*
 * Flag values for a pin's online or offline operational state.
 */
using System;

namespace MatrixTypes
{
    [Flags]
    public enum AudioPinOpState
    {
        stateUndefined = 0,
        stateOffline = 0x0001,
        stateOnline = 0x0002,
        Online = stateOnline,   // 019's spelling
    }
}
