/*
 * Lists the available processor names and creates a report with a processor chosen by name, taking
 * the same arguments as a processor.
 */
using System.Collections.Generic;

namespace MediaPlanner.ReportProcessors.Managers
{
    public interface IReportProcessorManager
    {
        List<string> GetAvailableProcessors();
        string CreateReportThrow(string processor_name, IMediaPlannerComponent component, int mediaplan_id,
            ReportProcessorConfig config, System.Threading.CancellationToken token);
    }
}
