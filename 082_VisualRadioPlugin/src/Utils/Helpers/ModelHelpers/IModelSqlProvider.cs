/*
 * Asynchronous create, read, update and delete for a BaseModel type. Every call uses a
 * SqlConnection supplied by the caller.
 */
using CommonUtils.ModelProviders;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace VisualRadioPlugin.Utils.Helpers.ModelHelpers
{
    public interface IModelSqlProvider<TModel> where TModel : BaseModel
    {
        Task<TModel> AddAsync(SqlConnection connection, TModel model);

        Task<TModel> GetAsync(SqlConnection connection, int id);
        /// <summary>
        /// The filter parameter is optional and defaults to null, so GetAsync(connection) picks
        /// this overload rather than the one that takes an id.
        /// </summary>
        Task<IEnumerable<TModel>> GetAsync(SqlConnection connection, string filter = null);

        /// <summary>
        /// Update and delete report success as a bool rather than returning the model.
        /// </summary>
        Task<bool> UpdateAsync(SqlConnection connection, TModel model);

        Task<bool> DeleteAsync(SqlConnection connection, int id);
    }
}
