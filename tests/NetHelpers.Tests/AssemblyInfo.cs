using Xunit;

// Process-wide statics (resource managers, the events proxy, the executor pool) and timers: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
