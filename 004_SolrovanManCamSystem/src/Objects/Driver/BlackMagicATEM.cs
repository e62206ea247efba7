/*
 * Drives a Blackmagic ATEM video switcher through its COM SDK. A discovery object made in the
 * constructor opens the link in Connect, and SwitcherConnected then registers callback objects on
 * the switcher, on each input the iterator yields and on the first mix effect block. The nested
 * monitor classes implement the SDK callback interfaces and turn property changes into plain
 * events that the outer class handles. A program input change becomes OnProgramChanged, carrying
 * the input id as a string. A switcher disconnect unhooks the callbacks, drops the COM references
 * and raises OnDeviceDisconnected. SwitchDevice, GetDevicesList and GetActiveDeviceId act on the
 * Switcher and MixEffectBlock fields, so they need a prior successful Connect.
 */
using BMDSwitcherAPI;
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Runtime.InteropServices;


namespace Solrovan.ManCamSystem.Objects.Driver
{

    public class BlackMagicATEM
    {
        /// <summary>
        /// Raised with the new program input id as a string whenever the first mix effect block
        /// reports a program input change.
        /// </summary>
        public event ProgramChangedEventHandler OnProgramChanged;
        /// <summary>
        /// Raised only after OnSwitcherDisconnected has cleared the connection state and released
        /// the callbacks, so handlers already see IsConnected() return false.
        /// </summary>
        public event DeviceDisconnectedEventHandler OnDeviceDisconnected;

        /// <summary>
        /// Set by Connect after SwitcherConnected has run and cleared by OnSwitcherDisconnected;
        /// IsConnected reports it.
        /// </summary>
        bool ConnectedState;
        String DeviceName;
        IBMDSwitcher Switcher;
        IBMDSwitcherDiscovery SwitcherDiscovery;
        /// <summary>
        /// First mix effect block of the switcher. It is null before a connect, when none was
        /// found, and after a disconnect, so each method here that uses it either checks for null
        /// or catches the exception.
        /// </summary>
        public IBMDSwitcherMixEffectBlock MixEffectBlock;
        SwitcherMonitor SwitcherMon;
        MixEffectBlockMonitor MixEffectMonitor;

        /// <summary>
        /// Holds one monitor per input seen at connect time, kept so OnSwitcherDisconnected can
        /// remove each callback. It is cleared only there, so a second SwitcherConnected without a
        /// disconnect in between appends to it.
        /// </summary>
        List<InputMonitor> InputMonitors = new List<InputMonitor>();

        public BlackMagicATEM()
        {
            // The SDK COM objects need a multithreaded apartment: the driver thread that creates
            // them gets it before it starts (Mono refuses to change a running thread's apartment).
            SwitcherDiscovery = new CBMDSwitcherDiscovery();
            // Both monitors are made once per driver instance and reused for every connection, so
            // their events are wired here rather than in Connect.
            SwitcherMon = new SwitcherMonitor();
            MixEffectMonitor = new MixEffectBlockMonitor();

            // Only logs; the constructor carries on and the field stays null.
            if (SwitcherDiscovery == null)
            {
                DebugLog.DoDbgLog("BlackMagicATEM Driver", "CBMDSwitcherDiscovery", "Could not create Switcher Discovery Instance. ATEM Switcher Software may not be installed.", EVT_LOG_TYPE.IMP);
            }

            SwitcherMon.SwitcherDisconnected += new SwitcherEventHandler(OnSwitcherDisconnected);
            MixEffectMonitor.InTransitionChanged += new SwitcherEventHandler(OnInTransitionChanged);
            MixEffectMonitor.PreviewInputChanged += new SwitcherEventHandler(OnPreviewInputChanged);
            MixEffectMonitor.ProgramInputChanged += new SwitcherEventHandler(OnProgramInputChanged);
            MixEffectMonitor.TransitionFramesRemainingChanged += new SwitcherEventHandler(OnTransitionFramesRemainingChanged);
            MixEffectMonitor.TransitionPositionChanged += new SwitcherEventHandler(OnTransitionPositionChanged);

            ConnectedState = false;
        }

