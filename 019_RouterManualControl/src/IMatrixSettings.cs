using Solrovan;
using Solrovan.Events;

namespace RouterManualControl
{
    /// <summary>
    /// Settings of one matrix: its name and event address.
    /// </summary>
    public interface IMatrixSettings
    {
        string Name { get; }
        EvtAddress EvtAddress { get; set; }
        ActiveMatrixType ActiveMatrixType { get; }
        string Address { get; }
        void LoadSettings(IValueContainer container);
        void SaveSettings(IValueContainer container);
    }
}
