/*
 * Turns one output change into a row of named column values for the CSV log, and declares the
 * available columns with their minimum widths. OutStateRecord picks an event label from the event
 * kind and the shape of the diff, and fills the source, reserve and abnormal columns from the new
 * state when there is one. MyRecord fills a single fixed column.
 */
using System;
using System.Collections.Generic;

using System.Reflection;
using System.Windows.Forms;

using Solrovan;
using Solrovan.Events;
using Solrovan.Sys;
using Solrovan.Plugins;
using Solrovan.ManagedPlugins.BRIBENOR;

namespace Bribenor
{
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	internal class OutStateRecord : IRecordObject
	{
		/// <summary>
		/// Captured once at construction and used for both the DateTime column and RecordTime. The
		/// writer compares RecordTime dates to start a new file each day.
		/// </summary>
		private DateTime Dt = DateTime.Now ;
		private Dictionary<string,string> Rd = new Dictionary<string,string>() ;
		//-------------------------------------------------------------------
		public OutStateRecord( Diff<string,OutState> diff, EvtTypeEnum evt_type )
		{
			//-------------------------------------------------------------------
			Rd["DateTime"] = Dt.ToString("yyyy-MM-dd HH:mm:ss.f") ;
			//-------------------------------------------------------------------
			OutState state = diff.New ?? diff.Previous ;
			// For a removal, New is null, so Id and Name come from the previous state.
			Rd["Id"] = state.Info.Id ;
			Rd["Name"] = state.Info.Name ;
			//-------------------------------------------------------------------
			switch (evt_type) {
				case EvtTypeEnum.EvtInitialState : Rd["EvtType"] = "Статус" ; break ;
				case EvtTypeEnum.EvtReserve      : Rd["EvtType"] = "Сигнал" ; break ;
				case EvtTypeEnum.EvtSwitch       : Rd["EvtType"] = "Вход"   ; break ;
				case EvtTypeEnum.EvtAbnormal     : 
					{
						// This case reads diff.New without a null check, so it needs a diff whose
						// New side is set.
						bool is_abnorm = ! string.IsNullOrEmpty( diff.New.Info.Abnormal ) ;
						Rd["EvtType"] = is_abnorm ? "АВАРИЯ" : "Норма" ;
					} 
					break ;
				case EvtTypeEnum.EvtSetup        : 
					// A setup diff with both sides set matches neither branch, so it leaves
					// EvtType empty and the writer pads it with blanks.
					if (diff.New == null) {
						Rd["EvtType"] = "Удален" ;
						// For a removal the block below is skipped, so the source columns are
						// taken from the last known state.
						Rd["SrcId"] = diff.Previous.Info.SrcName ;
						Rd["SrcName"] = diff.Previous.Info.SrcUserName ;
					}
					else if (diff.Previous == null) {
						// A newly added output is logged with the same label as the initial
						// status.
						Rd["EvtType"] = "Статус" ;
					}
					break ;
			}
			//-------------------------------------------------------------------
			if (diff.New != null) {
				// Every non-removal record gets these columns, whatever the event kind.
				Rd["Reserve"] = diff.New.Info.Reserve ? "Резерв" : "Программа" ;
				//-------------------------------------------------------------------
				Rd["SrcId"] = diff.New.Info.SrcName ;
				Rd["SrcName"] = diff.New.Info.SrcUserName ;
				Rd["SrcRtpn"] = diff.New.Info.SrcRtpn.ToString() ;
				// The prefix is added only when there is abnormal text; otherwise the column stays
				// empty.
				Rd["Abnormal"] = (string.IsNullOrEmpty( diff.New.Info.Abnormal ) ) ? "" : "Авария:"+diff.New.Info.Abnormal ;
			}
		}
		//-------------------------------------------------------------------
		public static List<CsvLogWriter.FieldInfo> GetAvailableFields()
		{
			// MinLength is the width to which the writer left-pads a shorter value and its header
			// name. DateTime values are 21 characters long, so the 19 here never pads them.
			return new List<CsvLogWriter.FieldInfo>
			{
				new CsvLogWriter.FieldInfo() { Key = "DateTime" ,MinLength = 19 }
				,new CsvLogWriter.FieldInfo() { Key = "Id" ,MinLength = 8 }
				,new CsvLogWriter.FieldInfo() { Key = "Name" ,MinLength = 16 }
				,new CsvLogWriter.FieldInfo() { Key = "EvtType" ,MinLength = 8 }
				,new CsvLogWriter.FieldInfo() { Key = "Reserve" ,MinLength = 10 }
				,new CsvLogWriter.FieldInfo() { Key = "Abnormal" ,MinLength = 10 }
				,new CsvLogWriter.FieldInfo() { Key = "SrcName" ,MinLength = 16 }
				,new CsvLogWriter.FieldInfo() { Key = "SrcId" ,MinLength = 8 }
				,new CsvLogWriter.FieldInfo() { Key = "SrcRtpn" ,MinLength = 8 }
			};
		}
		//-------------------------------------------------------------------
		#region RECORD
		public Dictionary<string,string> Data { get { return Rd ; } }
		public DateTime RecordTime { get { return Dt ; } }
		/// <summary>
		/// Returning false leaves file rollover to the writer's own date check.
		/// </summary>
		public bool StartNewFile { get { return false ; } }
		#endregion
	}
	//-------------------------------------------------------------------------
	internal class MyRecord : IRecordObject
	{
		private DateTime Dt = DateTime.Now ;
		private Dictionary<string,string> Rd = new Dictionary<string,string>() ;
		public MyRecord()
		{
			// The writer writes only keys that appear in its field list, so this value is written
			// only if that list contains "aaa".
			Rd["aaa"] = "bbb" ;
		}
		#region RECORD
		public Dictionary<string,string> Data { get { return Rd ; } }
		public DateTime RecordTime { get { return Dt ; } }
		public bool StartNewFile { get { return false ; } }
		#endregion
	}
}
