using App.Localization;
using OrdersManager.DatabaseConnection;
using OrdersManager.Summaries;
using OrdersManager.Tools;
using OrdersManager.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace OrdersManager.Forms.HelperForms
{
    /// <summary>
    /// Form that shows one tab per database connection, with the first period's totals on the left
    /// grid and an optional second period on the right grid. The first period is chosen in the
    /// constructor. The second is chosen through the button that covers the right panel.
    /// </summary>
    public class ShowSummariesInfo : Form
    {
        /// <summary>
        /// Settlement DB data
        /// </summary>
        private ConcurrentDictionary<string, TotalSummaryReport> settelmentDB;

        /// <summary>
        /// Backup DB data
        /// </summary>
        private ConcurrentDictionary<string, TotalSummaryReport> backupDB;

        /// <summary>
        /// User selected Sales/Sales-NFZ dates
        /// </summary>
        private DatePicker dateAndDays;

        /// <summary>
        /// User selected Refunds dates
        /// </summary>
        private DatePicker dateAndDaysR;

        /// <summary>
        /// Sales/Sales-NFZ user selected days
        /// </summary>
        private int[] checkedDays;

        /// <summary>
        /// Refunds user selected days
        /// </summary>
        private int[] checkedDaysR;

        /// <summary>
        /// Summary type
        /// </summary>
        private SummaryType summaryType;

        /// <summary>
        /// Selected Sales connections
        /// </summary>
        private List<string> selectedConnections = new List<string>();

        /// <summary>
        /// Selected Refund connections
        /// </summary>
        private List<string> selectedConnectionsR = new List<string>();

        /// <summary>
        /// Constructor of the form
        /// </summary>
        /// <param name="summaryType">Summary type</param>
        public ShowSummariesInfo(SummaryType summaryType)
        {
            //Set the summary type
            this.summaryType = summaryType;

            //Initialize user interface
            InitializeComponent();

            //Display date and days picker (user selected Sales/Sales-NFZ dates and days)
            dateAndDays = new DatePicker();
            if (dateAndDays.ShowDialog(this) != DialogResult.OK)
            {
                // A form can't be closed from its constructor, so when the picker is cancelled the
                // close is deferred to the Load event. The form then closes as soon as it is
                // shown.
                this.Load += ShowSummariesInfo_Load;
                return;
            }
            // Copied into arrays so that when the picker is run again for the second period,
            // reading the same settings, the first period's selection is left as it was.
            checkedDays = AppSettings.CheckedDays.ToArray();
            selectedConnections = AppSettings.SelectedConnections.ToList();

            //Return if no connection selected
            if (selectedConnections.Count == 0)
                return;

            //Set titlebar to selected start and end dates
            this.CenterToParent();
            // The title carries only the first period's range, even after a second period is
            // loaded.
            this.Text = SummariesHelper.SummaryName[summaryType] + " " + dateAndDays.From.ToString(Consts.DateFormat) + " - " + dateAndDays.To.ToString(Consts.DateFormat);

            //Display database information for each selected connection
            RetrieveAndDisplayData(false);

            //Fix DPI issues
            this.FixDesign(0);
        }

        /// <summary>
        /// Create and display database information for each selected connection
        /// </summary>
        /// <param name="refund">Display Sales/Sales-NFZ (false) or Refunds (true)</param>
        private async void RetrieveAndDisplayData(bool refund = false)
        {
            //Clean up display UI (tab pages)
            // Focus leaves the pages first: Mono moves it out of a removed page through the tab
            // control, which then reads a selected page that is already gone.
            tbcDBConnections.Focus();
            var oldPages = tbcDBConnections.TabPages.Cast<TabPage>().ToList();
            tbcDBConnections.TabPages.Clear();
            oldPages.ForEach(page => page.Dispose());

            //Take one chart color for each possible connection
            var colors = ConstantValues.ChartColors().Take(DatabaseConnectionInfo.Names.Count).ToArray();

            //Display progress info to user
            var dbProgress = new DisplayConnectionInfo(this.Width - 20, this.Height - 100, "Dohvaćam transakcije iz baza...");
            // The progress window is shown before the await so it stays visible while the query
            // runs. It is positioned 10 px right of and 100 px below the form's corner.
            dbProgress.Show();
            dbProgress.Location = new Point(this.Location.X + 10, this.Location.Y + 100);
            dbProgress.TopMost = true;

            //Retrieve database information
            try
            {
                // Only one dictionary is refreshed per call. The other keeps its earlier result,
                // so after the tabs are cleared above, both periods are redrawn side by side.
                if (refund)
                    backupDB = await Main.SummariesDB.GetTotalSales(dateAndDaysR, dbProgress, selectedConnectionsR, checkedDaysR);
                else
                    settelmentDB = await Main.SummariesDB.GetTotalSales(dateAndDays, dbProgress, selectedConnections, checkedDays);
            }
            catch (Exception ex)
            {
                // On failure, the loop below still runs with whatever the dictionaries held before
                // this call; with no first period yet, it shows no tab.
                MessageBox.Show("Ne mogu dobiti top-nove: " + ex.Message);
                settelmentDB = settelmentDB ?? new ConcurrentDictionary<string, TotalSummaryReport>();
            }

            //Display retrieved information to user (for each wanted database connection)
            foreach (var connectionName in DatabaseConnectionInfo.Names)
            {
                //If selected connection name does not exists in any of two dictionaries then skip it
                if (backupDB == null)
                {
                    // With no second period loaded, a tab exists only for connections present in
                    // the first-period results.
                    if (!settelmentDB.ContainsKey(connectionName))
                        continue;
                }
                else
                {
                    // With a second period loaded, a connection gets a tab if either period has
                    // results for it.
                    if (!settelmentDB.ContainsKey(connectionName) && !backupDB.ContainsKey(connectionName))
                        continue;
                }

                //Settlement view
                DataGridView dataGridSettelment = null;
                // Both grids are always created. The right grid stays empty and columnless until a
                // second period returns data for this connection.
                DataGridView dataGridBackup = null;

                //Create new tab page for selected connection and display base UI
                this.CreateNewTabPage(ref dataGridSettelment, ref dataGridBackup, connectionName);

                //Determine which data will be set to UI related dictionary
                if (settelmentDB != null && settelmentDB.ContainsKey(connectionName))
                {
                    // Columns are added only when there is data, so a tab whose connection is
                    // missing from one period shows an empty grid on that side.
                    var nbm = settelmentDB[connectionName];

                    //Add required columns to dataGridview
                    AddDGVColumns(dataGridSettelment);

                    //Show values to grid
                    AddNBMInfoToDGV(dataGridSettelment, nbm);
                }
                if (backupDB != null && backupDB.ContainsKey(connectionName))
                {
                    var nbm = backupDB[connectionName];

                    //Add required columns to dataGridview
                    AddDGVColumns(dataGridBackup);

                    //Show values to grid
                    AddNBMInfoToDGV(dataGridBackup, nbm);
                }
            }

            // Second pass that colours the tabs. `tabIndex` counts only the pages actually
            // created, while `i` picks the colour by the connection's position in Names, so a
            // connection keeps its colour whether or not others are skipped. For example, with
            // Names A, B, C and B skipped, page 0 gets colors[0] and page 1 gets colors[2]. The
            // skip tests here must match the first loop exactly, or colours land on the wrong
            // pages or the index runs past the page count.
            int tabIndex = 0;
            for (int i = 0; i < DatabaseConnectionInfo.Names.Count; i++)
            {
                var connectionName = DatabaseConnectionInfo.Names[i];

                //Determine which data will be set to UI related dictionary
                if (backupDB == null)
                {
                    if (!settelmentDB.ContainsKey(connectionName))
                        continue;
                }
                else
                {
                    if (!settelmentDB.ContainsKey(connectionName) && !backupDB.ContainsKey(connectionName))
                        continue;
                }

                //Set background color for created tab page
                tbcDBConnections.TabPages[tabIndex].BackColor = colors[i];
                // Advanced only for connections that received a page.
                ++tabIndex;
            }

            //Close 'progress screen'
            dbProgress.TopMost = false;
            // Closed only after both passes, so the progress window covers the whole redraw.
            dbProgress.Close();
        }

        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Show report values in datagridview
        /// </summary>
        /// <param name="dataGrid">Datagridview to work on</param>
        /// <param name="nbm">Report values</param>
        private void AddNBMInfoToDGV(DataGridView dataGrid, TotalSummaryReport nbm)
        {
            //Number format for amounts
            var numberFormat = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            // The invariant culture's NumberFormat is read-only, so a clone is needed before the
            // separators can be changed.
            numberFormat.CurrencyDecimalSeparator = StringTable.StringAt369();
            numberFormat.NumberDecimalSeparator = StringTable.StringAt369();
            numberFormat.PercentDecimalSeparator = StringTable.StringAt369();
            numberFormat.NumberGroupSeparator = StringTable.StringAt370();

            // One amount format and one margin format are shared by every row, so all columns line
            // up the same way.
            var amountFormat = StringTable.StringAt372();
            var marginFormat = StringTable.StringAt375();

            //Buying, selling and profit amounts
            dataGrid.Rows.Add(StringTable.StringAt371(), nbm.NetBuying.ToString(amountFormat, numberFormat), nbm.VATBuying.ToString(amountFormat, numberFormat), nbm.GrossBuying.ToString(amountFormat, numberFormat));
            dataGrid.Rows.Add(StringTable.StringAt349(), nbm.NetSelling.ToString(amountFormat, numberFormat), nbm.VATSelling.ToString(amountFormat, numberFormat), nbm.GrossSelling.ToString(amountFormat, numberFormat));
            dataGrid.Rows.Add(StringTable.StringAt373(), nbm.NetProfit.ToString(amountFormat, numberFormat), nbm.VATProfit.ToString(amountFormat, numberFormat), nbm.GrossProfit.ToString(amountFormat, numberFormat));

            //Margins
            dataGrid.Rows.Add(StringTable.StringAt374(), nbm.NetMarginFromBuying.ToString(marginFormat), nbm.VATMarginFromBuying.ToString(marginFormat), nbm.GrossMarginFromBuying.ToString(marginFormat));
            // The margin rows, like the one above, pass no format provider, so they use the
            // current culture's separators rather than the custom ones used for amounts.
            dataGrid.Rows.Add(StringTable.GetText376(), nbm.NetMarginFromSelling.ToString(marginFormat), nbm.VATMarginFromSelling.ToString(marginFormat), nbm.GrossMarginFromSelling.ToString(marginFormat));

            //Separator row
            int separatorRow = dataGrid.Rows.Add();
            // Empty row shaded to split the amount and margin rows from the refunds row.
            dataGrid.Rows[separatorRow].DefaultCellStyle.BackColor = SystemColors.ControlLight;

            //Refunds
            dataGrid.Rows.Add(StringTable.GetText377(), StringTable.StringAt37(), StringTable.StringAt37(), nbm.NFZRefunds.ToString(amountFormat, numberFormat));
        }

        /// <summary>
        /// Add columns to datagridview
        /// </summary>
        /// <param name="dataGrid">Datagridview to work on</param>
        private void AddDGVColumns(DataGridView dataGrid)
        {
            // Five columns are created, but rows fill only the first four. The last column has
            // Fill sizing and takes the leftover width.
            dataGrid.AllowUserToAddRows = false;
            DataGridViewColumn column;
            column = new DataGridViewColumn(new DataGridViewTextBoxCell())
            {
                Name = Consts.Item,
                HeaderText = Consts.ItemReport,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
                DefaultCellStyle = new DataGridViewCellStyle { BackColor = SystemColors.ControlLight }
            };
            // The first column holds row labels and is shaded like the separator row.
            dataGrid.Columns.Add(column);
            column = new DataGridViewColumn(new DataGridViewTextBoxCell())
            {
                Name = Consts.Net,
                HeaderText = Consts.NetReport,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
            };
            dataGrid.Columns.Add(column);
            column = new DataGridViewColumn(new DataGridViewTextBoxCell())
            {
                Name = Consts.Vat,
                HeaderText = Consts.VatReport,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
            };
            dataGrid.Columns.Add(column);
            column = new DataGridViewColumn(new DataGridViewTextBoxCell())
            {
                Name = Consts.Gross,
                HeaderText = Consts.GrossReport,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
            };
            dataGrid.Columns.Add(column);
            column = new DataGridViewColumn(new DataGridViewTextBoxCell())
            {
                Name = Consts.Percentage,
                HeaderText = Consts.PercentageReport,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill
            };
            dataGrid.Columns.Add(column);

            // Called after the columns exist, so the display settings apply to all of them.
            ControlHelpers.SetDGVDisplay(dataGrid, AppSettings.WarehouseFontSize);

            dataGrid.AllowUserToDeleteRows = false;
            dataGrid.AllowUserToAddRows = false;
            // The grid is display-only. Rows are added in code, never by the user.
            dataGrid.ReadOnly = true;
            dataGrid.BackgroundColor = Color.White;
        }

        /// <summary>
        /// Add information to user interface (create new tab page)
        /// </summary>
        /// <param name="dgSettelment">Settlement datagridview</param>
        /// <param name="dgBackup">Backup datagridview</param>
        /// <param name="connectionName">Database connection name with values</param>
        private void CreateNewTabPage(ref DataGridView dgSettelment, ref DataGridView dgBackup, string connectionName)
        {
            //Create the new tab page
            TabPage tabPageDBConnnection = new TabPage
            {
                Location = new Point(4, 25),
                Name = connectionName,
                Padding = new Padding(3),
                Size = new Size(802, 422),
                TabIndex = 0,
                Text = connectionName,
                UseVisualStyleBackColor = true,
                Dock = DockStyle.Fill,
            };
            // The page is added to the tab control first, so its index matches the order in which
            // pages are created. The colouring pass relies on that order.
            tbcDBConnections.TabPages.Add(tabPageDBConnnection);

            //Create a spliter to create two tables (SCHEMA.SALES & SCHEMA.SALES_BCK)
            var sctDBValues = new SplitContainer
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Location = new Point(0, 0),
                Name = Consts.SctDBValues,
                Size = new Size(802, 422),
            };
            // With a width of 802, the splitter starts at 401. It is then docked to fill the page
            // and fixed, so both halves keep an equal share.
            sctDBValues.SplitterDistance = sctDBValues.Width / 2;
            sctDBValues.TabIndex = 2;
            sctDBValues.Dock = DockStyle.Fill;
            sctDBValues.IsSplitterFixed = true;
            sctDBValues.BorderStyle = BorderStyle.Fixed3D;

            //Add a datagridview to settlement document
            dgSettelment = new DataGridView
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
                Location = new Point(6, 50),
                Name = Consts.DgvSettlement,
                Size = new Size(sctDBValues.Panel1.Width - 12, (int)(sctDBValues.Panel1.Height / 1.5)),
                TabIndex = 0,
            };

            //Add a datagridview to backup document
            dgBackup = new DataGridView
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
                Location = new Point(6, 50),
                Name = Consts.DgvBackup,
                Size = new Size(sctDBValues.Panel2.Width - 12, (int)(sctDBValues.Panel2.Height / 1.5)),
                TabIndex = 10,
            };

            //Add new button to goto-right-and-goback
            Button chkGoToRightAndBack = new Button
            {
                Name = Consts.ChkMoveRight,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                TabIndex = 1,
                Text = Consts.GoRightLeft,
                UseVisualStyleBackColor = true,
                Location = new Point(0, 0),
                Size = new Size(sctDBValues.Panel1.Width, sctDBValues.Panel1.Height),
            };

            //Add datagridviews and new button to splitter panels
            sctDBValues.Panel1.Controls.Add(dgSettelment);
            // Until a second period is loaded, the right panel holds both the grid and the button.
            sctDBValues.Panel2.Controls.Add(dgBackup);
            // The button is sized to Panel1 and sits over the whole right half, hiding the empty
            // grid until it is used.
            sctDBValues.Panel2.Controls.Add(chkGoToRightAndBack);
            // Kept above the grid so the click reaches the button and not the grid.
            chkGoToRightAndBack.BringToFront();

            //Add spliter to tabcontrol
            tabPageDBConnnection.Controls.Add(sctDBValues);

            //Handle events
            chkGoToRightAndBack.Click += ChkGoToRightAndBack_Click;

            //Fix any possible DPI issues for [SplitContainer.Panel1 and SplitContainer.Panel2]
            tabPageDBConnnection.FixDesign(0);
            // Run after the grids and button are added, so the DPI adjustment includes them.
            sctDBValues.Panel1.FixDesign(0);
            sctDBValues.Panel2.FixDesign(0);

            //Prepare settlement grid date and user selected days to display
            var dUserDates1 = new Label
            {
                AutoSize = true,
                Location = new Point(6, 6),
                Name = Consts.LblDBRange,
                Size = new Size(35, 13),
                TabIndex = 3,
                Text = String.Format(Consts.RetrievedDataDateFormat, dateAndDays.From, dateAndDays.To),
                Font = new Font(FontFamily.GenericSansSerif, 14),
                Anchor = AnchorStyles.Top | AnchorStyles.Left
            };
            // Lists the day names whose keys are in the first period's checked days, in the order
            // of DaysOfWeek.
            var dUserDays1 = new Label
            {
                AutoSize = true,
                Location = new Point(6, 29),
                Name = Consts.LblDBRange,
                Size = new Size(35, 13),
                TabIndex = 3,
                Text = "Dani u tjednu: " + String.Join(", ", ConstantValues.DaysOfWeek.Where(CheckSelectedDaysFromWeekForLabel).Select(c => c.Value)),
                Font = new Font(FontFamily.GenericSansSerif, 12),
                Anchor = AnchorStyles.Top | AnchorStyles.Left
            };
            sctDBValues.Panel1.Controls.Add(dUserDates1);
            sctDBValues.Panel1.Controls.Add(dUserDays1);

            //Prepare backup grid date and user selected days to display (HIDE BUTTON GoRight)
            if (dateAndDaysR != null)
            {
                // Once a second period exists, every rebuilt tab hides the button so the right
                // grid and its labels are visible.
                chkGoToRightAndBack.Visible = false;
                var dUserDates2 = new Label
                {
                    AutoSize = true,
                    Location = new Point(6, 6),
                    Name = Consts.LblDBRange,
                    Size = new Size(35, dgBackup.Size.Height + 20),
                    TabIndex = 3,
                    Text = String.Format(Consts.RetrievedDataDateFormatBck, dateAndDaysR.From, dateAndDaysR.To),
                    Font = new Font(FontFamily.GenericSansSerif, 14),
                    Anchor = AnchorStyles.Top | AnchorStyles.Left
                };
                // Same format as the left-side labels, but built from the second period's checked
                // days.
                var dUserDays2 = new Label
                {
                    AutoSize = true,
                    Location = new Point(6, 29),
                    Name = Consts.LblDBRange,
                    Size = new Size(35, 13),
                    TabIndex = 3,
                    Text = "Dani u tjednu: " + String.Join(", ", ConstantValues.DaysOfWeek.Where(CheckSelectedDaysFromWeekForLabelBck).Select(c => c.Value)),
                    Font = new Font(FontFamily.GenericSansSerif, 12),
                    Anchor = AnchorStyles.Top | AnchorStyles.Left
                };
                // The date and day labels sit at the top of each panel. The grids start at y = 50,
                // below them.
                sctDBValues.Panel2.Controls.Add(dUserDates2);
                sctDBValues.Panel2.Controls.Add(dUserDays2);
            }

            //Hint for end response for a massive retrieved data amount (creates slow response)
            var dHint = new Label
            {
                Location = new Point(6, sctDBValues.Panel1.Height - 40),
                Name = Consts.LblDBRange,
                Size = new Size(35, 13),
                AutoSize = true,
                TabIndex = 3,
                Text = "Ukoliko je pretraga izuzetno velika, ekranska slika se će kasnije osvěžiti, te ponovno iscrtati na monitor.",
                Font = new Font(FontFamily.GenericSansSerif, 9),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left
            };
            // Anchored to the bottom so the hint stays at the foot of the left panel when the form
            // is resized.
            sctDBValues.Panel1.Controls.Add(dHint);
        }

        /// <summary>
        /// Dispose of form
        /// </summary>
        /// <param name="disposing">Required variable</param>
        protected override void Dispose(bool disposing)
        {
            //Check if everything is already disposed before trying to dispose of it again 
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            //Dispose everything
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize forms UI
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ShowSummariesInfo));
            this.tbcDBConnections = new FlatTabControl.FlatTabControl();
            this.SuspendLayout();
            // 
            // tbcDBConnections
            // 
            this.tbcDBConnections.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tbcDBConnections.Location = new System.Drawing.Point(-2, -1);
            this.tbcDBConnections.myBackColor = System.Drawing.SystemColors.Control;
            this.tbcDBConnections.Name = "tbcDBConnections";
            this.tbcDBConnections.SelectedIndex = 0;
            this.tbcDBConnections.Size = new System.Drawing.Size(1122, 593);
            this.tbcDBConnections.TabIndex = 0;
            // 
            // ShowSummariesInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1118, 592);
            this.Controls.Add(this.tbcDBConnections);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ShowBaseStatistics";
            this.Text = "Statistika sa NBM i Knjiga IN2 značajkama";
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Holds one page per connection that has data. It is cleared and rebuilt on every
        /// retrieval.
        /// </summary>
        FlatTabControl.FlatTabControl tbcDBConnections;

        /// <summary>
        /// When go-right button clicked
        /// </summary>
        /// <param name="sender">Aplication sender</param>
        /// <param name="e">Event handler</param>
        private void ChkGoToRightAndBack_Click(object sender, EventArgs e)
        {
            // Each click opens a new picker, so a successful pick replaces the earlier second
            // period.
            dateAndDaysR = new DatePicker();
            if (dateAndDaysR.ShowDialog(this) != DialogResult.OK)
            {
                this.Load += ChakBoxReload_Load;
                // Reset to null so that rebuilt tabs keep treating the second period as not loaded
                // and keep showing the button.
                dateAndDaysR = null;
                return;
            }
            // Copies of the second period's days and connections, kept apart from the first
            // period's arrays.
            checkedDaysR = AppSettings.CheckedDays.ToArray();
            selectedConnectionsR = AppSettings.SelectedConnections.ToList();

            //Return if no connection selected
            if (selectedConnectionsR.Count == 0)
                return;

            // Rebuilds every tab, so the first-period grids are shown again next to the new
            // second-period data.
            RetrieveAndDisplayData(true);
        }

        /// <summary>
        /// When form is reloaded by user
        /// </summary>
        /// <param name="sender">Aplication sender</param>
        /// <param name="e">Event handler</param>
        private void ChakBoxReload_Load(object sender, EventArgs e)
        {
            // Closes the form when Load fires.
            this.Close();
        }

        /// <summary>
        /// When form is loaded by user
        /// </summary>
        /// <param name="sender">Aplication sender</param>
        /// <param name="e">Event handler</param>
        private void ShowSummariesInfo_Load(object sender, EventArgs e)
        {
            // Runs only when the first picker was cancelled, so the form never stays open without
            // a first period.
            this.Close();
        }

        private bool CheckSelectedDaysFromWeekForLabel(KeyValuePair<int, string> checkedDayy)
        {
            // Relies on `checkedDays` being set, which happens only after the first picker returns
            // OK.
            return checkedDays.Contains(checkedDayy.Key);
        }

        private bool CheckSelectedDaysFromWeekForLabelBck(KeyValuePair<int, string> checkedDayy)
        {
            // Called only while `dateAndDaysR` is set, after `checkedDaysR` has been filled.
            return checkedDaysR.Contains(checkedDayy.Key);
        }
    }

}
