using System;
using System.Collections.Generic;

namespace MediaPlanner.ReportProcessors.Managers
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class ReportProcessorManager : IReportProcessorManager
    {
        public List<string> GetAvailableProcessors()
        {
            return null; // TODO(045)
        }

        public string CreateReportThrow(string processor_name, IMediaPlannerComponent component, int mediaplan_id,
            ReportProcessorConfig config, System.Threading.CancellationToken token)
        {
            return null; // TODO(045)
        }
    }
}
