namespace Solrovan.ServicePlugins.NotifySender
{
   partial class NotifySender_Plugin
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.mainNsControl1 = new Solrovan.ServicePlugins.NotifySender.Controls.MainNsControl();
         this.SuspendLayout();
         // 
         // mainNsControl1
         // 
         this.mainNsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.mainNsControl1.Location = new System.Drawing.Point(0, 0);
         this.mainNsControl1.Name = "mainNsControl1";
         this.mainNsControl1.Size = new System.Drawing.Size(606, 336);
         this.mainNsControl1.TabIndex = 0;
         // 
         // NotifySender_Plugin
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.mainNsControl1);
         this.Name = "NotifySender_Plugin";
         this.Size = new System.Drawing.Size(606, 336);
         this.ResumeLayout(false);

      }

      #endregion

      private Solrovan.ServicePlugins.NotifySender.Controls.MainNsControl mainNsControl1;
   }
}
