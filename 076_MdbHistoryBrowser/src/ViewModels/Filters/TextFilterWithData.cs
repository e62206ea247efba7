/*
 * Extends the text filter with a command that opens a data window for the configured source name
 * and mark, then copies the item the user picks into StringValue.
 */
using Microsoft.Practices.Prism.Commands;
using MdbHistoryBrowser.Views;
using System;
using System.Runtime.Serialization;

namespace MdbHistoryBrowser.ViewModels.Filters
{
    [DataContract(Namespace = MdbHistoryBrowserViewModel.Namespace, Name = "TextFilterWithDataOf{0}")]
    public class TextFilterWithData<T> : TextFilterBase<T>
    {
        [DataMember]
        string _sysPropName;

        DelegateCommand _openDataWindowCommand;

        public TextFilterWithData(string propName, string sysPropName, bool canDelete = true, Enum mark = null) : base(propName, canDelete, mark) 
        {
            // The source name is stored before the check and must be non-empty; a null or empty
            // name throws ArgumentNullException.
            if (string.IsNullOrEmpty(_sysPropName = sysPropName)) throw new ArgumentNullException();
        }

        public DelegateCommand OpenDataWindowCommand
        {
            get 
            {
                if (_openDataWindowCommand == null) 
                {
                    _openDataWindowCommand = new DelegateCommand(() =>
                    {
                        var vm = new DataWindowViewModel(new DataWindow(), _sysPropName, Mark);
                        // A cancelled dialog leaves StringValue unchanged. A confirmed one
                        // replaces it, which changes the filter's QueryExpression.
                        if (!vm.ShowDialog(MainWindowViewModel.MainWindowView)) return;
                        StringValue = vm.SelectedItem;
                        
                    });
                    
                }
	            return _openDataWindowCommand;
            }
        }

	
    }

    
}
