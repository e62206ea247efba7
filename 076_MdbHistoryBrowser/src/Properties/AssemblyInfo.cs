using System.Runtime.CompilerServices;

// The tests build and save filter trees with the browser's internal node and filter classes.
[assembly: InternalsVisibleTo("WpfTools.Tests")]
