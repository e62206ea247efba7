using Xunit;

// The host facades and BroadcastBL's AppModel are process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
