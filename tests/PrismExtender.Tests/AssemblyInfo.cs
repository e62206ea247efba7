using Xunit;

// The paged collection's tests replace the thread's synchronization context: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
