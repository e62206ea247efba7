/*
 * Exports the schedule's announces to an Excel workbook through Office interop. Do writes the
 * embedded template to the temp folder if it is missing. It asks for a target file, starting in
 * the directory remembered for the schedule folder's name, then fills the template's first sheet
 * with a header and one row per announce. It saves the workbook in the Excel 97-2003 format,
 * releases the COM objects and stores the chosen directory. Failures show a message and go to the
 * debug log.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using D3API.Common.Action;
using Solrovan;
using Solrovan.Actions;
using Solrovan.AirSchedule;
using Solrovan.Plugins.AnnounceComposerIntegration.Properties;
using Solrovan.Sys;
using Solrovan.UICommands;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Solrovan.Plugins.AnnounceComposerIntegration.Extenders
{
	internal class OpenComposerXlsExportAction : ActionWithDescription
	{
		private const PhonoTypes AnnouncePhonoType = (PhonoTypes)10;
		private const MediaType AnnounceMediaType = (MediaType)4;
		private const EVT_LOG_TYPE ErrorLogType = EVT_LOG_TYPE.DL_ERROR;

		/// <summary>
		/// Settings node that maps a schedule folder name to the last directory exported to.
		/// </summary>
		private readonly IValueContainer _valueContainer;

		public OpenComposerXlsExportAction(IValueContainer value_container)
			: base("OpenComposerXlsExportAction", Resources.ExportToComposer, Resources.DescExportToComposer)
		{
			_valueContainer = value_container;
		}

		public override bool CanDo(object target, object arguments)
		{
			IMediaScheduleContext imc = target as IMediaScheduleContext;
			return imc != null && imc.ContextSchedule != null && imc.ContextScheduleFolder != null;
		}

		public override void Do(object target, object arguments)
		{
			try
			{
				// PrepareTemplate writes the template only when no file exists at this path, so an
				// existing file there is used as is.
				string tempPath = Path.Combine(Path.GetTempPath(), "ComposerTemplate.xls");
				PrepareTemplate(tempPath);

				IScheduleFolder schedule_folder = GetScheduleFolder(target);
				ISchedule schedule = GetSchedule(target);
				using (schedule)
				{
					object stored_path = _valueContainer.GetValue(schedule_folder.Name);
					string initial_path = ((stored_path != null) ? stored_path.ToString() : string.Empty);
					// The default file name is the schedule date as eight digits, year first.
					string initial_file_name = schedule.Date.ToString("yyyyMMdd");

					string xlsFilePath = SelectPath(initial_path, initial_file_name);
					// A dialog not confirmed with OK yields an empty string and ends the export
					// before Excel starts.
					if (string.IsNullOrEmpty(xlsFilePath))
						return;

					// Hidden instance with alerts off, so saving over an existing file raises no
					// prompt.
					Application excelApp = new Application
					{
						Visible = false,
						SheetsInNewWorkbook = 1,
						DisplayAlerts = false,
					};
					Workbooks workbooks = (Workbooks)excelApp.Workbooks;
					Workbook excelBook = workbooks.Open(tempPath);
					Sheets excelSheets = excelBook.Sheets;
					Worksheet excelSheet = (Worksheet)excelSheets[1];
					Range excelCells = excelSheet.Cells;

					excelCells[1, 1] = "РАСПИСАНИЕ ЗА ПЕРИОД";
					excelCells[3, 1] = schedule_folder.Name;
					excelCells[4, 1] = schedule.Date;
					Range drange = excelCells[4, 1];
					drange.NumberFormat = " DD\\/MM\\/YYYY";
					Release(drange);

					// Announce rows start at row 5, below the header in rows 1, 3 and 4; columns 2
					// to 5 hold start time, name, a count of 1 and planned length.
					int row = 5;
					foreach (IScheduleBlock block in schedule.Blocks)
					{
						foreach (IMediaElem element in block.Elements)
						{
							if (element.PhonoType == AnnouncePhonoType && element.Type == AnnounceMediaType)
							{
								Range range = (Range)excelCells[row, 2];
								// StartTime in milliseconds is added to a fixed base date, so
								// 3,600,000 ms gives one o'clock on that base date.
								range.Value2 = new DateTime(1999, 11, 30) + TimeSpan.FromMilliseconds(element.StartTime);
								Release(range);

								excelCells[row, 3] = element.Name;
								excelCells[row, 4] = 1;

								// PlanSize in milliseconds is written as hh:mm:ss with a leading
								// space; Hours excludes whole days, so 90,000,000 ms (25 h) shows
								// 01:00:00.
								TimeSpan time = TimeSpan.FromMilliseconds(element.PlanSize);
								excelCells[row, 5] = string.Format(" {0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);

								row++;
							}
						}
					}

					((_Workbook)excelBook).SaveAs(xlsFilePath, XlFileFormat.xlExcel8);
					((_Workbook)excelBook).Close();
					// The workbook is saved and closed before Excel is told to quit.
					excelApp.Quit();
					workbooks.Close();

					// Each COM reference is released and its variable cleared, then a collection
					// runs so that no references to the Excel objects remain.
					Release(excelCells);
					Release(excelSheet);
					Release(excelBook);
					Release(excelSheets);
					Release(workbooks);
					Release(excelApp);
					excelCells = null;
					excelSheets = null;
					excelSheet = null;
					workbooks = null;
					excelApp = null;
					excelBook = null;
					GC.Collect();

					// The directory is remembered only after a successful save, keyed by the
					// folder name.
					_valueContainer.SetValue(schedule_folder.Name, Path.GetDirectoryName(xlsFilePath));
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Произошла ошибка при экспорте в компоновщик. Попробуйте еще раз.",
					"Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Hand,
					MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
				DebugLog.DoDbgLog("MAIN", "OpenComposerXlsExportAction", e.ToString(), ErrorLogType);
			}
		}

		/// <summary>
		/// Excel's objects are COM objects and are released; any other object needs no release.
		/// </summary>
		private static void Release(object excel_object)
		{
			// FinalReleaseComObject drops every reference count of the runtime wrapper at once,
			// not just one.
			if (Marshal.IsComObject(excel_object))
				Marshal.FinalReleaseComObject(excel_object);
		}

		private void PrepareTemplate(string template_path)
		{
			if (File.Exists(template_path))
				return;
			File.WriteAllBytes(template_path, Resources.ComposerTemplate);
		}

		/// <summary>
		/// Returns the chosen full path, or an empty string when the dialog is not confirmed with
		/// OK.
		/// </summary>
		private string SelectPath(string initial_path, string initial_file_name)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog
			{
				Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*",
				InitialDirectory = initial_path,
				FileName = initial_file_name
			};
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				return saveFileDialog.FileName;
			}
			return string.Empty;
		}

		/// <summary>
		/// Direct casts that are valid only after CanDo has confirmed the schedule and folder
		/// context.
		/// </summary>
		private static ISchedule GetSchedule(object target)
		{
			return ((IMediaScheduleContext)target).ContextSchedule;
		}

		private static IScheduleFolder GetScheduleFolder(object target)
		{
			return ((IMediaScheduleContext)target).ContextScheduleFolder;
		}
	}
}
