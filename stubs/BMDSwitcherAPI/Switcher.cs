// Stand-in for the Blackmagic ATEM Switchers SDK COM interop (BMDSwitcherAPI): the connected
// switcher, its inputs and its one mix effect block, kept in step with the switcher over the
// text protocol that CBMDSwitcherDiscovery describes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace BMDSwitcherAPI
{
    internal class Switcher : IBMDSwitcher
    {
        private readonly TcpClient _client;
        private readonly StreamReader _reader;
        private readonly StreamWriter _writer;
        private readonly List<IBMDSwitcherCallback> _callbacks = new List<IBMDSwitcherCallback>();
        private readonly List<Input> _inputs = new List<Input>();
        private readonly MixEffectBlock _block;
        private string _name = string.Empty;

        /// <summary>
        /// Reads the state the switcher sends up to "end".
        /// </summary>
        public Switcher(TcpClient client)
        {
            _client = client;
            var stream = client.GetStream();
            _reader = new StreamReader(stream);
            _writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" };
            _block = new MixEffectBlock(this);
            string line;
            while ((line = _reader.ReadLine()) != "end")
            {
                if (line == null)
                    throw new IOException("the switcher closed the connection");
                Apply(line);
            }
        }

        /// <summary>
        /// Follows the switcher's changes on a thread of its own; a closed connection is reported
        /// as Disconnected.
        /// </summary>
        public void Listen()
        {
            new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = _reader.ReadLine()) != null)
                        Apply(line);
                }
                catch (IOException)
                {
                }
                _client.Close();
                foreach (var callback in Callbacks(_callbacks))
                    callback.Disconnected();
            }) { IsBackground = true, Name = "BMDSwitcher" }.Start();
        }

        private void Apply(string line)
        {
            var words = line.Split(new[] { ' ' }, 3);
            switch (words[0])
            {
                case "name":
                    _name = words.Length > 1 ? line.Substring(5) : string.Empty;
                    break;
                case "input":
                    _inputs.Add(new Input(long.Parse(words[1]), words.Length > 2 ? words[2] : string.Empty));
                    break;
                case "program":
                    _block.Changed(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput, long.Parse(words[1]));
                    break;
                case "preview":
                    _block.Changed(_BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdPreviewInput, long.Parse(words[1]));
                    break;
            }
        }

        internal void Send(string line)
        {
            lock (_writer)
                _writer.WriteLine(line);
        }

        internal static List<T> Callbacks<T>(List<T> callbacks)
        {
            lock (callbacks)
                return new List<T>(callbacks);
        }

        public void GetString(_BMDSwitcherPropertyId propId, ref string value)
        {
            value = _name;
        }

        public void AddCallback(IBMDSwitcherCallback callback)
        {
            lock (_callbacks)
                _callbacks.Add(callback);
        }

        public void RemoveCallback(IBMDSwitcherCallback callback)
        {
            lock (_callbacks)
                _callbacks.Remove(callback);
        }

        /// <summary>
        /// An iterator over the inputs or over the mix effect blocks, by the interface asked for.
        /// </summary>
        public void CreateIterator(ref Guid iid, out IntPtr ppv)
        {
            if (iid == typeof(IBMDSwitcherInputIterator).GUID)
                ppv = Marshal.GetIUnknownForObject(new Iterator<IBMDSwitcherInput>(_inputs.ToArray()));
            else if (iid == typeof(IBMDSwitcherMixEffectBlockIterator).GUID)
                ppv = Marshal.GetIUnknownForObject(new Iterator<IBMDSwitcherMixEffectBlock>(new IBMDSwitcherMixEffectBlock[] { _block }));
            else
                throw new COMException("No such iterator");
        }

        private class Iterator<T> : IBMDSwitcherInputIterator, IBMDSwitcherMixEffectBlockIterator where T : class
        {
            private readonly T[] _items;
            private int _next;

            public Iterator(T[] items)
            {
                _items = items;
            }

            private T Next()
            {
                return _next < _items.Length ? _items[_next++] : null;
            }

            public void Next(out IBMDSwitcherInput input)
            {
                input = Next() as IBMDSwitcherInput;
            }

            public void Next(out IBMDSwitcherMixEffectBlock block)
            {
                block = Next() as IBMDSwitcherMixEffectBlock;
            }
        }

        private class Input : IBMDSwitcherInput
        {
            private readonly long _id;
            private readonly string _longName;

            public Input(long id, string long_name)
            {
                _id = id;
                _longName = long_name;
            }

            public void GetInputId(out long inputId)
            {
                inputId = _id;
            }

            public void GetString(_BMDSwitcherInputPropertyId propId, ref string value)
            {
                value = _longName;
            }

            public void AddCallback(IBMDSwitcherInputCallback callback)
            {
            }

            public void RemoveCallback(IBMDSwitcherInputCallback callback)
            {
            }
        }

        /// <summary>
        /// Program and preview inputs as the switcher last reported them; setting one asks the
        /// switcher, and its answer changes the value and tells the callbacks.
        /// </summary>
        private class MixEffectBlock : IBMDSwitcherMixEffectBlock
        {
            private readonly Switcher _switcher;
            private readonly List<IBMDSwitcherMixEffectBlockCallback> _callbacks = new List<IBMDSwitcherMixEffectBlockCallback>();
            private long _program, _preview;

            public MixEffectBlock(Switcher switcher)
            {
                _switcher = switcher;
            }

            internal void Changed(_BMDSwitcherMixEffectBlockPropertyId propId, long value)
            {
                if (propId == _BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput)
                    _program = value;
                else
                    _preview = value;
                foreach (var callback in Callbacks(_callbacks))
                    callback.PropertyChanged(propId);
            }

            public void GetInt(_BMDSwitcherMixEffectBlockPropertyId propId, out long value)
            {
                switch (propId)
                {
                    case _BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput:
                        value = _program;
                        break;
                    case _BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdPreviewInput:
                        value = _preview;
                        break;
                    default:
                        // cuts only: no transition runs
                        value = 0;
                        break;
                }
            }

            public void SetInt(_BMDSwitcherMixEffectBlockPropertyId propId, long value)
            {
                if (propId == _BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdProgramInput)
                    _switcher.Send("program " + value);
                else if (propId == _BMDSwitcherMixEffectBlockPropertyId.bmdSwitcherMixEffectBlockPropertyIdPreviewInput)
                    _switcher.Send("preview " + value);
            }

            public void GetFloat(_BMDSwitcherMixEffectBlockPropertyId propId, out double value)
            {
                value = 0;
            }

            public void GetFlag(_BMDSwitcherMixEffectBlockPropertyId propId, out int value)
            {
                value = 0;
            }

            public void AddCallback(IBMDSwitcherMixEffectBlockCallback callback)
            {
                lock (_callbacks)
                    _callbacks.Add(callback);
            }

            public void RemoveCallback(IBMDSwitcherMixEffectBlockCallback callback)
            {
                lock (_callbacks)
                    _callbacks.Remove(callback);
            }
        }
    }
}
