using App.Localization;
using AppStartup;

namespace OrdersManager.Forms
{
	partial class Basket
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle alternatingRowStyle = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Basket));
			this.basketDGV = new System.Windows.Forms.DataGridView();
			this.idColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bloz07Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.removeFromBasketMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsXLSXMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sendOrderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsCSVMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadAsCSVMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearBasketMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.picLoader = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.basketDGV)).BeginInit();
			this.menuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picLoader)).BeginInit();
			this.SuspendLayout();
			// 
			// basketDGV
			// 
			this.basketDGV.AllowUserToAddRows = false;
			this.basketDGV.AllowUserToDeleteRows = false;
			alternatingRowStyle.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.basketDGV.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
			this.basketDGV.BackgroundColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.basketDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.basketDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.idColumn,
			this.bloz07Column,
			this.nameColumn});
			this.basketDGV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.basketDGV.Location = new System.Drawing.Point(0, 24);
			this.basketDGV.Name = StringTable.StringAt71();
			this.basketDGV.Size = new System.Drawing.Size(758, 426);
			this.basketDGV.TabIndex = 0;
			this.basketDGV.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.BasketDGV_CellValueChanged);
			// 
			// idColumn
			// 
			this.idColumn.HeaderText = StringTable.StringAt37();
			this.idColumn.Name = StringTable.StringAt72();
			this.idColumn.ReadOnly = true;
			this.idColumn.Visible = false;
			// 
			// bloz07Column
			// 
			this.bloz07Column.HeaderText = StringTable.StringAt73();
			this.bloz07Column.MinimumWidth = 100;
			this.bloz07Column.Name = StringTable.StringAt74();
			// 
			// nameColumn
			// 
			this.nameColumn.HeaderText = StringTable.StringAt75();
			this.nameColumn.MinimumWidth = 250;
			this.nameColumn.Name = StringTable.StringAt76();
			this.nameColumn.Width = 250;
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.removeFromBasketMenuItem,
			this.fileMenuItem,
			this.clearBasketMenuItem});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = StringTable.StringAt77();
			this.menuStrip.Size = new System.Drawing.Size(758, 24);
			this.menuStrip.TabIndex = 1;
			this.menuStrip.Text = StringTable.StringAt78();
			// 
			// removeFromBasketMenuItem
			// 
			this.removeFromBasketMenuItem.Name = StringTable.StringAt79();
			this.removeFromBasketMenuItem.Size = new System.Drawing.Size(103, 20);
			this.removeFromBasketMenuItem.Text = StringTable.StringAt80();
			this.removeFromBasketMenuItem.Click += new System.EventHandler(this.removeFromBasket_Click);
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.saveAsXLSXMenuItem,
			this.sendOrderMenuItem,
			this.saveAsCSVMenuItem,
			this.loadAsCSVMenuItem});
			this.fileMenuItem.Name = StringTable.StringAt81();
			this.fileMenuItem.Size = new System.Drawing.Size(58, 20);
			this.fileMenuItem.Text = StringTable.StringAt82();
			// 
			// saveAsXLSXMenuItem
			// 
			this.saveAsXLSXMenuItem.Name = StringTable.StringAt83();
			this.saveAsXLSXMenuItem.Size = new System.Drawing.Size(154, 22);
			this.saveAsXLSXMenuItem.Text = StringTable.StringAt84();
			this.saveAsXLSXMenuItem.Click += new System.EventHandler(this.saveAsXLSX_Click);
			// 
			// sendOrderMenuItem
			// 
			this.sendOrderMenuItem.Name = StringTable.StringAt85();
			this.sendOrderMenuItem.Size = new System.Drawing.Size(154, 22);
			this.sendOrderMenuItem.Text = StringTable.StringAt86();
			this.sendOrderMenuItem.Click += new System.EventHandler(this.sendOrder_Click);
			// 
			// saveAsCSVMenuItem
			// 
			this.saveAsCSVMenuItem.Name = StringTable.StringAt87();
			this.saveAsCSVMenuItem.Size = new System.Drawing.Size(154, 22);
			this.saveAsCSVMenuItem.Text = StringTable.StringAt88();
			this.saveAsCSVMenuItem.Click += new System.EventHandler(this.saveAsCSV_Click);
			// 
			// loadAsCSVMenuItem
			// 
			this.loadAsCSVMenuItem.Name = StringTable.StringAt89();
			this.loadAsCSVMenuItem.Size = new System.Drawing.Size(154, 22);
			this.loadAsCSVMenuItem.Text = StringTable.StringAt90();
			this.loadAsCSVMenuItem.Click += new System.EventHandler(this.loadAsCSV_Click);
			// 
			// clearBasketMenuItem
			// 
			this.clearBasketMenuItem.Name = StringTable.StringAt91();
			this.clearBasketMenuItem.Size = new System.Drawing.Size(102, 20);
			this.clearBasketMenuItem.Text = StringTable.StringAt92();
			this.clearBasketMenuItem.Click += new System.EventHandler(this.clearBasket_Click);
			// 
			// picLoader
			// 
			this.picLoader.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.picLoader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.picLoader.Image = Resources.LoadingImage();
			this.picLoader.Location = new System.Drawing.Point(-564, 349);
			this.picLoader.Name = StringTable.StringAt93();
			this.picLoader.Size = new System.Drawing.Size(758, 450);
			this.picLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picLoader.TabIndex = 23;
			this.picLoader.TabStop = false;
			this.picLoader.Visible = false;
			// 
			// Basket
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(758, 450);
			this.Controls.Add(this.picLoader);
			this.Controls.Add(this.basketDGV);
			this.Controls.Add(this.menuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.StringAt16())));
			this.MainMenuStrip = this.menuStrip;
			this.Name = StringTable.StringAt94();
			this.Text = StringTable.StringAt95();
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Basket_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.basketDGV)).EndInit();
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picLoader)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.DataGridView basketDGV;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem removeFromBasketMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveAsXLSXMenuItem;
		private System.Windows.Forms.DataGridViewTextBoxColumn idColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn bloz07Column;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
		private System.Windows.Forms.ToolStripMenuItem sendOrderMenuItem;
		private System.Windows.Forms.PictureBox picLoader;
		private System.Windows.Forms.ToolStripMenuItem clearBasketMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveAsCSVMenuItem;
		private System.Windows.Forms.ToolStripMenuItem loadAsCSVMenuItem;
	}
}
