/*
 * Holds the list of auto-deletion entries edited by the property page.
 */
using System.Collections.Generic;

namespace MdbTasks
{
    public class ContractCategoryDelete
    {
        public List<ContractCategoryDeleteSettings> CategoryDeleteTasks { get; set; }
    }
}
