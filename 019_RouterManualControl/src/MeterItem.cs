using System;
using MatrixTypes;
using Solrovan;
using D3API.Common.ValueContainer;

namespace RouterManualControl
{
    /// <summary>
    /// Meter values of one pin: a node of the matrix's "MTR" event with the pin's Id and the left
    /// and right levels ("l", "r", dBFS). OwnerId names the window that subscribed it. Setting Pin
    /// binds the item to that pin's id.
    /// </summary>
    public class MeterItem : IMeterItem
    {
        private string id = string.Empty;
        private string userName = string.Empty;
        private string ownerId = string.Empty;
        private MatrixPin pin;
        private float left;
        private float right;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public MatrixPin Pin
        {
            get { return pin; }
            set
            {
                pin = value;
                if (pin != null)
                    id = pin.Id;
            }
        }

        public string OwnerId
        {
            get { return ownerId; }
            set { ownerId = value; }
        }

        public float Left
        {
            get { return left; }
            set { left = value; }
        }

        public float Right
        {
            get { return right; }
            set { right = value; }
        }

        public void Load(IValueContainer container)
        {
            id = VCLoader.Load(container, "Id", "");
            left = (float)VCLoader.Load(container, "l", 0.0);
            right = (float)VCLoader.Load(container, "r", 0.0);
        }

        public object Clone()
        {
            MeterItem item = (MeterItem)MemberwiseClone();
            if (pin != null)
                item.pin = (MatrixPin)pin.Clone();
            return item;
        }
    }
}
