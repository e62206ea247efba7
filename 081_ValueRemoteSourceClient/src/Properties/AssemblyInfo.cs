using System.Runtime.CompilerServices;

// The settings dialog's view model is internal (its menu entry makes it with a WPF window, which
// Mono lacks); the tests make it with a view of their own.
[assembly: InternalsVisibleTo("ValueTools.Tests")]
