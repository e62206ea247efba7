/*
 * LogerStream wraps a logger_Streams record for editing in a grid that reads the localized
 * display-name attributes. Browsable(false) hides the raw record, SchId and Id from that grid.
 * Most properties read and write straight through to LoggerStreams, so it must be set first.
 * Schedule and SchId are held only on this object.
 */
using System.Collections.Generic;
using System.ComponentModel;
using LoudnessComponent;
using NetHelpers.Localized;

namespace LoudnessComponent.Models
{
    public class LogerStream
    {
        [LocalizedDisplayName("ControlEnable", typeof(LoudnessComponent.Properties.Resources))]
        public bool ControlEnable { get { return LoggerStreams.ControlEnable.GetValueOrDefault() != 0; } set { LoggerStreams.ControlEnable = value ? 1 : 0; } }
        [Browsable(false)]
        public logger_Streams LoggerStreams {get; set;}
        [Browsable(false)]
        public int SchId {get;set;}
        [Browsable(false)]
        [LocalizedDisplayName("Id", typeof(LoudnessComponent.Properties.Resources))]
        public int Id { get { return LoggerStreams.Id; } }
        [LocalizedDisplayName("StreamName", typeof(LoudnessComponent.Properties.Resources))]
        public string Name { get { return LoggerStreams.Name; } set { LoggerStreams.Name = value; } }
        [LocalizedDisplayName("Schedule", typeof(LoudnessComponent.Properties.Resources))]
        public string Schedule { get; set; }
        [LocalizedDisplayName("LogPath", typeof(LoudnessComponent.Properties.Resources))]
        public string PathToLog { get { return LoggerStreams.LogPath; } set { LoggerStreams.LogPath = value; } }
        [LocalizedDisplayName("LevelCorrection", typeof(LoudnessComponent.Properties.Resources))]
        public double LevelCorrection { get { return LoggerStreams.LevelCorrection.GetValueOrDefault(0); } set { LoggerStreams.LevelCorrection = value; } }
        [LocalizedDisplayName("SignalDelay", typeof(LoudnessComponent.Properties.Resources))]
        public int SignalDelay { get { return LoggerStreams.SignalDelay.GetValueOrDefault(0); } set { LoggerStreams.SignalDelay = value; } }

    }
}
