/*
 * Controls a character generator through two SocketClient connections. Commands go out as UTF-8
 * text lines on the client for inpPort, while the client for outPort is used only to receive
 * replies, which are decoded and logged. Each command method formats one CRLF-terminated line and
 * returns whatever SendData returns. Error messages from either client are logged with their own
 * tag.
 */
using Solrovan.ManCamSystem.Driver.Objects;
using Solrovan.Sys;
using System.Text;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    public class MagicSoftCG
    {
        public SocketClient sendCmdClient;
        public SocketClient resultCmdClient;

        public MagicSoftCG(string host, int inpPort, int outPort)
        {
            sendCmdClient = new SocketClient(host, inpPort);
            resultCmdClient = new SocketClient(host, outPort);

            sendCmdClient.OnErrorMessage += OnSendErrorMessage;
            resultCmdClient.OnErrorMessage += OnResultErrorMessage;

            resultCmdClient.OnReceiveData += OnReceiveData;
        }

        /// <summary>
        /// Short-circuits: if the command link fails to connect, the result link is not attempted.
        /// </summary>
        public bool Connect()
        {
            return sendCmdClient.Connect() && resultCmdClient.Connect();
        }

        public void Disconnect()
        {
            sendCmdClient.Disconnect();
            resultCmdClient.Disconnect();
        }

        public bool IsConnected()
        {
            return sendCmdClient.IsConnected && resultCmdClient.IsConnected;
        }

        /// <summary>
        /// Sends one assignment line. For projectPath "P", variableName "V" and value "1", the text
        /// is "[P_V]=1 \r\n", with a space before the line break. All three parts are inserted as
        /// given.
        /// </summary>
        public bool ChangeVariable(string projectPath, string variableName, string value)
        {
            var cmd = string.Format("[{0}_{1}]={2} \r\n", projectPath, variableName, value);

            var binrawData = Encoding.UTF8.GetBytes(cmd);
            return this.sendCmdClient.SendData(binrawData);
        }

        public bool Play(string projectPath)
        {
            var txtCmd = string.Format("*PROJECT_PLAY*{0}\r\n", projectPath);
            var blankCmd = Encoding.UTF8.GetBytes(txtCmd);
            return this.sendCmdClient.SendData(blankCmd);
        }

        public bool Stop(string projectPath)
        {
            var txtCmd = string.Format("*PROJECT_STOP*{0}\r\n", projectPath);
            var blankCmd = Encoding.UTF8.GetBytes(txtCmd);
            return this.sendCmdClient.SendData(blankCmd);
        }

        public bool FFW(string projectPath)
        {
            var txtCmd = string.Format("*PROJECT_FFW*{0}\r\n", projectPath);
            var blankCmd = Encoding.UTF8.GetBytes(txtCmd);
            return this.sendCmdClient.SendData(blankCmd);
        }

        public bool StartPlaylist(string clipId)
        {
            var txtCmd = string.Format("*CG_PLAYLIST_PARKANDPLAY*{0}\r\n", clipId);
            var blankCmd = Encoding.UTF8.GetBytes(txtCmd);
            return this.sendCmdClient.SendData(blankCmd);
        }

        public bool StopPlaylist()
        {
            // This command takes no argument, so a single space follows the keyword before the
            // CRLF.
            var txtCmd = string.Format("*CG_PLAYLIST_STOP* \r\n");
            var blankCmd = Encoding.UTF8.GetBytes(txtCmd);
            return this.sendCmdClient.SendData(blankCmd);
        }

        /// <summary>
        /// Replies are only logged at verbose level; nothing is parsed or passed on.
        /// </summary>
        private void OnReceiveData(byte[] data)
        {
            var result = Encoding.UTF8.GetString(data);
            DebugLog.DoDbgLog("MagicSoftCG", "ReceiveData", result, EVT_LOG_TYPE.VRB);
        }

        private void OnSendErrorMessage(string msg)
        {
            DebugLog.DoDbgLog("MagicSoftCG", "SendErrorMessage", msg, EVT_LOG_TYPE.IMP);
        }

        private void OnResultErrorMessage(string msg)
        {
            DebugLog.DoDbgLog("MagicSoftCG", "ResultErrorMessage", msg, EVT_LOG_TYPE.IMP);
        }
    }
}
