using System;
using System.Collections.Generic;
using System.IO;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
    /// <summary>
    /// Writes logbook entries of one action: a line with the time, the action and the text,
    /// appended to the day's file MediaPlanner_yyyy-MM-dd.log in the logbook folder.
    /// </summary>
    public class LogWriter
    {
        private readonly LogbookAction action;
        private readonly string path;

        public LogWriter(LogbookAction action, string path)
        {
            this.action = action;
            this.path = path;
        }

        public void WriteLog(string log)
        {
            string fileName = Path.Combine(path, string.Format("MediaPlanner_{0:yyyy-MM-dd}.log", DateTime.Now));
            File.AppendAllText(fileName, string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}{3}", DateTime.Now, action.Action, log, Environment.NewLine));
        }
    }
}
