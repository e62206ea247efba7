/*
 * Implements an action that opens the import dialog modally. Its description is built once in the
 * constructor from resource strings under the fixed UID "ImportFromSynadyn" and is returned
 * through Info.
 */
using System;
using Solrovan.Actions;
using Solrovan.Sys;

namespace ImportFromSynadyn.Extenders
{
    internal class ImportFromSynadynAction : IAction
    {
        private ActDescr Desc;

        public ImportFromSynadynAction()
        {
            // The title comes from the ActionHistory resource and the long text from
            // ActionDescription.
            Desc = new ActDescr("ImportFromSynadyn", 
                                    global::ImportFromSynadyn.Properties.Resources.ActionHistory , 
                                    global::ImportFromSynadyn.Properties.Resources.ActionDescription);
        }

        #region IAction Members

        public bool CanDo(object target, object arguments)
        {
            // Target and arguments are not checked, so the action reports that it can run in every
            // case.
            return true;
        }

        public void Do(object target, object arguments)
        {
            try
            {
                ImportFromSynadynForm ActionDialog = new ImportFromSynadynForm();
                // ShowDialog blocks until the form closes; target and arguments are not passed on.
                ActionDialog.ShowDialog();                
            }
            catch (Exception e)
            {
                // Any exception from building or showing the form is logged as an error and not
                // rethrown, so callers of Do never see it.
                DebugLog.DoDbgLog("MAIN", "ImportFromSynadyn", e.ToString(), EVT_LOG_TYPE.EVT_LOGTYPE_ERROR);
            }
        }
        public IActionDescription Info
        {
            get { return Desc; }
        }
        #endregion
    }
}
