/*
 * Collects the defects that audio detectors report during one analysis and writes the outcome into
 * the media element's value tree. Detectors push defects through DefectDetected while samples are
 * fed. SaveResult then stores the file's ModifyFT, a pass/fail flag and a text log under
 * DbReflection/AudioCheck. It also empties both buffers, so the same instance can serve another
 * element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Solrovan;
using Solrovan.SolrovanMedia;
using Solrovan.Sys;
using D3API.Common.ValueContainer;
using System.Linq;

namespace SchedulerMediaAnalyser.Plugin
{
    class DmDetectResult : IDmSampleDetectResult
    {
        private List<IDmSampleDetectDefect> _defectsList = new List<IDmSampleDetectDefect>();
        private StringBuilder _stringBuilder = new StringBuilder();

        /// <summary>
        /// Descriptions passed here are discarded; only defects reach the saved log.
        /// </summary>
        public void AddLog(string description)
        {
        }

        public void DefectDetected(IDmSampleDetectDefect defect)
        {           
            _defectsList.Add(defect);
        }

        public void SaveResult(IMediaElem media)
        {
            //set analyze data
            IValueContainer valueContainer = media;
            // Walks DbReflection then AudioCheck and creates any node that is missing, so the
            // values below land where Helper reads them.
            foreach (string name in ConstantsLib._audioCheckPath)
            {
                valueContainer = valueContainer.FindNode(name) ?? valueContainer.CreateNode(name, string.Empty); 
            }

            //set ModifyFT tag
            valueContainer.SetValue(ConstantsLib._modifyFTProperty, media.ModifyFT);

            //set result tag
            bool hasError = _defectsList.Any(o=>o.Result==EDmSampleDetectResult.Fail);
            // Stores 1 when no defect has a Fail result and 0 otherwise, so a non-empty list with
            // no Fail entries still saves 1.
            valueContainer.SetValue(ConstantsLib._resultProperty, Convert.ToInt32(!hasError));

            //generate log text
            foreach (var defect in _defectsList)
            {
                _stringBuilder.AppendFormat("\r\n[{0}] {1} Position: {2} Duration: {3}",
                    defect.Result.ToString() , defect.Description, defect.Position, defect.Duration);
            }
            _defectsList.Clear();

            //set log tag
            valueContainer.SetValue(ConstantsLib._logProperty, _stringBuilder.ToString());           

            DebugLog.DoDbgLog(typeof(SchedulerMediaAnalyser).Name, "ControlWasFinished",String.Format("DbId: {0} ModifyFT: {1} FileName: {2} HasDefect: {3} {4}", media.DbId, media.ModifyFT, media.FileName,hasError, _stringBuilder.ToString()));
            _stringBuilder.Clear();
        }
    }
}
