using App.Localization;
using OrdersManager.DatabaseConnection;
using OrdersManager.Tools;

namespace OrdersManager.Forms
{
    public partial class DisplayConnectionInfo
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.scrollableControl = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // scrollableControl
            // 
            this.scrollableControl.AutoScroll = true;
            this.scrollableControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollableControl.Location = new System.Drawing.Point(0, 0);
            this.scrollableControl.Name = StringTable.StringAt102();
            this.scrollableControl.Size = new System.Drawing.Size(800, 450);
            this.scrollableControl.TabIndex = 0;
            // 
            // DisplayConnectionInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.scrollableControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = StringTable.StringAt103();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringTable.StringAt104();
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DisplayConnectionInfo_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel scrollableControl;
    }
}
