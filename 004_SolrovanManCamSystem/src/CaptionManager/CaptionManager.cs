/*
 * Turns what the player reports as playing into timed caption actions sent to device modules.
 * After Activate connects to the event manager, a ten-second timer asks the NotifyPlayer module
 * for progress. Each progress report names the playing element, which is looked up in its schedule
 * to get its runtime, its attributes and the next element of the same type. A checker thread then
 * picks the matching action sequences and starts one thread per sequence, which waits out each
 * action's offset and fires a status event. VisualRadioPlugin events fire single actions directly,
 * and OradDriverManagerPlugin results go to OnExecutedCommandResultList.
 */
using System;
using System.Threading;
using System.Collections;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.ServiceModel;
using System.Windows.Forms;

using Solrovan.Sys;
using Solrovan.Events;
using Solrovan.AirSchedule;
using Solrovan.ManCamSystem;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.Objects.Driver;
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.CaptionManager
{
    /// <summary>
    /// Acts as an event end point named CaptionManagerPlugin. Activate must run before
    /// ReSubscribeEvents or Deactivate, because both use EventSubscription, which only Activate
    /// sets.
    /// </summary>
    public class CaptionManager : IEventEndPoint
    {
        /// <summary>
        /// This is a Windows Forms timer, so Tick is raised on the thread that owns the message
        /// loop it was started on, and SendAskNotify runs there.
        /// </summary>
        private System.Windows.Forms.Timer TimerNotify = new System.Windows.Forms.Timer();
        /// <summary>
        /// Starts as an empty element rather than null, so the first comparison in
        /// ExtractPlayerData and the string work in PlayerDataChanged have an object to use.
        /// </summary>
        private PlayerElem CurrentPlayerElem = new PlayerElem();
        /// <summary>
        /// Stays null until PlayerDataChanged finds a later element of the same type.
        /// ExtractPlayerData resets it whenever the current element changes.
        /// </summary>
        private PlayerElem NextPlayerElem;
        private CaptionSettings CaptionSettings;
        private IEventServerConnection EventSubscription;

        /// <summary>
        /// Subscribed for every working module. The two names below are subscribed only for the
        /// VisualRadioPlugin module.
        /// </summary>
        private const string StatusEventName = "status";
        private const string PlayTitrationEventName = "remote_play_titration";
        private const string PlayMovieClipEventName = "remote_play_movie_clip";

        /// <summary>
        /// Raised with the msg texts gathered from OradDriverManagerPlugin events.
        /// </summary>
        public event ExecutedResultList OnExecutedCommandResultList;
        /// <summary>
        /// Holds the action threads started for the current element. It also serves as the lock
        /// object for stopping old threads and starting new ones. Threads are never removed one by
        /// one; the whole list is cleared only after all of them have finished.
        /// </summary>
        List<Thread> TitrationEventThreads = new List<Thread>();
        /// <summary>
        /// Volatile, so action threads polling it outside the lock see the value set by
        /// CheckTitrationEventThreads without delay.
        /// </summary>
        volatile bool StopThreads = false;

        public CaptionManager(CaptionSettings titrationSettings)
        {
            CaptionSettings = titrationSettings;
            // Only the handler is wired here; the timer is neither configured nor started until
            // Activate.
            TimerNotify.Tick += new EventHandler(OnTimerNotifyTick);
        }

        public void Activate()
        {
            // The subscription must exist before ReSubscribeEvents runs, because that method first
            // calls UnSubscribe on it.
            EventSubscription = EventManager.Connect(this, "MAIN_THREAD");
            ReSubscribeEvents();

            // Ticks every 10000 ms, while each request sent by SendAskNotify carries NOTIFY_MS of
            // 20000.
            TimerNotify.Interval = 10000;
            TimerNotify.Start();
        }

        public void ReSubscribeEvents()
        {
            // Drops all earlier subscriptions first, so calling this again after the module list
            // changes does not add duplicate subscriptions.
            EventSubscription.UnSubscribe();
            foreach (IModuleAddress address in CaptionSettings.ModuleAddressManager.ModuleList)
            {
                // Only Working addresses are subscribed. Modules of any other address type produce
                // no events here.
                if (address.AddressType != ModuleAddressType.Working)
                    continue;

                // EvtAddress splits the stored address string into the module and host parts that
                // Subscribe takes.
                EvtAddress addr = new EvtAddress(address.Address);

                EventSubscription.Subscribe(CaptionManager.StatusEventName, null, addr.Module, addr.Host);

                if (address.ModuleName == "VisualRadioPlugin")
                {
                    EventSubscription.Subscribe(CaptionManager.PlayTitrationEventName, null, addr.Module, addr.Host);
                    EventSubscription.Subscribe(CaptionManager.PlayMovieClipEventName, null, addr.Module, addr.Host);
                }
            }
        }

        public void Deactivate()
        {
            // The timer is stopped before the subscription is dropped, so no tick runs against a
            // disconnected end point. After this call EventSubscription is null, and
            // ReSubscribeEvents must not be called until Activate runs again.
            TimerNotify.Stop();
            EventSubscription.UnSubscribe();
            EventSubscription.Disconnect();
            EventSubscription = null;
        }

        private void OnTimerNotifyTick(object sender, EventArgs e)
        {
            SendAskNotify();
        }

        private void SendAskNotify()
        {
            // The NotifyPlayer address is looked up again on every tick, so a changed address
            // takes effect on the next request. A missing or empty address only logs an error, and
            // the timer keeps running.
            IModuleAddress address = CaptionSettings.ModuleAddressManager.GetModuleByName("NotifyPlayer");
            if (address == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, "Can`t find NotifyPlayer Address", EVT_LOG_TYPE.Error);
                return;
            }

            if (string.IsNullOrEmpty(address.Address))
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, "NotifyPlayer Address is NULL", EVT_LOG_TYPE.Error);
                return;
            }

            // Asks the NotifyPlayer module to send PROGRESS notifications to this end point. Those
            // replies reach OnEvent and then ExtractPlayerData.
            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = this.EventEndPointName;
            evt.Type = "ASK_NOTIFY";
            evt.Receiver = address.Address;
            evt.SetValue("NOTIFY_NAME", "PROGRESS");
            evt.SetValue("NOTIFY_MS", 20000);
            evt.SetValue("NOTIFY_DIRECT", 1);
            EventManager.FireEvent(evt);
        }

        #region IEventEndPoint Members

        public string EventEndPointName
        {
            get { return "CaptionManagerPlugin"; }
        }

        public bool OnAcceptEvent(IEvent evt)
        {
            // Every event is accepted. Filtering happens in OnEvent by comparing the sender with
            // module addresses.
            return true;
        }

        public IEvent OnEvent(IEvent evt)
        {
            // Events this end point fired itself come back through the event manager and are
            // ignored.
            if (evt.Sender == EventEndPointName)
                return null;

            // The three addresses are resolved for every incoming event, and a missing module logs
            // an error each time. The IsNullOrEmpty checks below stop an event with an empty
            // sender from matching an unresolved module.
            string NotifyPlayerAddress = GetModuleAddress("NotifyPlayer");
            string OradDriverManagerAddress = GetModuleAddress("OradDriverManagerPlugin");
            string VisualRadioAddress = GetModuleAddress("VisualRadioPlugin");

            if (evt.Sender == NotifyPlayerAddress && !string.IsNullOrEmpty(NotifyPlayerAddress))
                ExtractPlayerData(evt);

            if (evt.Sender == OradDriverManagerAddress && !string.IsNullOrEmpty(OradDriverManagerAddress))
                ExtractExecutedDriverData(evt);

            if (evt.Sender == VisualRadioAddress && !string.IsNullOrEmpty(VisualRadioAddress))
                CheckCommandFromCCm(evt);

            // No reply event is ever returned to the sender.
            return null;
        }

        /// <summary>
        /// Returns an empty string, never null, when the module is unknown or its address is empty,
        /// and logs an error in both cases.
        /// </summary>
        private string GetModuleAddress(string moduleName)
        {
            IModuleAddress address = CaptionSettings.ModuleAddressManager.GetModuleByName(moduleName);
            if (address == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, string.Format("Can`t find Address for module {0}", moduleName), EVT_LOG_TYPE.Error);
                return (string.Empty);
            }

            if (string.IsNullOrEmpty(address.Address))
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, string.Format("Module Address is NULL for module {0}", moduleName), EVT_LOG_TYPE.Error);
                return (string.Empty);
            }

            return address.Address;
        }

        /// <summary>
        /// Handles a PROGRESS report. If the report lists no elements, all action threads are
        /// stopped. Otherwise only ELEM_0 is read, and a new element triggers the schedule lookup
        /// and a fresh checker thread.
        /// </summary>
        private void ExtractPlayerData(IEvent evt)
        {
            IValueContainer progress = evt.FindNode("PROGRESS");
            if (progress == null)
                return;

            // A report with ELEMS equal to 0 means nothing is playing. The running action threads
            // are stopped, and this call blocks until they have all ended.
            if (Convert.ToInt32(progress.GetValue("ELEMS")) == 0)
            {
                CheckTitrationEventThreads();
                return;
            }

            IValueContainer elem = progress.FindNode("ELEM_0");
            if (elem == null)
                return;

            PlayerElem plElem = new PlayerElem();
            plElem.elemId = Convert.ToInt64(elem.GetValue("ID"));
            plElem.blkId = Convert.ToInt64(elem.GetValue("BLOCK_ID"));
            plElem.blkFileName = Convert.ToString(elem.GetValue("BLK_FILE_NAME"));
            plElem.elemType = Convert.ToInt32(elem.GetValue("ELEM_TYPE"));
            plElem.title = Convert.ToString(elem.GetValue("NAME"));
            plElem.artist = Convert.ToString(elem.GetValue("ARTIST"));
            plElem.posS10 = Convert.ToInt32(elem.GetValue("POS_S10"));

            // A zero POS_S10 position clears the current element but leaves running action threads
            // alone. Because the cleared element differs from the next report's element, the
            // following non-zero report counts as a change.
            if (plElem.posS10 == 0)
            {
                CurrentPlayerElem.Clear();
                return;
            }

            // Repeated reports of the same element end here, so sequences are started once per
            // element rather than on every notification.
            if (CurrentPlayerElem == plElem)
                return;

            CurrentPlayerElem = plElem;
            NextPlayerElem = null;
            PlayerDataChanged();
        }

        /// <summary>
        /// Finds the current element in its schedule to fill in its runtime, block type, attributes
        /// and video flag, and looks for the next element of the same type. The checker thread is
        /// started even when the element is not found.
        /// </summary>
        private void PlayerDataChanged()
        {
            DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, "Player data changed", EVT_LOG_TYPE.All);

            // Taken before the schedule is opened and scanned. The checker thread later subtracts
            // it from its own start time, so action timing includes the lookup time.
            DateTime PlayerDataChangedTime = DateTime.Now;
            // blkFileName must have the form folder\dateFolder\blockFile. For example,
            // D:\Air\X\b.blk gives dateStr X and folderAndDate D:\Air, and X must parse as a date.
            int lastBackSlash = CurrentPlayerElem.blkFileName.LastIndexOf('\\');
            if (lastBackSlash == -1)
            {
                DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, "Bad blkFileName", EVT_LOG_TYPE.Warning);
                return;
            }
            string blockName = CurrentPlayerElem.blkFileName.Substring(lastBackSlash + 1, CurrentPlayerElem.blkFileName.Length - lastBackSlash - 1);
            string folderAndDate = CurrentPlayerElem.blkFileName.Substring(0, lastBackSlash);
            int folder = folderAndDate.LastIndexOf('\\');
            if (folder == -1)
            {
                DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, "Bad dateBegIndex", EVT_LOG_TYPE.Warning);
                return;
            }                    
            // The length lastBackSlash - folder - 1 is the text between the last two backslashes,
            // which is the date folder name.
            var dateStr = folderAndDate.Substring(folder + 1, lastBackSlash - folder - 1);
            folderAndDate = folderAndDate.Substring(0, folder);

            DateTime date;
            if (!DateTime.TryParse(dateStr, out date))
            {
                DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Bad date folder name: {0}", dateStr), EVT_LOG_TYPE.Warning);
                return;
            }
            // The schedule folder is the path above the date folder, and the parsed date selects
            // which schedule to open.
            IScheduleFolder scheduleFolder = ScheduleManager.GetScheduleFolder(folderAndDate);
            if (scheduleFolder == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Try to get schedule folder: {0}. IScheduleFolder is null.", folderAndDate), EVT_LOG_TYPE.Warning);
                return;
            }

            ISchedule schedule = scheduleFolder.OpenSchedule(date);
            if (schedule == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Try to load schedule on date {0}. ISchedule is null.", date.ToShortDateString()), EVT_LOG_TYPE.Warning);
                return;
            }

            bool NextElemFounden = false;
            bool CurrentElemFounden = false;
            foreach (IScheduleBlock block in schedule.Blocks)
            {
                // Blocks are skipped, comparing file names without regard to case, until the
                // current element's block is reached. After the current element is found, every
                // later block is searched for the next element.
                if (!CurrentElemFounden && (block.FileName.ToLower() != CurrentPlayerElem.blkFileName.ToLower()))
                    continue;

                // Block types above VJ are folded into Common, the plain block that a BLOCK rule
                // matches.
                int blockType = block.Type <= (int)BlockType.VJ ? block.Type : (int)BlockType.Common;
                
                foreach(IMediaElem elem in block.Elements)
                {
                    if (!CurrentElemFounden)
                    {
                        // Elements are matched by their id inside the block. Elements before the
                        // match are skipped, and the matching element is never taken as the next
                        // one.
                        CurrentElemFounden = Convert.ToInt64(elem.IdInScheduleBlock) == CurrentPlayerElem.elemId;
                        if (CurrentElemFounden)
                        {
                            // Runtime comes from the element's markup as seconds. The action
                            // threads use it for EndElement and percent offsets.
                            CurrentPlayerElem.runtime = GetElemRuntimeDuration(elem.CurrentMarkup);
                            CurrentPlayerElem.blockType = blockType;
                            CurrentPlayerElem.blockUserAttribs = GetAttributesList(block.Values);
                            CurrentPlayerElem.elemUserAttribs = GetAttributesList(elem.Values);
                            CurrentPlayerElem.playingElem = elem.IsVideo ? PlayingElem.Video : PlayingElem.Audio;
                        }
                    }
                    else
                    {                        
                        // The next element must have the same element type as the current one.
                        // Elements of other types after it are skipped.
                        if (Convert.ToInt32(elem.Type) != CurrentPlayerElem.elemType)//find element type
                            continue;

                        PlayerElem nextPlayerElem = new PlayerElem();
                        // The next element's id is converted to a 32-bit value, while the current
                        // element's id is compared as a 64-bit value.
                        nextPlayerElem.elemId = Convert.ToInt32(elem.IdInScheduleBlock);
                        nextPlayerElem.blkFileName = block.FileName;
                        nextPlayerElem.elemType = Convert.ToInt32(elem.Type);
                        nextPlayerElem.blockType = blockType;
                        nextPlayerElem.title = elem.Name;
                        MedaElemHelper helper = new MedaElemHelper(elem);
                        nextPlayerElem.artist = helper.GetArtist();
                        nextPlayerElem.blockUserAttribs = GetAttributesList(block.Values);
                        nextPlayerElem.elemUserAttribs = GetAttributesList(elem.Values);
                        nextPlayerElem.playingElem = elem.IsVideo ? PlayingElem.Video : PlayingElem.Audio;
                        NextPlayerElem = nextPlayerElem;

                        DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Update next player element"), EVT_LOG_TYPE.All);
                        NextElemFounden = true;
                        break;
                    }
                }

                // The first match ends both loops, so NextPlayerElem is the nearest later element
                // of the same type.
                if (NextElemFounden)
                    break;
            }

            // The schedule is disposed only after the thread is started. The thread reads the
            // player fields, not the schedule.
            StartTitrationActionSequenceCheckerThread(PlayerDataChangedTime);
            schedule.Dispose();
        }

        private void StartTitrationActionSequenceCheckerThread(DateTime question)
        {
            var val = new List<object>();
            val.Add(question);

            // The matching work runs off the event thread, because stopping old action threads can
            // block for some time.
            var thr = new Thread(TitrationActionSequenceChecker) { Name = "TitrationActionSequenceCheckerThread" };
            thr.Start(val);
        }

        /// <summary>
        /// This is called both from the event thread and from each checker thread. It raises
        /// StopThreads so running action threads leave their wait loops, polls every 50 ms until
        /// none is alive, then clears the list and lowers the flag.
        /// </summary>
        private void CheckTitrationEventThreads()
        {
            lock (TitrationEventThreads)
            {
                if (TitrationEventThreads.Count == 0)
                {
                    StopThreads = false;
                    return;
                }

                StopThreads = true;
                bool noActiveThreads = false;
                while (!noActiveThreads)
                {
                    System.Threading.Thread.Sleep(50);
                    noActiveThreads = !TitrationEventThreads.Exists((th) => th.IsAlive);
                }
                TitrationEventThreads.Clear();
                StopThreads = false;
            }
        }

        /// <summary>
        /// Runs once per element change. Under the list lock it first waits for all old action
        /// threads to end, then starts one OnGenerateTitrationEvents thread per matching sequence.
        /// Each thread gets a five-item argument list in the order that OnGenerateTitrationEvents
        /// reads.
        /// </summary>
        private void TitrationActionSequenceChecker(object arg)
        {
            try
            {
                if (arg == null)
                    return;

                List<object> args = (List<object>)arg;
                if (args.Count != 1)
                    return;

                DateTime question = (DateTime)args[0];
                // Monitor locks may be taken again by the same thread, so the nested lock inside
                // CheckTitrationEventThreads does not block here. Holding the lock keeps the event
                // thread's stop call from running between the stop and the new starts.
                lock (TitrationEventThreads)
                {
                    CheckTitrationEventThreads();

                    // Reads the CurrentPlayerElem field as it is when this thread runs, which may
                    // already be a newer element than the one that started the thread.
                    List<TitrationActionSequence> foundenSequences = FindAvailableSequences(CurrentPlayerElem);

                    if (foundenSequences.Count == 0)
                        DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Can not find actionSequences on PlayerDataChanged for element: {0}", CurrentPlayerElem.ToString()), EVT_LOG_TYPE.All);

                    foreach (TitrationActionSequence actionSequence in foundenSequences)
                    {
                        List<object> threadArgs = new List<object>();
                        // The delay between the player change and now is passed as a start offset,
                        // so each action's wait is shortened by the time already spent.
                        threadArgs.Add(DateTime.Now - question);
                        // This list is always passed empty. OnGenerateTitrationEvents reads it
                        // into variableText.
                        threadArgs.Add(new List<string>());
                        // Each thread gets the result of Clone() rather than the shared fields,
                        // which later player changes overwrite.
                        threadArgs.Add(CurrentPlayerElem.Clone());
                        threadArgs.Add(NextPlayerElem != null ? NextPlayerElem.Clone() : null);
                        threadArgs.Add(actionSequence);

                        Thread t = new Thread(OnGenerateTitrationEvents);
                        TitrationEventThreads.Add(t);
                        t.Start(threadArgs);
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Exception in TitrationActionSequenceChecker:{0}", ex.Message), EVT_LOG_TYPE.Error);
            }
        }

        /// <summary>
        /// Builds a name-to-text map from schedule values. A null collection gives an empty map.
        /// Two values with the same name make Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, string> GetAttributesList(IEnumerable values)
        {
            Dictionary<string, string> attribs = new Dictionary<string, string>();
            if (values == null)
                return attribs;

            foreach (IValue val in values)
                attribs.Add(val.Name, val.Value.ToString());

            return attribs;
        }

        private double GetElemRuntimeDuration(Markup markup)
        {
            // Subtracts four markup positions from the total sample count and divides by the
            // sampling frequency, rounding to two decimals with halves away from zero. For
            // example, 8,820,000 samples with marks summing to 441,000 at 44100 Hz gives 8,379,000
            // / 44100 = 190.00 s.
            return Math.Round(((double)markup.SmplTotalSize - markup.GetMark(Markup.LabelId.Start) - markup.GetMark(Markup.LabelId.Load) - markup.GetMark(Markup.LabelId.FadeOutStart) - markup.GetMark(Markup.LabelId.FadeOutEnd)) / markup.SamplingFrequency, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Scores each sequence by which criteria match: an element attribute is worth 8, a block
        /// attribute 4, the element media type 2 and the block media type 1. Sequences scoring 0
        /// are dropped. It returns the last entry after sorting with the comparer below, or null
        /// when nothing matched.
        /// </summary>
        private TitrationActionSequence FindAvailableSequence(PlayerElem elem)
        {
            List<TitrationActionSequence> list = CaptionSettings.SequenceManager.ActionSequence;
            int ElemUserAttrib = 1 << 3;
            int BlkUserAttrib = 1 << 2;
            int ElemMediaType = 1 << 1;
            int BlkMediaType = 1 << 0;
            List<KeyValuePair<TitrationActionSequence, int>> founden = new List<KeyValuePair<TitrationActionSequence, int>>();
            foreach (TitrationActionSequence seq in list)
            {
                int value = 0;
                if (!string.IsNullOrEmpty(seq.ElementUserAttribute))
                {
                    // Criteria are written as Name=Value. Name alone gives an empty value. Split
                    // always returns at least one part, so Name is always taken.
                    string[] attrib = seq.ElementUserAttribute.Split('=');
                    if (attrib.Length != 0)
                    {
                        string attribName = attrib[0];
                        string attribValue = attrib.Length > 1 ? attrib[1] : "";
                        if (elem.ContainsAttribute(attribName, attribValue, true))
                            value |= ElemUserAttrib;
                    }
                }

                if (!string.IsNullOrEmpty(seq.BlockUserAttribute))
                {
                    string[] attrib = seq.BlockUserAttribute.Split('=');
                    if (attrib.Length != 0)
                    {
                        string attribName = attrib[0];
                        string attribValue = attrib.Length > 1 ? attrib[1] : "";
                        if (elem.ContainsAttribute(attribName, attribValue, false))
                            value |= BlkUserAttrib;
                    }
                }

                if (seq.ElementMediaType != MediaType.No && (int)seq.ElementMediaType == elem.elemType)
                {
                    value |= ElemMediaType;
                }

                if (seq.BlockMediaType != BlockMediaType.UNDEFINED && (int)seq.BlockMediaType == elem.blockType)
                {
                    value |= BlkMediaType;
                }

                if (value != 0)
                    founden.Add(new KeyValuePair<TitrationActionSequence, int>(seq, value));
            }

            Comparison<KeyValuePair<TitrationActionSequence, int>> comparer = delegate(KeyValuePair<TitrationActionSequence, int> itemLeft, KeyValuePair<TitrationActionSequence, int> itemRight)
            {
                return itemLeft.Value < itemRight.Value ? 1 : 0;
            };

            founden.Sort(comparer);
            return founden.Count > 0 ? founden[founden.Count - 1].Key : null;
        }

        /// <summary>
        /// Keeps a sequence only when every criterion it sets matches the element. Then, within
        /// each Group, it keeps all sequences that share the highest priority.
        /// </summary>
        private List<TitrationActionSequence> FindAvailableSequences(PlayerElem elem)
        {
            List<TitrationActionSequence> list = CaptionSettings.SequenceManager.ActionSequence;
            List<TitrationActionSequence> founden = new List<TitrationActionSequence>();

            int ElemUserAttrib = 1 << 3;
            int BlkUserAttrib = 1 << 2;
            int ElemMediaType = 1 << 1;
            int BlkMediaType = 1 << 0;
            foreach (TitrationActionSequence seq in list)
            {
                int seqCfg = 0;
                int founded = 0;

                // seqCfg records which criteria the sequence sets, and founded records which of
                // them match. The bits are the same four as in FindAvailableSequence.
                if (!String.IsNullOrEmpty(seq.ElementUserAttribute))
                    seqCfg |= ElemUserAttrib;
                if (!String.IsNullOrEmpty(seq.BlockUserAttribute))
                    seqCfg |= BlkUserAttrib;
                if (seq.ElementMediaType != MediaType.No)
                    seqCfg |= ElemMediaType;
                if (seq.BlockMediaType != BlockMediaType.UNDEFINED)
                    seqCfg |= BlkMediaType;

                if (!string.IsNullOrEmpty(seq.ElementUserAttribute))
                {
                    string[] attrib = seq.ElementUserAttribute.Split('=');
                    if (attrib.Length != 0)
                    {
                        string attribName = attrib[0];
                        string attribValue = attrib.Length > 1 ? attrib[1] : "";
                        // The third argument is true for the element attribute check and false for
                        // the block attribute check below.
                        if (elem.ContainsAttribute(attribName, attribValue, true))
                            founded |= ElemUserAttrib;
                    }
                }

                if (!string.IsNullOrEmpty(seq.BlockUserAttribute))
                {
                    string[] attrib = seq.BlockUserAttribute.Split('=');
                    if (attrib.Length != 0)
                    {
                        string attribName = attrib[0];
                        string attribValue = attrib.Length > 1 ? attrib[1] : "";
                        if (elem.ContainsAttribute(attribName, attribValue, false))
                            founded |= BlkUserAttrib;
                    }
                }

                if (seq.ElementMediaType != MediaType.No && (int)seq.ElementMediaType == elem.elemType)
                    founded |= ElemMediaType;

                if (seq.BlockMediaType != BlockMediaType.UNDEFINED && (int)seq.BlockMediaType == elem.blockType)
                    founded |= BlkMediaType;

                // Requiring founded == seqCfg makes all criteria mandatory, and founded != 0
                // rejects sequences that set no criteria. For example, a sequence with an element
                // attribute and a block media type has seqCfg 9. If only the attribute matches,
                // founded is 8 and the sequence is rejected.
                if (founded != 0 && founded == seqCfg)
                    founden.Add(seq);
            }

            // Sequences are grouped by their Group text, keeping the order of the settings list
            // within each group.
            Dictionary<string, List<TitrationActionSequence>> groups = new Dictionary<string, List<TitrationActionSequence>>();

            foreach (TitrationActionSequence seq in founden)
            {
                if (!groups.ContainsKey(seq.Group))
                    groups.Add(seq.Group, new List<TitrationActionSequence>());
                groups[seq.Group].Add(seq);
            }
            
            List<TitrationActionSequence> result = new List<TitrationActionSequence>();
            foreach (var group in groups)
            {
                Comparison<TitrationActionSequence> comparer = delegate(TitrationActionSequence item1, TitrationActionSequence item2)
                {
                    // Sequences are ordered by ascending priority, so the last item after
                    // sorting holds the highest priority.
                    return item1.Priority.CompareTo(item2.Priority);
                };

                group.Value.Sort(comparer);

                // Every group has at least one item, so the last index is valid. For example,
                // priorities 1, 3 and 3 keep both sequences of priority 3.
                int maxPriority = group.Value[group.Value.Count - 1].Priority;
                result.AddRange(group.Value.FindAll(item => item.Priority == maxPriority));
            }

            return result;
        }
        
        [MTAThread]
        private void OnGenerateTitrationEvents(object arg)
        {
            try
            {
                DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, "Start OnGenerateTitrationEvents", EVT_LOG_TYPE.All);

                List<object> args = (List<object>)arg;

                if (args == null)
                {
                    DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, "Bad args on GenerateTitrationEvents", EVT_LOG_TYPE.Error);
                    return;
                }

                if (args.Count != 5)
                {
                    DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, "Args.Count != 5 on GenerateTitrationEvents", EVT_LOG_TYPE.Error);
                    return;
                }

                // The casts follow the order in which TitrationActionSequenceChecker builds the
                // list. A wrong type throws, and the exception is logged below.
                TimeSpan startOffset = (TimeSpan)args[0];
                List<string> variableText = (List<string>)args[1];
                PlayerElem currentElem = (PlayerElem)args[2];
                PlayerElem nextElem = (PlayerElem)args[3];
                TitrationActionSequence titrSequence = (TitrationActionSequence)args[4];

                if (currentElem == null)
                {
                    DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, "CurrentElem is null on GenerateTitrationEvents", EVT_LOG_TYPE.Warning);
                    return;
                }

                if (titrSequence == null)
                {
                    DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Can not find actionSequence on GenerateTitrationEvents for element: {0}", currentElem.ToString()), EVT_LOG_TYPE.All);
                    return;
                }

                if (titrSequence.ActionSequence.Count == 0)
                {
                    DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("ActionSequence Count is 0 for element: {0}", currentElem.ToString()), EVT_LOG_TYPE.Warning);
                    return;
                }

                bool forcedStop = false;
                double secText = startOffset.TotalSeconds;
                foreach (SequenceAction action in titrSequence.ActionSequence)
                {
                    // An action is found by matching either its Id or its Name with the stored id.
                    // Unknown ids are logged and skipped without advancing secText.
                    TitrationAction titrAction = CaptionSettings.ActionManager.Actions.Find(titrAct => titrAct.Id == action.TitrationActionId || titrAct.Name == action.TitrationActionId);
                    if (titrAction == null)
                    {
                        DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("TitrationAction is null for action: {0}", action.TitrationActionId), EVT_LOG_TYPE.All);
                        continue;
                    }
                    
                    double currentElemRuntime = currentElem.runtime;
                    double actionOccurrence = 0;
                    if (action.IsSecondsOffset)
                        actionOccurrence = action.ExecuteElementType == ExecuteElementType.EndElement ? (currentElemRuntime - action.OffsetValue - secText) : (action.OffsetValue - secText);
                    else
                    {
                        // For percent offsets, OffsetValue is a percentage of the runtime, and
                        // secText is subtracted as for second offsets. For example 25% of 80 s is
                        // 20 s, or 60 s for EndElement.
                        double secTextOffset = action.OffsetValue * currentElemRuntime / 100;
                        actionOccurrence = action.ExecuteElementType == ExecuteElementType.EndElement ? (currentElemRuntime - secTextOffset - secText) : (secTextOffset - secText);
                    }

                    DateTime waitTime = DateTime.Now + TimeSpan.FromSeconds(actionOccurrence);
                    // Polls every 200 ms, so a stop request is noticed within about that time.
                    // Once forcedStop is set it stays set, and no later action in the sequence
                    // waits.
                    while (!forcedStop && DateTime.Now < waitTime)
                    {                        
                        if (StopThreads)
                        {
                            DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Forced stop before execute action: {0}", titrAction.Name), EVT_LOG_TYPE.All);
                            forcedStop = true;
                            break;
                        }

                        System.Threading.Thread.Sleep(200);
                    }

                    // After a forced stop, actions whose CmdStatus is NotExecute are dropped. All
                    // other actions are still sent at once.
                    if (forcedStop && action.CmdStatus == CommandStatus.NotExecute)
                        continue;

                    DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Execute action:{0}", titrAction.Name), EVT_LOG_TYPE.All);
                    SendActionMessage(titrAction, currentElem, nextElem);
                    // Adding the wait moves secText to this action's target time. For example,
                    // with targets of 5 s and 12 s from a 0.5 s start, the waits are 4.5 s and 7
                    // s.
                    secText += actionOccurrence;
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Exception in OnGenerateTitrationEvents:{0}", ex.Message), EVT_LOG_TYPE.Error);
            }
        }

        /// <summary>
        /// Builds one status event for the module mapped to the action's device, with a
        /// simple_action node for each simple action and a param node for each parameter.
        /// Placeholders in parameter values are filled from the current and next element.
        /// </summary>
        public void SendActionMessage(TitrationAction action, PlayerElem currentElem, PlayerElem nextElem)
        {
            string deviceModule = GetModuleAddress(this.CaptionSettings.DevicesMap[action.DeviceName]);

            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = this.EventEndPointName;
            evt.Type = "status";
            evt.Receiver = deviceModule;

            foreach (SimpleTitrationAction simplyAction in action.SimpleActions)
            {
                IValueContainer elem = evt.CreateNode("simple_action", "");
                elem.SetValue("cmd", simplyAction.Cmd);
                elem.SetValue("ctrl_id", simplyAction.DeviceId);
                // elem_type sends the playing element's Video or Audio flag as an integer.
                elem.SetValue("elem_type", Convert.ToInt32(currentElem.playingElem));

                foreach (var param in simplyAction.Params)
                {
                    IValueContainer parameter = elem.CreateNode("param", "");
                    parameter.SetValue("id", param.Key);

                    //Replace all symbols from cfg
                    string value = param.Value;

                    // Replacements run in this order, so text inserted by one replacement is still
                    // searched by the later ones. For example, "%C.Title% by %c.artist%" with
                    // title Song and artist Band becomes "Song by Band".
                    value = ReplaceIgnoreCase(value, "%c.artist%", currentElem.artist);
                    value = ReplaceIgnoreCase(value, "%c.title%", currentElem.title);

                    if (currentElem.elemUserAttribs.ContainsKey("Video"))
                        value = ReplaceIgnoreCase(value, "%video%", currentElem.elemUserAttribs["Video"]);

                    // Attribute keys are lowercased to build the placeholder, but case is ignored
                    // when matching, so %C.ELEM.Mood% also matches a key Mood.
                    foreach (var attrib in currentElem.elemUserAttribs)
                        value = ReplaceIgnoreCase(value, string.Format("%c.elem.{0}%", attrib.Key.ToLower()), attrib.Value);

                    foreach (var attrib in currentElem.blockUserAttribs)
                        value = ReplaceIgnoreCase(value, string.Format("%c.block.{0}%", attrib.Key.ToLower()), attrib.Value);

                    // Without a next element, the %n.* placeholders stay in the text unchanged.
                    if (nextElem != null)
                    {
                        value = ReplaceIgnoreCase(value, "%n.artist%", nextElem.artist);
                        value = ReplaceIgnoreCase(value, "%n.title%", nextElem.title);

                        foreach (var attrib in nextElem.elemUserAttribs)
                            value = ReplaceIgnoreCase(value, string.Format("%n.elem.{0}%", attrib.Key.ToLower()), attrib.Value);

                        foreach (var attrib in nextElem.blockUserAttribs)
                            value = ReplaceIgnoreCase(value, string.Format("%n.block.{0}%", attrib.Key.ToLower()), attrib.Value);
                    }

                    // When nothing was replaced, the original value is sent. Placeholders are
                    // matched regardless of case, and other text keeps its original case.
                    value = value == param.Value.ToLower() ? param.Value : value;
                    parameter.SetValue("value", value);
                }
            }

            EventManager.FireEvent(evt);
        }

        private static string ReplaceIgnoreCase(string input, string pattern, string replacement)
        {
            // Regex.Escape makes the dots and percent signs match literally. The evaluator lambda
            // inserts the replacement as plain text, so a $ in it is not read as a group
            // reference. A null replacement becomes an empty string.
            return Regex.Replace(input, Regex.Escape(pattern), m => replacement ?? string.Empty, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Same event layout as SendActionMessage but without elem_type, and placeholders come only
        /// from pars as %key%. It returns early and logs when the device name has no module
        /// mapping.
        /// </summary>
        private void SendInternalActionMessage(TitrationAction action, List<KeyValuePair<string, string>> pars)
        {
            if (!this.CaptionSettings.DevicesMap.ContainsKey(action.DeviceName))
            {
                DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Can`t find device with name:{0}", action.DeviceName), EVT_LOG_TYPE.All);
                return;
            }

            string deviceModule = GetModuleAddress(this.CaptionSettings.DevicesMap[action.DeviceName]);

            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = this.EventEndPointName;
            evt.Type = "status";
            evt.Receiver = deviceModule;

            foreach (SimpleTitrationAction simplyAction in action.SimpleActions)
            {
                IValueContainer elem = evt.CreateNode("simple_action", "");
                elem.SetValue("cmd", simplyAction.Cmd);
                elem.SetValue("ctrl_id", simplyAction.DeviceId);

                foreach (var param in simplyAction.Params)
                {
                    IValueContainer parameter = elem.CreateNode("param", "");
                    parameter.SetValue("id", param.Key);

                    //Replace all symbols from cfg
                    string value = param.Value;

                    foreach (KeyValuePair<string, string> valuePair in pars)
                        value = ReplaceIgnoreCase(value, string.Format("%{0}%", valuePair.Key.ToLower()), valuePair.Value);

                    value = value == param.Value.ToLower() ? param.Value : value;
                    parameter.SetValue("value", value);
                }
            }

            EventManager.FireEvent(evt);
        }

        private void ExtractExecutedDriverData(IEvent evt)
        {
            List<string> messages = new List<string>();
            // Only msg values inside executed_collect containers are gathered. The event is still
            // raised, with an empty list, when there are none.
            foreach (IValueContainer container in evt)
            {
                if (container.ContainerName != "executed_collect")
                    continue;

                foreach (IValue value in container.Values)
                {
                    if (value.Name == "msg")
                        messages.Add(Convert.ToString(value.Value));
                }
            }

            if (OnExecutedCommandResultList != null)
                OnExecutedCommandResultList.Invoke(messages);
        }

        private void CheckCommandFromCCm(IEvent evt)
        {
            // Only the two command names below are handled. Any other cmd value is ignored.
            string commandName = Convert.ToString(evt.GetValue("cmd"));
            switch (commandName)
            {
                case "UpdateTitrationText":
                    PlayTitration(evt);
                    break;
                case "PlayMovieClip":
                    PlayMovieClip(evt);
                    break;
            }
        }

        private void PlayTitration(IEvent evt)
        {
            string titrationAction = Convert.ToString(evt.GetValue("action_name"));
            TitrationAction action = CaptionSettings.ActionManager.Actions.Find(act => act.Name == titrationAction);
            if (action == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Can`t find titration action: {0}", titrationAction), EVT_LOG_TYPE.Error);
                return;
            }

            List<KeyValuePair<string, string>> pars = new List<KeyValuePair<string, string>>();
            // The text is split on semicolons into numbered placeholders. For example,
            // "Hello;World" fills %text_0% with Hello and %text_1% with World.
            string[] textsVar = Convert.ToString(evt.GetValue("text")).Split(';');
            for (int i = 0; i < textsVar.Length; i++)
                pars.Add(new KeyValuePair<string, string>(string.Format("text_{0}", i), textsVar[i]));

            SendInternalActionMessage(action, pars);
        }

        private void PlayMovieClip(IEvent evt)
        {
            string titrationAction = Convert.ToString(evt.GetValue("action_name"));
            TitrationAction action = CaptionSettings.ActionManager.Actions.Find(act => act.Name == titrationAction);
            if (action == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", this.EventEndPointName, string.Format("Can`t find action with name:{0}", titrationAction), EVT_LOG_TYPE.Error);
                return;
            }

            List<KeyValuePair<string, string>> pars = new List<KeyValuePair<string, string>>();
            // An empty list means the action's parameter values are sent exactly as configured.
            SendInternalActionMessage(action, pars);
        }
        #endregion
    }
}
