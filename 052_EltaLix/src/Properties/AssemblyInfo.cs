using System.Runtime.CompilerServices;

// The tests give the report builder pages of their own (the processor reads its plans from SQL Server).
[assembly: InternalsVisibleTo("MediaPlannerAddOns.Tests")]
