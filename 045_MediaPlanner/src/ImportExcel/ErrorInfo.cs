using System;
using System.Collections.Generic;

namespace MediaPlanner.ImportExcel
{
    /// <summary>
    /// A cell of the imported sheet with the reason it was not imported (empty when it was).
    /// </summary>
    public class ErrorInfo
    {
        public ErrorInfo(string cell, string error)
        {
            Cell = cell;
            Error = error;
        }

        public string Cell { get; private set; }

        public string Error { get; private set; }
    }
}
