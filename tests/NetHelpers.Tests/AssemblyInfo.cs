using Xunit;

// Process-wide statics (the events proxy, the executor pool) and timers: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
