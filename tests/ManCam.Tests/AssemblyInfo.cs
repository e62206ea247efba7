using Xunit;

// The host facades, the bus and the remote panel's shortcut list are process-wide statics: one
// test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
