/*
 * Lists how a button may start, either after the previous item, at once, or on a beat grid of a
 * chosen division.
 */
using NetHelpers;
using NJM.Properties;
using System;

namespace NJM.Model {

    /// <summary>
    /// Every value is explicit from 0 to 10, so the members marked Obsolete (3, 4 and 6) can stay
    /// without shifting the rest, and any use of them raises a compiler warning.
    /// </summary>
    public enum StartTypeEnum{
        [EnumDisplayName("ButtonStartTypeByPrev", typeof(Resources))]
        ByPrev = 0,
        [EnumDisplayName("ButtonStartTypeImmediatelly", typeof(Resources))]
        Immediatelly = 1,
        /// <summary>
        /// Some display keys differ from member names: FirstBeat shows Full, AnyBeat Quarter,
        /// AnyBeatOrHalfBeat Eighth and Half Half.
        /// </summary>
        [EnumDisplayName("AllowedBeatsEnum_Full", typeof(Resources))]
        FirstBeat = 2,
        [EnumDisplayName("ButtonStartTypeFirstHalfBeat", typeof(Resources)), Obsolete]
        FirstHalfBeat = 3,
        [EnumDisplayName("ButtonStartTypeFirstBeatOrHalfBeat", typeof(Resources)), Obsolete]
        FirstBeatOrHalfBeat = 4,
        [EnumDisplayName("AllowedBeatsEnum_Quarter", typeof(Resources))]
        AnyBeat = 5,
        [EnumDisplayName("ButtonStartTypeAnyHalfBeat", typeof(Resources)), Obsolete]
        AnyHalfBeat = 6,
        [EnumDisplayName("AllowedBeatsEnum_Eighth", typeof(Resources))]
        AnyBeatOrHalfBeat = 7,
        [EnumDisplayName("AllowedBeatsEnum_Half", typeof(Resources))]
        Half = 8,
        [EnumDisplayName("AllowedBeatsEnum_Sixteenth", typeof(Resources))]
        Sixteenth = 9,
        [EnumDisplayName("AllowedBeatsEnum_ThirtySecond", typeof(Resources))]
        ThirtySecond = 10
    }

}
