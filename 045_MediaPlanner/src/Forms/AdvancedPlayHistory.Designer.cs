using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace MediaPlanner.Forms {
	partial class AdvancedPlayHistory {
		///<summary>
		///Переменная конструктора.
		///</summary>
		private IContainer components = null;

		///<summary>
		///Освободить все используемые ресурсы.
		///</summary>
		///<param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedPlayHistory));
			this.ApplyButton = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.playHistoryGridView = new System.Windows.Forms.DataGridView();
			this.releasedHistoryLabel = new System.Windows.Forms.Label();
			this.filterButton = new System.Windows.Forms.Button();
			this.MediaplanName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SpotName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PlannedPlayDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PlannedPlayCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RealPlayCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.playHistoryGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// ApplyButton
			// 
			resources.ApplyResources(this.ApplyButton, "ApplyButton");
			this.ApplyButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.UseVisualStyleBackColor = true;
			// 
			// CancelBtn
			// 
			resources.ApplyResources(this.CancelBtn, "CancelBtn");
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.UseVisualStyleBackColor = true;
			// 
			// playHistoryGridView
			// 
			resources.ApplyResources(this.playHistoryGridView, "playHistoryGridView");
			this.playHistoryGridView.AllowUserToAddRows = false;
			this.playHistoryGridView.AllowUserToDeleteRows = false;
			this.playHistoryGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.playHistoryGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.playHistoryGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.playHistoryGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MediaplanName,
            this.SpotName,
            this.PlannedPlayDateTime,
            this.PlannedPlayCount,
            this.RealPlayCount});
			this.playHistoryGridView.MultiSelect = false;
			this.playHistoryGridView.Name = "playHistoryGridView";
			this.playHistoryGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.playHistoryGridView.VirtualMode = true;
			this.playHistoryGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
			// 
			// releasedHistoryLabel
			// 
			resources.ApplyResources(this.releasedHistoryLabel, "releasedHistoryLabel");
			this.releasedHistoryLabel.Name = "releasedHistoryLabel";
			// 
			// filterButton
			// 
			resources.ApplyResources(this.filterButton, "filterButton");
			this.filterButton.Name = "filterButton";
			this.filterButton.UseVisualStyleBackColor = true;
			this.filterButton.Click += new System.EventHandler(this.filterButton_Click);
			// 
			// MediaplanName
			// 
			resources.ApplyResources(this.MediaplanName, "MediaplanName");
			this.MediaplanName.Name = "MediaplanName";
			this.MediaplanName.ReadOnly = true;
			// 
			// SpotName
			// 
			resources.ApplyResources(this.SpotName, "SpotName");
			this.SpotName.Name = "SpotName";
			this.SpotName.ReadOnly = true;
			// 
			// PlannedPlayDateTime
			// 
			resources.ApplyResources(this.PlannedPlayDateTime, "PlannedPlayDateTime");
			this.PlannedPlayDateTime.Name = "PlannedPlayDateTime";
			this.PlannedPlayDateTime.ReadOnly = true;
			// 
			// PlannedPlayCount
			// 
			resources.ApplyResources(this.PlannedPlayCount, "PlannedPlayCount");
			this.PlannedPlayCount.Name = "PlannedPlayCount";
			this.PlannedPlayCount.ReadOnly = true;
			// 
			// RealPlayCount
			// 
			resources.ApplyResources(this.RealPlayCount, "RealPlayCount");
			this.RealPlayCount.Name = "RealPlayCount";
			this.RealPlayCount.ReadOnly = true;
			// 
			// AdvancedPlayHistory
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.filterButton);
			this.Controls.Add(this.playHistoryGridView);
			this.Controls.Add(this.releasedHistoryLabel);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.ApplyButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdvancedPlayHistory";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.playHistoryGridView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private Button ApplyButton;
		private Button CancelBtn;
		private DataGridView playHistoryGridView;
		private Label releasedHistoryLabel;
		private Button filterButton;
		private DataGridViewTextBoxColumn MediaplanName;
		private DataGridViewTextBoxColumn SpotName;
		private DataGridViewTextBoxColumn PlannedPlayDateTime;
		private DataGridViewTextBoxColumn PlannedPlayCount;
		private DataGridViewTextBoxColumn RealPlayCount;
	}
}