        /// <summary>
        /// Opens the link to the switcher at ipAddr and, on success, wires up the callbacks before
        /// reporting connected. Only a COMException is caught. hr is pre-set so the catch can read
        /// it to choose a log message, and false is returned without touching ConnectedState.
        /// </summary>
        public bool Connect(string ipAddr)
        {
            _BMDSwitcherConnectToFailure hr = 0;

            try
            {
                SwitcherDiscovery.ConnectTo(ipAddr, out Switcher, out hr);
            }
            catch (COMException)
            {
                if (hr == _BMDSwitcherConnectToFailure.bmdSwitcherConnectToFailureNoResponse)
                {
                    DebugLog.DoDbgLog("BlackMagicATEM Driver", "Connect", "No response from Switcher", EVT_LOG_TYPE.IMP);
                }
                else if (hr == _BMDSwitcherConnectToFailure.bmdSwitcherConnectToFailureIncompatibleFirmware)
                {
                    DebugLog.DoDbgLog("BlackMagicATEM Driver", "Connect", "Switcher has incompatible firmware", EVT_LOG_TYPE.IMP);
                }
                else
                {
                    DebugLog.DoDbgLog("BlackMagicATEM Driver", "Connect", "Connection failed for unknown reason", EVT_LOG_TYPE.IMP);
                }

                return false;
            }

            // ConnectedState becomes true even when SwitcherConnected returned early for want of a
            // mix effect block; SwitchDevice then does nothing and GetActiveDeviceId returns "-1".
            SwitcherConnected();
            ConnectedState = true;
            return true;
        }

        public bool IsConnected()
        {
            return this.ConnectedState;
        }

        void SwitcherConnected()
        {
            String tempDeviceName = null;
            // The product name is read once per connection and is what GetDeviceName returns
            // afterwards.
            Switcher.GetString(_BMDSwitcherPropertyId.bmdSwitcherPropertyIdProductName, ref tempDeviceName);

            DeviceName = tempDeviceName;

            // Register switcher property change callback
            Switcher.AddCallback(((IBMDSwitcherCallback)SwitcherMon));

            // Create input monitors
            IBMDSwitcherInputIterator inputIterator;

            if ((SwitcherAPIHelper.CreateIterator(Switcher, out inputIterator)))
            {
                IBMDSwitcherInput input;

                // Next yields null once the iterator is exhausted, which ends the loop.
                inputIterator.Next(out input);
                while (input != null)
                {
                    // The monitor is added before its callback is registered, so the next lines
                    // read it back as the last element of the list.
                    InputMonitors.Add(new InputMonitor(input));

                    input.AddCallback(InputMonitors[InputMonitors.Count - 1]);
                    InputMonitors[InputMonitors.Count - 1].LongNameChanged += new SwitcherEventHandler(OnInputLongNameChanged);
                    inputIterator.Next(out input);
                }
            }

            // Use first mix effect block
            MixEffectBlock = null;
            IBMDSwitcherMixEffectBlockIterator iterator;
            // The bool result is ignored; a failed lookup leaves iterator at its default of null,
            // which the check below handles.
            SwitcherAPIHelper.CreateIterator(Switcher, out iterator);

            if (iterator != null)
            {
                // Only the first block is taken, so no callbacks are registered on any further
                // blocks.
                iterator.Next(out MixEffectBlock);
            }

            // Without a block the method returns before registering MixEffectMonitor, so no
            // program change events arrive for this connection.
            if (MixEffectBlock == null)
            {
                DebugLog.DoDbgLog("BlackMagicATEM Driver", "SwitcherConnected", "Unexpected: Could not get first mix effect block", EVT_LOG_TYPE.IMP);
                return;
            }

            MixEffectBlock.AddCallback(MixEffectMonitor);
            long programInput;
            MixEffectBlock.GetInt(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput, out programInput);
        }

        public string GetDeviceName()
        {
            return this.DeviceName;
        }

