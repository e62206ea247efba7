/*
 * Supplies one extended property for media elements that shows the audio check status as text. The
 * property list is built on first read and then reused. GetProperty wraps the target in a Helper,
 * which reads the stored check result, and maps that result to a display string. Writing the value
 * is refused and the load and save hooks do nothing, so the value always comes from the element's
 * stored check data.
 */
using System.Collections.Generic;
using Solrovan;
using Solrovan.ExtProperty;
using Solrovan.Plugins;
using D3API.Common.Plugin;
using SchedulerMediaAnalyser.Plugin.Properties;

namespace SchedulerMediaAnalyser.Plugin
{
    [Extender("MediaElemFields")]
    [DependsFrom(typeof(ElemAnalizerResultTab))]
    public class AnalizerFields : BasePlugin, IExtPropertyProvider
    {
        const string _uid = "ElemAudioAnalizeStatus";

        IEnumerable<IExtPropertyInfo> _properties;

        public IEnumerable<IExtPropertyInfo> Properties
        {
            get
            {
                // Built lazily and kept for the life of the instance, so every caller gets the
                // same single-entry array.
                if (_properties == null)
                {
                    IExtPropertyInfo infoReplace = new ExtPropertyInfoImpl { UID = _uid, UserName = Resources.TestPassed};
                    _properties = new IExtPropertyInfo[] { infoReplace };
                }
                return _properties;
            }
        }

        public object GetProperty(object target, IExtPropertyInfo prop_info)
        {
            if (prop_info.UID != _uid)
            {
                DigiException.AssertAndLog("Request of unknown property:" + prop_info.UID);
                return null;
            }

            Helper helper = new Helper((IMediaElem)target);
            TestResult result = helper.GetResult();
            string resultTxt = null;

            // Ok shows the enum name rather than a resource string, Failed shows the localized
            // text, and any other result, such as Unknown, leaves the value null.
            switch (result)
            {
                case TestResult.Ok:
                    resultTxt = TestResult.Ok.ToString();
                    break;

                case TestResult.Failed:
                    resultTxt = Resources.Failed;
                    break;
            }

            return resultTxt;
        }

        public void SetProperty(object target, IExtPropertyInfo prop_info, object value)
        {
            throw new System.NotSupportedException();
        }

        public void Load(object target)
        {
        }

        public void SaveInternal(object target, ISerializeOptions opt)
        {
        }

        public void SaveExternal(object target)
        {
        }
    }
}
