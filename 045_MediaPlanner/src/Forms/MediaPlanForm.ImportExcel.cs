/*
 * Imports spots from an .xlsx workbook into the open media plan, maps plan statuses for simplified
 * state checking, and tears the form down. The import button handler picks a file and, if the
 * settings ask for it, a sheet. It reads the spots through ImportExcelHelper relative to the
 * plan's begin date and, if the last spot falls after the plan's end, offers to extend the period.
 * It then passes the spots to the media grid. The reading helpers catch their own errors, report
 * them by message box and/or log, and return an empty result, so the handler just stops.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;


using CommonUtils.Log.Helpers;
using Solrovan.Sys;
using MediaPlanner.ImportExcel;
using MediaPlanner.ObjectModel;
using SourceGrid;
using MediaPlanner.Forms;

namespace MediaPlanner.Forms
{
    public partial class MediaPlanForm : Form, IMediaPlanEditor, IEditForm
    {

        #region Methods

        /// <summary>
        /// Reserved and Approved become ToAir only in simplified mode, and the other listed
        /// statuses pass through unchanged. Any other value throws. For example, Approved gives
        /// ToAir when simplified checking is on and stays Approved when it is off.
        /// </summary>
        MediaPlanStatus GetSimplifiedMediaPlanStatus(MediaPlanStatus status)
        {
            switch (status)
            {
                case MediaPlanStatus.None:
                case MediaPlanStatus.Agreed:
                case MediaPlanStatus.ToAir:
                case MediaPlanStatus.Blocked:
                case MediaPlanStatus.Closed:
                    return status;

                case MediaPlanStatus.Reserved:
                case MediaPlanStatus.Approved:
                    return IsSimplifiedMediaPlanStateCheckMode() ? MediaPlanStatus.ToAir : status;

                default:
                    throw new ArgumentOutOfRangeException(nameof(status), status, null);
            }
        }

        bool IsSimplifiedMediaPlanStateCheckMode()
        {
            // A plan-level override wins. With no plan loaded, the mode falls back to
            // FromCommonSettings, so the common setting decides.
            var mode = mediaPlan?.ForceSimplifiedStateCheckMode ?? ForceSimplifiedStateCheck.FromCommonSettings;

            switch (mode)
            {
                case ForceSimplifiedStateCheck.ForceSimplifiedStateCheck:
                    return true;

                case ForceSimplifiedStateCheck.ForceFullStateCheck:
                    return false;

                default:
                    // Comparing with true treats a null component or null settings as not
                    // simplified.
                    return component?.Settings?.SimplifiedMediaPlanStateCheck == true;
            }
        }

        private void ImportExcelButton_Click(object sender, EventArgs e)
        {
            var filename = SelectExcelFile();

            if (string.IsNullOrEmpty(filename)) return;

            string sheetName = null;

            // When the setting is off, sheetName stays null and is passed on as null to the
            // helper.
            if ( component.Settings.ImportExcelSelectSheet )
                if (!TrySelectExcelSheet(filename, out sheetName))
                    return;

            var spots = GetSortedSpotsList( filename, sheetName );
            // An empty list means either the file held no spots or reading failed, and any failure
            // has already been reported.
            if (!spots.Any()) return;

            // The last element is used as the latest spot date, which relies on the list coming
            // back sorted by date.
            var lastSpotDate = spots.Last().Date;

            if (lastSpotDate > mediaPlan.EndDate)
            {
                var result = MessageBox.Show(Properties.Resources.Str_ExtendMediaplanPeriodQuestion, Properties.Resources.Str_Confirmation,
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Declining the extension cancels the whole import, so no spots are added.
                if ( result != DialogResult.Yes ) return;

                // Setting the end picker and then calling the period-change handler reuses the
                // form's normal period change instead of altering the plan directly.
                endPeriodPicker.Value = lastSpotDate;
                changePeriodButton_Click(this, EventArgs.Empty);
            }
            
            mediaGridView.ImportExcel(spots);
        }

        private bool TrySelectExcelSheet( string filename, out string sheet_name)
        {
            sheet_name = null;
            try
            {
                var sheet_list = ImportExcelHelper.GetSheetNamesList(filename);

                // Each sheet is keyed by its position, so SelectedItemId indexes straight back
                // into sheet_list.
                var selectSheetForm = new SelectStringItemForm(sheet_list.Select((x, i) => new KeyValuePair<int, string>(i, x)).ToList(), 0, Properties.Resources.Str_SheetToImportData);

                // Cancelling the dialog returns false without any message.
                if ( selectSheetForm.ShowDialog(this) != DialogResult.OK) return false;

                // A confirmed dialog with no selected item falls through to the final return
                // false.
                if (selectSheetForm.SelectedItemId.HasValue)
                {
                    sheet_name = sheet_list[selectSheetForm.SelectedItemId.Value];
                    return true;
                }
            }
            catch (ImportExcelException importEx)
            {
                var errorMessage = importEx.Message;

                MessageBox.Show(errorMessage, Properties.Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                component.CallbackTable.SendMessage(EVT_LOG_TYPE.INFO, errorMessage);
            }
            catch (FileNotFoundException fileNFEx)
            {
                // FileNotFoundException derives from IOException, so this catch must come before
                // the IOException one. This case is only logged as critical and shows no message
                // box.
                component.CallbackTable.SendMessage(EVT_LOG_TYPE.CRITICAL, fileNFEx.Message);
            }
            catch (IOException ioEx)
            {
                var errorMessage = ioEx.Message;

                MessageBox.Show(errorMessage, Properties.Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                component.CallbackTable.SendMessage(EVT_LOG_TYPE.INFO, errorMessage);
            }
            catch (Exception ex)
            {
                // Unexpected errors show a short message to the user while the log receives the
                // expanded exception.
                var inHumanErrorMessage = Properties.Resources.Str_Exception_Unhandled + ":\n" + ex.Message;

                component.CallbackTable.SendMessage(EVT_LOG_TYPE.INFO, ExceptionExpander.Expand(ex));

                MessageBox.Show(inHumanErrorMessage, Properties.Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Every error path and the empty-selection case end here, and the caller then aborts
            // the import.
            return false;
        }

        private List<DayItem> GetSortedSpotsList(string filename, string sheet_name)
        {
            // This starting empty list is what gets returned when any exception is caught.
            List<DayItem> spots = new List<DayItem>();

            try
            {
                // The start cell comes from the settings and the plan's begin date is passed as a
                // reference. A null sheet_name is passed as it is.
                spots = ImportExcelHelper.GetSortedSpotsList(filename, component.Settings.ImportExcelStartCellAddress, mediaPlan.BeginDate, sheet_name);
            }
            catch (ImportExcelException importEx)
            {
                var errorMessage = importEx.Message;

                MessageBox.Show(errorMessage, Properties.Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

                component.CallbackTable.SendMessage( EVT_LOG_TYPE.INFO, errorMessage);
            }
            catch (FileNotFoundException fileNFEx)
            {
                component.CallbackTable.SendMessage(EVT_LOG_TYPE.CRITICAL, fileNFEx.Message);
            }
            catch (IOException ioEx)
            {
                var errorMessage = ioEx.Message;

                MessageBox.Show(errorMessage, Properties.Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                component.CallbackTable.SendMessage(EVT_LOG_TYPE.INFO, errorMessage);
            }
            catch (Exception ex)
            {
                var inHumanErrorMessage = Properties.Resources.Str_Exception_Unhandled + ":\n" + ex.Message;

                component.CallbackTable.SendMessage(EVT_LOG_TYPE.INFO, ExceptionExpander.Expand(ex));
                
                MessageBox.Show(inHumanErrorMessage, Properties.Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return spots;
        }

        private static string SelectExcelFile()
        {
            OpenFileDialog dialog = new OpenFileDialog();

            // With these checks on, the dialog only returns paths that exist.
            dialog.CheckFileExists = true; 
            dialog.CheckPathExists = true;
            // Only .xlsx files are offered, matching what the import helper is given.
            dialog.Filter = "Excel 2007+ (*.xlsx)|*.xlsx";

            dialog.Multiselect = false;

            // The using block disposes the dialog on both return paths.
            using (dialog)
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                return dialog.FileName;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The objectsDisposed flag makes this teardown run only once even if Dispose is called
            // again. The components cleanup below still runs on every call where disposing is
            // true.
            if (!objectsDisposed)
            {
                objectsDisposed = true;

                component.UnRegisterShortcutEvents(ShortcutId, CallEvent);

                if (updateUITimer != null)
                {
                    // The timer is stopped and unhooked before it is disposed, so a pending tick
                    // cannot call updateUITimer_Tick during teardown.
                    updateUITimer.Stop();
                    updateUITimer.Tick -= updateUITimer_Tick;

                    updateUITimer.Dispose();
                    updateUITimer = null;
                }

                if (mediaGridView != null)
                {
                    mediaGridView.Dispose();
                    mediaGridView = null;
                }

                if (decrementTrailes != null)
                {
                    decrementTrailes.Dispose();
                    decrementTrailes = null;
                }

                if (contentChecker != null)
                {
                    contentChecker.Dispose();
                    contentChecker = null;
                }

                if (lockEditor != null)
                {
                    // Unlock is called before the error handler is detached and the editor is
                    // disposed.
                    lockEditor.Unlock();
                    lockEditor.OnError -= lockEditor_OnError;
                    lockEditor.Dispose();
                    lockEditor = null;
                }

                if (verticalViewGrid != null)
                {
                    // The cursor event is unhooked so the disposed grid keeps no reference back to
                    // this form.
                    verticalViewGrid.OnCursorPositionChangedEvent -= OnVerticalGridCursorPositionChanged;

                    verticalViewGrid.Dispose();
                    verticalViewGrid = null;
                }

                tb_managers.ButtonAction.Click -= ManagersButton_Click;

                // Detaching from Settings.Changed matters because the settings object belongs to
                // component and can outlive this form.
                component.Settings.Changed -= Settings_Changed;

                // gridSettings is disposed here but, unlike the fields above, is not set to null.
                gridSettings?.Dispose();
            }
            if (disposing)
            {
                // The designer's components container is disposed only on explicit disposal, not
                // from a finalizer path.
                if (components != null) components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Methods
    }
}
