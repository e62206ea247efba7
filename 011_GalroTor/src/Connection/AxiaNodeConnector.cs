/*
 * Rebuilds BEGIN…END blocks from text received on a TCPConnectionBytes socket, using the same
 * framing as the event-bus client but with no send gate. Each chunk is split on CRLF and given to
 * ToLog. Completed blocks and DST replies go to GetContainer, and anything else goes to GetOther.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalroTor.Connection
{
    /// <summary>
    /// Handler shared by both connectors; it receives the CRLF-split lines with empty lines
    /// removed.
    /// </summary>
    public delegate void GetContainerHandler(string[] resultItems);

    public class AxiaNodeConnector : TCPConnectionBytes
    {
        private List<string> container = new List<string>();
        private bool begining = false;
        public event GetContainerHandler GetContainer;
        public event GetContainerHandler GetOther;
        public event GetContainerHandler ToLog;

        protected override void OnReceive(byte[] receive)
        {
            var str = System.Text.Encoding.ASCII.GetString(receive);
            var items = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            if (ToLog != null)
                ToLog(items);

            // Chunks after BEGIN are appended until one whose last line starts with END; only then
            // is a copy of the whole list raised.
            if (begining)
            {
                if (items.Last().StartsWith("END"))
                    begining = false;
                string[] contIt = null;
                lock (container)
                {
                    container.AddRange(items);
                    if (!begining)
                        contIt = container.ToArray();
                }
                if (!begining)
                    getContainer(contIt);
                return;
            }

            // A BEGIN chunk that already ends with END is handed on at once.
            if (str.StartsWith("BEGIN"))
            {
                begining = !items.Last().StartsWith("END");
                lock (container)
                {
                    container.Clear();
                    container.AddRange(items);
                }
                if (!begining)
                    getContainer(items);
                return;
            }

            // A chunk whose first line starts with DST is raised as a complete block on its own.
            if (items.Length > 0 && items[0].StartsWith("DST"))
            {
                getContainer(items);
                return;
            }

            if (GetOther != null)
                GetOther(items);
        }

        private void getContainer(string[] resultItems)
        {
            if (GetContainer != null)
                GetContainer(resultItems);
        }

    }
}
