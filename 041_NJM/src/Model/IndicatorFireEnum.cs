/*
 * Lists the points at which an indicator can fire, each with a localized display name from the
 * resources.
 */
using NetHelpers;
using NJM.Properties;

namespace NJM.Model
{
    /// <summary>
    /// Values are implicit, 0 for Start through 7 for StartNext, so reordering or inserting members
    /// changes their numbers.
    /// </summary>
    public enum IndicatorFireEnum
    {
        [EnumDisplayName("IndicatorFireEnum_Start", typeof(Resources))] Start,
        [EnumDisplayName("IndicatorFireEnum_End", typeof(Resources))] End,
        [EnumDisplayName("IndicatorFireEnum_Outro", typeof(Resources))] Outro,
        [EnumDisplayName("IndicatorFireEnum_Intro1", typeof(Resources))] Intro1,
        [EnumDisplayName("IndicatorFireEnum_Intro2", typeof(Resources))] Intro2,
        [EnumDisplayName("IndicatorFireEnum_Intro3", typeof(Resources))] Intro3,
        [EnumDisplayName("IndicatorFireEnum_StartThis", typeof(Resources))] StartThis,
        [EnumDisplayName("IndicatorFireEnum_StartNext", typeof(Resources))] StartNext,
    }
}
