using System;
using Solrovan;

namespace RouterManualControl
{
    /// <summary>
    /// A button of a group and the action it runs.
    /// </summary>
    public interface IButtonData : ICloneable
    {
        string Id { get; set; }
        string UserName { get; set; }
        ITaskAction Action { get; set; }
        IButtonSettings ButtonSettings { get; set; }
        void Load(IValueContainer cont);
        IValueContainer Save(IValueContainer cont);
        void SendCommutationEvent(bool stateEquals);

        event CommutationEvent OnCommutationEvent;
    }
}
