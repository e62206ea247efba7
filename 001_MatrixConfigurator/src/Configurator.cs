using System;
using Solrovan;
using MatrixConfigurator.View;
using MatrixConfigurator.ViewModel;
using MatrixTypes;

namespace MatrixConfigurator
{
    // ReSharper disable once UnusedMember.Global

    // ReSharper disable once ClassNeverInstantiated.Global
    public class Configurator
    {
        // ReSharper disable once InconsistentNaming
        private const string _matrixConfProp = "MatrixConfigurator";

        // ReSharper disable once UnusedMember.Global
        // ReSharper disable once MemberCanBePrivate.Global
        public static bool DoModalEdit(IValueContainer inputCont, IValueContainer outputCont, 
                                       IValueContainer confNode, MatrixTypes.MatrixTypes matrix_type)
        {
            // The configuration node is required because the configurator's settings subnode is
            // looked up or created under it.
            if (confNode == null)
                throw new ArgumentNullException();

            // find subnode for this configurator if presence
            IValueContainer confProp = confNode.FindNode(_matrixConfProp) 
                                   ?? confNode.CreateNode(_matrixConfProp, string.Empty);

            // The view is created first and handed to the view model, which owns showing it as a
            // modal dialog and returns its result.
            var view = new EditorView();
            var viewModel = new MatrixConfigViewModel(view, inputCont, outputCont, confProp, matrix_type);
            return viewModel.ShowDialog(null);   // no owner window: the host hands none in
        }
    }
}
