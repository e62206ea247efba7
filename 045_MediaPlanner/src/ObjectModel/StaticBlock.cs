using System;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Статический блок заказчика
    /// </summary>
    [Serializable]
    public class StaticBlock
    {
        /// <summary>
        /// Пустой конструктор
        /// </summary>
        public StaticBlock() { }
        /// <summary>
        /// Инициализирует экземпляр класса с параметрами сети
        /// </summary>
        /// <param name="network">Сеть</param>
        public StaticBlock(Network network)
        {
            // Reads Id and Name from the network, so a null network throws here.
            networkId = network.Id;
            networkName = network.Name;
            // A new block starts with no offset.
            staticValue = 0;
        }
        private int networkId;
        private int staticValue;
        /// <summary>
        /// The network name is not serialized, so after deserialization it is null until set again.
        /// </summary>
        [NonSerialized]
        private string networkName;
        /// <summary>
        /// Id снети
        /// </summary>
        public int NetworkId
        {
            get { return networkId; }
            set { networkId = value; }
        }
        /// <summary>
        /// Размер сдвига в секундах
        /// </summary>
        public int StaticOffsetValue
        {
            get { return staticValue; }
            set { staticValue = value; }
        }
        /// <summary>
        /// Название сети.
        /// </summary>
        public string NetworkName
        {
            get { return networkName; }
            set { networkName = value; }
        }
    }
}
