using System.Runtime.CompilerServices;

// The scheduler's tests build tasks and triggers through its internal classes.
[assembly: InternalsVisibleTo("Scheduler.Tests")]
