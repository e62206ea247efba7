namespace RouterManualControl.Layout
{
	partial class IndicatorGroup
	{
		/// <summary> 
		/// Обязательная переменная конструктора.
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

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndicatorGroup));
			this.IndicatorSplitContainer = new System.Windows.Forms.SplitContainer();
			((System.ComponentModel.ISupportInitialize)(this.IndicatorSplitContainer)).BeginInit();
			this.IndicatorSplitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// IndicatorSplitContainer
			// 
			this.IndicatorSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.IndicatorSplitContainer, "IndicatorSplitContainer");
			this.IndicatorSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.IndicatorSplitContainer.Name = "IndicatorSplitContainer";
			this.IndicatorSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OnSplitterMoved);
			this.IndicatorSplitContainer.Resize += new System.EventHandler(this.OnContainerResize);
			// 
			// IndicatorGroup
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.IndicatorSplitContainer);
			this.Name = "IndicatorGroup";
			((System.ComponentModel.ISupportInitialize)(this.IndicatorSplitContainer)).EndInit();
			this.IndicatorSplitContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
        private System.Windows.Forms.SplitContainer IndicatorSplitContainer;
	}
}
