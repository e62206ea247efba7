using Xunit;

// The host facades are process-wide statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
