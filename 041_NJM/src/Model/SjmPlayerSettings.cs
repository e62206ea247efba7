/*
 * Serializable bundle of player options: fader position, fade and balance numbers, and flags for
 * button behavior and for which icons to show. All members are plain auto-properties, so no change
 * is announced.
 */
using System.Runtime.Serialization;

namespace NJM.Model
{
    [DataContract(Namespace = ConstName.DataContractNamespace)]
    public class SjmPlayerSettings
    {
        [DataMember] public SjmFaderPos FaderPos { get; set; }
        /// <summary>
        /// Nothing sets defaults, so on a new instance the numeric and boolean members are 0 and
        /// false, and members absent from stored data keep those values.
        /// </summary>
        [DataMember] public int FadeOutMs { get; set; }
        [DataMember] public int FadeOutNextMs { get; set; }
        [DataMember] public int BalanceDbSec { get; set; }
        [DataMember] public bool RestartBtn { get; set; }
        [DataMember] public bool StopOnSecondClick { get; set; }
        [DataMember] public bool StartNextAutoBtn { get; set; }
        [DataMember] public bool SendRemoteCommndsOffAir { get; set; }
        [DataMember] public bool ShowIconFader { get; set; }
        [DataMember] public bool ShowIconTs { get; set; }
        [DataMember] public bool ShowIconLoop { get; set; }
        [DataMember] public bool ShowIconDrop { get; set; }
        [DataMember] public bool ShowIconOver { get; set; }
        [DataMember] public bool ShowIconNoaudio { get; set; }
        [DataMember] public bool ShowIconHavePrev { get; set; }
        [DataMember] public bool ShowIconHaveNext { get; set; }
    }
}