        /// <summary>
        /// Converts deviceId to the numeric input id and sets it as program or preview on the first
        /// mix effect block. For example, "3" becomes 3. "abc", or an out-of-range value such as
        /// "99999999999999999999", throws inside Convert.ToInt64, is logged, and the call returns.
        /// A null string converts to 0. Nothing happens when no block is held, SwitchType values
        /// other than Program and Preview are ignored, and SetInt failures are not caught.
        /// </summary>
        public void SwitchDevice(string deviceId,  SwitchType switchType)
        {
            long devId = -1;

            try
            {
                devId = Convert.ToInt64(deviceId);
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("BlackMagicATEM Driver", "SwitchDevice", ex.Message, EVT_LOG_TYPE.IMP);
                return;
            }

            if (MixEffectBlock != null)
            {
                switch (switchType)
                {
                    case SwitchType.Program:
                        {
                            MixEffectBlock.SetInt(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput, devId);
                            break;
                        }
                    case SwitchType.Preview:
                        {
                            MixEffectBlock.SetInt(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdPreviewInput, devId);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Walks the switcher inputs afresh on each call and returns one PhysDevice per input,
        /// holding the numeric id as a string and the long name. An empty list comes back when no
        /// CreateIterator method can be found.
        /// </summary>
        public List<PhysDevice> GetDevicesList()
        {
            var listDevices = new List<PhysDevice>();

            IBMDSwitcherInputIterator inputIterator;

            if (SwitcherAPIHelper.CreateIterator(Switcher, out inputIterator) == false)
                return listDevices;

            IBMDSwitcherInput input;
            long inputId;
            String inputName = null;

            inputIterator.Next(out input);
            while (input != null)
            {
                input.GetInputId(out inputId);
                input.GetString(_BMDSwitcherInputPropertyId.bmdSwitcherInputPropertyIdLongName, ref inputName);

                var physDevice = new PhysDevice();
                physDevice.Id = inputId.ToString();
                physDevice.Name = inputName;
                listDevices.Add(physDevice);

                inputIterator.Next(out input);
            }

            return listDevices;
        }

        /// <summary>
        /// Returns the program input id as a string. It returns "-1" when the read throws, which
        /// includes MixEffectBlock being null before a connect or after a disconnect.
        /// </summary>
        public string GetActiveDeviceId()
        {
            long now = -1;

            try
            {
                MixEffectBlock.GetInt(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput, out now);
            }
            catch(Exception)
            { }

            return now.ToString();
        }

        #region Callback

        /// <summary>
        /// Reached through SwitcherMonitor when the SDK reports the link lost. The state flag is
        /// cleared first, then each SDK callback is removed before its COM reference is dropped,
        /// and the outer event is raised last.
        /// </summary>
        void OnSwitcherDisconnected(object sender, Object args)
        {
            ConnectedState = false;

            foreach (InputMonitor inpMon in InputMonitors)
            {
                // Removing a freshly built delegate works because delegates compare equal by
                // target and method.
                inpMon.LongNameChanged -= new SwitcherEventHandler(OnInputLongNameChanged);
                inpMon.Input.RemoveCallback(inpMon);
            }
            InputMonitors.Clear();

            if (MixEffectBlock != null)
            {
                MixEffectBlock.RemoveCallback(MixEffectMonitor);
                MixEffectBlock = null;
            }

            if (Switcher != null)
            {
                Switcher.RemoveCallback(SwitcherMon);
                Switcher = null;
            }

            if(OnDeviceDisconnected != null)
                OnDeviceDisconnected();
        }

        void OnInputLongNameChanged(object sender, Object args)
        {
            
        }

        private void OnTransitionPositionChanged(object sender, object args)
        {
            try
            {
                double transitionPosition;
                MixEffectBlock.GetFloat(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdTransitionPosition, out transitionPosition);
            }
            catch (Exception)
            { }
        }

        private void OnTransitionFramesRemainingChanged(object sender, object args)
        {
            try
            {
                long framesRemaining;
                MixEffectBlock.GetInt(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdTransitionFramesRemaining, out framesRemaining);
            }
            catch (Exception)
            { }
        }

        private void OnInTransitionChanged(object sender, object args)
        {
            try
            {
                int state;
                MixEffectBlock.GetFlag(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdInTransition, out state);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Reads the id through GetActiveDeviceId because the callback arguments are null; a failed
        /// read is forwarded as "-1".
        /// </summary>
        private void OnProgramInputChanged(object sender, object args)
        {
            string id = this.GetActiveDeviceId();

            if ( this.OnProgramChanged != null )
                this.OnProgramChanged(id);
        }

        private void OnPreviewInputChanged(object sender, object args)
        {

            try
            {
                long deviceID;
                MixEffectBlock.GetInt(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdPreviewInput, out deviceID);
            }
            catch (Exception)
            { }
        }
        #endregion

        #region SwitcherMonitor Helper class
        /// <summary>
        /// Adapter registered on the switcher: it ignores property changes and forwards only the
        /// Disconnected notification, as an event with a null argument.
        /// </summary>
        class SwitcherMonitor : IBMDSwitcherCallback
        {
            public event SwitcherEventHandler SwitcherDisconnected;

            public SwitcherMonitor()
            { }

            void IBMDSwitcherCallback.PropertyChanged(_BMDSwitcherPropertyId propId)
            {

            }

            void IBMDSwitcherCallback.Disconnected()
            {
                if (SwitcherDisconnected != null)
                {
                    SwitcherDisconnected(this, null);
                }
            }
        }
        #endregion

        #region MixEffectMonitor Helper class
        /// <summary>
        /// Adapter registered on the mix effect block. It maps five property ids to separate
        /// events, each raised with the monitor as sender and null args, and drops any other
        /// property id.
        /// </summary>
        class MixEffectBlockMonitor : IBMDSwitcherMixEffectBlockCallback
        {
            public event SwitcherEventHandler ProgramInputChanged;
            public event SwitcherEventHandler PreviewInputChanged;
            public event SwitcherEventHandler TransitionFramesRemainingChanged;
            public event SwitcherEventHandler TransitionPositionChanged;
            public event SwitcherEventHandler InTransitionChanged;

            public MixEffectBlockMonitor()
            { }

            void IBMDSwitcherMixEffectBlockCallback.PropertyChanged(_BMDSwitcherMixEffectBlockPropertyId propId)
            {
                switch (propId)
                {
                    case _BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput:
                        {
                            if (this.ProgramInputChanged != null)
                                ProgramInputChanged(this, null);

                            break;
                        }

                    case _BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdPreviewInput:
                        {
                            if (this.PreviewInputChanged != null)
                                PreviewInputChanged(this, null);

                            break;
                        }

                    case _BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdTransitionFramesRemaining:
                        {
                            if (TransitionFramesRemainingChanged != null)
                                TransitionFramesRemainingChanged(this, null);

                            break;
                        }

                    case _BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdTransitionPosition:
                        {
                            if (TransitionPositionChanged != null)
                                TransitionPositionChanged(this, null);

                            break;
                        }

                    case _BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdInTransition:
                        {
                            if (InTransitionChanged != null)
                                InTransitionChanged(this, null);

                            break;
                        }

                    default:
                        { break; }
                }
            }
        }
        #endregion

        #region SwitcherAPIHelper Helper class
        class SwitcherAPIHelper
        {
            /// <summary>
            /// Uses reflection on the static type A to find a CreateIterator(ref Guid, out IntPtr)
            /// method, calls it with the interface id of B, and wraps the returned raw pointer as a
            /// COM object cast to B. For example, CreateIterator&lt;IBMDSwitcher,
            /// IBMDSwitcherInputIterator&gt; asks the switcher for its input iterator. It returns
            /// false, with output set to default(B), only when no such method exists; exceptions
            /// from the call itself propagate.
            /// </summary>
            public static bool CreateIterator<A, B>(A baseClass, out B output)
            {
                Guid iid = typeof(B).GUID;
                Type type = typeof(A);
                System.Reflection.MethodInfo method = type.GetMethod(
                    "CreateIterator",
                    new Type[] { typeof(Guid).MakeByRefType(), typeof(IntPtr).MakeByRefType() }
                );

                if (method == null)
                {
                    output = default(B);
                    return false;
                }

                // Reflection writes by-ref results back into this array, so after Invoke,
                // parameters[1] holds the interface pointer.
                object[] parameters = new object[] { iid, null };

                method.Invoke(baseClass, parameters);
                output = (B)Marshal.GetObjectForIUnknown((IntPtr)parameters[1]);

                return true;
            }
        }
        #endregion

        #region InputMonitor Helper class
        /// <summary>
        /// Keeps its input so OnSwitcherDisconnected can remove this callback from it. Of the input
        /// properties, only LongName changes are forwarded.
        /// </summary>
        private class InputMonitor : IBMDSwitcherInputCallback
        {
            private IBMDSwitcherInput input;
            public IBMDSwitcherInput Input { get { return input; } }

            public event SwitcherEventHandler LongNameChanged;

            public InputMonitor(IBMDSwitcherInput input)
            {
                this.input = input;
            }

            void IBMDSwitcherInputCallback.PropertyChanged(_BMDSwitcherInputPropertyId propId)
            {
                switch (propId)
                {
                    case _BMDSwitcherInputPropertyId.bmdSwitcherInputPropertyIdLongName:
                    {
                            if (LongNameChanged != null)
                            {
                                LongNameChanged(this, null);
                            }

                            break;
                        }

                    default:
                    { break; }
                }
            }
        }
        #endregion
    }
}
