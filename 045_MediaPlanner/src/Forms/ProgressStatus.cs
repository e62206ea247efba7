using System;
using System.Collections.Generic;

namespace MediaPlanner.Forms
{
    public enum ProgressStatus
    {
        NotStarted,
        Completed
    }
}
