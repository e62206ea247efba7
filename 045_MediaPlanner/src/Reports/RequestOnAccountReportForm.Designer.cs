namespace MediaPlanner.Reports
{
    partial class RequestOnAccountReportForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            // TODO(045): the controls that the form's own members need
            this.components = new System.ComponentModel.Container();
            this.Text = "RequestOnAccountReportForm";
        }

        #endregion
    }
}
