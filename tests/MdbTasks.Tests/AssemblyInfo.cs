using Xunit;

// The host facades and the clipboard are process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
