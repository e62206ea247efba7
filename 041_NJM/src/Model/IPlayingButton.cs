/*
 * Describes one playing button by id, position, duration and state, with change notification and
 * DataMember marks.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace NJM.Model
{
    public interface IPlayingButton: INotifyPropertyChanged
    {
        [DataMember] string ButtonId { get; set; }
        [DataMember] float PlayPosition { get; set; }
        [DataMember] float PlayDuration { get; set; }
        [DataMember] ButtonStates State { get; set; }
    }
}
