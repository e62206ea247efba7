using System;
using System.Collections.Generic;
using Solrovan;

namespace RouterManualControl
{
    /// <summary>
    /// A group of indicators and buttons in a meters layout.
    /// </summary>
    public interface IGroup : ICloneable
    {
        string Id { get; set; }
        string UserName { get; set; }
        List<IIndicatorData> Indicators { get; set; }
        List<IButtonData> Buttons { get; set; }
        IIndicatorGroupSettings IndicatorSettings { get; set; }
        IButtonGroupSettings ButtonSettings { get; set; }
        void Load(IValueContainer cont);
        IValueContainer Save(IValueContainer cont);
    }
}
