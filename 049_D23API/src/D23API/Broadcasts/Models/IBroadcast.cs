using D23API.Base;

namespace D23API.Broadcasts.Models
{
    /// <summary>
    /// Трансляция (передача, эфир)
    /// </summary>
    public interface IBroadcast : IBaseModel
    {
        /// <summary>Id сети в которой находится эта трансляция, если <c>null</c>, то трансляция находится в корневом узле </summary>
        int? NetworkId { get; }

        /// <summary>Наименование</summary>
        string Name { get; set; }

        /// <summary>Цвет</summary>
        int? Color { get; set; }
    }
}
