using CommonHandlers.EmailSender;
using D3API;
using Solrovan.AirSchedule;
using Solrovan.Plugins;
using Solrovan.SolrovanMedia;
using Solrovan.Sys;

namespace Solrovan
{
    /// <summary>
    /// The host's implementations, set by the host at start. The slots of the static facades
    /// (Configuration, Administration, MdbEngine, ScheduleManager, DigiChronos, MediaProcessor)
    /// are the facades' own Implementation fields, so either name reaches the same object.
    /// </summary>
    public static class SolrovanEnvironment
    {
        public static IPluginManager PluginManagerImpl;
        public static IDmManager DmManagerImpl;
        public static IEmailSender EmailSenderImpl;
        public static IRemoteDeviceManager RemoteDeviceManager;

        public static IConfiguration ConfigurationImpl
        {
            get { return Configuration.Implementation; }
            set { Configuration.Implementation = value; }
        }

        public static IAdministration AdministrationImpl
        {
            get { return Administration.Implementation; }
            set { Administration.Implementation = value; }
        }

        public static IMdbEngine MdbEngineImpl
        {
            get { return MdbEngine.Implementation; }
            set { MdbEngine.Implementation = value; }
        }

        public static IScheduleManager ScheduleManagerImpl
        {
            get { return ScheduleManager.Implementation; }
            set { ScheduleManager.Implementation = value; }
        }

        public static IDigiChronos DigiChronosImpl
        {
            get { return DigiChronos.Implementation; }
            set { DigiChronos.Implementation = value; }
        }

        public static IMediaProcessor MediaProcessorImpl
        {
            get { return MediaProcessor.Implementation; }
            set { MediaProcessor.Implementation = value; }
        }
    }
}
