/*
 * Exception carrying a message about invalid report settings.
 */
using System;

namespace FZ77 {
    public class InvalidReportSettingsException : Exception {
        public InvalidReportSettingsException(string message) : base(message) {

        }
    }
}
