/*
 * Runs a background loop that, while auto mode is on, picks which scene source to output from
 * which detectors are active, and raises SourceChanged (and sometimes PlayLowerThird) when the
 * output changes. ProcessAsync ticks about every 10 ms: it recomputes the active sources, then
 * dispatches the current StateMachineSteps value through _actions to a static step method that may
 * change CurrentStep, select a source and restart the output stopwatch. Steps cycle from choosing
 * a plan type, to preparing a wideshot or close plan (source and random retention time), to
 * showing it until timers or detector changes send control back to choosing. ProcessConfig holds
 * the fixed inputs and ProcessState the loop's mutable state; only AutoMode is written from
 * outside, through SetAutoModeState. Dispose cancels the loop and waits up to a second for it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.States.DetectorStates;
using VisualRadioPlugin.BL.Models.States.SceneStates;
using VisualRadioPlugin.Utils;
using VisualRadioPlugin.Utils.Helpers;

namespace VisualRadioPlugin.BL.Components.Specific.Scenes.Brains.SwitchLogic
{
  public sealed class AutoModeSourceSwitchManager : IDisposable
  {
    #region Nested classes

    /// <summary>
    /// Records why a wideshot was entered; ShowingWideshotPlanStep uses it to decide when to leave.
    /// WideshotRotation is set by ChooseNextPlanTypeStep and handled by the default branch.
    /// </summary>
    private enum ShowWideshotMode
    {
      WideshotRotation,
      SwitchThroughWideshot,
      WideshotOnOneActive,
      WideshotOnManyActive
    }

    /// <summary>
    /// Each value keys one handler in _actions; the Prepare steps select a source and move straight
    /// on to the matching Showing step.
    /// </summary>
    private enum StateMachineSteps
    {
      Off,
      ChooseNextPlanTypeStep,

      PrepareToShowWideshotPlanStep,

      ShowingWideshotPlanStep,

      PrepareToShowClosePlanStep,
      ShowingClosePlanStep
    }

    private class ProcessConfig
    {
      public SceneConfig SceneConfig { get; }
      public SceneState SceneState { get; }
      /// <summary>
      /// Stored by reference, so GetActiveSources reads whatever this list holds on each tick.
      /// </summary>
      public List<DetectorState> Detectors { get; }

      public List<SceneSourceConfig> WideshotPlanSources { get; }

      public ProcessConfig(SceneConfig scene_config, SceneState scene_state, List<DetectorState> detectors)
      {
        SceneConfig = scene_config;
        SceneState = scene_state;
        Detectors = detectors;
        // Filtered once here; later changes to scene_config.Sources are not reflected in this
        // list.
        WideshotPlanSources = scene_config.Sources.Where(x => x.Type == SceneSourceType.WideshotPlan).ToList();
      }
    }

    private class ProcessState
    {
      /// <summary>
      /// Volatile because SetAutoModeState writes it from the caller's thread while the loop task
      /// reads it.
      /// </summary>
      public volatile bool AutoMode;

      public readonly Stopwatch CurrentOutputSourceSw = new Stopwatch();
      /// <summary>
      /// Runs while exactly one source is active and ManyActiveSourceSw while more than one;
      /// SetActiveSources resets whichever does not match the current count.
      /// </summary>
      public readonly Stopwatch OneActiveSourceSw = new Stopwatch();
      public readonly Stopwatch ManyActiveSourceSw = new Stopwatch();

      public StateMachineSteps CurrentStep;
      public IReadOnlyList<SceneSourceConfig> ActiveSources { get; private set; } = new List<SceneSourceConfig>();
      /// <summary>
      /// Lets ChooseNextPlanTypeStep fall back to the first configured source only on its first
      /// call; nothing sets it back to true.
      /// </summary>
      public bool FirstTimeChooseNextPlanTypeStep = true;

      public ShowWideshotMode WideshotMode;

      public SceneSourceConfig LastWideshotPlanSource;
      public SceneSourceConfig LastClosePlanSource;

      /// <summary>
      /// Milliseconds, compared with CurrentOutputSourceSw; drawn from the config lists when a plan
      /// is prepared.
      /// </summary>
      public int WideshotPlanRetentionTime;
      public int ClosePlanRetentionTime;

      /// <summary>
      /// Null until the first source is selected; ProcessAsync raises no events while it is null.
      /// </summary>
      public int? CurrentOutputSourceId { get; private set; }

      /// <summary>
      /// Restarts the stopwatch even when the same id is set again, so minimum and retention times
      /// count from the latest selection.
      /// </summary>
      public void SetCurrentOutputSourceId(int source_id)
      {
        CurrentOutputSourceId = source_id;
        CurrentOutputSourceSw.Restart();
      }

      /// <summary>
      /// Start on a running stopwatch keeps it running, so the counters measure how long the count
      /// has stayed in one band; e.g. counts 1,1,1 over 30 ms leave OneActiveSourceSw near 30 ms,
      /// and a count of 2 then resets it to zero. Null is treated as an empty list.
      /// </summary>
      public void SetActiveSources(IReadOnlyList<SceneSourceConfig> active_sources)
      {
        ActiveSources = active_sources ?? new List<SceneSourceConfig>();

        if (ActiveSources.Count == 0)
        {
          OneActiveSourceSw.Reset();
          ManyActiveSourceSw.Reset();
          return;
        }

        if (ActiveSources.Count == 1)
        {
          OneActiveSourceSw.Start();
          ManyActiveSourceSw.Reset();
          return;
        }

        if (ActiveSources.Count > 1)
        {
          OneActiveSourceSw.Reset();
          ManyActiveSourceSw.Start();
        }
      }
    }

    #endregion


    #region Fields

    /// <summary>
    /// Prepare steps map to the Show* methods that pick a source and the Showing steps to the
    /// methods that wait on timers and activity.
    /// </summary>
    private static readonly IReadOnlyDictionary<StateMachineSteps, Action<ProcessConfig, ProcessState>> _actions = new Dictionary<StateMachineSteps, Action<ProcessConfig, ProcessState>>
    {
      { StateMachineSteps.Off, AutoModeOffStep },
      { StateMachineSteps.ChooseNextPlanTypeStep, ChooseNextPlanTypeStep },
      { StateMachineSteps.PrepareToShowWideshotPlanStep, ShowWideshotPlanStep },
      { StateMachineSteps.ShowingWideshotPlanStep, ShowingWideshotPlanStep },
      { StateMachineSteps.PrepareToShowClosePlanStep, ShowClosePlanStep },
      { StateMachineSteps.ShowingClosePlanStep, ShowingClosePlanStep }
    };

    private readonly ProcessConfig _processConfig;
    private readonly ProcessState _processState;
    private readonly CancellationTokenSource _cts = new CancellationTokenSource();
    private readonly Task _processTask;

    /// <summary>
    /// Per-source switch counts since that source's last lower third; touched only on the loop task
    /// and cleared while auto mode is off.
    /// </summary>
    private readonly Dictionary<int, int> _sourceShowLowerThirdCounters = new Dictionary<int, int>();
    /// <summary>
    /// Starts at 0; a source equal to this value is skipped so the same source never triggers two
    /// lower thirds in a row.
    /// </summary>
    private int _lastLowerThirdSceneSourceId = 0;

    #endregion


    #region Events

    /// <summary>
    /// Raised synchronously on the loop task with the new source id, so handlers run on that
    /// thread.
    /// </summary>
    public event EventHandler<int> SourceChanged;
    public event EventHandler<int> PlayLowerThird;

    #endregion


    #region .ctor

    /// <summary>
    /// Starts the loop immediately; it idles in Off until SetAutoModeState(true).
    /// </summary>
    public AutoModeSourceSwitchManager(
      SceneConfig scene_config,
      SceneState scene_state,
      List<DetectorState> detector_states)
    {
      _processConfig = new ProcessConfig(scene_config, scene_state, detector_states);
      _processState = new ProcessState();
      // The token only stops a task that has not started; the running loop watches
      // IsCancellationRequested and the Delay tokens.
      _processTask = Task.Run(ProcessAsync, _cts.Token);
    }

    #endregion


    #region Public functions

    public void SetAutoModeState(bool mode) => _processState.AutoMode = mode;

    #endregion


    #region Main process

    private async Task ProcessAsync()
    {
      // Id reported on the previous tick, so events fire only when the selection changes.
      var output_source_id = 0;

      while (!_cts.IsCancellationRequested)
      {
        // AutoMode is read twice: turning it on lifts Off into ChooseNextPlanTypeStep, and turning
        // it off forces Off from any step, abandoning the plan in progress.
        if (_processState.AutoMode && _processState.CurrentStep == StateMachineSteps.Off)
        {
          _processState.CurrentStep = StateMachineSteps.ChooseNextPlanTypeStep;
        }

        if (!_processState.AutoMode)
        {
          _processState.CurrentStep = StateMachineSteps.Off;
        }

        if (_processState.CurrentStep == StateMachineSteps.Off)
        {
          // With this reset, the first tick after auto mode is re-enabled reports the current
          // output id again if it is set, and lower-third counting starts afresh.
          output_source_id = 0;
          _sourceShowLowerThirdCounters.Clear();

          // A cancellation during this delay ends the task with TaskCanceledException, which
          // Dispose absorbs.
          await Task.Delay(500, _cts.Token).ConfigureAwait(false);
          continue;
        }

        try
        {
          // Computed before dispatch so the step sees this tick's detector states.
          var active_sources = GetActiveSources(_processConfig.Detectors, _processConfig.SceneConfig.Sources);
          _processState.SetActiveSources(active_sources);
          _actions[_processState.CurrentStep].Invoke(_processConfig, _processState);

          if (output_source_id != _processState.CurrentOutputSourceId)
          {
            if (_processState.CurrentOutputSourceId != null)
            {
              SourceChanged?.Invoke(this, _processState.CurrentOutputSourceId.Value);
              // Lower thirds are considered only on an actual change of output source.
              PlayLowerThirdIfNeeded(_processState.CurrentOutputSourceId.Value);
            }
          }

          // A null id is stored as 0.
          output_source_id = _processState.CurrentOutputSourceId ?? 0;
        }
        catch (Exception ex)
        {
          PluginLog.LogException(ex);
          // With AutoMode still true the next tick lifts Off back to ChooseNextPlanTypeStep, so an
          // error restarts the cycle rather than stopping it.
          _processState.CurrentStep = StateMachineSteps.Off;
        }

        // Для того чтобы гарантированно прошел обмен между всеми вкладками саентсетора
        await Task.Delay(10, _cts.Token).ConfigureAwait(false);
      }
    }

    #endregion


    #region Private functions

    /// <summary>
    /// A source is active when any of its DetectorIds matches the Config.Id of an active detector;
    /// e.g. detector 1 active and 2 inactive makes a source with ids {2,1} active and one with {2}
    /// inactive. Order follows the sources.
    /// </summary>
    private static List<SceneSourceConfig> GetActiveSources(IEnumerable<DetectorState> detectors, IEnumerable<SceneSourceConfig> sources)
    {
      var active_detector_ids = detectors.Where(x => x.IsActive).Select(x => x.Config.Id).ToList();
      return sources.Where(x => x.DetectorIds.Intersect(active_detector_ids).Any()).ToList();
    }

    private static void AutoModeOffStep(ProcessConfig config, ProcessState state)
    {
      if (state.AutoMode)
      {
        state.CurrentStep = StateMachineSteps.ChooseNextPlanTypeStep;
      }
    }

    /// <summary>
    /// Active close plans win; otherwise a configured wideshot starts rotation even if none is
    /// active; otherwise, on the first call only, the first configured source is shown while
    /// staying in this step. If no branch matches, the step repeats next tick and the output is
    /// kept.
    /// </summary>
    private static void ChooseNextPlanTypeStep(ProcessConfig config, ProcessState state)
    {
      var first_time = state.FirstTimeChooseNextPlanTypeStep;
      state.FirstTimeChooseNextPlanTypeStep = false;

      if (state.ActiveSources.Any(x => x.Type == SceneSourceType.ClosePlan))
      {
        state.CurrentStep = StateMachineSteps.PrepareToShowClosePlanStep;
      }
      else if (config.WideshotPlanSources.Any())
      {
        state.WideshotMode = ShowWideshotMode.WideshotRotation;
        state.CurrentStep = StateMachineSteps.PrepareToShowWideshotPlanStep;
      }
      else if (first_time && config.SceneConfig.Sources.Any())
      {
        // The first source of any type, recorded as the last close plan.
        var source = config.SceneConfig.Sources.First();
        state.LastClosePlanSource = source;
        state.SetCurrentOutputSourceId(source.Id);
      }
    }

    private static void ShowWideshotPlanStep(ProcessConfig config, ProcessState state)
    {
      // Guards FindNextWideshotSource, whose Max and First need a non-empty list.
      if (config.WideshotPlanSources.Count == 0)
      {
        state.CurrentStep = StateMachineSteps.ChooseNextPlanTypeStep;
        return;
      }

      var source = FindNextWideshotSource(config.Detectors, config.WideshotPlanSources, state.LastWideshotPlanSource?.Id);
      state.LastWideshotPlanSource = source;
      state.WideshotPlanRetentionTime = config.SceneConfig.WideshotViewRetentionTimes.GetRandomOrDefault();
      state.SetCurrentOutputSourceId(source.Id);
      state.CurrentStep = StateMachineSteps.ShowingWideshotPlanStep;
    }

    /// <summary>
    /// Nothing moves until MinSwitchViewTime has passed since the source was set; then the exit
    /// rule depends on WideshotMode.
    /// </summary>
    private static void ShowingWideshotPlanStep(ProcessConfig config, ProcessState state)
    {
      if (NeedWaitForMinSourceTime(config, state))
      {
        return;
      }

      switch (state.WideshotMode)
      {
        case ShowWideshotMode.SwitchThroughWideshot:
          {
            // With IsWideshotViewRetentionMode off this returns false, so this mode holds the
            // wideshot.
            if (IsWideshotPlanRetentionTimeElapsed(config, state))
            {
              state.CurrentStep = StateMachineSteps.ChooseNextPlanTypeStep;
            }

            break;
          }

        case ShowWideshotMode.WideshotOnOneActive:
          {
            // Unlike the other modes, this checks the retention time without the retention-mode
            // flag.
            if (state.CurrentOutputSourceSw.ElapsedMilliseconds >= state.WideshotPlanRetentionTime)
            {
              state.CurrentStep = StateMachineSteps.ChooseNextPlanTypeStep;
            }

            break;
          }

        case ShowWideshotMode.WideshotOnManyActive:
          {
            // Held until at most one source is active, however long that takes.
            if (state.ActiveSources.Count <= 1)
            {
              state.CurrentStep = StateMachineSteps.ChooseNextPlanTypeStep;
            }

            break;
          }

        default:
          {
            // Rotation ends as soon as any source is active or retention elapses; with still no
            // close plan, ChooseNextPlanTypeStep re-enters a wideshot, preferring a different one.
            if (state.ActiveSources.Any() || IsWideshotPlanRetentionTimeElapsed(config, state))
            {
              state.CurrentStep = StateMachineSteps.ChooseNextPlanTypeStep;
            }

            break;
          }
      }
    }

    private static void ShowClosePlanStep(ProcessConfig config, ProcessState state)
    {
      // Detectors may have changed since ChooseNextPlanTypeStep ran on the previous tick, so the
      // close plans are filtered again.
      var close_sources = state.ActiveSources.Where(x => x.Type == SceneSourceType.ClosePlan).ToList();
      if (close_sources.Count == 0)
      {
        state.CurrentStep = StateMachineSteps.ChooseNextPlanTypeStep;
        return;
      }

      var max_priority = close_sources.Max(x => x.Priority);
      var sources_with_max_prio = close_sources.Where(x => x.Priority == max_priority).ToList();

      // Highest priority wins; ties are broken randomly excluding the last shown close plan, e.g.
      // A=2, B=2, C=1 with A last gives B. A single top source is kept even if it was last.
      var source = sources_with_max_prio.Count == 1 
        ? sources_with_max_prio.First()
        : sources_with_max_prio.Where(x => x.Id != state.LastClosePlanSource?.Id).ToList().GetRandomOrDefault();

      state.LastClosePlanSource = source;
      state.ClosePlanRetentionTime = config.SceneConfig.CloseViewRetentionTimes.GetRandomOrDefault();
      state.SetCurrentOutputSourceId(source.Id);
      state.CurrentStep = StateMachineSteps.ShowingClosePlanStep;
    }

    private static void ShowingClosePlanStep(ProcessConfig config, ProcessState state)
    {
      if (NeedWaitForMinSourceTime(config, state))
      {
        return;
      }

      // Compared against objects taken from the same Sources list; once the shown source's
      // detectors go quiet the plan is dropped at once, without waiting for retention.
      if (!state.ActiveSources.Contains(state.LastClosePlanSource))
      {
        state.CurrentStep = StateMachineSteps.ChooseNextPlanTypeStep;
        return;
      }

      // With IsCloseViewRetentionMode off this always returns here, holding the close plan while
      // it stays active.
      if (!IsClosePlanRetentionTimeElapsed(config, state))
      {
        return;
      }

      // With one active source and no wideshot switch configured, the close plan is held.
      // Otherwise both the single-active time and the time on this source must reach the
      // threshold: e.g. threshold 5000 ms, one active for 6000 ms but shown for 3000 ms keeps
      // waiting.
      if (state.ActiveSources.Count == 1)
      {
        // Иначе, если активна одна камера,
        // показываем вид через вида по истечению количества секунд
        if (!config.SceneConfig.SwitchThroughWideshotViewMode && config.SceneConfig.SwitchToWideshotIfOneMode)
        {
          if (state.OneActiveSourceSw.ElapsedMilliseconds < config.SceneConfig.SwitchToWideshotIfOneModeTime ||
              state.CurrentOutputSourceSw.ElapsedMilliseconds < config.SceneConfig.SwitchToWideshotIfOneModeTime)
          {
            return;
          }

          state.WideshotMode = ShowWideshotMode.WideshotOnOneActive;
          state.CurrentStep = StateMachineSteps.PrepareToShowWideshotPlanStep;
          return;
        }
      }
      else
      {
        // Reached with two or more active sources, since an empty list failed the Contains check
        // above.
        if (config.SceneConfig.SwitchThroughWideshotViewMode)
        {
          // Goes through a wideshot before the next close plan.
          state.WideshotMode = ShowWideshotMode.SwitchThroughWideshot;
          state.CurrentStep = StateMachineSteps.PrepareToShowWideshotPlanStep;
          return;
        }
        else if (config.SceneConfig.SwitchToWideshotIfManyMode && state.ActiveSources.Count > 1)
        {
          // Until the many-active time reaches the threshold, close plans rotate by retention;
          // after it, a wideshot is held until at most one source is active.
          if (state.ManyActiveSourceSw.ElapsedMilliseconds < config.SceneConfig.SwitchToWideshotIfManyModeTime)
          {
            // Хак, чтобы менялись виды по оставшемуся после таймаута
            // времени в активном режиме
            if (state.CurrentOutputSourceSw.ElapsedMilliseconds > state.ClosePlanRetentionTime)
            {
              state.CurrentStep = StateMachineSteps.ChooseNextPlanTypeStep;
            }

            return;
          }

          state.WideshotMode = ShowWideshotMode.WideshotOnManyActive;
          state.CurrentStep = StateMachineSteps.PrepareToShowWideshotPlanStep;
          return;
        }

        // Plain rotation: returning to choose picks another top-priority close plan if one exists.
        if (state.CurrentOutputSourceSw.ElapsedMilliseconds > state.ClosePlanRetentionTime)
        {
          state.CurrentStep = StateMachineSteps.ChooseNextPlanTypeStep;
        }
      }
    }

    private static bool IsWideshotPlanRetentionTimeElapsed(ProcessConfig config, ProcessState state)
    {
      // Gated by the mode flag; with it off, retention never counts as elapsed.
      return config.SceneConfig.IsWideshotViewRetentionMode &&
             state.CurrentOutputSourceSw.ElapsedMilliseconds >= state.WideshotPlanRetentionTime;
    }

    private static bool IsClosePlanRetentionTimeElapsed(ProcessConfig config, ProcessState state)
    {
      return config.SceneConfig.IsCloseViewRetentionMode &&
             state.CurrentOutputSourceSw.ElapsedMilliseconds >= state.ClosePlanRetentionTime;
    }

    private static bool NeedWaitForMinSourceTime(ProcessConfig config, ProcessState state)
    {
      // MinSwitchViewTime in milliseconds, measured from the latest SetCurrentOutputSourceId.
      return state.CurrentOutputSourceSw.ElapsedMilliseconds < config.SceneConfig.MinSwitchViewTime;
    }

    /// <summary>
    /// Prefers wideshots with active detectors, else all of them; keeps the highest priority and
    /// picks randomly among those other than the last shown, e.g. W1 and W2 equal with W1 last
    /// gives W2. If that random pick yields null, the first candidate is used.
    /// </summary>
    private static SceneSourceConfig FindNextWideshotSource(IEnumerable<DetectorState> detectors, List<SceneSourceConfig> wideshot_sources, int? last_wideshot_source_id)
    {
      var active_wideshot_sources = GetActiveSources(detectors, wideshot_sources);

      // Если активных детекторов нет, то считаем все детекторы активными
      if (active_wideshot_sources.Count == 0)
      {
        active_wideshot_sources = wideshot_sources;
      }

      var max_priority = active_wideshot_sources.Max(x => x.Priority);
      active_wideshot_sources = active_wideshot_sources.Where(x => x.Priority == max_priority).ToList();

      return active_wideshot_sources.Where(x => x.Id != last_wideshot_source_id).ToList().GetRandomOrDefault()
         ?? active_wideshot_sources.First();
    }

    /// <summary>
    /// A source's first appearance finds its counter at PlayLowerThirdShowCount and plays at once;
    /// e.g. with 3 it plays on the 1st, 4th and 7th switch to that source. A count of 0 or 1 plays
    /// on every switch.
    /// </summary>
    private void PlayLowerThirdIfNeeded(int scene_source_id)
    {
      if (!_processConfig.SceneState.ShowLowerThirdMode)
      {
        return;
      }

      // This id is not reset when auto mode turns off, unlike the counters.
      if (_lastLowerThirdSceneSourceId == scene_source_id)
      {
        return;
      }

      _lastLowerThirdSceneSourceId = scene_source_id;

      if (!_sourceShowLowerThirdCounters.ContainsKey(scene_source_id))
      {
        _sourceShowLowerThirdCounters.Add(scene_source_id, _processConfig.SceneConfig.PlayLowerThirdShowCount);
      }

      var counter = _sourceShowLowerThirdCounters[scene_source_id] + 1;

      if (counter >= _processConfig.SceneConfig.PlayLowerThirdShowCount)
      {
        _sourceShowLowerThirdCounters[scene_source_id] = 0;
        PlayLowerThird?.Invoke(this, scene_source_id);
      }
      else
      {
        _sourceShowLowerThirdCounters[scene_source_id] = counter;
      }
    }

    #endregion


    #region IDispose

    /// <summary>
    /// Cancels the loop, waits up to 1000 ms and disposes the task.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      if (!disposing)
      {
        return;
      }

      try
      {
        _cts.Cancel();
        // When the task ended through cancellation, Wait throws AggregateException, which is
        // absorbed below.
        _processTask?.Wait(1000);
        _processTask?.Dispose();
      }
      catch (AggregateException)
      {
      }
      catch (OperationCanceledException)
      {
      }

      _cts?.Dispose();
    }

    #endregion
  }
}
