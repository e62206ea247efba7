/*
 * Provides a lock-guarded first-in first-out queue and a helper that selects a single grid row.
 * PopEvent returns the default given at construction when the queue is empty, so a caller cannot
 * tell an empty queue from a queued default value.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Solrovan.ManCamSystem.Objects
{	
	public class UIEventManager<T>
	{
		private object	UpdateEventLocker = new object();
		private T		defaultEvent;
		private List<T>	UpdateEvents	= new List<T>();

		public UIEventManager(T defaultEvt)
		{
			defaultEvent = defaultEvt;
		}

		public void PushEvent(T evt)
		{
			lock (UpdateEventLocker)
				UpdateEvents.Add(evt);
		}

		public T PopEvent()
		{
            T res = defaultEvent;
			lock (UpdateEventLocker)
			{
				if (UpdateEvents.Count > 0)
				{
					res = UpdateEvents[0];
					UpdateEvents.RemoveAt(0);
				}
			}
			return res;
		}

		public int Count
		{
			get
			{
				lock (UpdateEventLocker)
					return UpdateEvents.Count;
			}
		}
	}

	public class DataGridViewHelper
	{
		private DataGridViewHelper() { }
		/// <summary>
		/// An out-of-range index changes nothing; otherwise all selections are cleared before the
		/// row's state is set.
		/// </summary>
		public static void SelectRow(DataGridView gridView, int rowIndex, bool select = true)
		{
			if (rowIndex < 0 || rowIndex >= gridView.RowCount)
				return;

			gridView.ClearSelection();
			gridView.Rows[rowIndex].Selected = select;
		}
	}
}
