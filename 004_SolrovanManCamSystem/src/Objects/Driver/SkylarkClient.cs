namespace Solrovan.ManCamSystem.Objects.Driver
{
    using System.Collections.Generic;
    using XmlRpcApi;

    public partial class SkylarkClient
    {
        /// <summary>
        /// A client driver that connects to the Skylark server and is used in order to send commands to it.
        /// </summary>
        public SkylarkClient(string ip, int port)
        {
            // The port is kept separately because the RPC client exposes no way to read it back.
            this.port = port;
            this.rpcClient = new XmlRpcClient(ip, port);
        }

        private XmlRpcClient rpcClient;
        private int port;
        public int Port => port;

        /// <summary>
        /// Stored but not read by any method of this class; an empty string means no path has been
        /// set.
        /// </summary>
        private string pathToRssFile = string.Empty;
        public void SetRssFilePath(string path) => this.pathToRssFile = path;

        /// <summary>
        /// Closes the client connection with the server.
        /// </summary>
        public void Close() => this.rpcClient.close();

        /// <summary>
        /// Shuts down the server.
        /// </summary>
        /// <returns>The success of the operation.</returns>
        public bool Shutdown()
        {
            var param = new XmlRpcValue();
            // Every call passes -1 as the second argument and an XmlRpcValue even when the command
            // takes no parameters, so the request always carries a params element.
            return this.rpcClient.execute("shut_down", -1, param);
        }

        /// <summary>
        /// Resets all changes in the server.
        /// </summary>
        /// <returns>The success of the operation.</returns>
        public bool Reset()
        {
            var param = new XmlRpcValue();
            return this.rpcClient.execute("reset", -1, param);
        }

        /// <summary>
        /// Sends a start request to the server.
        /// </summary>
        /// <returns>The success of the operation.</returns>
        public bool Start()
        {
            var param = new XmlRpcValue();
            return this.rpcClient.execute("start", -1, param);
        }

        /// <summary>
        /// Sends a pause request to the server.
        /// </summary>
        /// <returns>The success of the operation.</returns>
        public bool Pause()
        {
            var param = new XmlRpcValue();
            return this.rpcClient.execute("pause", -1, param);
        }

        /// <summary>
        /// Sends a unpause request to the server.
        /// </summary>
        /// <returns>The success of the operation.</returns>
        public bool Unpause()
        {
            var param = new XmlRpcValue();
            return this.rpcClient.execute("unpause", -1, param);
        }

        /// <summary>
        /// Sends a set-and-play request to the server.
        /// </summary>
        /// <param name="channelName">Name of the channel.</param>
        /// <param name="clipName">Name of the clip.</param>
        /// <returns>The success of the operation.</returns>
        public bool PlayClip(string channelName, string clipName)
        {
            // The four positional values are channel, action label, a literal "1" and the clip
            // name; the server matches the action by its exact text, so "Play clip" must keep its
            // spelling and case.
            var param = new XmlRpcValue();
            param.SetSize(4);
            param.AddValue(0, new XmlRpcValue(channelName));
            param.AddValue(1, new XmlRpcValue("Play clip"));
            param.AddValue(2, new XmlRpcValue("1"));
            param.AddValue(3, new XmlRpcValue(clipName));
            return this.rpcClient.execute("execute_action", -1, param);
        }

        /// <summary>
        /// Sends a request to add the loaded clip to the playlist.
        /// </summary>
        /// <param name="channelName">Name of the channel.</param>
        /// <returns>The success of the operation.</returns>
        public bool AppendItem(string channelName)
        {
            // Acts on whatever clip is currently loaded on the channel, so PlayClip or PlaySetClip
            // is expected to run first.
            var param = new XmlRpcValue();
            param.SetSize(2);
            param.AddValue(0, new XmlRpcValue(channelName));
            param.AddValue(1, new XmlRpcValue("Append item"));
            return this.rpcClient.execute("execute_action", -1, param);
        }

        /// <summary>
        /// Sends a request to start recording the input stream.
        /// </summary>
        /// <param name="channelName">Name of the channel.</param>
        /// <returns>The success of the operation.</returns>
        public bool StartRecord(string channelName)
        {
            // "Start" and "Stop" are action labels on the channel, unrelated to the server-wide
            // Start and Pause methods that take no channel.
            var param = new XmlRpcValue();
            param.SetSize(2);
            param.AddValue(0, new XmlRpcValue(channelName));
            param.AddValue(1, new XmlRpcValue("Start"));
            return this.rpcClient.execute("execute_action", -1, param);
        }

        /// <summary>
        /// Sends a request to stop recording the input stream.
        /// </summary>
        /// <param name="channelName">Name of the channel.</param>
        /// <returns>The success of the operation.</returns>
        public bool StopRecord(string channelName)
        {
            var param = new XmlRpcValue();
            param.SetSize(2);
            param.AddValue(0, new XmlRpcValue(channelName));
            param.AddValue(1, new XmlRpcValue("Stop"));
            return this.rpcClient.execute("execute_action", -1, param);
        }

        /// <summary>
        /// Sends a request to start running the whole playlist.
        /// </summary>
        /// <returns>The success of the operation.</returns>
        public bool StartList()
        {
            var param = new XmlRpcValue();
            return this.rpcClient.execute("start_list", -1, param);
        }

        /// <summary>
        /// Sends a request to stop running the playlist.
        /// </summary>
        /// <returns>The success of the operation.</returns>
        public bool StopList()
        {
            var param = new XmlRpcValue();
            return this.rpcClient.execute("stop_list", -1, param);
        }

        /// <summary>
        /// Sends a request to skip current playing item and start playing the next one.
        /// </summary>
        /// <returns>The success of the operation.</returns>
        public bool Skip()
        {
            var param = new XmlRpcValue();
            return this.rpcClient.execute("skip", -1, param);
        }

        /// <summary>
        /// Sends a request to jump to a specific item that depends on the given position.
        /// </summary>
        /// <param name="pos">The position to jump on.</param>
        /// <returns>The success of the operation.</returns>
        public bool Jump(int pos)
        {
            var param = new XmlRpcValue();
            param.SetSize(1);
            // The position is passed as a raw int here, while string arguments elsewhere are
            // wrapped in XmlRpcValue first.
            param.AddValue(0, pos);
            return this.rpcClient.execute("jump", -1, param);
        }

        /// <summary>
        /// Sends a request to get the position of the running media.
        /// </summary>
        /// <returns>The position of the media playing</returns>
        public int GetRunning()
        {
            var param = new XmlRpcValue();
            var result = this.rpcClient.execute("get_running", -1, param);
            // -1 doubles as the failure value and the value when the reply holds no id member, so
            // callers cannot tell a failed call from no running item.
            if (!result)
                return -1;
            // The reply is read from the client's last raw XML, so this must run straight after
            // execute, before another call on the same client replaces it.
            var xmlReader = new SkylarkXmlReader(this.rpcClient.getXml());
            return xmlReader.GetRunningItemPos();
        }

        /// <summary>
        /// Gets the play list items positions
        /// </summary>
        public List<KeyValuePair<int, string>> GetPlayListItemsPos()
        {
            var param = new XmlRpcValue();
            var result = this.rpcClient.execute("get_list", -1, param);
            // A failed call yields an empty list, the same as an empty playlist.
            if (!result)
                return new List<KeyValuePair<int, string>>();
            var xmlReader = new SkylarkXmlReader(this.rpcClient.getXml());
            // Only the members named "static" in the top-level struct are searched for items.
            return xmlReader.GetPlayListItemsPos("static");
        }

        /// <summary>
        /// Sends a request to add a media to the playlist using a specific path.
        /// </summary>
        /// <param name="position">The position to add the item on.</param>
        /// <param name="itemName">Name of the item (option with \\ and no filename extension at the end).</param>
        /// <returns>The success of the operation.</returns>
        public bool AddItem(int position, string itemName)
        {
            var param = new XmlRpcValue();
            param.SetSize(2);
            // The first value is the playlist position and the second a struct describing the
            // item.
            param.AddValue(0, position);
            var itemSpecs = new XmlRpcValue();
            itemSpecs.AddParam("uri", itemName);
            // In, out points and duration of 0 together with these fixed start and tape types are
            // sent for every item; nothing lets a caller change them.
            itemSpecs.AddParam("start_type", 1);
            itemSpecs.AddParam("in_point", 0);
            itemSpecs.AddParam("out_point", 0);
            itemSpecs.AddParam("duration", 0);
            itemSpecs.AddParam("tape_type", 16);
            param.AddValue(1, itemSpecs);
            return this.rpcClient.execute("add_item", -1, param);
        }

        /// <summary>
        /// Sends a request to delete a specific item from the playlist.
        /// </summary>
        /// <param name="position">The position of the desired item to delete.</param>
        /// <returns>The success of the operation.</returns>
        public bool DeleteItem(int position)
        {
            var param = new XmlRpcValue();
            param.SetSize(1);
            param.AddValue(0, position);
            return this.rpcClient.execute("del_item", -1, param);
        }

        /// <summary>
        /// Sends a request to check if the playlist is running.
        /// </summary>
        /// <returns>The success of the operation.</returns>
        public bool IsRunning()
        {
            var param = new XmlRpcValue();
            var result = this.rpcClient.execute("is_list_running", -1, param);
            if (!result)
                return false;
            // Only an integer result of exactly 1 counts as running; any other value, or no
            // result, gives false.
            var resultValue = this.rpcClient.getResult();
            return resultValue != null && resultValue.GetResultAsInt() == 1;
        }

        /// <summary>
        /// Sends a request to set clip.
        /// </summary>
        /// <param name="clipName">Name of the clip.</param>
        /// <returns>The success of the operation.</returns>
        public bool PlaySetClip(string clipName)
        {
            var param = new XmlRpcValue();
            param.SetSize(1);
            param.AddValue(0, new XmlRpcValue(clipName));
            return this.rpcClient.execute("play_set_clip", -1, param);
        }

        /// <summary>
        /// Sends ta request to set the graphic object transition to a certain duration (in milliseconds)
        /// </summary>
        public bool ObjectSetTransition(int duration)
        {
            // The graphics action name travels as the first positional value of "graphics_action"
            // rather than as the RPC method name.
            var param = new XmlRpcValue();
            param.SetSize(3);
            param.AddValue(0, new XmlRpcValue("object_set_transition"));
            // The transition type is always "cut" here, so only the duration can vary.
            param.AddValue(1, new XmlRpcValue("cut")); // [cut|roll|mix]
            param.AddValue(2, new XmlRpcValue(duration)); // duration in milliseconds
            return this.rpcClient.execute("graphics_action", -1, param);
        }

        /// <summary>
        /// Sends a request to show the current graphic object
        /// </summary>
        public bool ObjectShow(int delay, int transitionDuration)
        {
            var param = new XmlRpcValue();
            param.SetSize(4);
            param.AddValue(0, new XmlRpcValue("object_show"));
            // The order delay, transition type, duration must match what the server expects for
            // object_show; the same order is used for hide and toggle.
            param.AddValue(1, new XmlRpcValue(delay)); // delay in milliseconds
            param.AddValue(2, new XmlRpcValue("cut")); // [cut|roll|mix]
            param.AddValue(3, new XmlRpcValue(transitionDuration)); // duration in milliseconds
            return this.rpcClient.execute("graphics_action", -1, param);
        }

        /// <summary>
        /// Sends a request to hide the current graphic object
        /// </summary>
        public bool ObjectHide(int delay, int transitionDuration)
        {
            var param = new XmlRpcValue();
            param.SetSize(4);
            param.AddValue(0, new XmlRpcValue("object_hide"));
            param.AddValue(1, new XmlRpcValue(delay)); // delay in milliseconds
            param.AddValue(2, new XmlRpcValue("cut")); // [cut|roll|mix]
            param.AddValue(3, new XmlRpcValue(transitionDuration)); // duration in milliseconds
            return this.rpcClient.execute("graphics_action", -1, param);
        }

        /// <summary>
        /// Always returns true, whatever the outcome of the call, so a failed append is never
        /// reported to the caller.
        /// </summary>
        public bool AppendText(string feedName, string text)
        {
            var param = new XmlRpcValue();
            param.SetSize(5);
            param.AddValue(0, new XmlRpcValue("txt_append"));
            param.AddValue(1, new XmlRpcValue(feedName));
            param.AddValue(2, new XmlRpcValue(text));
            // The two flags go as the strings "false" and "true", not as booleans.
            param.AddValue(3, new XmlRpcValue("false")); // [true|false]
            param.AddValue(4, new XmlRpcValue("true"));  // [true|false]
            this.rpcClient.execute("graphics_action", -1, param);
            var res = this.rpcClient.getXml();
            return true;
        }

        /// <summary>
        /// Sends only the action name, with no feed name.
        /// </summary>
        public bool BreakText()
        {
            var param = new XmlRpcValue();
            param.SetSize(1);
            param.AddValue(0, new XmlRpcValue("txt_break"));
            return this.rpcClient.execute("graphics_action", -1, param);
        }

        /// <summary>
        /// Sends a request to toggle the state of the current object
        /// </summary>
        /// <param name="delay">delay in milliseconds</param>
        public bool ObjectToggle(int delay, int transitionDuration)
        {
            var param = new XmlRpcValue();
            param.SetSize(4);
            param.AddValue(0, new XmlRpcValue("object_toggle"));
            param.AddValue(1, new XmlRpcValue(delay)); // delay in milliseconds
            param.AddValue(2, new XmlRpcValue("cut")); // [cut|roll|mix]
            param.AddValue(3, new XmlRpcValue(transitionDuration)); // duration in milliseconds
            return this.rpcClient.execute("graphics_action", -1, param);
        }

        /// <summary>
        /// Sends a request to raise the current object above other objects. Raising is rated in each graphics object so once an object is set to be raised it will always remain above other objects until another object is set to be raised with an equal or higher number
        /// </summary>
        public bool ObjectRaise()
        {
            var param = new XmlRpcValue();
            param.SetSize(1);
            param.AddValue(0, new XmlRpcValue("object_raise"));
            return this.rpcClient.execute("graphics_action", -1, param);
        }
    }
}
