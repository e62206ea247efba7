using System;
using BroadcastBL.Model.Managers;

namespace BroadcastBL.Model
{
    /// <summary>
    /// The BroadcastBL module's app services: the builder of model managers given by Init, the
    /// module's shared model manager built by it on first use, and the log.
    /// </summary>
    public static class AppModel
    {
        private static Lazy<IBroadcastModelManager> _broadcastModelManager;

        public static Func<IBroadcastModelManager> BroadcastModelManagerBuilder { get; private set; }

        public static IBroadcastModelManager BroadcastModelManager => _broadcastModelManager?.Value;

        public static AppDebugLog DebugLog { get; } = new AppDebugLog();

        public static void Init(Func<IBroadcastModelManager> broadcast_model_manager_builder)
        {
            BroadcastModelManagerBuilder = broadcast_model_manager_builder;
            _broadcastModelManager = new Lazy<IBroadcastModelManager>(broadcast_model_manager_builder);
        }
    }
}
