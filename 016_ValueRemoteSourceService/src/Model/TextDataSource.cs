/*
 * Reads a text document into memory and answers selector trees against it. TryParseDataSource must
 * run first: it loads the whole stream into _textContext, which later selectors fall back on.
 * SelectorSwitcher applies a selector node's regular expression, then feeds that result to each
 * child selector as its context and joins the child results.
 */
using System;
using System.Linq;
using System.IO;
using Solrovan;
using Solrovan.Sys;
using ValueRemoteSource.Client;
using ValueRemoteSource.Client.Model;
using ValueRemoteSource.Client.ViewModel;

namespace ValueRemoteSource.Service.Model
{
    class TextDataSource : AbstractDataSource
    {
        /// <summary>
        /// Whole decoded document text, set by TryParseDataSource.
        /// </summary>
        private String _textContext;
        public TextDataSource(PropertyTreeNodeContract dataSourceNode): base(dataSourceNode)
        {
            if (_dataSourceNode.SelectedDocumentType != DocumentTypeEnum.Text)
            {
                DigiException.AssertAndLog("DataSourceNode transfer in constructor of TextDataSource as parameter has invalid SelectedDocumentType");
                return;
            }
        }

        /// <summary>
        /// Fails early with false when no stream or encoding is available, leaving _textContext
        /// unset.
        /// </summary>
        protected override Boolean TryParseDataSource()
        {
            Stream _textDataStream;
            if ((_textDataStream = this.GetStream()) == null)
                return false;
            System.Text.Encoding encoding;
            if ((encoding = GetEncoding()) == null)
                return false;
            using (StreamReader sr = new StreamReader(_textDataStream, encoding))
            {
                this._textContext = sr.ReadToEnd();
            }

            return base.TryParseDataSource();
        }

        /// <summary>
        /// Only RegExp selectors produce a value; XPath gives null, and other types leave result
        /// null.
        /// </summary>
        protected override String SelectorSwitcher(PropertyTreeNodeContract selectorNode, String Context)
        {
            String result = null;
            SelectorPropertyTreeNode selector = (SelectorPropertyTreeNode)selectorNode.Current;
            DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Beginning SelectorSwitcher", string.Format("TextDataSource. {0}", selector.ToString()), EVT_LOG_TYPE.RawLog);
                
            switch (selector.SelectedSelectorType)
            {
                case SelectorTypeEnum.XPath:
                    DigiException.AssertAndLog("Can not use XPath in text document");
                    return result;
                case SelectorTypeEnum.RegExp:
                    // An empty or null context falls back to the whole document, so a child whose
                    // parent matched nothing searches the full text.
                    String _context = string.IsNullOrEmpty(Context) ? this._textContext : Context;
                    result = this.RegExpSelectorHandler(_context, selector.Value);
                    break;
            }
            
            // With children, the node's own result is replaced by their joined results, each
            // followed by "\r\n"; children "a" and "b" give "a\r\nb\r\n".
            if (selectorNode.Childrens.Any())
            {
                String tempResult = String.Empty;
                foreach (PropertyTreeNodeContract childSelector in selectorNode.Childrens)
                {
                    tempResult += this.SelectorSwitcher(childSelector, result) + "\r\n";
                }
                result = tempResult;
            }

            DebugLog.DoDbgLog(Constants.ValueRemoteSourceService, "Finished SelectorSwitcher", string.Format("TextDataSource. Result: {0}, {1}", result.TrimEnd(), selector.ToString()), EVT_LOG_TYPE.RawLog);
            
            return result;

        }
    }
}
