/*
 * Kinds of camera command, grouped by setting. Most come as a Control and Query pair. No value is
 * explicit, so inserting a member renumbers every member after it.
 */
namespace VisualRadioPlugin.Drivers.Panasonic
{
    public enum PanasonicCommandTypes
    {
        /// <summary>
        /// The model and software version entries are queries only, with no control to pair with.
        /// </summary>
        ModelNumberQuery,
        SoftwareVersionQuery,

        PowerOnStandbyControl,
        PowerOnStandbyQuery,

        PanTiltPositionControl,
        PanTiltPositionQuery,

        /// <summary>
        /// These speed controls have no matching query, unlike the position entries.
        /// </summary>
        PanSpeedControl,
        TiltSpeedControl,
        PanAndTiltSpeedsControl,

        PanTiltWithSpeedControl,

        ZoomPositionControl,
        ZoomPositionQuery,

        ZoomSpeedControl,

        FocusPositionControl,
        FocusPositionQuery,

        FocusSpeedControl,

        AutoFocusOnOffControl,
        AutoFocusOnOffQuery,

        SceneFileControl,
        SceneFileQuery,

        IrisPositionControl,
        IrisPositionQuery,
        AutoIrisOnOffControl,
        AutoIrisOnOffQuery,

        ShutterPositionControl,
        ShutterPositionQuery,

        GainPositionControl,
        GainPositionQuery,

        AwbModeControl,
        AwbModeQuery,
        ColorTemperatureB1Control,
        ColorTemperatureB1Query
    }
}
