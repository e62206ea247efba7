/*
 * Loads an XML document from the configured source on each tick and evaluates XPath or
 * regular-expression selectors against it. TryParseDataSource reads the stream with the configured
 * encoding and drops characters not allowed in XML. It then parses the remainder into a document
 * held in a field and hands off to the base pass, which calls SelectorSwitcher for each selector.
 * Child selectors refine their parent's result as regexes over that text.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Solrovan;
using Solrovan.Sys;
using ValueRemoteSource.Client;
using ValueRemoteSource.Client.Model;
using ValueRemoteSource.Client.Properties;
using ValueRemoteSource.Client.ViewModel;

namespace ValueRemoteSource.Service
{
   class XMLDataSource : AbstractDataSource
   {
      private XmlDocument _xmlDocument;

      public XMLDataSource(PropertyTreeNodeContract dataSourceNode) : base(dataSourceNode)
      {
         if (_dataSourceNode.SelectedDocumentType != DocumentTypeEnum.XML)
         {
            DigiException.AssertAndLog("ValueRemoteSource.Service: DataSourceNode transfer in constructor of XMLDataSource as parameter has invalid SelectedDocumentType");
            return;
         }
      }

      protected override bool TryParseDataSource()
      {
         Stream stream;
         if ((stream = GetStream()) == null)
            return false;

         Encoding encoding;
         if ((encoding = GetEncoding()) == null)
            return false;

         // The filtered characters are rewritten into memory, so XmlReader sees only legal XML
         // characters and CheckCharacters can be turned off.
         var memStream = new MemoryStream();
         var writer = new StreamWriter(memStream);

         //clear illegalCharacters from xml document
         using (var reader = new StreamReader(stream, encoding, true))
         {
            int unicode;
            // StreamReader detects a byte-order mark first and falls back to the configured
            // encoding when none is present.
            while ((unicode = reader.Read()) != (-1))
            {
               var tbChar = (char)unicode;
               if (XmlConvert.IsXmlChar(tbChar))
               {
                  writer.Write(tbChar);
               }
            }
         }

         writer.Flush();
         memStream.Seek(0, SeekOrigin.Begin);
         var settingsReader = new System.Xml.XmlReaderSettings
         {
            CheckCharacters = false,
         };

         var filteredReader = System.Xml.XmlReader.Create(new StreamReader(memStream, writer.Encoding), settingsReader);

         _xmlDocument = new XmlDocument();
         try
         {
            // On a parse error, the previous tick's variable values stay in place and nothing is
            // sent.
            _xmlDocument.Load(filteredReader);
         }
         catch (XmlException e)
         {
            DigiException.AssertAndLog("ValueRemoteSource.Service: XmlException Can not load current xml document", e);
            return false;
         }
         finally
         {
            filteredReader.Dispose();
            writer.Dispose();
         }

         // The base pass runs only after a successful load, because SelectorSwitcher reads
         // _xmlDocument.
         return base.TryParseDataSource();
      }

      protected override string SelectorSwitcher(PropertyTreeNodeContract selectorNode, string Context)
      {
         string value = null;
         var selector = selectorNode.Current as SelectorPropertyTreeNode;
         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Beginning SelectorSwitcher", string.Format("XmlDataSource. {0}", selector.ToString()), EVT_LOG_TYPE.DL_NONE);

         switch (selector.SelectedSelectorType)
         {
            case SelectorTypeEnum.XPath:
               // XPath applies only at the top level, where the context is null; as a child
               // selector it is rejected and returns null.
               if (!string.IsNullOrEmpty(Context))
               {
                  DigiException.AssertAndLog("ValueRemoteSource.Service: Context must be a null when you using XPath");
                  return value;
               }
               value = XPathSelectorHandler(_xmlDocument, selector.Value);
               break;
            case SelectorTypeEnum.RegExp:
               // A top-level regex runs over the document's markup, and a child regex runs over
               // its parent's result text.
               var source = string.IsNullOrEmpty(Context) ? _xmlDocument.InnerXml : Context;
               value = RegExpSelectorHandler(source, selector.Value);
               break;
         }

         // Each child's result is joined with a line break, and the joined text replaces the
         // parent's own result; two children returning "a" and "b" give "a", a line break, "b" and
         // another line break.
         if (selectorNode.Childrens.Any())
         {
            var result = string.Empty;
            foreach (var childNode in selectorNode.Childrens)
               result += SelectorSwitcher(childNode, value) + Environment.NewLine;

            value = result;
         }

         DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Finished SelectorSwitcher", string.Format("XmlDataSource. Result: {0}, {1}", value.TrimEnd(), selector.ToString()), EVT_LOG_TYPE.DL_NONE);
         return value;
      }
   }
}
