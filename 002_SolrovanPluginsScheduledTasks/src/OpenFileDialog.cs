/*
 * Declares an internal class that holds nothing but an empty parameterless constructor.
 */
using System.Security.Permissions;

namespace Solrovan.Plugins.ScheduledTasks
{
    class OpenFileDialog
    {
        public OpenFileDialog()
        {

        }
    }
}
