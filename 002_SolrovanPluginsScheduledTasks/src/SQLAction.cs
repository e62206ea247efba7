/*
 * Adds a scheduled-task action that runs a SQL script over ODBC. GetActionsFor hands out one
 * DelegateAction that wires CreateArgs and DoSQL together. CreateArgs supplies a default
 * SQLActionArgs. The host edits that object in a property grid, stores it through SaveTo and
 * LoadFrom, and checks it with Validate. DoSQL takes the script either from a file or from inline
 * text and chooses a connection string. It then splits the script on separator lines and runs each
 * piece in order on one command. Afterwards it releases the ODBC pool.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing.Design;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using D3API;
using D3API.Common.Action;
using D3API.Common.ValueContainer;
using D3API.PropertyGrid;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Helpers;
using Solrovan.Plugins.ScheduledTasks.Properties;
using Solrovan.Sys;
using NetHelpers.Localized;
using LocalizedCategoryAttribute = Solrovan.Helpers.LocalizedCategoryAttribute;
using LocalizedDescriptionAttribute = Solrovan.Helpers.LocalizedDescriptionAttribute;

namespace Solrovan.Plugins.ScheduledTasks
{
    [ResourceImage("SqlComponentIcon", typeof(Resources))]
    [LocalizedCategory("txt_Task_automation", typeof(Resources))]
    [LocalizedDisplayName("ComponentTitle", typeof(Resources))]
    [LocalizedDescription("txt_ActionDesctiption", typeof(Resources))]
    [LocalizedHelpURI("HelpUri", typeof(Resources))]
    [Extender("ScheduledTasks")]
    public class SQLAction : D3API.Common.Plugin.BasePlugin, IActionExtender
    {
        /// <summary>
        /// Holds the settings for one action. The key names in SaveTo and LoadFrom must match each
        /// other. The defaults set in the constructor, in LoadFrom and in the DefaultValue
        /// attributes should agree.
        /// </summary>
        private class SQLActionArgs : IVCSerializable, IVCDeserializable, ICloneable, IValidable
        {
            public SQLActionArgs()
            {
                this.UsedStandartConnectionString = true;
                this.ConnectionString = string.Empty;
                this.SQL = string.Empty;
                this.SQLFromFile = string.Empty;
                // "GO" is also the DefaultValue and the LoadFrom fallback, so all three must
                // change together.
                this.SeparatorToScript = "GO";
                // ODBC command timeouts are in seconds, so this default is 30 seconds.
                this.CommandTimeout = 30;
            }

            [TypeConverter(typeof(BooleanTypeConverter))]
            [LocalizedCategory("Category_Connect", typeof(Resources))]
            [LocalizedDisplayName("UsedStandartConnectionString", typeof(Resources))]
            [DefaultValue(true)]
            public bool UsedStandartConnectionString { get; set; }

            [LocalizedCategory("Category_Connect", typeof(Resources))]
            [LocalizedDisplayName("ConnectionString", typeof(Resources))]
            public string ConnectionString { get; set; }

            [TypeConverter(typeof(EmptyStringTypeConverter))]
            [LocalizedCategory("Category_SQLQuery", typeof(Resources))]
            [LocalizedDisplayName("SQL", typeof(Resources))]
            [Editor(typeof(TextEditor), typeof(UITypeEditor))]
            public string SQL { get; set; }

            /// <summary>
            /// When this path is set and the file exists at run time, DoSQL reads the script from
            /// the file instead of using SQL.
            /// </summary>
            [TypeConverter(typeof(EmptyStringTypeConverter))]
            [Editor(typeof(SqlFileEditor), typeof(UITypeEditor))]
            [LocalizedCategory("Category_SQLQuery", typeof(Resources))]
            [LocalizedDisplayName("SQLFromFile", typeof(Resources))]
            public string SQLFromFile { get; set; }

            [TypeConverter(typeof(EmptyStringTypeConverter))]
            [DefaultValue("GO")]
            [LocalizedCategory("Category_SQLParams", typeof(Resources))]
            [LocalizedDisplayName("SeparatorToScript", typeof(Resources))]
            public string SeparatorToScript { get; set; }

            [DefaultValue(30)]
            [LocalizedDisplayName("CommandTimeout", typeof(Resources))]
            [LocalizedCategory("Category_SQLParams", typeof(Resources))]
            public int CommandTimeout { get; set; }

            /// <summary>
            /// Writes each setting under its own property name. LoadFrom reads back exactly these
            /// keys.
            /// </summary>
            public void SaveTo(IValueContainer dst, ISerializeOptions options)
            {
                dst.SetValue("UsedStandartConnectionString", this.UsedStandartConnectionString);
                dst.SetValue("ConnectionString", this.ConnectionString);
                dst.SetValue("SQL", this.SQL);
                dst.SetValue("SQLFromFile", this.SQLFromFile);
                dst.SetValue("SeparatorToScript", this.SeparatorToScript);
                dst.SetValue("CommandTimeout", this.CommandTimeout);
            }

            /// <summary>
            /// Any key missing from the container falls back to the same default the constructor
            /// uses.
            /// </summary>
            public void LoadFrom(IValueContainer src)
            {
                this.UsedStandartConnectionString = VCLoader.Load(src, "UsedStandartConnectionString", true);
                this.ConnectionString = VCLoader.Load(src, "ConnectionString", string.Empty);
                this.SQL = VCLoader.Load(src, "SQL", string.Empty);
                this.SQLFromFile = VCLoader.Load(src, "SQLFromFile", string.Empty);
                this.SeparatorToScript = VCLoader.Load(src, "SeparatorToScript", "GO");
                this.CommandTimeout = VCLoader.Load(src, "CommandTimeout", 30);
            }

            /// <summary>
            /// Copies each property by hand, so a new property must be added here too or clones
            /// will lose it.
            /// </summary>
            public object Clone()
            {
                return new SQLAction.SQLActionArgs
                {
                    ConnectionString = this.ConnectionString,
                    SeparatorToScript = this.SeparatorToScript,
                    SQL = this.SQL,
                    SQLFromFile = this.SQLFromFile,
                    UsedStandartConnectionString = this.UsedStandartConnectionString,
                    CommandTimeout = this.CommandTimeout
                };
            }

            /// <summary>
            /// Runs the checks in order and returns the first failing message. For example,
            /// UsedStandartConnectionString false with an empty ConnectionString fails on the
            /// connection check even if SQL is also empty. A separator is required only when
            /// SQLFromFile is set. Inline SQL with no separator is allowed and later runs as a
            /// single command.
            /// </summary>
            public bool Validate(out string message)
            {
                message = null;

                if (!UsedStandartConnectionString && string.IsNullOrEmpty(this.ConnectionString))
                {
                    message = Resources.msg_valid_ConnectionStringIsNotSet;
                    return false;
                }

                if (string.IsNullOrEmpty(this.SQL) && string.IsNullOrEmpty(this.SQLFromFile))
                {
                    message = Resources.msg_valid_SQLNotSet;
                    return false;
                }

                if (!string.IsNullOrEmpty(this.SQLFromFile))
                {
                    if (string.IsNullOrEmpty(this.SeparatorToScript))
                    {
                        message = Resources.msg_valid_NotSpecifiedSeparator;
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// Clearing CheckFileExists lets the user pick a path that does not exist yet. If the
            /// file is still missing when the action runs, DoSQL falls back to the inline SQL.
            /// </summary>
            private class SqlFileEditor : System.Windows.Forms.Design.FileNameEditor
            {
                protected override void InitializeDialog(System.Windows.Forms.OpenFileDialog openFileDialog)
                {
                    openFileDialog.CheckFileExists = false;
                    // The filter uses the dialog's "label|pattern|label|pattern" form: SQL files
                    // first, then all files.
                    openFileDialog.Filter = Resources.txt_SQLfiles + " (*.sql)|" + "*.sql" + "|" + Resources.txt_AllFiles + " (*.*)|" + "*.*";
                }
            }
        }

        /// <summary>
        /// DebugLog registers this ID in OnCreate.
        /// </summary>
        string LogEventID = "SQLAction";

        protected override void OnCreate()
        {
            base.OnCreate();
            DebugLog.Register(LogEventID, Resources.txt_LogEventName, true);
        }

        #region IActionExtender Members

        /// <summary>
        /// Ignores any_object and builds a new list on each call, always holding this one action.
        /// </summary>
        public IEnumerable<IAction> GetActionsFor(object any_object)
        {
            return new List<IAction>() { new DelegateAction(null, DoSQL, CreateArgs, "SQLAction.DoSQL", Resources.txt_ActionTitle, Resources.txt_ActionDesctiption) };
        }

        private ICloneable CreateArgs(IAction act)
        {
            return new SQLActionArgs();
        }

        /// <summary>
        /// param is expected to be the SQLActionArgs built by CreateArgs. Any other type fails the
        /// cast with an InvalidCastException.
        /// </summary>
        private void DoSQL(IAction act, object obj, object param)
        {
            var args = (SQLActionArgs)param;

            string sqlCommand = null;
            // A path that is set but points to no existing file falls through to args.SQL without
            // any error.
            if (!String.IsNullOrEmpty(args.SQLFromFile) && File.Exists(args.SQLFromFile))
            {
                 sqlCommand = File.ReadAllText(args.SQLFromFile);
            }
            else
            {
                 sqlCommand = args.SQL;
            }

            // This only fails when the chosen source is empty, for example an empty file with
            // inline SQL also set is not replaced by the SQL text.
            if (string.IsNullOrEmpty(sqlCommand))
            {
                throw new ActionResultException("The SQL expression is not set.");
            }
            string constr = null;
            // When the standard string is chosen, ConnectionString is ignored even if it is filled
            // in.
            if (args.UsedStandartConnectionString)
            {
                constr = MdbEngine.GetDbConnectionString(DB_STR_TYPE.DB_STR_OFFIS);
            }
            else
            {
                constr = args.ConnectionString;
            }

            if (string.IsNullOrEmpty(constr))
            {
                throw new ActionResultException("The connection string is not set.");
            }
            // The finally block releases the ODBC pool even when opening or executing throws.
            try
            {
                using (var con = new OdbcConnection(constr))
                {
                    string[] separatedCommand = null;
                    if (!String.IsNullOrEmpty(args.SeparatorToScript))
                    {
                        // Matches a line that holds only the trimmed separator, with optional
                        // spaces or tabs, followed by a line break. Multiline makes ^ match at
                        // every line start, IgnoreCase lets "go" match, and Escape makes
                        // characters such as "." literal. For example, "SELECT 1\r\nGO\r\nSELECT
                        // 2" splits into "SELECT 1\r\n" and "SELECT 2".
                        var separator = @"^[ \t]*" + Regex.Escape(args.SeparatorToScript.Trim()) + @"[ \t]*\r?\n";
                        // Dropping empty pieces removes the one left by a separator at the very
                        // start or end of the script.
                        separatedCommand = Array.FindAll(Regex.Split(sqlCommand, separator, RegexOptions.Multiline | RegexOptions.IgnoreCase), s => s.Length > 0);
                    }
                    else
                    {
                        // With no separator, the whole script goes to the server as one command.
                        separatedCommand = new string[] { sqlCommand };
                    }
                    // The script is split before opening, so a bad separator pattern fails before
                    // any connection work.
                    con.Open();
                    if (con.State != System.Data.ConnectionState.Open)
                        throw new Exception("Connection not opened");
                    using (var cmd = con.CreateCommand())
                    {
                        // The timeout is assigned only when it differs from the command's current
                        // value.
                        if (cmd.CommandTimeout != args.CommandTimeout)
                        {
                            cmd.CommandTimeout = args.CommandTimeout;
                        }
                        // The pieces run in script order on the same connection. An exception from
                        // one piece ends the loop and leaves the later pieces unrun.
                        foreach (string commandToExecute in separatedCommand)
                        {
                            // Each command is sent with its line breaks kept, so line comments
                            // end at their own line.
                            cmd.CommandText = commandToExecute;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            finally
            {
                // Runs after the using block has disposed the connection, whether execution
                // succeeded or threw.
                OdbcConnection.ReleaseObjectPool();
            }
        }

        #endregion
    }
}
