using System;
using MatrixTypes;
using Solrovan;
using D3API.Common.ValueContainer;

namespace RouterManualControl
{
    /// <summary>
    /// One routing of a preset: the input the output gets, and how (connect or break). Stored as a
    /// "commutation" node with the pin ids and the action's number.
    /// </summary>
    public class Commutation : ICloneable
    {
        private MatrixPin inputPin = new MatrixPin();
        private MatrixPin outputPin = new MatrixPin();
        private MixAction action = MixAction.Connect;

        public MatrixPin InputPin
        {
            get { return inputPin; }
            set { inputPin = value; }
        }

        public MatrixPin OutputPin
        {
            get { return outputPin; }
            set { outputPin = value; }
        }

        public MixAction Action
        {
            get { return action; }
            set { action = value; }
        }

        /// <summary>
        /// The routing as an action a button or the matrix control can run.
        /// </summary>
        public ICommutationAction GetAsCommutationAction()
        {
            return new CommutationAction(this);
        }

        public void Load(IValueContainer container)
        {
            inputPin.Id = VCLoader.Load(container, "InputPinId", "");
            outputPin.Id = VCLoader.Load(container, "OutputPinId", "");
            action = (MixAction)VCLoader.Load(container, "Action", (int)MixAction.Connect);
        }

        public void Save(IValueContainer container)
        {
            IValueContainer node = container.CreateNode("commutation", "");
            node.SetValue("InputPinId", inputPin == null ? "" : inputPin.Id);
            node.SetValue("OutputPinId", outputPin == null ? "" : outputPin.Id);
            node.SetValue("Action", (int)action);
        }

        public object Clone()
        {
            Commutation commutation = new Commutation();
            commutation.InputPin = inputPin == null ? null : (MatrixPin)inputPin.Clone();
            commutation.OutputPin = outputPin == null ? null : (MatrixPin)outputPin.Clone();
            commutation.Action = action;
            return commutation;
        }
    }
}
