using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VisualRadioPlugin.BL.Components.Specific.ActionSequences.Events;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.PlayerActions
{
    /// <summary>
    /// Runs triggered action sequences when they are due, as requests to the action sequence
    /// brain with the triggering element and the one after it. A sequence already overdue runs at
    /// once where its early completion says Execute, else not.
    /// </summary>
    public class PlayerActionExecutor : IDisposable
    {
        private readonly ILocalEventManager _eventManager;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        public PlayerActionExecutor(ILocalEventManager event_manager)
        {
            _eventManager = event_manager;
        }

        public void AddActions(IReadOnlyCollection<PlayerActionConfig> actions, IReadOnlyList<PlayerElem> playing_elems)
        {
            foreach (var action in actions)
            {
                if (action.DueIn <= TimeSpan.Zero && action.IsOverdue && action.ActionConfig.EarlyCompletionType != EarlyCompletionType.Execute)
                    continue;

                var delay = action.DueIn > TimeSpan.Zero ? action.DueIn : TimeSpan.Zero;
                Task.Delay(delay, _cts.Token).ContinueWith(t => Execute(action), TaskContinuationOptions.OnlyOnRanToCompletion);
            }
        }

        private void Execute(PlayerActionConfig action)
        {
            _eventManager.FireEvent(new ExecuteSpecificActionSequenceEvent(this, LocalEventType.Request, action.ActionConfig,
                new ActionStateParams(action.CurrentElem, action.NextElem)));
        }

        public void Dispose()
        {
            _cts.Cancel();
        }
    }
}
