/*
 * Holds one TData reference. UpdateData takes a function that maps the current data to new data,
 * together with a key naming what changed.
 */
using System;

namespace VisualRadioPlugin.Utils.EventManagers.DataContainers
{
    public interface ILocalDataContainer<TData> where TData : class
    {
        void SetData(TData data);

        void UpdateData(Func<TData, TData> update_action, string changed_key);

        TData GetData();
    }
}
