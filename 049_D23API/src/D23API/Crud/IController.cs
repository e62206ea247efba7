/*
 * CRUD access to items keyed by string ids: the factory returns a controller for a uid, its Create
 * returns the new item's id, and DataChanged signals edits.
 */
using System;
using System.Collections.Generic;

namespace D23API.Crud
{
    public interface IControllerFactory<TItem>
    {
        IController<TItem> Get(string uid);
    }

    public interface IController<TItem>
    {
        /// <returns>Идентификатор созданного элемента</returns>
        string Create(TItem item);
        TItem Read(string id);
        IEnumerable<TItem> Read();
        void Update(TItem item);
        void Delete(string id);
        event EventHandler DataChanged;
    }
}
