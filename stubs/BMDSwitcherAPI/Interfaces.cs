// Stand-in for the Blackmagic ATEM Switchers SDK COM interop (BMDSwitcherAPI), which is not in
// the tree and not served: only the members 004's ATEM driver calls (see CBMDSwitcherDiscovery
// for the switcher it talks to).
using System;
using System.Runtime.InteropServices;

namespace BMDSwitcherAPI
{
    public interface IBMDSwitcherCallback
    {
        void PropertyChanged(_BMDSwitcherPropertyId propId);
        void Disconnected();
    }

    public interface IBMDSwitcherInputCallback
    {
        void PropertyChanged(_BMDSwitcherInputPropertyId propId);
    }

    public interface IBMDSwitcherMixEffectBlockCallback
    {
        void PropertyChanged(_BMDSwitcherMixEffectBlockPropertyId propId);
    }

    public interface IBMDSwitcher
    {
        void GetString(_BMDSwitcherPropertyId propId, ref string value);
        void AddCallback(IBMDSwitcherCallback callback);
        void RemoveCallback(IBMDSwitcherCallback callback);
        /// <summary>
        /// An iterator of the interface iid (inputs or mix effect blocks) as an IUnknown pointer.
        /// </summary>
        void CreateIterator(ref Guid iid, out IntPtr ppv);
    }

    public interface IBMDSwitcherInput
    {
        void GetInputId(out long inputId);
        void GetString(_BMDSwitcherInputPropertyId propId, ref string value);
        void AddCallback(IBMDSwitcherInputCallback callback);
        void RemoveCallback(IBMDSwitcherInputCallback callback);
    }

    // The iterators are asked for by interface id (CreateIterator).
    [Guid("716a17d4-3c2e-4ef5-b174-3c029085310b")]
    public interface IBMDSwitcherInputIterator
    {
        void Next(out IBMDSwitcherInput input);
    }

    public interface IBMDSwitcherMixEffectBlock
    {
        void GetInt(_BMDSwitcherMixEffectBlockPropertyId propId, out long value);
        void SetInt(_BMDSwitcherMixEffectBlockPropertyId propId, long value);
        void GetFloat(_BMDSwitcherMixEffectBlockPropertyId propId, out double value);
        void GetFlag(_BMDSwitcherMixEffectBlockPropertyId propId, out int value);
        void AddCallback(IBMDSwitcherMixEffectBlockCallback callback);
        void RemoveCallback(IBMDSwitcherMixEffectBlockCallback callback);
    }

    [Guid("b2deaeae-31bb-4cb1-9b42-8b0bced7da10")]
    public interface IBMDSwitcherMixEffectBlockIterator
    {
        void Next(out IBMDSwitcherMixEffectBlock block);
    }

    public interface IBMDSwitcherDiscovery
    {
        void ConnectTo(string deviceAddress, out IBMDSwitcher switcherDevice, out _BMDSwitcherConnectToFailure failReason);
    }
}
