/*
 * Holds one matrix's name, type and event address, and stores only the address in a value
 * container under the key MatrixSettings\<Name>\Address. The name and type are fixed when the
 * object is constructed.
 */
using MatrixTypes;
using System;

namespace RouterManualControl
{
    public class MatrixSettings : IMatrixSettings
    {
        private string matrixName;
        private Solrovan.Events.EvtAddress matrixAddress;
        private ActiveMatrixType matrixType;

        /// <summary>
        /// This is the first key segment. With Name "MainMatrix", the key used by LoadSettings and
        /// SaveSettings is MatrixSettings\MainMatrix\Address.
        /// </summary>
        private string rootNodeName = "MatrixSettings";

        public MatrixSettings(string name, ActiveMatrixType type)
        {
            matrixName = name;
            matrixType = type;
        }

        public string Name
        {
            get { return matrixName; }
        }

        public Solrovan.Events.EvtAddress EvtAddress
        {
            get { return matrixAddress; }
            set { matrixAddress = value; }
        }

        public ActiveMatrixType ActiveMatrixType
        {
            get { return matrixType; }
        }

        /// <summary>
        /// Returns an empty string until an EvtAddress is assigned or loaded.
        /// </summary>
        public string Address
        {
            get
            {
                if (matrixAddress == null)
                    return string.Empty;

                return matrixAddress.Address;
            }
        }

        /// <summary>
        /// A null container leaves the current address untouched. Otherwise the address is replaced
        /// by a new EvtAddress built from the stored string.
        /// </summary>
        public void LoadSettings(Solrovan.IValueContainer container)
        {
            if (container == null)
                return;

            string address = Convert.ToString(container.GetValue(string.Format("{0}\\{1}\\Address",
                                                    rootNodeName, Name)));

            matrixAddress = new Solrovan.Events.EvtAddress(address);
        }

        public void SaveSettings(Solrovan.IValueContainer container)
        {
            if (container == null)
                return;

            container.SetValue(string.Format("{0}\\{1}\\Address", rootNodeName, Name), Address == null ? "" : Address);
        }
    }
}
