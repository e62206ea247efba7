using System.Runtime.CompilerServices;

// The tests reach the CRM client through its internal classes.
[assembly: InternalsVisibleTo("MediaAnalysis.Tests")]
