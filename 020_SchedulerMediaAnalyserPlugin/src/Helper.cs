/*
 * Reads the audio check data that DmDetectResult stored under DbReflection/AudioCheck on a media
 * element and interprets it for display. The constructor finds that node once and leaves it null
 * if either level is missing. Both readers treat a stored ModifyFT that differs from the element's
 * current one as stale.
 */
using D3API.Common.ValueContainer;
using Solrovan;
using SchedulerMediaAnalyser.Plugin.Properties;

namespace SchedulerMediaAnalyser.Plugin
{
    class Helper
    {
        IMediaElem _mediaElem = null;
        IValueContainer _rootNode = null;

        internal Helper(IMediaElem el)
        {
            _mediaElem = el;
            IValueContainer rootNode = _mediaElem.FindNode(ConstantsLib._dbReflectionProperty);
            if (rootNode!=null)
            {
                rootNode = rootNode.FindNode(ConstantsLib._audioCheckProperty);
                
            }
            _rootNode = rootNode;

        }

        public TestResult GetResult()
        {
            if (_rootNode == null)
                 return TestResult.Unknown;

            long modify = VCLoader.Load(_rootNode, ConstantsLib._modifyFTProperty, 0L);
            // A stored ModifyFT of 0 counts as matching, so only a nonzero value that differs
            // gives Unknown; for example, stored 500 against a current 600 gives Unknown.
            if (modify != 0 && modify != _mediaElem.ModifyFT)
                return TestResult.Unknown;                      

            // -1 marks a missing Result; 0 means Failed, and any other value, such as the 1
            // written for a clean run, means Ok.
            int result = VCLoader.Load(_rootNode, ConstantsLib._resultProperty, -1);
            if (result == -1)
                return TestResult.Unknown;

            if (result == 0)
                return TestResult.Failed;
          
            return TestResult.Ok;            
        }

        public string GetResultText()
        {
            if (_rootNode == null)
                return string.Empty;
 
            long modify = VCLoader.Load(_rootNode, ConstantsLib._modifyFTProperty, 0L);
            string resultStr = string.Empty;
            
            // Unlike GetResult, a missing ModifyFT (0) yields empty text here, so only a check
            // stamped with the current ModifyFT shows its outcome and log.
            if (modify != 0 && modify != _mediaElem.ModifyFT)
            {
                resultStr = Resources.AudioHasModified;
            }
            else if (modify!=0)
            {
                bool result = VCLoader.Load(_rootNode, ConstantsLib._resultProperty, false);
                if (result)
                {
                    resultStr = string.Format("{0}\r\n\r\n", Resources.AudioControlIsCompleted);
                }
                else
                {
                    resultStr = string.Format("{0}\r\n\r\n", Resources.AudioControlWithError);
                }

                object log = _rootNode.GetValue(ConstantsLib._logProperty);
                if (log != null)
                {
                    resultStr += log.ToString();                    
                }
            }

            return resultStr;
        }
    }
}
