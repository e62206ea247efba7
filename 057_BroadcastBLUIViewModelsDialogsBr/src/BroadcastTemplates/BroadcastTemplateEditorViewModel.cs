using BroadcastBL.Model.Models.Positions;
using WpfUtils.Windows.BaseViewModels.Dialogs;

namespace BroadcastBL.UI.ViewModels.Dialogs.BroadcastTemplates
{
    /// <summary>
    /// Edits a template position in place; the caller keeps a copy to restore on cancel.
    /// </summary>
    public class BroadcastTemplateEditorViewModel : BaseEditorDialogViewModel
    {
        public BroadcastTemplateEditorViewModel(BroadcastTemplatePosition template)
        {
            Template = template;
            WindowTitle = template.Broadcast?.Name;
        }

        public override string WindowTitle { get; set; }

        public BroadcastTemplatePosition Template { get; }

        protected override void ModelToViewModel()
        {
        }

        protected override bool CheckViewModel()
        {
            return true;
        }

        protected override bool ViewModelToModel()
        {
            return true;
        }
    }
}
