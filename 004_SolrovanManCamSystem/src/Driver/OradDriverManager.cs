/*
 * Relays commands from the titration module to an Orad3dPlay renderer and reports the renderer's
 * results back. Activate builds the driver from Address and Port, hooks the result callback,
 * subscribes to "status" events from the titration module, connects, and starts a watchdog thread
 * that checks the connection every 3 seconds and reconnects when it is down. Each accepted event
 * is parsed into a TitrationAction whose simple actions are sent in order, and each result list
 * comes back as one "status" event. Deactivate stops the watchdog before it unhooks, disconnects
 * and drops the subscription.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Solrovan.Events;
using Solrovan.Sys;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Objects.Driver;

namespace Solrovan.ManCamSystem.Driver
{
    public class OradDriverManager : IEventEndPoint
    {
        Orad3dPlay Orad3dPlayDriver;
        private IEventServerConnection EventSubscription;

        private String address = String.Empty;
        private int port;
        private EvtAddress titrationModuleAddr;


        private const string StatusEventName = "status";

        public string Address
		{
			get { return address; }
			set { address = value; }
		}

        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        public EvtAddress TitrationModuleAddr
        {
            get { return titrationModuleAddr; }
            set { titrationModuleAddr = value; }
        }

        public void Activate()
        {
            // A new driver is built on each activation from the configured Address and Port.
            Orad3dPlayDriver = new Orad3dPlay(Address, Port);
            Orad3dPlayDriver.OnOradExecutedResultList += new ExecutedResultList(OnOradExecutedResultList);

            EventSubscription = EventManager.Connect(this, "OradDriverThread");
            // Subscribes only to "status" events from the titration module's module and host.
            EventSubscription.Subscribe(StatusEventName, null, titrationModuleAddr.Module, titrationModuleAddr.Host);

            // First connection attempt; if it fails, the watchdog thread retries it.
            Orad3dPlayDriver.Connect();

            // Reset before the thread starts so the watchdog loop runs.
            StopCheckConnected = false;
            ConnectingThread = new Thread(CheckOrad3dPlayDriverConnected);
            ConnectingThread.Start();
        }

        public void Deactivate()
        {
            // The watchdog notices this flag within one 3-second sleep, and the join waits at most
            // 5 seconds.
            StopCheckConnected = true;

            if ((ConnectingThread != null) && (ConnectingThread.ThreadState == ThreadState.Running))
            {
                ConnectingThread.Join(5000);
            }
            // A new delegate instance removes the handler because delegates compare equal by
            // target and method.
            Orad3dPlayDriver.OnOradExecutedResultList -= new ExecutedResultList(OnOradExecutedResultList);
            Orad3dPlayDriver.Disconnect();

            EventSubscription.UnSubscribe();
            EventSubscription.Disconnect();
            EventSubscription = null;     
        }

        private void CheckOrad3dPlayDriverConnected()
        {
            // Polls every 3 seconds and attempts a reconnect on each poll that finds the driver
            // disconnected.
            while (!StopCheckConnected)
            {
                if (!Orad3dPlayDriver.IsConnected())
                {
                    DebugLog.DoDbgLog("ManCamSystem", "OradDriverManager", "Connection with Orad3dPlay lost", EVT_LOG_TYPE.DBGSTR_DEBUG);
                    Orad3dPlayDriver.Connect();
                }
                Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Written by Activate and Deactivate and read by the watchdog thread.
        /// </summary>
        private bool StopCheckConnected = false;
        private Thread ConnectingThread;

        #region IEventEndPoint Members

        public string EventEndPointName
        {
            get
            {
                return "OradDriverManagerPlugin";
            }
        }

        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        public IEvent OnEvent(IEvent evt)
        {
            if (evt.Sender == EventEndPointName)
                return null;

            // Only events from the titration module are forwarded to the renderer.
            if (evt.Sender != titrationModuleAddr.Address)
                return null;
            SendCommandToDriver(evt);
            return null;
        }

        private void SendCommandToDriver(IEvent evt)
        {
            // Commands that arrive while disconnected are dropped, not queued.
            if (!Orad3dPlayDriver.IsConnected())
                return;          
            // The simple actions are sent one by one in list order.
            var action = TitrationAction.PopFromEvent(evt);
            foreach (var simpleAction in action.SimpleActions)
            {
                Orad3dPlayDriver.SendData(simpleAction);
            }
        }

        /// <summary>
        /// Builds one "status" event with an "executed_collect" node for each reply; an empty list
        /// still sends an event, with no nodes.
        /// </summary>
        private void OnOradExecutedResultList(List<string> replyCollection)
        {
            var Evt = EventManager.CreateDigiEvent();
            Evt.Sender = EventEndPointName;
            Evt.Type = StatusEventName;
            Evt.Receiver = titrationModuleAddr.Address;
            foreach (string reply in replyCollection)
            {
                var replyNode = Evt.CreateNode("executed_collect", "");
                replyNode.SetValue("msg", reply);
            }
            EventManager.FireEvent(Evt);
        }
        #endregion
    }
}
