using Xunit;

// The host facades and the pane's database engine are process-wide statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
