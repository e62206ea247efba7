using System;
using Solrovan;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A level indicator of a group: the pin it meters and its latest values.
    /// </summary>
    public interface IIndicatorData : ICloneable
    {
        string Id { get; set; }
        string UserName { get; set; }
        MatrixPin Pin { get; set; }
        IMeterItem MeterItem { get; set; }
        IIndicatorSettings IndicatorSettings { get; set; }
        void UpdateValues(IMeterItem item);
        void SetPfl(bool active);
        void Load(IValueContainer cont);
        IValueContainer Save(IValueContainer cont);

        event UpdateResultEvent OnUpdateValuesEvent;
        event UpdatePflEvent OnUpdatePflEvent;
    }
}
