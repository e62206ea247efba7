using Xunit;

// The host facades and the router's matrix manager are process-wide statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
