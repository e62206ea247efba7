using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// Captions (004): the caption manager plays a caption action on the CG driver its device is
    /// mapped to, and each driver sends it in its own command format.
    /// </summary>
    public class CaptionTests
    {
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
