/*
 * Buffers records from any thread and writes them as delimited text lines on a background thread,
 * starting a new file for each calendar day of record time. WriteToLog appends to a locked list
 * and raises DataSignal. The writer thread wakes on that signal, on QuitSignal, or every 5
 * seconds, takes the whole list, and writes each record. Setting Params stops the thread and
 * restarts it with the new values. An empty FolderPath disables both recording and buffering. Each
 * new file can start with a header of padded column names.
 */
using System;
using System.Text;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Linq;

using Solrovan;
using Solrovan.Events;
using Solrovan.Sys;
using Solrovan.Plugins;

namespace Bribenor
{
	//-------------------------------------------------------------------------
	// класс для сохранения журнала csv
	// в отдельном потоке
	internal class CsvLogWriter
	{
		//-------------------------------------------------------------------
		public struct ParamsStruct
		{
			/// <summary>
			/// Gives the same defaults as DefParams but with a folder path. C# requires a struct
			/// constructor to assign every field.
			/// </summary>
			public ParamsStruct(string path) 
			{
				FolderPath = path ;
				Delimiter = "," ;
				Quote = false; 
				NamePrefix = "" ;
				WriteColumnNames = true ;
			}
			public string FolderPath;
			public string Delimiter;
			/// <summary>
			/// Quotes are applied only to values; header names are never quoted.
			/// </summary>
			public bool Quote;
			/// <summary>
			/// Placed in front of the timestamp in each file name.
			/// </summary>
			public string NamePrefix ;
			public bool WriteColumnNames;
		}
		//-------------------------------------------------------------------
		public static readonly 
		ParamsStruct
		DefParams = new ParamsStruct() { 
			FolderPath = "" 
			,Delimiter = "," 
			,Quote = false 
			,NamePrefix = "" ,WriteColumnNames = true
		}
		/// <summary>
		/// FolderPath is empty, so a new writer stays disabled until Params is set.
		/// </summary>
		;
		//-------------------------------------------------------------------
		private ParamsStruct _Params = DefParams ;
		public ParamsStruct Params
      	{
			get { return _Params; }
			set 
			{ 
				// Stopping first drains the buffer and closes the current file under the old
				// settings. The next record then opens a new file under the new ones.
				StopRecord();
				_Params = value ;
				// The thread is restarted only if the new folder path is non-empty.
				if (Enabled) { StartRecord(); } 
			}
		}
		//-------------------------------------------------------------------
		public bool Enabled 
		{
			// Only the folder path decides whether the writer is enabled; the other settings never
			// disable it.
			get { return ! string.IsNullOrEmpty( _Params.FolderPath ) ; }
		}
		//-------------------------------------------------------------------
		private StreamWriter OutStream;
		//-------------------------------------------------------------------
		private DateTime PrevRecordDate = new DateTime(2000,1,1) ;
		//-------------------------------------------------------------------
		private List<IRecordObject> Records 
			= new List<IRecordObject>() ;//записи для журнала
		//-------------------------------------------------------------------
		private ManualResetEvent DataSignal 
			= new ManualResetEvent(false);//есть записи
		//-------------------------------------------------------------------
		private ManualResetEvent QuitSignal 
			= new ManualResetEvent(false);//выходим
		//-------------------------------------------------------------------
		private Thread WriteThread;//поток записи журнала
		//-------------------------------------------------------------------
		private void WriteLog(IRecordObject record)
		{
			//---------------------------------------------------------------------
			string data = "" ;
			//---------------------------------------------------------------------
			if (record.StartNewFile) { PrevRecordDate = new DateTime(2000,1,1) ; }
			//---------------------------------------------------------------------
			Dictionary<string,string> source = record.Data ;
			// A record with no data is skipped without touching PrevRecordDate or WriteCount.
			if (source == null) return;
			//---------------------------------------------------------------------
			if (OutStream == null 
				|| PrevRecordDate.Date != record.RecordTime.Date) 
			{
				// Rolls over when no file is open or the calendar date differs. For example, a
				// record at 23:59:59.9 followed by one at 00:00:00.1 puts the second in a new file
				// named after its own time.
				StartNewFile(record.RecordTime) ;
			}
			//---------------------------------------------------------------------
			if(OutStream == null) return;
			
			//---------------------------------------------------------------------
			foreach (var item in FieldOrder)
			{
				string val ;
				// A missing key is not an error: its column is written as blanks of the field's
				// width.
				if (!source.TryGetValue(item.Key,out val))
				{ //это не ошибка! поля могут отличаться
					val = "";
				}
				// PadLeft right-aligns, so an Id of "7" with MinLength 8 becomes seven spaces then
				// 7. Longer values are written in full, not cut.
				if(val.Length<item.MinLength) val = val.PadLeft(item.MinLength,' ') ;
				//-------------------------------------------------------------------
				if (! string.IsNullOrEmpty(data)) data += _Params.Delimiter ;
				//-------------------------------------------------------------------
				if (_Params.Quote ) data += '\"' + val + '\"' ;
				else data += val ;
			}
			try {
				if (! string.IsNullOrEmpty(data)) 
				{
					//-----------------------------------------------------------------
					string header = "" ;
					// WriteCount is zero only before the first write to a freshly opened file, so
					// the header appears once per file.
					if (WriteCount == 0 && Params.WriteColumnNames)
					{
					//---------------------------------------------------------------------
						foreach (var item in FieldOrder)
						{
							if (! string.IsNullOrEmpty(header)) header += Params.Delimiter ;
							string key = item.Key ;
							// Header names are padded the same way as values, so the columns line
							// up.
							if(key.Length<item.MinLength) key = key.PadLeft(item.MinLength,' ') ;
							header += key ;
						}
						OutStream.WriteLine(header) ;
					}
					// Values such as the newline-joined abnormal text are flattened so that each
					// record stays on one line.
					OutStream.WriteLine( data.Replace('\n',' ').Replace('\r',' ') ) ;
					// Flushing after every line keeps the file current while it stays open.
					OutStream.Flush();
				}
			} catch (System.Exception exc ) { //какая-то ошибка при записи
				// A failed write is logged and that record is lost. WriteCount still advances, so
				// the header is not written again.
				DigiException.AssertAndLog("Can't write log file.", exc);
			}
			WriteCount++ ;
			// Updated even if nothing was written, so the date check compares against the last
			// record handled.
			PrevRecordDate = record.RecordTime;
		}
		//-------------------------------------------------------------------
		private string GetNewFileName(DateTime time_for_name)
		{
			if (string.IsNullOrEmpty(_Params.FolderPath)) return "";
			// Two files opened in the same second with the same prefix get the same name.
			return 
				Path.Combine(_Params.FolderPath
					,_Params.NamePrefix + time_for_name.ToString("yyyy-MM-dd__HH-mm-ss")+".csv")
				;
		}
		//-------------------------------------------------------------------
		private void StartNewFile(DateTime time_for_name)
		{
			//---------------------------------------------------------------------
			if (OutStream != null) {
				OutStream.Close();
				OutStream = null;
			}
			//---------------------------------------------------------------------
			string out_file = GetNewFileName(time_for_name);
			// Append is false, so an existing file with that name is overwritten. If opening
			// fails, OutStream stays null and records are dropped until a later attempt succeeds.
			try { OutStream = new StreamWriter( out_file , false, Encoding.UTF8 ); }
			catch (System.Exception exc)
			{
				DigiException.AssertAndLog("Can't open new log file: "+out_file,exc);
			}
			// Reset so that the header is written at the top of the new file.
			WriteCount = 0;
		}
		int WriteCount;
		//-------------------------------------------------------------------
		private void WriterThread()
		{
			int quit_signal ;
			do {
				// WaitAny returns 0 for QuitSignal, 1 for DataSignal, or a timeout code. The loop
				// ends only on 0, after one last pass drains the buffer.
				quit_signal = WaitHandle.WaitAny( new WaitHandle[] 
												{ QuitSignal, DataSignal }, 5000,false);
				//get values to list 
				IRecordObject[] recs = null ;
				// Copying out under the lock keeps file I/O outside it, so callers of WriteToLog
				// are not blocked by slow writes.
				lock(Records)
				{
					recs = new IRecordObject[Records.Count] ;
					Records.CopyTo(recs);
					Records.Clear();
					// Resetting inside the lock means a Set from a concurrent WriteToLog cannot
					// fall between the copy and the reset and be lost.
					DataSignal.Reset();
				}
				//---------------------------------------------------------------------
				foreach (var itm in recs) WriteLog(itm);
			} while (quit_signal != 0);
		}
		//-------------------------------------------------------------------
		public void StartRecord()
		{
			//---------------------------------------------------------------------
			if (!Enabled) return ;
			//---------------------------------------------------------------------
			QuitSignal.Reset();
			// DataSignal is manual-reset, so this stays set and makes the thread's first wait
			// return at once to flush anything already buffered.
			DataSignal.Set() ;
			//---------------------------------------------------------------------
			if (WriteThread != null) return ;
			//---------------------------------------------------------------------
			WriteThread = new Thread(WriterThread);
			// When a thread already exists, the method has returned above after clearing
			// QuitSignal, so only one writer thread is started.
			WriteThread.Start();
		}
		//-------------------------------------------------------------------
		public void StopRecord()
		{
			//---------------------------------------------------------------------
			if (WriteThread != null) {
				// The thread sees this, writes what is left in the buffer and exits. Join waits up
				// to 10 seconds, and a longer wait is only logged.
				QuitSignal.Set() ;
				//нормально завершимся
				if( ! WriteThread.Join( 10000 ) )
					DigiException.AssertAndLog("Long wait for thread!",null);
				//---------------------------------------------------------------------
				WriteThread = null ;
			}
			//---------------------------------------------------------------------
			if (OutStream != null) {
				OutStream.Close() ;
				// With the stream cleared, the next write opens a new file named after that
				// record's time.
				OutStream = null ;
			}
		}
		//-------------------------------------------------------------------
		private List<FieldInfo> FieldOrder;//определяет какие и в какой последовательности поля записывают
		//-------------------------------------------------------------------
		public CsvLogWriter(List<FieldInfo> filed_order)
		{
			// Kept by reference; it sets both which keys are written and their column order, for
			// values and header alike.
			FieldOrder = filed_order ;
		}
		//-------------------------------------------------------------------
		//-------------------------------------------------------------------
		public class FieldInfo
		{
			/// <summary>
			/// Must match a key in a record's Data to produce a value, and is also used as the
			/// header text.
			/// </summary>
			public string Key = "" ;
			public int MinLength ;
		}
		//-------------------------------------------------------------------
		public void WriteToLog( IRecordObject record ) //извне
		{
			//---------------------------------------------------------------------
			if (!Enabled) return ;
			//---------------------------------------------------------------------
			lock(Records)
			{
				// Records are accepted whenever the writer is enabled, even before StartRecord;
				// they wait in the list until the thread takes them.
				Records.Add(record) ;
				DataSignal.Set();
			}
		}
	}
}
