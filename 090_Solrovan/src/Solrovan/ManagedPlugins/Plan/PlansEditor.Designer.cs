namespace Solrovan.ManagedPlugins.Plan
{
	partial class PlansEditor
	{
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "PlansEditor";
			this.Error += new Solrovan.PlanGrid.MessageHandler(this.PlansEditor_Error);
			this.ResumeLayout(false);
		}
	}
}
