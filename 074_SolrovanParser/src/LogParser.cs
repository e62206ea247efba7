/*
 * Reads tab-separated log records added to a set of files since the last read. It returns the
 * records in a time period that a filter group lets through, either as a List<RecordData> or as a
 * DataTable. Every public DataBy* and DataTableBy* overload ends in GetData, which reads each file
 * from the byte position kept in Files, splits the bytes at line feeds and passes each dated line
 * to RecordAnalyze. On the DataTable path each row also goes through GetDuration, and the result
 * can be narrowed with a DataTable.Select filter. Files is the shared state: GetData saves a new
 * position after each file, so a later call starts where the previous one stopped. Progress goes
 * to ProgressCallback and problems go to StatusJurnalMethod.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace Solrovan.Parser
{
	/// <summary>
	/// GetData calls this with the percent of unread bytes processed, the number of records in the
	/// destination, that number extrapolated to all the bytes, and true only on the last call.
	/// </summary>
	public delegate void ProgressMethod(double percent, long count, double estimated_count, bool finished);

	/// <summary>
	/// Chooses the destination GetData fills: List for a List&lt;RecordData&gt;, DataTable for a
	/// table built by CreateTable or supplied by the caller.
	/// </summary>
	[Flags] 
	public enum GettingData{List, DataTable};

	public class LogParser
	{
		#region Constants

		/// <summary>
		/// Bytes read per FileStream.Read call in GetData, and also the stream's own buffer size;
		/// progress and the stop event are checked once per chunk of this size.
		/// </summary>
		public static int BUFFER_SIZE			= 1024;
		public static int INTERVAL_MS			= 100; //ms
		public static int NIGHT_INTERVAL_MINUTES= 10;		//min
		/// <summary>
		/// Split limit for a line: tabs after the sixth separator stay inside the seventh field,
		/// and GetData accepts a line with one field fewer than this.
		/// </summary>
		public static int MAX_FIELDS_IN_RECORD	= 7;
		public static int TABLE_FIELDS_COUNT	= 10;
		
		#endregion Constants
		#region Fields

		string pDurationRegExpFileName;

		/// <summary>
		/// Receives warnings and errors through AppendInJurnal; while it is null they are dropped.
		/// </summary>
		public InStatusJurnal StatusJurnalMethod = null;
		/// <summary>
		/// Least number of milliseconds between two non-final progress callbacks; every constructor
		/// sets it, to 100 when none is given.
		/// </summary>
		public int Interval = INTERVAL_MS;

		/// <summary>
		/// Both are set by the DurationRegExpFileName setter: true, with the rules loaded, only
		/// when the named file exists.
		/// </summary>
		public bool IsDurationField = false;
		public DurationRegExp DurationSelect = null;

		/// <summary>
		/// Supplies the file list and the saved byte position of each file; GetData returns an
		/// empty result while it is null.
		/// </summary>
		public FilesHistory Files = null;
		public ProgressMethod ProgressCallback = null;

		#endregion Fields
		#region Methods

		/// <summary>
		/// Returns the records timed from begin to end, both inclusive, in a new list; a set stop
		/// event ends reading early.
		/// </summary>
		public List<RecordData> DataByPeriod(DateTime begin, DateTime end, StringFilterGroup expressions, System.Threading.ManualResetEvent stop_event)
		{
			return GetData(null, begin, end, expressions, stop_event, null, GettingData.List) as List<RecordData>;
		}
		
		/// <summary>
		/// Appends to datalist when one is given, so the progress count includes the records
		/// already in it.
		/// </summary>
		public List<RecordData> DataByPeriod(List<RecordData> datalist, DateTime begin, DateTime end, StringFilterGroup expressions, System.Threading.ManualResetEvent stop_event)
		{
			return GetData(datalist, begin, end, expressions, stop_event, null, GettingData.List) as List<RecordData>;
		}

		/// <summary>
		/// rec_method is called with each accepted record just before it is added to the list.
		/// </summary>
		public List<RecordData> DataByPeriod(List<RecordData> datalist, DateTime begin, DateTime end, StringFilterGroup expressions, System.Threading.ManualResetEvent stop_event, GettingRecord rec_method)
		{
			return GetData(datalist, begin, end, expressions, stop_event, rec_method, GettingData.List) as List<RecordData>;
		}

		public List<RecordData> DataByAll(System.Threading.ManualResetEvent stop_event)
		{
			return DataByAll(null, stop_event);
		}

		/// <summary>
		/// GetData receives MinValue as begin and MaxValue as end, which covers every time.
		/// </summary>
		public List<RecordData> DataByAll(List<RecordData> datalist, System.Threading.ManualResetEvent stop_event)
		{
			DateTime end	= DateTime.MaxValue;
			DateTime begin	= DateTime.MinValue;

			return GetData(datalist, begin, end, null, stop_event, null, GettingData.List) as List<RecordData>;
		}

		public List<RecordData> DataByAll(List<RecordData> datalist, System.Threading.ManualResetEvent stop_event, GettingRecord rec_method)
		{
			DateTime end	= DateTime.MaxValue;
			DateTime begin	= DateTime.MinValue;

			return GetData(datalist, begin, end, null, stop_event, rec_method, GettingData.List) as List<RecordData>;
		}

		public DataTable DataTableByPeriod(DateTime begin, DateTime end, StringFilterGroup expressions, System.Threading.ManualResetEvent stop_event)
		{
			return DataTableByPeriod(null, begin, end, expressions, stop_event, string.Empty);
		}

		public DataTable DataTableByPeriod(DataTable datatable, DateTime begin, DateTime end, StringFilterGroup expressions, System.Threading.ManualResetEvent stop_event)
		{
			return DataTableByPeriod(datatable, begin, end, expressions, stop_event, string.Empty);
		}

		public DataTable DataTableByPeriod(DataTable datatable, DateTime begin, DateTime end, StringFilterGroup expressions, System.Threading.ManualResetEvent stop_event, string sql_where)
		{
			// BeginLoadData turns off notifications, index upkeep and constraints of a caller's
			// table while rows are added; a table that GetData creates itself gets no such call.
			if (datatable != null)
				datatable.BeginLoadData();

			object obj = GetData(datatable, begin, end, expressions, stop_event, null, GettingData.DataTable);

			if (datatable != null)
				datatable.EndLoadData();

			// GetData returns null when a record could not be analysed.
			if(obj == null)
				return null;

			DataTable datatbl = (DataTable) obj;

			// With a filter expression, the matching rows are copied into a new table with the
			// same column names and types; for example, "Type = 'Error'" keeps only the error
			// rows.
			if (datatbl != null && sql_where != string.Empty)
			{
				DataTable selectedTable = new DataTable(datatbl.TableName);
				foreach (DataColumn column in datatbl.Columns)
					selectedTable.Columns.Add(column.ColumnName, column.DataType);

				DataRow[] rows = null;


				try
				{
					rows = datatbl.Select(sql_where);

					for (int z = 0; z < rows.Length; z++)
					{
						DataRow dataRow = rows[z];
						selectedTable.Rows.Add(dataRow.ItemArray);
					}

				}
				catch (Exception)
				{
					// An expression that DataTable.Select rejects makes the whole call return
					// null, and the read table is left uncleared but is not returned.
					return null;
				}

				// The read table is emptied, including one the caller supplied, and only the
				// selected copy is returned.
				datatbl.Clear();
				return selectedTable;
			}
			return datatbl;
		}

		/// <summary>
		/// These overloads pass no stop event, so the read runs to the end of every file.
		/// </summary>
		public DataTable DataTableByAll()
		{
			string sql_where = string.Empty;
			return DataTableByPeriod(null, DateTime.MinValue, DateTime.MaxValue, null, null, sql_where);
		}

		public DataTable DataTableByAll(string sql_where)
		{
			return DataTableByPeriod(null, DateTime.MinValue, DateTime.MaxValue, null, null, sql_where);
		}

		public DataTable DataTableByAll(StringFilterGroup expressions)
		{
			string sql_where = string.Empty;
			return DataTableByPeriod(null, DateTime.MinValue, DateTime.MaxValue, expressions, null, sql_where);
		}

		public DataTable DataTableByAll(StringFilterGroup expressions, string sql_where)
		{
			return DataTableByPeriod(null, DateTime.MinValue, DateTime.MaxValue, expressions, null, sql_where);

		}

		public DataTable DataTableByAll(DataTable datatable, StringFilterGroup expressions, string sql_where)
		{
			return DataTableByPeriod(datatable, DateTime.MinValue, DateTime.MaxValue, expressions, null, sql_where);
		}


		public DataTable DataTableByAll(System.Threading.ManualResetEvent stop_event)
		{
			string sql_where = string.Empty;
			return DataTableByPeriod(null, DateTime.MinValue, DateTime.MaxValue, null, stop_event, sql_where);
		}

		public DataTable DataTableByAll(System.Threading.ManualResetEvent stop_event, string sql_where)
		{
			return DataTableByPeriod(null, DateTime.MinValue, DateTime.MaxValue, null, stop_event, sql_where);
		}

		public DataTable DataTableByAll(DataTable datatable, System.Threading.ManualResetEvent stop_event, string sql_where)
		{
			return DataTableByPeriod(datatable, DateTime.MinValue, DateTime.MaxValue, null, stop_event, sql_where);
		}

		public DataTable DataTableByAll(DataTable datatable, System.Threading.ManualResetEvent stop_event, StringFilterGroup expressions)
		{
			string sql_where = string.Empty;
			return DataTableByPeriod(datatable, DateTime.MinValue, DateTime.MaxValue, expressions, stop_event, sql_where);
		}

		public DataTable DataTableByAll(DataTable datatable, System.Threading.ManualResetEvent stop_event, StringFilterGroup expressions, string sql_where)
		{
			return DataTableByPeriod(datatable, DateTime.MinValue, DateTime.MaxValue, expressions, stop_event, sql_where);

		}

		#endregion methods
		#region private

		/// <summary>
		/// Finds a row's duration from the DurationSelect rule groups, tried in turn until one
		/// yields a value. Within a group, each non-message field's regex must match that column's
		/// text, and every match of the message regex reads its named group duration as an int,
		/// with the last match winning and a parse failure giving null. A value found goes to
		/// column 9, and column 10 gets column 4 less that many milliseconds: 12:00:05.000 with
		/// 1500 gives 12:00:03.500. Returns null without touching the row when durations are off or
		/// the table has fewer than 11 columns.
		/// </summary>
		private ValueType GetDuration(DataRow row)
		{
			if(!IsDurationField || DurationSelect == null || row.Table.Columns.Count <= 10)
				return null;

			ValueType duration = null;

			foreach(SortedList<Fields, Regex> list in DurationSelect.Groups)
			{
				bool condition = true;
				for(int n = 0; n < list.Count; n ++)
				{
					if(!condition)
					{
						duration = null;
						break;
					}

					// Entries are visited in SortedList key order, so a condition field that sorts
					// after Message can still discard a duration already read.
					Fields field = list.Keys[n];
					if(field != Fields.Unknown)
					{
						Regex reg = list.Values[n];
			
						// Non-message fields act only as conditions. A failed condition is noticed
						// at the start of the next step, or after the last one, where it discards
						// the duration and leaves the group.
						if(field != Fields.Message)
							condition = reg.IsMatch(row[(int)field].ToString());
						else
						{
							foreach(Match match in reg.Matches(row[(int)field].ToString()))
							{
								GroupCollection gc = match.Groups;
								try
								{
									duration = int.Parse(gc["duration"].Value);
								}
								catch(Exception)
								{
									duration = null;
								}
							}
						}
					}
				}

				if(!condition)
					duration = null;
				if(duration != null)
					break;
			}
			if(duration != null)
			{
				row[9] = duration;
				DateTime current_datetime = (DateTime) row[4];
				TimeSpan diff = TimeSpan.FromMilliseconds((int)duration);
				DateTime before_datetime = current_datetime.Subtract(diff);
				row[10] = before_datetime;
			}
			return duration;
		}

		/// <summary>
		/// Applies the filter group to one parsed line and, when the line passes, adds it to list
		/// or table. Returns true both when a record is added and when it is filtered out. Returns
		/// false, which makes GetData stop and return null, when the destination for data_in is
		/// missing, the group is empty, or the message type maps to no EventLogEntryType.
		/// </summary>
		private bool RecordAnalyze(List<RecordData> list, DataTable table, string record, string file_name, string computer_name, string source_name, string[] by_fields, int begin, int end, DateTime datetime, StringFilterGroup expressions, GettingRecord rec_method, GettingData data_in)
		{
			if((list == null && data_in == GettingData.List) || (table == null && data_in == GettingData.DataTable))
				return false;

			if(expressions != null && expressions.IsEmpty)
				return false;
			
			DataRow data_row;
			MessagesType msg_type = MessagesType.Information;

			// Without a filter group every record is kept as Information. With one, a record is
			// dropped for a source outside the source filter, an Exclude or Unknown result, or a
			// type whose Getting* flag is off.
			if (expressions != null)
			{
				if(expressions.IsFilterBySourceNames)
					if(!expressions.FilterBySourceNames.Contains(source_name))
						return true;

				msg_type = expressions.Result(record);

				if (msg_type == MessagesType.Exclude)
					return true;
				if(!expressions.GettingError && msg_type == MessagesType.Error)
					return true;
				if(!expressions.GettingWarning && msg_type == MessagesType.Warning)
					return true;
				if(!expressions.GettingInformation && msg_type == MessagesType.Information)
					return true;
				if(msg_type == MessagesType.Unknown)	
					return true;
			}

			// Field 1 arrives as source_name and field 2 is not read; empty fields become
			// "(unknown)".
			string date_time_str	= by_fields[0];
			string category			= by_fields[3];
			if(category == string.Empty)
				category = "(unknown)";
			string event_id			= by_fields[4];
			if(event_id == string.Empty)
				event_id = "(unknown)";
			string message			= by_fields[5];
			if (message == string.Empty)
				message = "(unknown)";

            string user = null;
            // GetData accepts lines with six fields, so the seventh may be absent.
            if (by_fields.Length >= 7)
                user    = by_fields[6]; 
			if(user == null || user == string.Empty)
				user = "(unknown)";

            EventLogEntryType entry_type;
            switch (msg_type)
            {
                case MessagesType.Error:
                    entry_type = EventLogEntryType.Error;
                    break;
                case MessagesType.Warning:
                    entry_type = EventLogEntryType.Warning;
                    break;
                case MessagesType.Information:
                    entry_type = EventLogEntryType.Information;
                    break;
                default:
                    return false;
            }
            if (data_in == GettingData.List)
            {
                RecordData rec_data = new RecordData(date_time_str, source_name, datetime, category, event_id, message, user, entry_type);

                // The callback sees the record before it is in the list.
                if (rec_method != null)
                    rec_method(rec_data);

                list.Add(rec_data);
            }
            else if (data_in == GettingData.DataTable)
            {
                // Columns 0 to 8 are filled here. When IsDurationField is true, GetDuration also
                // writes columns 9 and 10 if the table has at least 11 columns.
                data_row = table.NewRow();
                data_row[0] = computer_name;
                data_row[1] = source_name;
                data_row[2] = entry_type.ToString();
                data_row[3] = date_time_str;
                data_row[4] = datetime;
                data_row[5] = category;
                data_row[6] = event_id;
                data_row[7] = message;
                data_row[8] = user;

                if (IsDurationField)
                    GetDuration(data_row);

                table.Rows.Add(data_row);
            }
            return true;
        }

		/// <summary>
		/// Reads the records written since the saved position of each file in Files, one line a
		/// record with MAX_FIELDS_IN_RECORD tab-separated fields (date and time, source, type, group,
		/// thread id, message, thread name), and stores those of the period begin..end that the filter
		/// group takes into data (a List&lt;RecordData&gt; or a DataTable, a new one when null). A line
		/// still being written (no line end yet) is left for the next run. Returns the list or table,
		/// or null when a record could not be analysed.
		/// </summary>
		private object GetData(object data, DateTime begin, DateTime end, StringFilterGroup expressions, System.Threading.ManualResetEvent stop_event, GettingRecord rec_method, GettingData data_in)
		{
			List<RecordData> list = null;
			DataTable table = null;
			if (data_in == GettingData.List)
				list = (data as List<RecordData>) ?? new List<RecordData>();
			else
				table = (data as DataTable) ?? CreateTable();
			// This same object is returned in every case except a failed record, so a list or
			// table from the caller comes back filled in place.
			object result = (data_in == GettingData.List) ? (object)list : table;

			if (Files == null)
				return result;

			string computer_name = Environment.MachineName;
			if (expressions != null && expressions.IsFilterByMachineName && !expressions.FilterByMachineNames.Contains(computer_name))
				return result;

			// total counts only unread bytes, at least zero per file, and is the denominator of
			// the progress percent.
			string[] files = Files.GetFiles();
			long total = 0;
			foreach (string file in files)
				total += Math.Max(0, new FileInfo(file).Length - Files.GetPosition(file));

			long done = 0;
			long count = 0;
			DateTime last_progress = DateTime.Now;
			byte[] buffer = new byte[BUFFER_SIZE];
			bool stopped = false;

			foreach (string file in files)
			{
				// line_start holds the offset of the first byte not yet consumed as a whole line;
				// it is the value saved for the file.
				long line_start = Files.GetPosition(file);
				try
				{
					using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete, BUFFER_SIZE))
					{
						// A file shorter than its saved position was written anew.
						if (line_start > fs.Length)
							line_start = 0;
						fs.Seek(line_start, SeekOrigin.Begin);

						// The bytes of the current line collect here across chunks, since one line
						// may span several reads.
						MemoryStream line = new MemoryStream();
						int n;
						while (!stopped && (n = fs.Read(buffer, 0, buffer.Length)) > 0)
						{
							// Offset in the file of buffer[0], so chunk_start + i is the offset of
							// the line feed at i.
							long chunk_start = fs.Position - n;
							for (int i = 0; i < n; i++)
							{
								if (buffer[i] != (byte)'\n')
								{
									line.WriteByte(buffer[i]);
									continue;
								}

								long line_end = chunk_start + i;
								// GetBuffer may be longer than the data, hence the explicit
								// length. A byte order mark is stripped from a first line and a
								// carriage return from CRLF line ends.
								string record = Encoding.UTF8.GetString(line.GetBuffer(), 0, (int)line.Length).TrimStart('\uFEFF').TrimEnd('\r');
								line.SetLength(0);

								string[] by_fields = record.Split(new char[] { '\t' }, MAX_FIELDS_IN_RECORD);
								DateTime datetime;
								// Lines with too few fields, an unparsable date or a time outside
								// begin..end are skipped without a message but still moved past.
								if (by_fields.Length >= MAX_FIELDS_IN_RECORD - 1
									&& DateTime.TryParse(by_fields[0], CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out datetime)
									&& datetime >= begin && datetime <= end)
								{
									if (!RecordAnalyze(list, table, record, file, computer_name, by_fields[1], by_fields, (int)line_start, (int)line_end, datetime, expressions, rec_method, data_in))
									{
										// Returning here skips SetPosition for this file, so its
										// position stays where the run began; earlier files keep
										// their new positions.
										AppendInJurnal(string.Format("Log record in {0} at {1} could not be analysed", file, line_start), "log_parser", 0, EventLogEntryType.Error, false);
										return null;
									}
									// count is the destination's size, so it includes records the
									// caller passed in.
									count = (data_in == GettingData.List) ? list.Count : table.Rows.Count;
								}
								// Example: with "ab\ncd" read from offset 0, the line feed is at
								// 2, so line_start becomes 3. "cd" has no line feed, stays unsaved
								// in the MemoryStream and is read again from offset 3 next time.
								line_start = line_end + 1;
							}

							done += n;
							// The stop event is polled without waiting once per chunk; reading
							// ends after the current chunk, this file's position is saved and the
							// remaining files are skipped.
							if (stop_event != null && stop_event.WaitOne(0))
								stopped = true;
							if (ProgressCallback != null && (DateTime.Now - last_progress).TotalMilliseconds >= Interval)
							{
								last_progress = DateTime.Now;
								// Example: 250 of 1000 bytes done with 40 records gives 25 percent
								// and an estimate of 160 records.
								double part = (total > 0) ? (double)done / total : 1.0;
								ProgressCallback(part * 100.0, count, (part > 0) ? count / part : count, false);
							}
						}
					}
				}
				catch (IOException ex)
				{
					// A failure while opening or reading is logged as a warning, and the position
					// is still saved below, which keeps the lines finished before the failure.
					AppendInJurnal(string.Format("Log file {0} could not be read: {1}", file, ex.Message), "log_parser", 0, EventLogEntryType.Warning, false);
				}
				Files.SetPosition(file, line_start);
				if (stopped)
					break;
			}

			// The last call reports 100 percent and the real count with finished true; a failed
			// record returns before it.
			if (ProgressCallback != null)
				ProgressCallback(100.0, count, count, true);
			return result;
		}

		/// <summary>
		/// The table RecordAnalyze fills: columns 0 to 8, and 9 (duration, ms) and 10 (start time)
		/// when duration rules are set.
		/// </summary>
		private DataTable CreateTable()
		{
			DataTable table = new DataTable("LogRecords");
			table.Columns.Add("Computer", typeof(string));
			table.Columns.Add("Source", typeof(string));
			table.Columns.Add("Type", typeof(string));
			table.Columns.Add("DateTimeString", typeof(string));
			table.Columns.Add("DateTime", typeof(DateTime));
			table.Columns.Add("Category", typeof(string));
			table.Columns.Add("EventID", typeof(string));
			table.Columns.Add("Message", typeof(string));
			table.Columns.Add("User", typeof(string));
			// Columns 9 and 10 exist only if durations were on when the table was made;
			// GetDuration checks the column count, so a table made earlier gets no durations.
			if (IsDurationField)
			{
				table.Columns.Add("Duration", typeof(int));
				table.Columns.Add("StartTime", typeof(DateTime));
			}
			return table;
		}

		/// <summary>
		/// Wraps the text in a JurnalMessage for StatusJurnalMethod and does nothing while that is
		/// null.
		/// </summary>
		private void AppendInJurnal(string infostr, string source_name, int event_id, EventLogEntryType msg_type, bool fatal)
		{
			if(StatusJurnalMethod != null)
			{
				JurnalMessage jm = new JurnalMessage(infostr, source_name, event_id, msg_type, fatal);
				StatusJurnalMethod(jm);
			}
		}

		/// <summary>
		/// Shared by all constructors. Assigning DurationRegExpFileName goes through its setter,
		/// which loads the duration rules when the file exists. clear_positions passes the request
		/// to files.ClearAllPositions; with files null nothing is cleared.
		/// </summary>
		void Initialization(InStatusJurnal method, int interval, string duration_regexp_filename, FilesHistory files, bool clear_positions)
		{
			ProgressCallback		= null;

			DurationSelect			= null;
			DurationRegExpFileName	= duration_regexp_filename;
		
			StatusJurnalMethod		= method;
			Interval				= interval;

			Files					= files;
			if(files != null && clear_positions)
				files.ClearAllPositions();
			}

		public LogParser(InStatusJurnal method, int interval, string duration_regexp_filename, FilesHistory files, bool clear_positions)
		{
			Initialization(method, interval, duration_regexp_filename, files, clear_positions);
		}
		public LogParser(InStatusJurnal method, int interval, FilesHistory files, bool clear_positions)
		{
			Initialization(method, interval, string.Empty, files, clear_positions);
		}
		public LogParser(InStatusJurnal method, FilesHistory files, bool clear_positions)
		{
			Initialization(method, 100, string.Empty, files, clear_positions);
		}
		public LogParser(FilesHistory files, bool clear_positions)
		{
			Initialization(null, 100, string.Empty, files, clear_positions);
		}
		/// <summary>
		/// Leaves Files null, so every read returns an empty result until Files is assigned.
		/// </summary>
		public LogParser()
		{
			Initialization(null, 100, string.Empty, null, true);
		}

		#endregion private
		#region Properties

		public string DurationRegExpFileName
		{
			get
			{
				return pDurationRegExpFileName;
			}
			// Each assignment drops the current rules first. A null, empty or missing path stores
			// an empty name and turns durations off, while an existing file is loaded into a new
			// DurationRegExp.
			set
			{
				DurationSelect = null;
				IsDurationField = System.IO.File.Exists(value);
				if(!IsDurationField)
				{
					pDurationRegExpFileName = string.Empty;
				}
				else
				{
					pDurationRegExpFileName = value;
					DurationSelect = new DurationRegExp(value);
				}
			}
		}
		#endregion properties

	}
}
