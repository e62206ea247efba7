/*
 * Sets up the WMI namespaces that mirror a state tree, and provides helpers that turn tree paths
 * and values into a form WMI accepts. The constructor rebuilds the dynamic root under
 * WmiManager.StartNamespace and, when UseStaticRoot is set, creates the static root. A failed
 * creation sets the shared error flag, which CheckProviderEnable reads to switch off all later
 * guarded work. Close removes only the dynamic root, so the static root and its contents stay in
 * place.
 */
using StateTree.StateTreeSpace;
using System;

namespace StateTree.WMISpace
{
    public class WmiStateTreeSubscriber
    {
        /// <summary>
        /// Настройки модуля
        /// </summary>
        protected IWmiSettings WmiSettings;

        /// <summary>
        /// Обрабатывает ошибки
        /// </summary>
        protected IWmiError WmiError;

        /// <summary>
        /// Менджер доступа к WMI
        /// </summary>
        protected WmiManager wmiManager;

        public WmiStateTreeSubscriber(IWmiSettings wmiSettings, IWmiHelper wmiHelper)
        {
            WmiSettings = wmiSettings;
            // The settings object must also implement IWmiError, or this cast throws
            // InvalidCastException; error state is kept on that same object.
            WmiError = (IWmiError)wmiSettings;

            wmiManager = new WmiManager(wmiHelper);
            // When settings are inactive or an error is already flagged, WMI is left untouched,
            // though the manager is still created.
            if (CheckProviderEnable())
            {
                // When this check returns true, the existing dynamic root is deleted before it is
                // created again, so each start begins with a fresh dynamic namespace.
                if (wmiManager.CheckStartNodeIsNotEmpty(WmiSettings.RootDynamic))
                {
                    wmiManager.DeleteNamespace(WmiManager.StartNamespace, WmiSettings.RootDynamic);
                }
                string scope = string.Format(@"{0}\{1}", WmiManager.StartNamespace, WmiSettings.RootDynamic);
                if (!wmiManager.CreateNamespace(string.Format(@"{0}", scope)))
                {
                    WmiError.Error = true;
                    // Flags are ORed in, so both root failures can be recorded together; setting
                    // Error makes CheckProviderEnable return false from then on.
                    WmiError.WmiErrorType |= WmiErrorType.CreateRootNodeFailed;
                    Solrovan.Sys.DebugLog.DoDbgLog("WmiStateTreeExtender", "CreateDymanicRootNamespace", string.Format("Can`t create dynamic wmi namespace: {0}", scope), Solrovan.Sys.EVT_LOG_TYPE.LOG_WARNING);
                }

                // The static root is created only when the check returns false for it, and nothing
                // here or in Close deletes it.
                if (WmiSettings.UseStaticRoot && !wmiManager.CheckStartNodeIsNotEmpty(WmiSettings.RootStatic))
                {
                    string staticScope = string.Format(@"{0}\{1}", WmiManager.StartNamespace, WmiSettings.RootStatic);
                    if (!wmiManager.CreateNamespace(string.Format(@"{0}", staticScope)))
                    {
                        WmiError.Error = true;
                        WmiError.WmiErrorType |= WmiErrorType.CreateStaticNodeFailed;
                        Solrovan.Sys.DebugLog.DoDbgLog("WmiStateTreeExtender", "CreateStaticRootNamespace", string.Format("Can`t create static wmi namespace: {0}", staticScope), Solrovan.Sys.EVT_LOG_TYPE.LOG_WARNING);
                    }
                }
            }
        }

        /// <summary>
        /// Проверяет возможность записи Wmi значений
        /// </summary>
        /// <returns>возвращает true или false</returns>
        protected bool CheckProviderEnable()
        {
            // Once Error is true this returns false for good, which turns every guarded operation
            // into a no-op, Close included.
            return WmiSettings.IsActive && !WmiError.Error;
        }
        /// <summary>
        /// Удаляет из строки не допустимые в WMI символы
        /// </summary>
        /// <param name="path">строка из которой нужно удалить не допустимые символы</param>
        /// <returns>возвращает строку</returns>
        protected string SanitizePath(string path)
        {
            // Characters are skipped until the first letter, so the result starts with a letter or
            // is empty; after that, anything other than a letter, digit or underscore becomes '_'.
            // A null path throws NullReferenceException at Length.
            string returnPath = string.Empty;
            for (int i = 0; i < path.Length; i++)
            {
                char s = path[i];
                if (string.IsNullOrEmpty(returnPath))
                {
                    if (!Char.IsLetter(s))
                        continue;
                }

                // Example: "1a-b.c" drops the leading '1', then gives "a", "a_", "a_b", "a_b_" and
                // "a_b_c"; "123" gives an empty string.
                if (s != '_' && !char.IsLetter(s) && !char.IsDigit(s))
                    s = '_';

                returnPath += s;
            }
            return returnPath;
        }

        protected object GetValue(IStateTreeValue stateTreeValue)
        {
            object returnValue = stateTreeValue.Value;
            // A DateTime becomes CIM DATETIME text: 14 digits from yyyyMMddHHmmss, then
            // ".000000+000", so microseconds are zero and the offset is +000 whatever the Kind.
            // Other values pass through unchanged.
            if (stateTreeValue.Value is DateTime)
                returnValue = ((DateTime)stateTreeValue.Value).ToString("yyyyMMddHHmmss") + ".000000+000";
            return returnValue;
        }

        public virtual void Close()
        {
            if (CheckProviderEnable())
            {
                // A failed delete is only logged, and Close does not throw.
                if (!wmiManager.DeleteNamespace(WmiManager.StartNamespace, WmiSettings.RootDynamic))
                {
                    Solrovan.Sys.DebugLog.DoDbgLog("WmiStateTreeExtender", "WmiStateTreeSubscriberDestructor", string.Format("Can`t delete dynamic wmi node: {0}\\{1}", WmiManager.StartNamespace, WmiSettings.RootDynamic), Solrovan.Sys.EVT_LOG_TYPE.LOG_WARNING);
                }
            }
        }
    }
}
