using Xunit;

// The host facades and the event bus are process-wide statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
