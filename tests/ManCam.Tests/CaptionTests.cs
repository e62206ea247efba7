using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Solrovan.ManCamSystem.CaptionManager;
using Solrovan.ManCamSystem.Objects;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// Captions (004): the caption manager plays a caption action on the CG driver its device is
    /// mapped to, and each driver sends it in its own command format.
    /// </summary>
    public class CaptionTests
    {
        private static void Start(ManCamHost host, TcpPeer orad, TcpPeer magicSoftCommands, TcpPeer magicSoftReplies)
        {
            host.Start("[Captions] Solrovan.ManCamSystem.CaptionManager.CaptionManagerPlugin, SolrovanManCamSystem",
                "device Orad OradDriverManagerPlugin", "device MagicSoft MagicSoftManagerDriverPlugin",
                "[Orad] Solrovan.ManCamSystem.Driver.OradDriverPlugin, SolrovanManCamSystem",
                "ip 127.0.0.1", "port " + orad.Port, "titrationmoduleaddr CaptionManagerPlugin",
                "[MagicSoft] Solrovan.ManCamSystem.Driver.MagicSoftCGPlugin, SolrovanManCamSystem",
                "ip 127.0.0.1", "inpport " + magicSoftCommands.Port, "outport " + magicSoftReplies.Port, "titrationmoduleaddr CaptionManagerPlugin");
        }

        /// <summary>
        /// The player's progress as it notifies it: a music element (ELEM_TYPE 3) of a block of
        /// the schedule folder Studio, playing.
        /// </summary>
        private static void PlayerPlaysMusic()
        {
            var evt = Solrovan.Events.EventManager.CreateDigiEvent();
            evt.Type = "NOTIFY";
            evt.Sender = "NotifyPlayer";
            evt.Receiver = "CaptionManagerPlugin";
            var progress = evt.CreateNode("PROGRESS", "");
            progress.SetValue("ELEMS", 1);
            var elem = progress.CreateNode("ELEM_0", "");
            elem.SetValue("ID", 1);
            elem.SetValue("BLK_FILE_NAME", "Studio\\2030-01-01\\0001.blk");
            elem.SetValue("ELEM_TYPE", 3);
            elem.SetValue("NAME", "First song");
            elem.SetValue("POS_S10", 100);
            Solrovan.Events.EventManager.FireEvent(evt);
        }

        [Fact]
        public void MusicThePlayerStartsPlaysItsRulesCaptionAndAnActionDroppedOnTheRule()
        {
            using (var host = new ManCamHost())
            {
                var orad = host.Peer(new TcpPeer());
                var magicSoftCommands = host.Peer(new TcpPeer());
                Start(host, orad, magicSoftCommands, host.Peer(new TcpPeer()));
                var window = host.Show<CaptionManagerPlugin>();
                var actions = ManCamHost.Find<ListView>(window, "ActionsListView");
                Assert.Equal(new[] { "LowerThird Orad Text=%text_0%", "NameStrap MagicSoft Name=%text_0%", "Clip Skylark Video=%text_0%", "SongTitle Orad Text=%c.title%" },
                    actions.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
                var rules = ManCamHost.Find<DataGridView>(window, "sequenceDataGridView");
                rules.ClearSelection();
                rules.Rows[0].Selected = true;

                // As the drag of NameStrap from the list ends on the rule's actions.
                var ruleActions = ManCamHost.Find<DataGridView>(window, "actionsDataGridView");
                var drop = new DragEventArgs(new DataObject(actions.Items[1].Tag), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ruleActions, new object[] { drop });
                Assert.Equal(2, ruleActions.Rows.Count);

                // The sample's rule for music: SongTitle, on Orad, with the element's title, 5 s
                // before the element ends (at once: its length is not known); the dropped action 5 s
                // after it (its offset from the element's end, 0 s, less SongTitle's -5 s).
                PlayerPlaysMusic();
                Assert.True(orad.WaitFor("<Name>CtrlPlay</Name><Arguments><Arg><Value>First song</Value>"));
                Assert.True(ManCamHost.PumpUntil(() => magicSoftCommands.Received.Contains("*PROJECT_PLAY*Lower\r\n"), 10000));
            }
        }

        [Fact]
        public void OfTwoRulesOfAGroupTheOneOfHigherPriorityPlays()
        {
            using (var host = new ManCamHost())
            {
                // A second music rule in the group, of priority 2: NameStrap at once.
                var rule = "User\\CaptionSettings\\sequenceList\\sequence_1\\";
                host.Host.Settings.SetValue("User\\CaptionSettings\\sequenceList\\ActionsCount", 2);
                host.Host.Settings.SetValue(rule + "ElementMediaType", 3);
                host.Host.Settings.SetValue(rule + "Group", "Music");
                host.Host.Settings.SetValue(rule + "Priority", 2);
                host.Host.Settings.SetValue(rule + "ActionSequenceCount", 1);
                host.Host.Settings.SetValue(rule + "actionSequence_0\\Name", "NameStrap");
                var magicSoftCommands = host.Peer(new TcpPeer());
                Start(host, host.Peer(new TcpPeer()), magicSoftCommands, host.Peer(new TcpPeer()));

                PlayerPlaysMusic();
                Assert.True(magicSoftCommands.WaitFor("*PROJECT_PLAY*Lower\r\n"));
            }
        }

        [Fact]
        public void MagicSoftCaptionAfterTheCgDroppedItsConnectionGoesWhollyOverTheNewOne()
        {
            using (var host = new ManCamHost())
            {
                var magicSoftCommands = host.Peer(new TcpPeer());
                Start(host, host.Peer(new TcpPeer()), magicSoftCommands, host.Peer(new TcpPeer()));
                magicSoftCommands.Drop();
                // Until the driver has read the end of its connection.
                Thread.Sleep(500);

                ManCamHost.Fire("remote_play_titration", "VisualRadioPlugin", "CaptionManagerPlugin",
                    "cmd", "UpdateTitrationText", "action_name", "NameStrap", "text", "Anna Host");
                Assert.True(magicSoftCommands.WaitFor("*PROJECT_PLAY*Lower\r\n"));
                Assert.Equal("[Lower_Name]=Anna Host \r\n*PROJECT_PLAY*Lower\r\n", magicSoftCommands.Received);
            }
        }

        [Fact]
        public void CaptionActionReachesOradMagicSoftAndSkylarkInTheirFormats()
        {
            using (var host = new ManCamHost())
            {
                var orad = host.Peer(new TcpPeer());
                var magicSoftCommands = host.Peer(new TcpPeer());
                var magicSoftReplies = host.Peer(new TcpPeer());
                var skylark = host.Peer(new HttpPeer(r => "<?xml version=\"1.0\"?><methodResponse><params><param><value><int>1</int></value></param></params></methodResponse>"));
                host.Start("[Captions] Solrovan.ManCamSystem.CaptionManager.CaptionManagerPlugin, SolrovanManCamSystem",
                    "device Orad OradDriverManagerPlugin", "device MagicSoft MagicSoftManagerDriverPlugin", "device Skylark SkylarkManagerDriverPlugin",
                    "[Orad] Solrovan.ManCamSystem.Driver.OradDriverPlugin, SolrovanManCamSystem",
                    "ip 127.0.0.1", "port " + orad.Port, "titrationmoduleaddr CaptionManagerPlugin",
                    "[MagicSoft] Solrovan.ManCamSystem.Driver.MagicSoftCGPlugin, SolrovanManCamSystem",
                    "ip 127.0.0.1", "inpport " + magicSoftCommands.Port, "outport " + magicSoftReplies.Port, "titrationmoduleaddr CaptionManagerPlugin",
                    "[Skylark] Solrovan.ManCamSystem.Driver.SkylarkDriverPlugin, SolrovanManCamSystem",
                    "ip 127.0.0.1", "port " + skylark.Port, "titrationmoduleaddr CaptionManagerPlugin");

                // As the camera manager asks for a caption (mancam.settings.xml holds the actions).
                ManCamHost.Fire("remote_play_titration", "VisualRadioPlugin", "CaptionManagerPlugin",
                    "cmd", "UpdateTitrationText", "action_name", "LowerThird", "text", "Anna Host");
                Assert.True(orad.WaitFor("\r\n"));
                Assert.Equal("<AutomationCommand version=\"1\" id=\"5\"><Target><UID>1</UID></Target><Command><Name>CtrlPlay</Name>"
                    + "<Arguments><Arg><Value>Anna Host</Value></Arg></Arguments></Command></AutomationCommand>\r\n", orad.Received);

                ManCamHost.Fire("remote_play_titration", "VisualRadioPlugin", "CaptionManagerPlugin",
                    "cmd", "UpdateTitrationText", "action_name", "NameStrap", "text", "Anna Host");
                Assert.True(magicSoftCommands.WaitFor("*PROJECT_PLAY*Lower\r\n"));
                // The drivers take every caption status of the caption manager; each sends it on.
                Assert.EndsWith("[Lower_Name]=Anna Host \r\n*PROJECT_PLAY*Lower\r\n", magicSoftCommands.Received);

                ManCamHost.Fire("remote_play_titration", "VisualRadioPlugin", "CaptionManagerPlugin",
                    "cmd", "UpdateTitrationText", "action_name", "Clip", "text", "intro.mov");
                Assert.Equal("POST /RPC2 <methodCall><methodName>execute_action</methodName><params>"
                    + "<param><value><string>Channel 1</string></value></param><param><value><string>Play clip</string></value></param>"
                    + "<param><value><string>1</string></value></param><param><value><string>intro.mov</string></value></param></params></methodCall>",
                    skylark.Next("POST"));
            }
        }
    }
}
