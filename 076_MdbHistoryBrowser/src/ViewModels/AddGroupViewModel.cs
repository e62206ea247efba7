/*
 * Backs the add-group dialog, where the user picks how a group joins its children.
 * CombinerFilterItems maps each CombinerFilterEnum value to its description for a picker. Choosing
 * SelectedFilter swaps the Description and HelpUri shown beside it. The field defaults match the
 * And case, so they are correct before any choice is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Solrovan.Helpers;
using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Practices.Prism.Extender.ViewModel;

using MdbHistoryBrowser.Properties;
using MdbHistoryBrowser.ViewModels.Filters;

namespace MdbHistoryBrowser.ViewModels
{
   class AddGroupViewModel: DialogValidatableViewModel
   {
      private Dictionary<CombinerFilterEnum, string> _combinerFilterItems;

      private CombinerFilterEnum _selectedFilter = CombinerFilterEnum.And;
      private string             _description    = Resources.AllTrue;
      private string             _helpUri        = Resources.AndHelpUri;

      public AddGroupViewModel(IDialogWindow view)
         : base(view)
      {
      }

      #region Свойства

      public Dictionary<CombinerFilterEnum, string> CombinerFilterItems
      {
         get
         {
            // Built once, on the first read, from every value of the enum: each value is the key
            // and its GetDescription text is the label.
            return _combinerFilterItems ??
                   (_combinerFilterItems = Enum.GetValues(typeof(CombinerFilterEnum))
                                               .Cast<CombinerFilterEnum>()
                                               .ToDictionary(o => o, o => o.GetDescription()));
         }
      }

      public CombinerFilterEnum SelectedFilter
      {
         get { return _selectedFilter; }
         set
         {
            if (_selectedFilter == value)
               return;

            _selectedFilter = value;

            // And shows AllTrue and Or shows AnyTrue; any other value clears HelpUri but leaves
            // the previous Description in place.
            switch (_selectedFilter)
            {
               case CombinerFilterEnum.And:
                  HelpUri = Resources.AndHelpUri;
                  Description = Resources.AllTrue;
                  break;
               case CombinerFilterEnum.Or:
                  HelpUri = Resources.OrHelpUri;
                  Description = Resources.AnyTrue;
                  break;
               default:
                  HelpUri = string.Empty;
                  break;
            }
         }
      }

      public string Description
      {
         get { return _description; }
         // Goes through SetProperty so the view is told when the text changes; SelectedFilter uses
         // these setters rather than the fields for the same reason.
         set { SetProperty(ref _description, value, () => Description); }
      }

      public string HelpUri
      {
         get { return _helpUri; }
         set { SetProperty(ref _helpUri, value, () => HelpUri); }
      }

      #endregion
   }
}
