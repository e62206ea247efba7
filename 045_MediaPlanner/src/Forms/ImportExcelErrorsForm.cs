using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Lists the cells of an Excel import that could not be read; Import goes on with the rest,
    /// and is offered only when something can be imported.
    /// </summary>
    public partial class ImportExcelErrorsForm : Form
    {
        public ImportExcelErrorsForm(List<MediaPlanner.ImportExcel.ErrorInfo> errors, bool canImport)
        {
            InitializeComponent();
            errorsGrid.DataSource = errors;
            okButton.Enabled = canImport;
        }
    }
}
