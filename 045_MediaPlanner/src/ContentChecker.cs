/*
 * Looks on a lowest-priority background thread for phonograms with an external part that has no
 * text and a missing or empty file, then colors their grid rows; a spot marked removed is also
 * flagged if it has such a text-less part. StartCheck builds its own list of cloned spots and
 * starts CheckSpots. CheckSpots gathers the flagged spots by Id and pushes them in an
 * UpdatePhonogramsConflicts event. CheckGrid, registered for that event in the constructor, paints
 * the rows. IsThreadInProgress both blocks a second start and acts as the stop flag the loop
 * polls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using MediaPlanner.ObjectModel;

using Debug = System.Diagnostics.Debug;

namespace MediaPlanner
{
	public class ContentChecker : IDisposable
	{
		private DataGridView GridView;

		private Thread checkThread;

		private List<Phonogram> checkedSpots;

		private bool IsThreadInProgress;

		private readonly UpdateUIEvents updateUiEvents;

		public ContentChecker(DataGridView gridView, UpdateUIEvents updateUi)
		{
			GridView = gridView;
			updateUiEvents = updateUi;
			updateUiEvents.RegisterFunction(UiEvents.UpdatePhonogramsConflicts, CheckGrid);
		}

		public void StartCheck(List<Phonogram> spots)
		{
			// A call while a check runs is ignored, so only one check thread works at a time.
			if (IsThreadInProgress)
			{
				return;
			}
			IsThreadInProgress = true;

			checkedSpots = new List<Phonogram>();
			foreach (var phono in spots)
			{
                checkedSpots.Add(phono.DeepClone());
			}
			this.CreateThread(CheckSpots);
		}

		public bool IsStarted => IsThreadInProgress;

		public void StopCheck()
		{
			if (!IsThreadInProgress)
			{
				return;
			}
			IsThreadInProgress = false;
			// Clearing the flag lets the loop quit at the next spot; if the thread hasn't ended
			// within one second it is aborted.
			if (checkThread != null && !checkThread.Join(1000))
			{
				checkThread.Abort();
				checkThread = null;
			}
		}

		private void CreateThread(ThreadStart thread)
		{
			checkThread = new Thread(thread)
			{
				Priority = ThreadPriority.Lowest
			};
			checkThread.Start();
		}

		private void CheckSpots()
		{
			try
			{
				var result = new Dictionary<int, Phonogram>();
				foreach (var spot in checkedSpots)
				{
					if (!IsThreadInProgress)
					{
						return;
					}
					if (spot != null && spot.InnerPhonograms.Count != 0)
					{
						foreach (var innerPhonogram in spot.InnerPhonograms.Items)
						{
							if (innerPhonogram is ExternalPhonogram)
							{
								var externalPhonogram = (ExternalPhonogram) innerPhonogram;
								if (externalPhonogram == null || !string.IsNullOrEmpty(externalPhonogram.Text))
								{
									continue;
								}
								// A file name such as " Spot.WAV " becomes "spot.wav" before
								// File.Exists is called; a null name becomes empty and so flags
								// the spot.
								string fileName = externalPhonogram.FileName != null ? externalPhonogram.FileName.Trim().ToLower() : string.Empty;
								// A spot with several matching parts is added only once, under its
								// Id.
								if (!result.ContainsKey(spot.Id))
								{
									if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName) || spot.RemovedFlag)
									{
										result.Add(spot.Id, spot);
									}
								}
							}
						}
					}
				}
				updateUiEvents.PushEvent(new UiEventMeta(UiEvents.UpdatePhonogramsConflicts, result));
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
			}
			// Reached after a full pass or after an exception; a stopped pass returns early and
			// pushes nothing.
			IsThreadInProgress = false;
		}

		private void CheckGrid(UiEventMeta eventMeta)
		{
			try
			{
				var conflicts = (Dictionary<int, Phonogram>)eventMeta.Meta;
				foreach (DataGridViewRow row in GridView.Rows)
				{
					if (row == null)
					{
						continue;
					}
					Phonogram phono = null;
					if (row.DataBoundItem is PhonogramRelease)
					{
						var release = (PhonogramRelease) row.DataBoundItem;
						phono = release.Phonogram;
					}
					else if (row.DataBoundItem is Phonogram)
					{
						phono = (Phonogram) row.DataBoundItem;
					}
					else
					{
						// Rows bound to neither type are matched by reading the first cell as the
						// phonogram Id and looking it up in the results.
						var id = (int) row.Cells[0].Value;
						conflicts.TryGetValue(id, out phono);
					}

					if (phono == null || phono.InnerPhonograms.Count == 0)
					{
						continue;
					}
					foreach (var innerPhonogram in phono.InnerPhonograms.Items)
					{
						if (!(innerPhonogram is ExternalPhonogram))
						{
							continue;
						}
						var externalPhonogram = (ExternalPhonogram) innerPhonogram;
						if (externalPhonogram == null || !string.IsNullOrEmpty(externalPhonogram.Text) || externalPhonogram is TextPhonogram || !conflicts.ContainsKey(phono.Id))
						{
							continue;
						}
						row.DefaultCellStyle.BackColor = Color.LightCoral;
					}
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
			}
		}

		public void Dispose()
		{
			StopCheck();
		}
	}
}
