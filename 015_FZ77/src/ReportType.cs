namespace FZ77
{
    /// <summary>
    /// Form of the report: FZ77_1997 lists up to two air dates (or the first and last) and the
    /// number of airings; FZ_2025 gives the first air date and time.
    /// </summary>
    public enum ReportType
    {
        FZ77_1997,
        FZ_2025
    }
}
