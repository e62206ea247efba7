using System;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A manager of items the matrix keeps that can be loaded and saved one by one (schedule items).
    /// </summary>
    public interface IClippedManager : ICustomItemEntity, IReplyEvent
    {
        ICustomItem Find(string id);
        bool Exists(Predicate<ICustomItem> predicate);
        void LoadItems();
        void TrySaveItem(ICustomItem item);

        event CustomItemEvent OnTryLoadItems;
        event UpdateCustomEvent OnTrySaveItem;
    }
}
