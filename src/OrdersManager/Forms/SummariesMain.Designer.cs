namespace OrdersManager.Forms
{
	public class SummariesMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button SummariesInfo;

		public SummariesMain()
		{
			InitializeComponent();

			OrdersManager.Tools.ControlHelpers.FixDesign(this, 0);
		}

		private void SummariesInfo_Click(object sender, System.EventArgs eventArgs)
		{
			OrdersManager.Forms.HelperForms.ShowSummariesInfo summariesInfo = new HelperForms.ShowSummariesInfo(OrdersManager.Summaries.SummaryType.TOTAL);
			summariesInfo.Show();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{ components.Dispose(); }
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummariesMain));
			this.SummariesInfo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// SummariesInfo
			// 
			this.SummariesInfo.Location = new System.Drawing.Point(12, 12);
			this.SummariesInfo.Name = "SummariesInfo";
			this.SummariesInfo.Size = new System.Drawing.Size(191, 79);
			this.SummariesInfo.TabIndex = 1;
			this.SummariesInfo.Text = "Totaliai";
			this.SummariesInfo.UseVisualStyleBackColor = true;
			this.SummariesInfo.Click += new System.EventHandler(this.SummariesInfo_Click);
			// 
			// SummariesMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(823, 472);
			this.Controls.Add(this.SummariesInfo);
			this.Icon = (System.Drawing.Icon)resources.GetObject(App.Localization.StringTable.StringAt16());
			this.Name = "SummariesMain";
			this.Text = "Suvestinės";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
