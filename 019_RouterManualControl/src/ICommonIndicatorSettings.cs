using System;
using MatrixTypes;
using D3API.Common;

namespace RouterManualControl
{
    /// <summary>
    /// The matrix-wide indicator settings: meter view and meter calculation.
    /// </summary>
    public interface ICommonIndicatorSettings : ICustomItem, ICustomItemState, ICommonValueLocationPath, ICloneable
    {
        ISettingsObject IndicatorLayoutSettings { get; }
        ISettingsObject IndicatorMeterSettings { get; }
    }
}
