/*
 * Shows a modal dialog that collects a date range, a set of checked weekdays, a set of database
 * connections and a filtered, checkable list of stock groups. The constructor fills the days and
 * connections from AppSettings and fills the shop combo. Load then fetches the stock groups from
 * Main.DB asynchronously. The shop combo and the search box both rebuild the visible list. Typing
 * arms a one-shot 300 ms timer whose pool-thread callback marshals the rebuild back to the UI
 * thread. OK saves the days and connections, copies both calendar picks into From and To, and sets
 * DialogResult.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;
using AppSettings = OrdersManager.Tools.AppSettings;
using DatabaseConnectionInfo = OrdersManager.DatabaseConnection.DatabaseConnectionInfo;
using StringTable = App.Localization.StringTable;
using OrdersManager.DatabaseConnection;
using OrdersManager.ProductManagement;
using OrdersManager.Tools;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
namespace OrdersManager.Forms.HelperForms
{
    public class DatePicker : Form
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        /// <summary>
        /// Replaced whole by the load. Its items' Enabled flags are changed in place by the
        /// ItemCheck handler, so after the dialog closes they hold the user's choices, including
        /// for groups hidden by the filter.
        /// </summary>
        public List<StockGroup> StockGroups = new List<StockGroup>();
        /// <summary>
        /// One-shot debounce timer for the search box.
        /// </summary>
        private System.Threading.Timer runner {get;set;}
        private CancellationTokenSource tokenSource {get;set;}
        private System.ComponentModel.IContainer components {get;set;}
        private MonthCalendar monthCalendar_from;
        private Label label1;
        private Label label2;
        private MonthCalendar monthCalendar_to;
        private Button button_ok;
        private CheckedListBox checkedListBox_days;
        private Label label3;
        private CheckedListBox checkedListBox_StockGroups;
        private TextBox textBox_search;
        private ComboBox comboBox_shop;
        private Label label4;
        private PictureBox pictureBox_loading;
        private Label label5;
        private Button button_StockGroup_selectAll;
        private Button button_StockGroup_deselectAll;
        private Label label6;
        private CheckBox checkBox_expandStockGroups;
        private CheckedListBox checkedListBox_connections;
        public DatePicker()
        {
            InitializeComponent();

            // Due time and period are both Infinite, so the timer stays idle until TextChanged
            // arms it.
            runner = new System.Threading.Timer(RefreshPageWithDelay, null, Timeout.Infinite, Timeout.Infinite);

            // Overrides the designer position of the loading picture.
            pictureBox_loading.Location = new Point(299,12);


            tokenSource = new CancellationTokenSource();

            // The From calendar starts 30 days back; the To calendar keeps its default selection.
            monthCalendar_from.SelectionStart = DateTime.Now.AddDays(-30);

            ControlHelpers.FixDesign(this, 0);

            label6.Font = new Font(label6.Font.FontFamily, 12f);
            label6.ForeColor = Color.Green;

            // CheckedDays holds indices into the seven-item day list, so an index outside 0..6
            // makes SetItemChecked throw.
            foreach (int i in AppSettings.CheckedDays)
            {
                checkedListBox_days.SetItemChecked(i, true);
            }
            foreach (string connectionName in DatabaseConnectionInfo.Names)
            {
                // Each connection starts checked only if its name is in the saved
                // SelectedConnections.
                checkedListBox_connections.Items.Add(connectionName, AppSettings.SelectedConnections.Contains(connectionName));
            }
            checkedListBox_StockGroups.DisplayMember = nameof(StockGroup.DisplayMember);

            RefreshPage();

            button_ok.BringToFront();
            button_ok.BackColor = Color.LightGreen;

            // The stock-group controls stay hidden until the expand checkbox reveals them.
            label4.Visible = false;
            label5.Visible = false;
            comboBox_shop.Visible = false;
            textBox_search.Visible = false;
            checkedListBox_StockGroups.Visible = false;
            button_StockGroup_selectAll.Visible = false;
            button_StockGroup_deselectAll.Visible = false;

        }

        /// <summary>
        /// Rebuilds the shop combo as every connection name plus the automatic entry last. MainShop
        /// is preselected unless it equals the automatic DB value. A selection change fires
        /// SelectedIndexChanged, which rebuilds the stock-group list from the current StockGroups.
        /// </summary>
        private void RefreshPage()
        {
            comboBox_shop.Items.Clear();
            foreach (string name in DatabaseConnectionInfo.Names)
            {
                comboBox_shop.Items.Add(name);
            }
            comboBox_shop.Items.Add(Localization.AutomaticLocal.Text);
            if(AppSettings.MainShop != Localization.AutomaticLocal.DB)
            {
                comboBox_shop.SelectedItem = AppSettings.MainShop;
            }

        }

        /// <summary>
        /// Checked days are stored by index and connections by display text. Both are written to
        /// the settings file before From and To are set. Assigning DialogResult closes the modal
        /// dialog, which runs FormClosing.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            List<int> checkedDays = new List<int>();
            for(int i = 0; i < checkedListBox_days.Items.Count; i++)
            {
                if(checkedListBox_days.GetItemChecked(i))
                {
                    checkedDays.Add(i);
                }
            }
            AppSettings.CheckedDays = checkedDays.ToArray();

            List<string> selectedConnections = new List<string>();
            for(int i = 0; i < checkedListBox_connections.Items.Count; i++)
            {
                if(checkedListBox_connections.GetItemChecked(i))
                {
                    selectedConnections.Add(checkedListBox_connections.Items[i].ToString());
                }
            }
            AppSettings.SelectedConnections = selectedConnections.ToList();
            AppSettings.SaveToFile();

            // MaxSelectionCount is 1 on both calendars, so SelectionStart is the single picked
            // day.
            From = monthCalendar_from.SelectionStart;
            To = monthCalendar_to.SelectionStart;
            DialogResult = DialogResult.OK;
        }
        private async void DatePicker_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs on Load; the second try inside catch is a single retry, and a second
                // failure is told, leaving the dialog without stock groups.
                StockGroups = await Main.DB.GetStockGroups(tokenSource.Token);
            }
            catch(Exception)
            {
                try
                {
                    StockGroups = await Main.DB.GetStockGroups(tokenSource.Token);
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            // Runs after success or after both attempts fail. In the failure case StockGroups
            // still holds its earlier list, so the list may come out empty, but the loading
            // picture is hidden either way.
            RefreshStockGroupsControl();
            pictureBox_loading.Visible = false;
        }
        /// <summary>
        /// Can be reached from the timer's pool thread. In that case it re-enters itself on the UI
        /// thread through Invoke and returns. Each call clears the list and re-adds the matching
        /// groups.
        /// </summary>
        private void RefreshStockGroupsControl()
        {
            if(checkedListBox_StockGroups.InvokeRequired)
            {
                checkedListBox_StockGroups.Invoke(new Action(RefreshStockGroupsControl));
                return;
            }
            checkedListBox_StockGroups.Items.Clear();
            string shop = comboBox_shop.SelectedItem?.ToString();
            foreach(StockGroup sg in StockGroups)
            {
                // A null or empty shop, or the automatic entry, shows every shop. Otherwise
                // ShopOrigin must equal the selected name, so with shop "A" a group from "B" is
                // skipped.
                if(string.IsNullOrEmpty(shop) || shop == Localization.AutomaticLocal.Text || sg.ShopOrigin == shop)
                {
                    if(sg.Name.Contains(textBox_search.Text, true))
                    {
                        // The check state comes from sg.Enabled, so choices survive each rebuild.
                        checkedListBox_StockGroups.Items.Add(sg, sg.Enabled);
                    }
                }
            }
        }

        private void DatePicker_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels the stock-group load when the dialog closes before it finishes, and the
            // search refresh that typing has set off; typing again sets it off again.
            tokenSource.Cancel();
            runner.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void TextBox_search_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke pushes the due time back to 300 ms. Typing "abc" quickly gives one
            // rebuild, 300 ms after the "c".
            runner.Change(300, Timeout.Infinite);
        }

        private void ComboBox_shop_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshStockGroupsControl();
        }

        private void RefreshPageWithDelay(object state)
        {
            RefreshStockGroupsControl();
        }

        /// <summary>
        /// ItemCheck fires before the state changes, so the new state is read from e.NewValue
        /// rather than from the list.
        /// </summary>
        private void checkedListBox_StockGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            StockGroup sg = (StockGroup) checkedListBox_StockGroups.Items[e.Index];
            sg.Enabled = e.NewValue == CheckState.Checked;
        }

        /// <summary>
        /// Affects only the items shown under the current filter. Each change goes through
        /// ItemCheck and so sets Enabled.
        /// </summary>
        private void button_StockGroup_selectAll_Click(object sender, EventArgs e)
        {
            for(int i = 0; i < checkedListBox_StockGroups.Items.Count; i++)
            {
                checkedListBox_StockGroups.SetItemChecked(i, true);
            }
        }

        private void button_StockGroup_deselectAll_Click(object sender, EventArgs e)
        {
            for(int i = 0; i < checkedListBox_StockGroups.Items.Count; i++)
            {
                checkedListBox_StockGroups.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// Slides the OK button in 10 px steps from its x to the form width minus 160, moving it
        /// down along a line toward the select-all row, then reveals the stock-group controls and
        /// hides the checkbox.
        /// </summary>
        private async void checkBox_expandStockGroups_CheckedChanged(object sender, EventArgs e)
        {
            int width = this.Size.Width - 160;
            int top = button_StockGroup_selectAll.Location.Y;

            // The slope in pixels of y per pixel of x.
            double delta = (double)(top - button_ok.Location.Y) / (width - button_ok.Location.X);

            double gap = 0;
            const int step = 10;

            for(int x = button_ok.Location.X; x <= width; x+= step)
            {
                int delta_Y = (int)Math.Floor(delta * step);
                // gap carries the dropped fractions forward. With a slope of 1.42, each step moves
                // 14 px and gap gains 0.2, so about every fifth step moves 15 px.
                gap += delta * step - delta_Y;
                if(gap > 1)
                {
                    delta_Y++;
                    gap--;
                }
                // Vertical movement stops once the button is below the select-all row.
                if(button_ok.Location.Y > button_StockGroup_selectAll.Location.Y)
                {
                    delta_Y = 0;
                }
                button_ok.Location = new Point(x, button_ok.Location.Y + delta_Y);
                await Task.Delay(1);
            }
            // Snaps to the exact end point, whatever rounding left behind.
            button_ok.Location = new Point(width, top);
            // The bottom-right anchor keeps the button in the corner when the form is resized.
            button_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            checkBox_expandStockGroups.Visible = false;
            label4.Visible = true;
            label5.Visible = true;
            comboBox_shop.Visible = true;
            textBox_search.Visible = true;
            checkedListBox_StockGroups.Visible = true;
            button_StockGroup_selectAll.Visible = true;
            button_StockGroup_deselectAll.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The timer and token source are not in components, so they are disposed here.
            if (disposing)
            {
                runner.Dispose();
                tokenSource.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DatePicker));
            monthCalendar_from = new MonthCalendar();
            label1 = new Label();
            label2 = new Label();
            monthCalendar_to = new MonthCalendar();
            button_ok = new Button();
            checkedListBox_days = new CheckedListBox();
            label3 = new Label();
            checkedListBox_StockGroups = new CheckedListBox();
            textBox_search = new TextBox();
            comboBox_shop = new ComboBox();
            label4 = new Label();
            pictureBox_loading = new PictureBox();
            label5 = new Label();
            button_StockGroup_selectAll = new Button();
            button_StockGroup_deselectAll = new Button();
            label6 = new Label();
            checkBox_expandStockGroups = new CheckBox();
            checkedListBox_connections = new CheckedListBox();
            ((ISupportInitialize)pictureBox_loading).BeginInit();
            SuspendLayout();

            monthCalendar_from.Location = new Point(18, 39);
            monthCalendar_from.MaxSelectionCount = 1;
            monthCalendar_from.Name = StringTable.StringAt291();
            monthCalendar_from.TabIndex = 1;

            label1.AutoSize = true;
            label1.Location = new Point(15, 9);
            label1.Name = StringTable.StringAt7();
            label1.Size = new Size(24, 13);
            label1.TabIndex = 2;
            label1.Text = StringTable.StringAt292();

            label2.AutoSize = true;
            label2.Location = new Point(15, 212);
            label2.Name = StringTable.StringAt98();
            label2.Size = new Size(24, 13);
            label2.TabIndex = 4;
            label2.Text = StringTable.StringAt293();

            monthCalendar_to.Location = new Point(18, 241);
            monthCalendar_to.MaxSelectionCount = 1;
            monthCalendar_to.Name = StringTable.StringAt294();
            monthCalendar_to.TabIndex = 3;

            button_ok.Location = new Point(335, 39);
            button_ok.Name = StringTable.StringAt295();
            button_ok.Size = new Size(125, 70);
            button_ok.TabIndex = 5;
            button_ok.Text = StringTable.StringAt296();
            button_ok.UseVisualStyleBackColor = true;
            button_ok.Click += new EventHandler(ButtonOK_Click);

            checkedListBox_days.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            checkedListBox_days.CheckOnClick = true;
            checkedListBox_days.FormattingEnabled = true;
            checkedListBox_days.Items.AddRange(new object[]
            {
                StringTable.StringAt297(),
                StringTable.StringAt298(),
                StringTable.StringAt299(),
                StringTable.StringAt300(),
                StringTable.StringAt301(),
                StringTable.StringAt302(),
                StringTable.StringAt303()
            });
            checkedListBox_days.Location = new Point(18, 451);
            checkedListBox_days.Name = StringTable.StringAt304();
            checkedListBox_days.Size = new Size(127, 169);
            checkedListBox_days.TabIndex = 6;

            label3.AutoSize = true;
            label3.Location = new Point(15, 419);
            label3.Name = StringTable.StringAt137();
            label3.Size = new Size(93, 13);
            label3.TabIndex = 7;
            label3.Text = StringTable.StringAt305();

            checkedListBox_StockGroups.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            checkedListBox_StockGroups.CheckOnClick = true;
            checkedListBox_StockGroups.FormattingEnabled = true;
            checkedListBox_StockGroups.Location = new Point(371, 118);
            checkedListBox_StockGroups.Name = StringTable.StringAt306();
            checkedListBox_StockGroups.Size = new Size(455, 424);
            checkedListBox_StockGroups.TabIndex = 9;
            checkedListBox_StockGroups.ItemCheck += new ItemCheckEventHandler(checkedListBox_StockGroups_ItemCheck);

            textBox_search.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox_search.Location = new Point(546, 76);
            textBox_search.Name = StringTable.StringAt307();
            textBox_search.Size = new Size(280, 20);
            textBox_search.TabIndex = 11;
            textBox_search.TextChanged += new EventHandler(TextBox_search_TextChanged);

            comboBox_shop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBox_shop.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_shop.FormattingEnabled = true;
            comboBox_shop.Location = new Point(546, 34);
            comboBox_shop.Name = StringTable.StringAt308();
            comboBox_shop.Size = new Size(280, 21);
            comboBox_shop.TabIndex = 12;
            comboBox_shop.SelectedIndexChanged += new EventHandler(ComboBox_shop_SelectedIndexChanged);

            label4.Location = new Point(332, 70);
            label4.Name = StringTable.StringAt141();
            label4.Size = new Size(208, 35);
            label4.TabIndex = 13;
            label4.Text = StringTable.StringAt309();
            label4.TextAlign = ContentAlignment.MiddleRight;

            pictureBox_loading.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pictureBox_loading.BackgroundImageLayout = ImageLayout.Center;
            pictureBox_loading.Image = global::AppStartup.Resources.LoadingImage();
            pictureBox_loading.Location = new Point(-358, 550);
            pictureBox_loading.Name = StringTable.StringAt93();
            pictureBox_loading.Size = new Size(533, 544);
            pictureBox_loading.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox_loading.TabIndex = 22;
            pictureBox_loading.TabStop = false;

            label5.Location = new Point(332, 28);
            label5.Name = StringTable.StringAt146();
            label5.Size = new Size(208, 35);
            label5.TabIndex = 23;
            label5.Text = StringTable.StringAt310();
            label5.TextAlign = ContentAlignment.MiddleRight;

            button_StockGroup_selectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button_StockGroup_selectAll.Location = new Point(371, 550);
            button_StockGroup_selectAll.Name = StringTable.StringAt311();
            button_StockGroup_selectAll.Size = new Size(125, 70);
            button_StockGroup_selectAll.TabIndex = 24;
            button_StockGroup_selectAll.Text = StringTable.StringAt312();
            button_StockGroup_selectAll.UseVisualStyleBackColor = true;
            button_StockGroup_selectAll.Click += new EventHandler(button_StockGroup_selectAll_Click);

            button_StockGroup_deselectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button_StockGroup_deselectAll.Location = new Point(500, 550);
            button_StockGroup_deselectAll.Name = StringTable.StringAt313();
            button_StockGroup_deselectAll.Size = new Size(125, 70);
            button_StockGroup_deselectAll.TabIndex = 25;
            button_StockGroup_deselectAll.Text = StringTable.StringAt314();
            button_StockGroup_deselectAll.UseVisualStyleBackColor = true;
            button_StockGroup_deselectAll.Click += new EventHandler(button_StockGroup_deselectAll_Click);

            label6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label6.ForeColor = SystemColors.Info;
            label6.Location = new Point(310, 4);
            label6.Name = StringTable.StringAt315();
            label6.Size = new Size(522, 24);
            label6.TabIndex = 26;
            label6.Text = StringTable.StringAt316();
            label6.TextAlign = ContentAlignment.MiddleRight;

            checkBox_expandStockGroups.AutoSize = true;
            checkBox_expandStockGroups.Location = new Point(371, 118);
            checkBox_expandStockGroups.Name = StringTable.StringAt317();
            checkBox_expandStockGroups.Size = new Size(171, 17);
            checkBox_expandStockGroups.TabIndex = 6;
            checkBox_expandStockGroups.Text = StringTable.StringAt318();
            checkBox_expandStockGroups.UseVisualStyleBackColor = true;
            checkBox_expandStockGroups.CheckedChanged += new EventHandler(checkBox_expandStockGroups_CheckedChanged);

            checkedListBox_connections.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            checkedListBox_connections.CheckOnClick = true;
            checkedListBox_connections.FormattingEnabled = true;
            checkedListBox_connections.Location = new Point(160, 451);
            checkedListBox_connections.Name = StringTable.StringAt319();
            checkedListBox_connections.Size = new Size(205, 169);
            checkedListBox_connections.TabIndex = 27;

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(844, 632);
            Controls.Add(checkedListBox_connections);
            Controls.Add(button_ok);
            Controls.Add(checkBox_expandStockGroups);
            Controls.Add(label6);
            Controls.Add(pictureBox_loading);
            Controls.Add(label4);
            Controls.Add(comboBox_shop);
            Controls.Add(textBox_search);
            Controls.Add(checkedListBox_StockGroups);
            Controls.Add(label3);
            Controls.Add(checkedListBox_days);
            Controls.Add(label2);
            Controls.Add(monthCalendar_to);
            Controls.Add(label1);
            Controls.Add(monthCalendar_from);
            Controls.Add(label5);
            Controls.Add(button_StockGroup_deselectAll);
            Controls.Add(button_StockGroup_selectAll);
            Icon = (Icon)resources.GetObject(StringTable.StringAt16());
            Name = StringTable.StringAt320();
            StartPosition = FormStartPosition.CenterParent;
            Text = StringTable.StringAt321();
            FormClosing += new FormClosingEventHandler(DatePicker_FormClosing);
            Load += new EventHandler(DatePicker_Load);
            ((ISupportInitialize)pictureBox_loading).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
