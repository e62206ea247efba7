// Stand-in for the Blackmagic ATEM Switchers SDK COM interop (BMDSwitcherAPI), which is not in
// the tree and not served: only the members 004's ATEM driver calls (see CBMDSwitcherDiscovery
// for the switcher it talks to).
namespace BMDSwitcherAPI
{
    public enum _BMDSwitcherConnectToFailure
    {
        bmdSwitcherConnectToFailureNoResponse = 1,
        bmdSwitcherConnectToFailureIncompatibleFirmware,
        bmdSwitcherConnectToFailureCorruptData,
        bmdSwitcherConnectToFailureStateSync,
        bmdSwitcherConnectToFailureStateSyncTimedOut,
    }

    public enum _BMDSwitcherPropertyId
    {
        bmdSwitcherPropertyIdProductName = 1,
    }

    public enum _BMDSwitcherInputPropertyId
    {
        bmdSwitcherInputPropertyIdLongName = 1,
    }

    public enum _BMDSwitcherMixEffectBlockPropertyId
    {
        bmdSwitcherMixEffectBlockPropertyIdProgramInput = 1,
        bmdSwitcherMixEffectBlockPropertyIdPreviewInput,
        bmdSwitcherMixEffectBlockPropertyIdTransitionPosition,
        bmdSwitcherMixEffectBlockPropertyIdTransitionFramesRemaining,
        bmdSwitcherMixEffectBlockPropertyIdInTransition,
    }
}
