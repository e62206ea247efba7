/*
 * Holds an alert text with its creation time, stamped from the local clock as a string with tenths
 * of a second.
 */
using System;

namespace MediaPlanner.ObjectModel {
	public class AlertInfo {
		public string Time { get; private set; }
		public string Text { get; private set; }

		public AlertInfo(string alert_text) {
			Text = alert_text;
			Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.f");
		}
	}
}
