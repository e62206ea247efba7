namespace RouterManualControl.MatrixLayout
{
    partial class LayoutFilter
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutFilter));
            this.SaveButton = new System.Windows.Forms.Button();
            this.CanceButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.FilterNameTextBox = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.InputListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.OutputListView = new System.Windows.Forms.ListView();
            this.OutputPinName = new System.Windows.Forms.ColumnHeader();
            this.helpLabel = new System.Windows.Forms.Label();
            this.helpLabel2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SaveButton
            // 
            resources.ApplyResources(this.SaveButton, "SaveButton");
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // CanceButton
            // 
            resources.ApplyResources(this.CanceButton, "CanceButton");
            this.CanceButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CanceButton.Name = "CanceButton";
            this.CanceButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // FilterNameTextBox
            // 
            resources.ApplyResources(this.FilterNameTextBox, "FilterNameTextBox");
            this.FilterNameTextBox.Name = "FilterNameTextBox";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.InputListView);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // InputListView
            // 
            this.InputListView.AllowDrop = true;
            resources.ApplyResources(this.InputListView, "InputListView");
            this.InputListView.CheckBoxes = true;
            this.InputListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.InputListView.FullRowSelect = true;
            this.InputListView.GridLines = true;
            this.InputListView.MultiSelect = false;
            this.InputListView.Name = "InputListView";
            this.InputListView.UseCompatibleStateImageBehavior = false;
            this.InputListView.View = System.Windows.Forms.View.Details;
            this.InputListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnListDragDrop);
            this.InputListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnListDragEnter);
            this.InputListView.DragOver += new System.Windows.Forms.DragEventHandler(this.OnListDragOver);
            this.InputListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnListMouseMove);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.OutputListView);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // OutputListView
            // 
            this.OutputListView.AllowDrop = true;
            resources.ApplyResources(this.OutputListView, "OutputListView");
            this.OutputListView.CheckBoxes = true;
            this.OutputListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.OutputPinName});
            this.OutputListView.FullRowSelect = true;
            this.OutputListView.GridLines = true;
            this.OutputListView.MultiSelect = false;
            this.OutputListView.Name = "OutputListView";
            this.OutputListView.UseCompatibleStateImageBehavior = false;
            this.OutputListView.View = System.Windows.Forms.View.Details;
            this.OutputListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnListDragDrop);
            this.OutputListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnListDragEnter);
            this.OutputListView.DragOver += new System.Windows.Forms.DragEventHandler(this.OnListDragOver);
            this.OutputListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnListMouseMove);
            // 
            // OutputPinName
            // 
            resources.ApplyResources(this.OutputPinName, "OutputPinName");
            // 
            // helpLabel
            // 
            resources.ApplyResources(this.helpLabel, "helpLabel");
            this.helpLabel.Name = "helpLabel";
            // 
            // helpLabel2
            // 
            resources.ApplyResources(this.helpLabel2, "helpLabel2");
            this.helpLabel2.Name = "helpLabel2";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.helpLabel2);
            this.Controls.Add(this.helpLabel);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.FilterNameTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CanceButton);
            this.Controls.Add(this.SaveButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayoutFilter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button CanceButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox FilterNameTextBox;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListView OutputListView;
        private System.Windows.Forms.ColumnHeader OutputPinName;
        private System.Windows.Forms.ListView InputListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label helpLabel;
        private System.Windows.Forms.Label helpLabel2;
    }
}
