/*
 * CRUD contract for one entity type, with conversion between entities, parameter dictionaries and
 * DataRow rows; writes return an int.
 */
using System.Collections.Generic;
using System.Data;

namespace BroadcastBL.ExternalApi.Utils.DbAccessors
{
    public interface IEntityDbAccessor<TEntity> where TEntity:class
    {
        int Create(TEntity entity);
        TEntity Read(int id);
        ICollection<TEntity> Read(string filter=null);
        int Update(TEntity entity);
        int Delete(TEntity entity);
        Dictionary<string, object> GetEntityParams(TEntity entity);
        TEntity RowToEntity(DataRow row);
    }
}
