/*
 * Keeps settings as a tree of named nodes and values in memory and writes each tree to an XML file
 * from a shared background thread. All SafeValueContainer nodes lock their SafeValueContainerRoot,
 * and every change marks that root dirty. A root loads its file when created and registers with a
 * static ValueSafeSaver. The saver's thread wakes every five seconds to save dirty roots and makes
 * one last pass when stopped. PlainCont and PlainPair are the serializable form: SaveSelf copies
 * the dictionaries into them, and LoadSelf rebuilds the dictionaries from them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Threading;
using TaskProgress;
using Solrovan.Sys;

namespace Solrovan.ValueSafe
{
    /// <summary>
    /// Serializable snapshot of one node. Its name, child nodes as repeated Node elements and
    /// values as repeated Value elements sit under a Nodes root element.
    /// </summary>
    [Serializable]
    [XmlRoot("Nodes")]
    public class PlainCont
    {
        public PlainCont()
        {
        }
        public PlainCont(string name)
        {
            Name = name;
        }
        public string Name;

        [XmlElement("Node")]
        public List<PlainCont> Nodes = new List<PlainCont>();

        [XmlElement("Value")]
        public List<PlainPair> Values = new List<PlainPair>();
    }

    [Serializable]
    public class PlainPair
    {
        public PlainPair()
        {
        }

        /// <summary>
        /// One named value; the name is written as an XML attribute.
        /// </summary>
        public PlainPair(string name, object val)
        {
            Name = name;
            Value = val;
        }
        [XmlAttribute("name")]
        public string Name;
        public object Value;
    }

    /// <summary>
    /// Implementation of persiste value container
    /// </summary>

    public class SafeValueContainer : IValueContainer, IEnumerable
    {
        /// <summary>
        /// Root of the container
        /// </summary>
        protected SafeValueContainerRoot Root;
        /// <summary>
        /// Name of this node
        /// </summary>
        protected string _NodeName;
        /// <summary>
        /// Child nodes - NULL is empty
        /// </summary>
        protected Dictionary<string, SafeValueContainer> ChildNodes;
        /// <summary>
        /// Child simple values - NULL is empty
        /// </summary>
        protected Dictionary<string, object> ChildValues;

        /// <summary>
        /// Nodes are created only by CreateNode, LoadSelf or the root constructor. Each node shares
        /// its root, so all locking and dirty marking go through one object.
        /// </summary>
        protected SafeValueContainer(string cont_name, SafeValueContainerRoot root)
        {
            this._NodeName = cont_name;
            this.Root = root;
        }

        public string ContainerName
        {
            get
            {
                return _NodeName;
            }
        }

        public void SetValue(string path, object value)
        {
            // Every node operation locks the root. A single lock therefore guards the whole tree,
            // together with Dirty and the save snapshot.
            lock (Root)
            {
                // Only direct children are allowed; a path with a backslash throws. The value
                // replaces any earlier one under the same name, and the root is marked dirty even
                // when the value is unchanged.
                if (path.IndexOf('\\') >= 0)
                    throw new DigiAssException("Support for tree path not implemented, only direct child can be accessed");
                if (ChildValues == null)
                    ChildValues = new Dictionary<string, object>();
                ChildValues[path] = value;
                Root.Changed();
            }
        }

        public object GetValue(string path)
        {
            lock (Root)
            {
                if (path.IndexOf('\\') >= 0)
                    throw new DigiAssException("Support for tree path not implemented, only direct child can be accessed");
                object Result = null;
                // A missing name and a node with no values both return null, so a stored null
                // cannot be told apart from an absent one.
                if (ChildValues != null && ! ChildValues.TryGetValue(path, out Result))
                {
                    return null;
                }
                return Result;
            }
        }

        public IValueContainer CreateNode(string path, string __unused__ = null)
        {
            lock (Root)
            {
                SafeValueContainer Result = null;
                if (path.IndexOf('\\') >= 0)
                    throw new DigiAssException("Support for tree path not implemented, only direct child can be accessed");
                // An existing child of that name is returned without marking dirty; only a newly
                // created child marks the root dirty.
                if ((ChildNodes != null) && ChildNodes.TryGetValue(path, out Result))
                    return Result;
                Result = new SafeValueContainer(path, Root);
                if (ChildNodes == null)
                    ChildNodes = new Dictionary<string, SafeValueContainer>();
                ChildNodes.Add(Result._NodeName, Result);
                Root.Changed();
                return Result;
            }
        }

        public IValueContainer FindNode(string path)
        {
            lock (Root)
            {
                SafeValueContainer Result;
                if (string.IsNullOrEmpty(path))
                    return null;
                // Unlike the other methods, backslash paths are walked here. "A\B" finds child A,
                // then its child B, and any missing step gives null.
                string[] SplitPath = path.Split('\\');
                Result = this;
                for (int i = 0; i < SplitPath.Length; i++)
                {
                    if (Result.ChildNodes == null)
                        return null;
                    // TryGetValue sets Result to null when the name is missing, which ends the
                    // walk below.
                    Result.ChildNodes.TryGetValue(SplitPath[i], out Result);
                    if (Result == null)
                        return null;
                }
                return Result;
            }
        }

        public IEnumerable Values
        {
            // Both enumeration entry points always throw. Callers must read by name through
            // GetValue or FindNode.
            get { throw new DigiAssException("Not enumerable, becouse of thread safety"); }
        }

        public IEnumerator GetEnumerator()
        {
            throw new DigiAssException("Not enumerable, becouse of thread safety");
        }

        /// <summary>
        /// Called only from the root's _Save under the root lock, and recursively from itself, so
        /// the copy is a full snapshot of the subtree.
        /// </summary>
        protected void SaveSelf(PlainCont dst)
        {
            if (ChildNodes != null)
            {
                foreach (KeyValuePair<string, SafeValueContainer> Cur in ChildNodes)
                {
                    PlainCont PC = new PlainCont(Cur.Key);
                    dst.Nodes.Add(PC);
                    Cur.Value.SaveSelf(PC);
                }
            }
            if (ChildValues != null)
            {
                foreach (KeyValuePair<string, object> Cur in ChildValues)
                {
                    dst.Values.Add(new PlainPair(Cur.Key, Cur.Value));
                }
            }
        }

        protected void LoadSelf(PlainCont src)
        {
            // Entries are added, not assigned, so a duplicate name in the data makes
            // Dictionary.Add throw. A dictionary is created only when there is at least one entry,
            // so an empty one stays null.
            foreach (PlainPair Cur in src.Values)
            {
                if (ChildValues == null)
                    ChildValues = new Dictionary<string, object>();
                ChildValues.Add(Cur.Name, Cur.Value);
            }
            foreach (PlainCont Cur in src.Nodes)
            {
                SafeValueContainer Node = new SafeValueContainer(Cur.Name, Root);
                if (ChildNodes == null)
                    ChildNodes = new Dictionary<string, SafeValueContainer>();
                ChildNodes.Add(Cur.Name, Node);
                Node.LoadSelf(Cur);
            }
        }
    }


    public class SafeValueContainerRoot : SafeValueContainer
    {
        /// <summary>
        /// Static, so one writer thread serves every root in the process.
        /// </summary>
        static ValueSafeSaver DataSaver = new ValueSafeSaver();

        private bool _Dirty;
        public string FileName = "";

        public SafeValueContainerRoot(string file_name)
            : base("", null)
        {
            // The base constructor cannot pass this, so Root is set here and the root locks on
            // itself.
            Root = this;
            _Dirty = false;
            FileName = file_name;
            // An empty file name skips loading. Relative names are resolved by GetFileName.
            if (!string.IsNullOrEmpty(FileName))
                Load();
            lock (DataSaver)
            {
                // Called for each new root. It returns at once while the thread is running, and
                // starts a new thread after the last root has left.
                DataSaver.Start();
            }
            DataSaver.AddSafe(this);
        }

        public void RemoveFromSaver()
        {
            // When this was the last registered root, the writer thread is stopped after its final
            // pass. This root is already out of the list by then, so its pending changes need an
            // explicit Save.
            if (DataSaver.DelSafe(this))
                DataSaver.Stop();
        }

        internal void Changed()
        {
            lock (this)
            {
                _Dirty = true;
            }
        }

        public bool Dirty
        {
            get
            {
                lock (this)
                {
                    return _Dirty;
                }
            }
        }

        public void ClearDirty()
        {
            lock (this)
            {
                _Dirty = false;
            }
        }

        private PlainCont _Save()
        {
            // The snapshot and the clearing of Dirty happen under one lock. A change made after
            // the snapshot sets Dirty again and is saved on a later pass.
            PlainCont Result = new PlainCont("");
            lock (this)
            {
                SaveSelf(Result);
                ClearDirty();
            }
            return Result;
        }

        private void _Load(PlainCont src)
        {
            lock (this)
            {
                // Old contents are dropped first, so a null src from a missing or unreadable file
                // leaves an empty tree. Dirty is cleared because the tree now matches the file.
                ChildNodes = null;
                ChildValues = null;
                if (src != null)
                    LoadSelf(src);
                ClearDirty();
            }
        }

        private string GetFileName()
        {
            if (Path.IsPathRooted(FileName))
                return FileName;
            // Relative names go into a SYSTEM folder beside the application base directory. For
            // example, base "C:\App\" and "set.xml" give "C:\App\SYSTEM\set.xml".
            return Path.Combine(Path.Combine(Path.GetFullPath(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory)), "SYSTEM"), FileName);
        }

        public void Save()
        {
            // The snapshot is taken and Dirty cleared before writing, so serialization runs
            // without holding the root lock.
            PlainCont Dump = _Save();
            XmlSerializer XmlStream = new XmlSerializer(typeof(PlainCont));
            // The file is rewritten in place; if an exception occurs, the writer is still closed and
            // the tree is marked dirty again, so the next pass saves it.
            try
            {
                TextWriter Writer = new StreamWriter(GetFileName());
                try
                {
                    XmlStream.Serialize(Writer, Dump);
                }
                finally
                {
                    Writer.Close();
                }
            }
            catch
            {
                Changed();
                throw;
            }
        }

        public void Load()
        {
            FileStream Stream = null;
            PlainCont Dump = null;
            try
            {
                // A missing file leaves Stream null. Open errors are logged and also leave it
                // null, so loading falls through to an empty tree.
                if (File.Exists(GetFileName()))
                    Stream = File.Open(GetFileName(), FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (FileNotFoundException)
            {
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("ERR", GetType().ToString(), "Can't open persist file:" + FileName + "\n" + ex.ToString(), EVT_LOG_TYPE.MAX);
            }
            // An empty file is treated like a missing one. A parse error is logged and Dump stays
            // null.
            if ((Stream != null) && (Stream.Length > 0))
            {
                TextReader Reader = new StreamReader(Stream);
                try
                {
                    XmlSerializer XmlStream = new XmlSerializer(typeof(PlainCont));
                    Dump = (PlainCont)XmlStream.Deserialize(Reader);
                }
                catch (Exception ex)
                {
                    DebugLog.DoDbgLog("ERR", GetType().ToString(), "Can't deserialize persist state from file:" + FileName + "\n" + ex.ToString(), EVT_LOG_TYPE.MAX);
                }
                Reader.Close();
            }
            if (Stream != null)
                Stream.Close();
            // Every path, including the failure paths, reaches here and replaces the tree, which
            // also clears Dirty.
            _Load(Dump);
        }
    }

    /// <summary>
    /// Thread safe file saver
    /// </summary>
    class ValueSafeSaver
    {
        Thread WriterThread;
        List<SafeValueContainerRoot> Safes = new List<SafeValueContainerRoot>();
        ManualResetEvent StopSignal = new ManualResetEvent(false);

        public ValueSafeSaver()
        {
        }

        public void Start()
        {
            // Idempotent start; after Stop, the next Start clears the stop signal and starts a new
            // thread.
            if (WriterThread != null && WriterThread.IsAlive)
                return;
            StopSignal.Reset();
            WriterThread = new Thread(Writer);
            WriterThread.Start();
        }

        public void Stop()
        {
            StopSignal.Set();
            try
            {
                // Blocks until the final write pass ends. Any exception from Join is ignored,
                // including the one when no thread was ever started.
                WriterThread.Join();
            }
            catch (Exception)
            {
            }
        }

        private void Write()
        {
            List<SafeValueContainerRoot> DirtyOnes = new List<SafeValueContainerRoot>();
            lock (Safes)
            {
                foreach (SafeValueContainerRoot Cur in Safes)
                {
                    if (Cur.Dirty)
                        DirtyOnes.Add(Cur);
                }
            }
            // Save runs outside the Safes lock, so registering or removing roots does not wait on
            // file I/O. A root that cannot be saved only logs an error, so the others are still
            // saved and the thread keeps running.
            foreach (SafeValueContainerRoot Cur in DirtyOnes)
            {
                try
                {
                    Cur.Save();
                }
                catch (Exception ex)
                {
                    DebugLog.DoDbgLog("ERR", Cur.GetType().ToString(), "Can't save persist file:" + Cur.FileName + "\n" + ex.ToString(), EVT_LOG_TYPE.MAX);
                }
            }
        }

        private void Writer()
        {
            // WaitOne returns false after 5000 ms without a stop, so a pass runs about every five
            // seconds. Once signalled, the loop ends and one more pass writes the remaining
            // changes.
            while (!StopSignal.WaitOne(5000))
            {
                Write();
            }
            Write();
        }

        public void AddSafe(SafeValueContainerRoot safe)
        {
            lock (Safes)
            {
                Safes.Add(safe);
            }
        }

        public bool DelSafe(SafeValueContainerRoot safe)
        {
            lock (Safes)
            {
                Safes.Remove(safe);
                // True tells RemoveFromSaver to stop the thread. Removing a root that is not in
                // the list is harmless and still reports whether the list is empty.
                return Safes.Count == 0;
            }
        }
    }
}
