namespace ScheduleHandler
{
  partial class BlockHandlersSelector
  {
    private System.ComponentModel.IContainer components;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlockHandlersSelector));
      this.ApplyBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.HandlersComboBox = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      // 
      // ApplyBtn
      // 
      resources.ApplyResources(this.ApplyBtn, "ApplyBtn");
      this.ApplyBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.ApplyBtn.Name = "ApplyBtn";
      this.ApplyBtn.UseVisualStyleBackColor = true;
      // 
      // CancelBtn
      // 
      resources.ApplyResources(this.CancelBtn, "CancelBtn");
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // HandlersComboBox
      // 
      resources.ApplyResources(this.HandlersComboBox, "HandlersComboBox");
      this.HandlersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.HandlersComboBox.FormattingEnabled = true;
      this.HandlersComboBox.Name = "HandlersComboBox";
      // 
      // BlockHandlersSelector
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.HandlersComboBox);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.CancelBtn);
      this.Controls.Add(this.ApplyBtn);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "BlockHandlersSelector";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Button ApplyBtn;
    private System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox HandlersComboBox;
  }
}
