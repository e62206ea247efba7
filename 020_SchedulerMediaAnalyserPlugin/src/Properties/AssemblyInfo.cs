using System.Runtime.CompilerServices;

// The tests reach the analyser's arguments and stored result through its internal classes.
[assembly: InternalsVisibleTo("MediaAnalysis.Tests")]
