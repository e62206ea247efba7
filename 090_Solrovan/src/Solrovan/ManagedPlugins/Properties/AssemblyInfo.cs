using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Misc.Tests")]
