/*
 * Runs one import pass over the rows that ImportViewModel parses, writing each row to the media
 * database and counting the outcomes for a summary. StartImport reads all of its settings from the
 * ImportViewModel given to the constructor: the column mapping, the default media type and the
 * first-row and create-new flags. It reports progress through the Pbar properties and hands the
 * text report back to that view model's WriteReport. StopImport sets IsStopped, which the loop
 * checks at the start of each row while holding SyncImport, and StartImport clears the flag again
 * once a parsed file has been processed. JobCompleted and JobStopped tell listeners how the pass
 * ended.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using Solrovan;
using Solrovan.Sys;
using MdbImportFromFileExtender.Model;
using MdbImportFromFileExtender.Properties;

namespace MdbImportFromFileExtender.ViewModels
{
    public class FinishImportViewModel : ViewModelBase
    {
        /// <summary>
        /// Raised after a pass over a parsed file ends without IsStopped being set, including when
        /// the pass ended on an unexpected error.
        /// </summary>
        public event EventHandler JobCompleted;

        /// <summary>
        /// Raised by StopImport, and also by StartImport when ParseFile returns null so nothing was
        /// imported.
        /// </summary>
        public event EventHandler JobStopped;
        public bool IsStopped { get; set; }

        private int _pbarValue;
        public int PbarValue
        {
            get { return _pbarValue; }
            set
            {
                _pbarValue = value;
                OnPropertyChanged("PbarValue");
            }
        }

        private int _pbarMinimum;
        public int PbarMinimum
        {
            get { return _pbarMinimum; }
            set
            {
                _pbarMinimum = value;
                OnPropertyChanged("PbarMinimum");
            }
        }

        /// <summary>
        /// Starts at 1 so the idle bar has a non-empty range; StartImport restores the 0..1 range
        /// when it finishes.
        /// </summary>
        private int _pbarMaximum = 1;
        public int PbarMaximum
        {
            get { return _pbarMaximum; }
            set
            {
                _pbarMaximum = value;
                OnPropertyChanged("PbarMaximum");
            }
        }

        /// <summary>
        /// StartImport holds this lock for the whole of each row, so other code that takes it waits
        /// until the current row is done.
        /// </summary>
        public object SyncImport = new Object();

        private readonly ImportViewModel _importViewModel;

        public FinishImportViewModel(ImportViewModel importViewModel)
        {
            _importViewModel = importViewModel;
        }

        /// <summary>
        /// Listeners hear JobStopped before the flag is set; the running loop sees the flag at its
        /// next row and breaks after adding an abort line to the report.
        /// </summary>
        public void StopImport()
        {
            if (JobStopped != null)
                JobStopped(this, null);
            IsStopped = true;
        }

        /// <summary>
        /// Returns whatever MdbEngine.MdbInsert returns; any exception becomes an "Insert error"
        /// report line and a null result, which StartImport counts as an insert error.
        /// </summary>
        private IMediaElem CreateMediaElem(IMediaElem mElem, ref StringBuilder sbReport)
        {
            try
            {
                return MdbEngine.MdbInsert(mElem);
            }
            catch (Exception)
            {
                sbReport.AppendLine(string.Format("Insert error: IdNumber={0}, Type:{1};", mElem.IdNumber,
                    TypesHelper.GetLocalizedType(_importViewModel.DefaultMediaType)));
            }
            return null;
        }

        public void StartImport()
        {
            // A null result, from an unknown file type or a CSV without a separator, takes the
            // else branch below: JobStopped is raised and only the header lines are reported.
            var parsedRows = _importViewModel.ParseFile();
            var sbReport = new StringBuilder();
            sbReport.AppendLine(string.Format("Import starting: {0}", DateTime.Now));
            sbReport.AppendLine(string.Format("File: {0}", _importViewModel.PathToFile));
            var sendStart = (parsedRows == null);
            int skipped = 0;
            int insertErrors = 0;
            int created = 0;
            int updated = 0;
            string exitMessage = string.Empty;
            string exitCaption = Resources.msgImportSuccess;
            if (parsedRows != null)
            {
                PbarMinimum = 0;
                // Progress is the row index, so with 10 rows the range is 0..9 and the bar is full
                // at the last row; ignoring the first row only skips index 0.
                PbarMaximum = parsedRows.Count - 1;
                PbarValue = 0;
                _importViewModel._attribDb.GetUserAttributes();
                var visibleColumns = new Dictionary<string, int>();
                // Maps each mapped property name to its file column index, leaving out "<<
                // Skipping >>" entries; a property mapped twice keeps the later column.
                foreach (var attributesMap in _importViewModel.GetVisibleColumns())
                {
                    visibleColumns[attributesMap.MElemProperty.PropertyName] = attributesMap.IndexOfColumn;
                }
                try
                {

                    // Each row ends as exactly one of skipped, updated, created or insert error,
                    // unless it is the ignored header row or an exception escapes to the outer
                    // catch, which ends the whole pass.
                    for (int i = 0; i < parsedRows.Count; i++)
                    {
                        lock (SyncImport)
                        {
                            if (IsStopped)
                            {
                                sbReport.AppendLine(string.Format("Import was aborted by user: {0}", DateTime.Now));
                                break;
                            }
                            if (_importViewModel.IgnoreFirstRow && i == 0)
                                continue;
                            var row = parsedRows[i];
                            var isNewElement = false;
                            // GetMediaElem returns the element to write or null, and sets
                            // isNewElement through its ref parameter.
                            IMediaElem mElem = row.GetMediaElem(visibleColumns, _importViewModel.CreateNewIfNeed,
                                _importViewModel.DefaultMediaType, _importViewModel._attribDb, ref isNewElement, ref sbReport);
                            if (mElem != null)
                            {
                                try
                                {
                                    row.SetValuesFrom(mElem, visibleColumns, _importViewModel.DefaultMediaType, _importViewModel._attribDb);
                                }
                                catch (Exception ex)
                                {
                                    // A cell that can't be set fails this row only, as an insert error does.
                                    sbReport.AppendLine(string.Format("Insert error: IdNumber={0}, Type:{1}; {2}", mElem.IdNumber,
                                        TypesHelper.GetLocalizedType(_importViewModel.DefaultMediaType), ex.Message));
                                    insertErrors++;
                                    continue;
                                }
                                var newElem = CreateMediaElem(mElem, ref sbReport);
                                if (newElem == null)
                                {
                                    insertErrors++;
                                    continue;
                                }

                                // When Version is null this stays null, and string.Format renders
                                // it as empty text, so the line reads "DbId=5,  Type:...".
                                string versionString = null;
                                if (newElem.Version != null)
                                {
                                    versionString = string.Format("Version: {0},", newElem.Version);
                                }
                                // isNewElement, as set by GetMediaElem, decides whether a
                                // successful insert counts as an update or a creation.
                                if (!isNewElement)
                                {
                                    sbReport.AppendLine(string.Format("Updated: DbId={0}, {1} Type:{2}", newElem.DbId, versionString,
                                        TypesHelper.GetLocalizedType(newElem.Type)));
                                    updated ++;
                                }
                                else
                                {
                                    sbReport.AppendLine(string.Format("Created: DbId={0}, {1} Type:{2}", newElem.DbId, versionString,
                                        TypesHelper.GetLocalizedType(newElem.Type)));
                                    created++;
                                }
                            }
                            else
                            {
                                // No element came back for this row; a blank element is filled
                                // from the row only so the report line can name its IdNumber.
                                var elem = MdbEngine.CreateNewMediaElem();
                                try
                                {
                                    row.SetValuesFrom(elem, visibleColumns, _importViewModel.DefaultMediaType, _importViewModel._attribDb);
                                }
                                catch (Exception ex)
                                {
                                    // The row is skipped all the same; the cell's error goes to the report.
                                    sbReport.AppendLine(ex.Message);
                                }
                                sbReport.AppendLine(string.Format("Skipped: IdNumber={0}, Type:{1};", elem.IdNumber,
                                    TypesHelper.GetLocalizedType(_importViewModel.DefaultMediaType)));
                                skipped++;
                            }
                            PbarValue = i;
                        }
                    }
                    // Also reached when the user stopped the pass, since break leaves the loop
                    // normally; in that case the summary box is not shown.
                    exitMessage = string.Format("Import successfully completed: {0}", DateTime.Now);
                }
                catch (Exception ex)
                {
                    // Any exception outside the per-row handlers ends the pass here; the counts
                    // reached so far still go into the summary, and the caption switches to the
                    // error text.
                    sbReport.AppendLine(string.Format("Unknown error: {0}", ex.ToString()));
                    exitMessage = string.Format("Import completed with error: {0}", DateTime.Now);
                    exitCaption = Resources.msgImportError;
                }
                if (!IsStopped && JobCompleted != null)
                    JobCompleted(this, null);
                // Progress returns to the idle 0..1 range whether the pass finished, failed or was
                // stopped.
                PbarMinimum = 0;
                PbarMaximum = 1;
                PbarValue = 0;
                // The summary box with the four counts appears only when the user did not stop the
                // pass.
                if (!sendStart && !IsStopped)
                {
                    sbReport.AppendLine(exitMessage);
                    var msgSb = new StringBuilder();
                    msgSb.AppendLine(exitCaption);
                    msgSb.AppendLine(string.Format("Skipped: {0}", skipped));
                    msgSb.AppendLine(string.Format("Updated: {0}", updated));
                    msgSb.AppendLine(string.Format("Created: {0}", created));
                    msgSb.AppendLine(string.Format("Insert error: {0}", insertErrors));
                    MessageBox.Show(msgSb.ToString(), Resources.msgImportTitle, MessageBoxButton.OK,
                        MessageBoxImage.Asterisk);
                }
                // Clearing the flag here lets the next StartImport process its rows.
                IsStopped = false;
            }
            else
            {
                if (JobStopped != null)
                    JobStopped(this, null);
            }
            // The report is written in both branches, even when parsing returned null.
            _importViewModel.WriteReport(sbReport);
            return;
        }
    }
}
