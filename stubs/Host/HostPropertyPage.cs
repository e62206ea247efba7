// Stand-in for the native host's settings dialog pages (ExtenderPlugPage): one IPropertyWnd and
// the object it edits, kept as XML in a file.
using System;
using System.IO;
using System.Xml.Serialization;
using Solrovan.Plugins;

namespace Host
{
    public class HostPropertyPage
    {
        public HostPropertyPage(string id, IPropertyWnd page)
        {
            Id = id;
            Page = page;
        }

        public HostPropertyPage(string id, IPropertyWnd page, object edited) : this(id, page) { Object = edited; }

        public string Id { get; private set; }
        public IPropertyWnd Page { get; private set; }

        /// <summary>
        /// The edited object: read from File when it exists, else a new one of its type.
        /// </summary>
        public object Object { get; private set; }
        public string File { get; private set; }

        public void SetObject(Type type, string file)
        {
            File = file;
            if (file != null && System.IO.File.Exists(file))
                using (var reader = System.IO.File.OpenRead(file))
                    Object = new XmlSerializer(type).Deserialize(reader);
            else
                Object = Activator.CreateInstance(type);
        }

        /// <summary>
        /// The page's values into the object and the object into its file; false when the page
        /// refuses them.
        /// </summary>
        public bool Apply()
        {
            if (!Page.GuiToObject(Object))
                return false;
            if (File != null)
                using (var writer = System.IO.File.Create(File))
                    new XmlSerializer(Object.GetType()).Serialize(writer, Object);
            return true;
        }
    }
}
