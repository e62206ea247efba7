using Xunit;

// WinForms controls under Mono: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
