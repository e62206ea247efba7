using System.Runtime.CompilerServices;

// The tests reach the loudness calculation and its settings through their internal classes.
[assembly: InternalsVisibleTo("MediaAnalysis.Tests")]
