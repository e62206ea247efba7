/*
 * Carries a player's serializable state under the IPlayer contract: its layout list, current
 * layout and page, playing buttons, slider position and device settings. All of these are plain
 * auto-properties, with KnownType entries for their concrete classes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace NJM
{
    using NJM.Model;

    [DataContract(Namespace = "solrovan.ru/factorylib", Name = "IPlayer")]
    [KnownType(typeof(CommonJmLayout))]
    [KnownType(typeof(LayoutInfo))]
    [KnownType(typeof(NamedUnique))]
    [KnownType(typeof(CommonJmPlayingState))]
    public partial class CommonNjmPlayer : NamedUnique, IPlayer
    {
        [DataMember]
        public IEnumerable<ILayoutInfo> Data { get; set; }

        [DataMember]
        public ILayout CurrentLayout { get; set; }

        [DataMember]
        public string CurrentPageId { get; set; }

        [DataMember]
        public IPlayingState PlayingButtons { get; set; }

        [DataMember]
        public float SliderPosition { get; set; }

        [DataMember]
        public bool NeedToRefresh { get; set; }

        [DataMember]
        public Boolean IsPFL { get; set; }

        [DataMember]
        public IEnumerable<AirDeviceInfo> AirDevices { get; set; }

        [DataMember]
        public String PFLDevice { get; set; }

        /// <summary>
        /// This method does nothing, and the mode argument is ignored.
        /// </summary>
        public void SetNjmEditorMode(bool mode)
        {
        }

        /// <summary>
        /// StateDescription has no DataMember, so it is not serialized.
        /// </summary>
        public string StateDescription { get; set; }

        /// <summary>
        /// None of the auto-properties shown here raises this event when set.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
