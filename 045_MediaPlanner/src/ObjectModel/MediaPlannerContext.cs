/*
 * Two delegates: a parameterless context update and a handler receiving a list of sync events.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MediaPlanner;
using MediaPlanner.DataAccess;
using System.Windows.Forms;

namespace MediaPlanner.ObjectModel
{
    public delegate void UpdateContext();

    public delegate void SyncEventsAppear(List<SyncEvent> syncEvents);
}
