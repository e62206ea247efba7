using System.Runtime.CompilerServices;

// The tests run the browser's internal dialog view models over views of their own.
[assembly: InternalsVisibleTo("PrismExtender.Tests")]
