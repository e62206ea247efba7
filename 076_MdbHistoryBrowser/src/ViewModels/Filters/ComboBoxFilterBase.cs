/*
 * Shared base for combo-box filters: each one starts with Equal selected and offers Not as its
 * only optional menu item. The menu tree is rebuilt after deserialization, and toggling Not sets
 * the Not flag that subclasses apply to their query.
 */
using Solrovan.Practices.Prism.Extender;
using MdbHistoryBrowser.ViewModels.Filters;
using System;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    [DataContract(Namespace = Constants.Namespace, Name = "ComboBoxFilterBaseOf{0}")]
    public abstract class ComboBoxFilterBase<T> : FilterBase<ComboBoxFilterEnum?, T>
    {
        protected ComboBoxFilterBase(string propName, bool canDelete = true, Enum mark = null)
            : base(ComboBoxFilterEnum.Equal, propName, new ComboBoxFilterEnum?[] { ComboBoxFilterEnum.Not } , canDelete, mark)
        {
           
        }


        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Rebuilds the menu tree from the restored SelectedItem, using the same Not option the
            // constructor passes.
            _rootNode = GetRootNode(SelectedItem, new ComboBoxFilterEnum?[] { ComboBoxFilterEnum.Not }, new ComboBoxFilterEnum?[] { ComboBoxFilterEnum.Not });
        }


        protected override void OptionalHandler(MenuItemSelf<ComboBoxFilterEnum?> param)
        {
            // A null item, or one without a parameter, is ignored.
            if (null == param || false == param.Parameter.HasValue)
                return;
            switch (param.Parameter.Value)
            {
                case ComboBoxFilterEnum.Not:
                        Not = param.IsChecked; 
                        break;
                default:
                    // Any optional item other than Not throws.
                    throw new ArgumentException();
            }
        }
    }
}
