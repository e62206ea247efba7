/*
 * Sends automation commands as one-line XML documents over a single SocketClient and turns what
 * comes back into lists of complete reply documents. Incoming bytes are appended to
 * ReplyCollector, which cuts out each finished <Reply>...</Reply> block and keeps any incomplete
 * tail for the next read. The blocks found are raised through OnOradExecutedResultList. Socket
 * error messages travel through the same event as a one-item list.
 */
using Solrovan.ManCamSystem.Driver.Objects;
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    public class Orad3dPlay
    {
        public event ExecutedResultList OnOradExecutedResultList;
        SocketClient OradClient;

        ReplyCollector ReplyCol = new ReplyCollector();

        public Orad3dPlay(string ipAddress, int port)
        {
            OradClient = new SocketClient(ipAddress, port);
            OradClient.OnErrorMessage += this.OnOrad3dPlayClientErrorMessage;
            OradClient.OnReceiveData += this.OnOrad3dPlayClientReceiveData;
        }

        public bool Connect()
        {
            return OradClient.Connect();
        }

        public void Disconnect()
        {
            OradClient.Disconnect();
        }

        public bool IsConnected()
        {
            return OradClient.IsConnected;
        }

        /// <summary>
        /// Builds the command document for one action. Each text value goes through
        /// SecurityElement.Escape, so a device id "A&amp;B" is written as "A&amp;amp;B". Only each
        /// parameter's Value is written, in enumeration order, and an empty Params gives an empty
        /// Arguments element.
        /// </summary>
        string CreateXmlCommand(SimpleTitrationAction simpleAction)
        {
            var commandBuilder = new StringBuilder();

            commandBuilder.Append("<AutomationCommand version=\"1\" id=\"5\">");

            commandBuilder.AppendFormat("<Target><UID>{0}</UID></Target>", SecurityElement.Escape(simpleAction.DeviceId));
            commandBuilder.Append("<Command>");
            commandBuilder.AppendFormat("<Name>{0}</Name>", SecurityElement.Escape(OradCmd.ConvertCmd(simpleAction.Cmd)));
            commandBuilder.Append("<Arguments>");
            foreach (var param in simpleAction.Params)
            {
                commandBuilder.AppendFormat("<Arg><Value>{0}</Value></Arg>", SecurityElement.Escape(param.Value));
            }
            commandBuilder.Append("</Arguments>");
            commandBuilder.Append("</Command>");

            commandBuilder.Append("</AutomationCommand>\r\n");

            return commandBuilder.ToString();
        }

        public bool SendData(SimpleTitrationAction simpleAction)
        {
            var rawData = Encoding.UTF8.GetBytes(this.CreateXmlCommand(simpleAction));
            return OradClient.SendData(rawData);
        }

        //Orad3dPlay Client
        private void OnOrad3dPlayClientErrorMessage(string msg)
        {
            var rets = new List<string>();
            rets.Add(msg);

            if (this.OnOradExecutedResultList != null)
                this.OnOradExecutedResultList(rets);
        }

        private void OnOrad3dPlayClientReceiveData(byte[] data)
        {
            // Decoded as ASCII, so bytes above 127 become '?'. The event is raised on every read,
            // even when no reply is complete yet and the list is empty.
            var raw = System.Text.Encoding.ASCII.GetString(data, 0, data.Length);
            ReplyCol.AddToCollection(raw);
            var xmlList = ReplyCol.CollectXmlList();

            if (this.OnOradExecutedResultList != null)
                this.OnOradExecutedResultList(xmlList);
        }


        #region OradCmd Helper
        class OradCmd
        {
            public const string CtrlPlay = "CtrlPlay";
            public const string CtrlStop = "CtrlStop";
            /// <summary>
            /// Maps "on" and "off" in any letter case to CtrlPlay and CtrlStop, and passes any
            /// other command through with its original casing. A null userCmd throws at ToLower.
            /// </summary>
            public static string ConvertCmd(string userCmd)
            {
                var raw = userCmd.ToLower();

                if (raw == "On".ToLower())
                    return CtrlPlay;
                else if (raw == "Off".ToLower())
                    return CtrlStop;

                return userCmd;
            }

        }
        #endregion


        #region ReplyCollector Helper
        /// <summary>
        /// Holds received text between reads, so a reply split across packets is joined before it
        /// is cut out.
        /// </summary>
        class ReplyCollector
        {
            const string beginTag = "<Reply>";
            const string endTag = "</Reply>";

            string xmlReply = string.Empty;
            public void AddToCollection(string reply)
            {
                xmlReply += reply;
            }

            /// <summary>
            /// Example: with the buffer "&lt;Reply&gt;a&lt;/Reply&gt;&lt;Re", the first pass takes
            /// the first 16 characters as one element. The next pass finds no end tag and stops,
            /// and the buffer keeps "&lt;Re" for the next read. When no begin tag follows scanPos,
            /// the element starts at scanPos itself, so any text before the end tag is included in
            /// it.
            /// </summary>
            public List<string> CollectXmlList()
            {
                var xmlList = new List<string>();

                try
                {
                    int scanPos = 0;
                    while (scanPos < xmlReply.Length)
                    {
                        var bIdx = xmlReply.IndexOf(beginTag, scanPos);
                        if (bIdx > 0)
                            scanPos = bIdx;

                        var idx = xmlReply.IndexOf(endTag, scanPos);
                        if (idx <= 0)
                            break;

                        idx = idx + endTag.Length;
                        var xmlCode = xmlReply.Substring(scanPos, idx - scanPos);
                        xmlList.Add(xmlCode);

                        // Scanning resumes right after the end of the closing tag.
                        scanPos = idx;
                    }
                    // Consumed text is dropped, so the buffer holds only what has not yet been
                    // delivered.
                    if (scanPos < xmlReply.Length)
                    {
                        xmlReply = xmlReply.Remove(0, scanPos);
                    }
                    else
                    {
                        xmlReply = string.Empty;
                    }
                }
                catch { }

                return xmlList;
            }
        }
        #endregion
    }
}
