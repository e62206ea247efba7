/*
 * Bit flags for a pin's live state; MatrixPin tests SignalPresent, PinProtected and
 * FlagPinDisabled with masks.
 */
using System;

namespace MatrixTypes
{
    [Flags]
    public enum MatrixPinState
    {
        None = 0,
        SignalPresent = 0x00000001,
        PinMuted = 0x00000002,
        MeteringActive = 0x00000004,
        FlagSignalValid = 0x00000008,
        FlagPinDisabled = 0x00000010,
        SignalClipped = 0x00000020,
        PinProtected = 0x00000040
    }
}
