using Xunit;

// Settings editor forms and script compiles under Mono: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
