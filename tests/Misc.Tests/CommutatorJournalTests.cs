using System;
using System.IO;
using System.Linq;
using Bribenor;
using Host;
using Solrovan.Events;
using Xunit;

namespace Misc.Tests
{
    /// <summary>
    /// The CSV journal of the commutator's output states (090's Bribenor): the difference of two
    /// states, written by the log writer's thread into a file of its folder.
    /// </summary>
    public class CommutatorJournalTests
    {
        private static CommutatorStateType State(string source, uint rtpn)
        {
            var evt = EventManager.CreateDigiEvent();
            var output = evt.CreateNode("OUT", "");
            output.SetValue("Name", "OUT1");
            output.SetValue("UserName", "Air");
            output.SetValue("SrcName", source);
            output.SetValue("SrcRtpn", rtpn.ToString());
            var state = new CommutatorStateType();
            state.FillFromEvent(evt);
            return state;
        }

        [Fact]
        public void SwitchedOutputIsWrittenUnderTheJournalsColumns()
        {
            var folder = Path.Combine(Path.GetTempPath(), "journal-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var writer = new CsvLogWriter(OutStateRecord.GetAvailableFields()) { Params = new CsvLogWriter.ParamsStruct(folder) { NamePrefix = "comm_" } };
                // The commutator's states come as the host's events.
                using (new PluginHost())
                foreach (var diff in State("IN1", 1).FindDifference(State("IN2", 2)).OutDiffs)
                    writer.WriteToLog(new OutStateRecord(diff, EvtTypeEnum.EvtSwitch));
                writer.StopRecord();

                var lines = File.ReadAllLines(Directory.GetFiles(folder, "comm_*.csv").Single());
                Assert.Equal(2, lines.Length);
                Assert.Equal("           DateTime,      Id,            Name, EvtType,   Reserve,  Abnormal,         SrcName,   SrcId, SrcRtpn", lines[0]);
                Assert.Equal(",    OUT1,             Air,    Вход, Программа,          ,             IN2,     IN2,       2", lines[1].Substring(lines[1].IndexOf(',')));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
