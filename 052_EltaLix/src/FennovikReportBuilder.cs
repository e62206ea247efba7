/*
 * Finds the operating-system process behind an Excel interop instance from the handle of its main
 * window.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using MediaPlanner.ObjectModel;
using Microsoft.Office.Interop.Excel;
using ReportService;
using ReportService.Interfaces;

namespace EltaLix
{
    internal class FennovikReportBuilder : IReportBuilder
    {
        [DllImport("user32.dll")]
        static extern int GetWindowThreadProcessId(int hWnd, out int lpdwProcessId);

        private Process GetExcelProcess(Application excelApp)
        {
            int id;

            // The native call returns the owning thread ID, which is ignored; only the out process
            // ID is used.
            GetWindowThreadProcessId(excelApp.Hwnd, out id);

            return Process.GetProcessById(id);
        }

    }
}
