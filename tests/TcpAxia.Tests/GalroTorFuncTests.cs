using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using GalroTor;
using Xunit;

namespace TcpAxia.Tests
{
    /// <summary>
    /// GalroTor (005) against a link server of the test's own: NUL-ended XML packages.
    /// </summary>
    public class GalroTorFuncTests
    {
        private static XElement Read(Peer p)
        {
            return XElement.Parse(p.ReadUntil("\0").TrimEnd('\0'));
        }

        private static void Write(Peer p, string xml)
        {
            p.Write(xml + "\0");
        }

        /// <summary>
        /// Initialize, and the server's side of the HOST handshake.
        /// </summary>
        private static Peer Connect(Func.CallbackEvent callback)
        {
            var server = new Peer();
            Func.Initialize("SRV", "CLIENT", "127.0.0.1", server.Port, callback);
            try
            {
                for (int i = 0; i < 50; i++)
                {
                    server.Accept(10000);
                    var hello = server.ReadUntil("\0");
                    // The client waits 5 ms for the answer; else it drops the link and calls again.
                    Write(server, "<root><Type>HOST</Type><HOST>SRV</HOST></root>");
                    Assert.Equal("CLIENT", XElement.Parse(hello.TrimEnd('\0')).Element("HOST").Value);
                    if (!server.ClosedWithin(300))
                        return server;
                }
                throw new System.TimeoutException("no HOST handshake");
            }
            catch
            {
                Func.Deinitialize();
                server.Dispose();
                throw;
            }
        }

        [Fact]
        public void SendsEventAndPassesReceivedEventToCallback()
        {
            var got = new BlockingCollection<string>();
            using (var server = Connect(s => got.Add(s)))
            {
                try
                {
                    Func.SendEvent("IDS", "<ID>7</ID>");
                    var evt = Read(server);
                    Assert.Equal("EVT", evt.Element("Type").Value);
                    Assert.Equal("IDS", evt.Element("Cmd").Value);
                    Assert.Equal("LinkServerPlug-Plugin", evt.Element("Dst").Value);
                    Assert.Equal("&lt;ID&gt;7&lt;/ID&gt;", evt.Element("ARGS").Element("ELEMENTS").Value);

                    Write(server, "<root><Type>EVT</Type><Cmd>OPEN</Cmd><Src>SRV</Src><ARGS><ELEMENTS>&lt;ID&gt;8&lt;/ID&gt;</ELEMENTS></ARGS></root>");
                    Assert.True(got.TryTake(out var xml, 10000));
                    Assert.Equal("<ELEMENTS><ID>8</ID></ELEMENTS>", xml);
                }
                finally
                {
                    Func.Deinitialize();
                }
            }
        }

        [Fact]
        public void SentXmlKeepsItsEscapedAmpersandAndLessThan()
        {
            using (var server = Connect(null))
            {
                try
                {
                    Func.SendEvent("IDS", "<NAME>Tom &amp; Jerry &lt;3</NAME>");
                    // The link server unescapes &lt; &gt; &quote; and then &amp; once.
                    var sent = Read(server).Element("ARGS").Element("ELEMENTS").Value
                        .Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quote;", "\"").Replace("&amp;", "&");
                    Assert.Equal("Tom & Jerry <3", XElement.Parse(sent).Value);
                }
                finally
                {
                    Func.Deinitialize();
                }
            }
        }

        [Fact]
        public void SaveInSolrovanAsksAndTakesTheReply()
        {
            using (var server = Connect(null))
            {
                try
                {
                    var save = Task.Run(() => Func.SaveInSolrovan("<ITEM/>"));
                    var ask = Read(server);
                    Assert.Equal("ASK", ask.Element("Type").Value);
                    Assert.Equal("SAVE", ask.Element("Cmd").Value);
                    Assert.Equal("&lt;ITEM/&gt;", ask.Element("ARGS").Element("ELEMENTS").Value);

                    Write(server, "<root><Type>REP</Type><Id>" + ask.Element("Id").Value + "</Id><Cmd>ANSWER</Cmd><Dst>CLIENT</Dst><Src>SRV</Src></root>");
                    Assert.True(save.Wait(10000));
                    Assert.True(save.Result);
                }
                finally
                {
                    Func.Deinitialize();
                }
            }
        }

        [Fact]
        public void SendEventWaitAnswerReturnsTheAnswersElements()
        {
            using (var server = Connect(null))
            {
                try
                {
                    var answer = Task.Run(() =>
                    {
                        var evt = Read(server);
                        // The dialog takes the first package that comes while it is shown.
                        for (int i = 0; i < 100 && !Application.OpenForms.OfType<frmProcessing>().Any(f => f.Visible); i++)
                            Thread.Sleep(100);
                        Thread.Sleep(300);
                        Write(server, "<root><Type>EVT</Type><Cmd>ANSWER</Cmd><Src>SRV</Src><ARGS><ELEMENTS>&lt;LIST/&gt;</ELEMENTS></ARGS></root>");
                        return evt;
                    });
                    Assert.Equal("<ELEMENTS><LIST/></ELEMENTS>", Func.SendEventWaitAnswer("GETLIST", 5000));
                    Assert.Equal("GETLIST", answer.Result.Element("Cmd").Value);
                }
                finally
                {
                    Func.Deinitialize();
                }
            }
        }
    }
}
