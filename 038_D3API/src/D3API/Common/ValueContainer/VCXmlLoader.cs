/*
 * Exposes an XML element as a read-only value container. Child elements with a dt attribute or
 * text are values, converted according to that attribute; children with neither are
 * sub-containers. Reads use XPath relative to the wrapped element. FindNode and the enumerator
 * return new wrappers around matched elements, so the tree is walked without copying it. Writes
 * and node creation throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Solrovan;

namespace D3API.Common.ValueContainer
{
    /// <summary>
    /// Класс предлагает способ чтения узла Xml donor файла
    /// </summary>
    public class VCXmlLoader : IValueContainer, IEnumerable
    {
        public VCXmlLoader(XElement elem) { xElement = elem; }
        /// <summary>
        /// Узел Xml
        /// </summary>
        public XElement xElement { get; private set; }

        /// <summary>
        /// Статический метод предлагает способ чтения XML
        /// </summary>
        /// <param name="filePath">адрес файла</param>
        public static VCXmlLoader ReadFileFromXML(string filePath)
        {
            // Loads the whole document into memory; its root element becomes the container.
            XDocument doc = XDocument.Load(filePath);
            return new VCXmlLoader(doc.Root);
        }

        #region IValueContainer Members

        public string ContainerName
        {
            // LocalName drops any XML namespace from the name.
            get { return xElement.Name.LocalName; }
        }

        public void SetValue(string path, object value)
        {
            throw new NotSupportedException();
        }

        public object GetValue(string path)
        {
            return GetValue(path, xElement);
        }

        public object GetValue(string path, XElement element)
        {
            object ret = null;

            XElement selected = element;

            // An empty path reads the element itself; otherwise only the first XPath match is
            // used, and no match yields null.
            if (string.IsNullOrEmpty(path) == false)
                selected = element.XPathSelectElement(path);

            if (selected != null)
            {
                var dt = selected.Attribute("dt");

                // dt selects the type, and a missing dt is read as a string: <w dt="i4">800</w>
                // gives int 800, i8 gives long, f float and d double. Any other dt leaves the
                // result null. These Parse calls use the current culture and throw on text they
                // cannot parse.
                switch (dt == null ? "s" : dt.Value)
                {
                    case "i4":
                        ret = int.Parse(selected.Value);
                        break;
                    case "i8":
                        ret = long.Parse(selected.Value);
                        break;
                    case "f":
                        ret = float.Parse(selected.Value);
                        break;
                    case "d":
                        ret = double.Parse(selected.Value);
                        break;
                    case "s":
                    case "us":
                        ret = selected.Value;
                        break;
                }
            }

            return ret;
        }

        public IValueContainer CreateNode(string path, string name_for_user)
        {
            throw new NotSupportedException();
        }

        public IValueContainer FindNode(string path)
        {
            // Returns null, not an empty wrapper, when the path matches nothing.
            XElement selected = xElement.XPathSelectElement(path);
            if (selected == null)
                return null;
            return new VCXmlLoader(selected);
        }

        public IEnumerable Values
        {
            get
            {
                // This filter is the complement of the one in Enumer, so each child element is
                // either a value here or a sub-container there.
                foreach (XElement xel in xElement.XPathSelectElements("*[@dt or text()]"))
                    yield return GetValue(string.Empty, xel);
            }
        }
        #endregion

        public IEnumerator GetEnumerator()
        {
            return new Enumer(xElement);
        }
        /// <summary>
        /// Класс предлагает перебор узлов xml-файла
        /// </summary>
        class Enumer : IEnumerator
        {
            IEnumerator RootEnum;

            /// <summary>
            /// Конструктор класса Enumer
            /// </summary>
            ///<param name="el"> element is a path to xml</param>
            public Enumer(XElement el)
            {
                RootEnum = el.XPathSelectElements("*[not(@dt or text())]").GetEnumerator();
            }

            #region IEnumerator Members
            public object Current
            {
                // Each read of Current wraps the element in a new VCXmlLoader.
                get { return new VCXmlLoader(RootEnum.Current as XElement); }
            }

            public bool MoveNext()
            {
                return RootEnum.MoveNext();
            }

            public void Reset()
            {
                RootEnum.Reset();
            }
            #endregion
        }
    }
}
