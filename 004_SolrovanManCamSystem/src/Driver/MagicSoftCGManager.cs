/*
 * Bridges the event bus to a MagicSoftCG driver. Activate builds and connects the driver from
 * Address, InpPort and OutPort, then subscribes to "status" events from the configured module.
 * Each matching event is decoded into simple actions, and for each one the driver's variables are
 * set and then a play, stop, fast-forward or playlist command is sent. Deactivate tears down both
 * the driver link and the subscription, so it relies on Activate having run first.
 */
using System;
using System.Collections.Generic;

using Solrovan.Events;
using Solrovan.Sys;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Objects.Driver;

namespace Solrovan.ManCamSystem.Driver
{
    public class MagicSoftCGManager : IEventEndPoint
    {
        private IEventServerConnection EventSubscription;

        private String address = String.Empty;
        private MagicSoftCG titrationDrv;

        private int inpPort;
        private int outPort;
        private EvtAddress titrationModuleAddr;

        public string Address
        {
            get { return address; }
            set { address = value; }
        }

        public int InpPort
        {
            get { return inpPort; }
            set { inpPort = value; }
        }

        public int OutPort
        {
            get { return outPort; }
            set { outPort = value; }
        }

        public EvtAddress TitrationModuleAddr
        {
            get { return titrationModuleAddr; }
            set { titrationModuleAddr = value; }
        }

        public void Activate()
        {
            // The properties must be set before this call. A failed Connect is only logged, and
            // ApplyTextData later retries the connection for each action.
            titrationDrv = new MagicSoftCG(Address, InpPort, OutPort);
            if (!titrationDrv.Connect())
                DebugLog.DoDbgLog("MagicSoftCGManager", "Activate", "Can not connected with MagicSoftCG", EVT_LOG_TYPE.DBGSTR_ERR);

            EventSubscription = EventManager.Connect(this, "MagicSoftCGThread");
            // The subscription is filtered by the module and host of TitrationModuleAddr, so that
            // property must be non-null by now.
            EventSubscription.Subscribe(StatusEventName, null, titrationModuleAddr.Module, titrationModuleAddr.Host);
        }

        public void Deactivate()
        {
            // Both fields are created in Activate, so calling Deactivate first throws a
            // NullReferenceException.
            titrationDrv.Disconnect();

            EventSubscription.UnSubscribe();
            EventSubscription.Disconnect();
            EventSubscription = null;
        }

        private const string StatusEventName = "status";
        #region IEventEndPoint Members

        public string EventEndPointName
        {
            get
            {
                return "MagicSoftManagerDriverPlugin";
            }
        }

        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        public IEvent OnEvent(IEvent evt)
        {
            // Events sent under this endpoint's own name are dropped.
            if (evt.Sender == EventEndPointName)
                return null;

            // Only status events from the module address are applied. Returning null means no
            // reply event is produced.
            if ((evt.Sender == titrationModuleAddr.Address)  && (evt.Type == StatusEventName))
            {
                ApplyTextData(evt);
            }
            return null;
        }

        private void ApplyTextData(IEvent evt)
        {
            var action = TitrationAction.PopFromEvent(evt);
            foreach (var simpleAction in action.SimpleActions)
            {
                // The connection is checked before each action. If reconnecting fails, only that
                // action is skipped and the loop moves on to the rest.
                if (!titrationDrv.IsConnected())
                {
                    titrationDrv.Disconnect();
                    if (!titrationDrv.Connect())
                    {
                        DebugLog.DoDbgLog("MagicSoftCGManager", "ApplyTextData", "Can not connected with MagicSoftCG", EVT_LOG_TYPE.DBGSTR_ERR);
                        continue;
                    }
                }
                // Every parameter is written to the device before its command runs.
                foreach (KeyValuePair<string, string> param in simpleAction.Params)
                {
                    titrationDrv.ChangeVariable(simpleAction.DeviceId, param.Key, param.Value);
                }

                switch (simpleAction.Cmd)
                {
                    case "On":
                        titrationDrv.Play(simpleAction.DeviceId);
                        break;
                    case "Off":
                        titrationDrv.Stop(simpleAction.DeviceId);
                        break;
                    case "FFW":
                        titrationDrv.FFW(simpleAction.DeviceId);
                        break;
                    case "StartPlaylist":
                        titrationDrv.StartPlaylist(simpleAction.DeviceId);
                        break;
                    case "StopPlaylist":
                        // Unlike the other commands, StopPlaylist is sent without a device id.
                        titrationDrv.StopPlaylist();
                        break;
                    // Any unrecognised command falls back to Play, so a command such as "Toggle"
                    // plays the device.
                    default:
                        titrationDrv.Play(simpleAction.DeviceId);
                        break;
                }
            }
        }
        #endregion
    }
}
