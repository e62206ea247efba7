using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MediaPlanner.ReportProcessors.Managers
{
    /// <summary>
    /// Finds the external report processors: each is a folder of the "ReportProcessors" directory
    /// beside the plug-in, named after the processor, holding the processor's assembly
    /// (&lt;name&gt;.dll, with a class that implements IReportProcessor) and its "ReportTemplates"
    /// folder.
    /// </summary>
    public class ReportProcessorManager : IReportProcessorManager
    {
        private static readonly ReportProcessorManager instance = new ReportProcessorManager();

        private ReportProcessorManager()
        {
        }

        public static ReportProcessorManager Instance
        {
            get { return instance; }
        }

        private static string ProcessorsDirectory
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(ReportProcessorManager).Assembly.Location), "ReportProcessors"); }
        }

        public static string GetProcessorDirectory(string processorName)
        {
            return Path.Combine(ProcessorsDirectory, processorName);
        }

        /// <summary>
        /// Names of the processor folders that hold their processor's assembly.
        /// </summary>
        public List<string> GetAvailableProcessors()
        {
            if (!Directory.Exists(ProcessorsDirectory))
                return new List<string>();
            return Directory.GetDirectories(ProcessorsDirectory)
                .Select(Path.GetFileName)
                .Where(name => File.Exists(GetProcessorAssemblyPath(name)))
                .ToList();
        }

        /// <summary>
        /// Loads the processor and lets it build the report; throws when the processor or its
        /// IReportProcessor class is missing, and passes on what the processor throws.
        /// </summary>
        public string CreateReportThrow(string processor_name, IMediaPlannerComponent component, int mediaplan_id,
            ReportProcessorConfig config, System.Threading.CancellationToken token)
        {
            Assembly assembly = Assembly.LoadFrom(GetProcessorAssemblyPath(processor_name));
            Type processorType = assembly.GetTypes().FirstOrDefault(t => typeof(IReportProcessor).IsAssignableFrom(t) && !t.IsAbstract);
            if (processorType == null)
                throw new InvalidOperationException(string.Format("Report processor '{0}' has no IReportProcessor class.", processor_name));

            IReportProcessor processor = (IReportProcessor)Activator.CreateInstance(processorType);
            return processor.CreateReport(component, mediaplan_id, config, token);
        }

        private static string GetProcessorAssemblyPath(string processorName)
        {
            return Path.Combine(GetProcessorDirectory(processorName), processorName + ".dll");
        }
    }
}
