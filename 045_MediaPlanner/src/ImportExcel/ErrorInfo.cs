using System;
using System.Collections.Generic;

namespace MediaPlanner.ImportExcel
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class ErrorInfo
    {
        public ErrorInfo(string cell, string error)
        {
            // TODO(045)
        }
    }
}
