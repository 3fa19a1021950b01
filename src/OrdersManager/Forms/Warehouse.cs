using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using OrdersManager.DatabaseConnection;
using OrdersManager.Forms.HelperForms;
using OrdersManager.ProductManagement;
using OrdersManager.Tools;

namespace OrdersManager.Forms
{
    /// <summary>
    /// The products of the chosen shops with each shop's stock, sales and shortage; chosen
    /// products go into the basket. There is one window, kept in Instance; closing only hides it.
    /// </summary>
    public class Warehouse : Form
    {
        public static Warehouse Instance;

        private readonly Basket basket;
        private DatePicker datePicker;
        private int[] checkedDays = new int[0];
        private List<string> selectedConnections = new List<string>();
        private DataGridView dgvMain;
        private MenuStrip msMain;
        private TextBox tbSearch;

        public Warehouse(Basket basket)
        {
            this.basket = basket;
            InitializeComponent();
            ControlHelpers.FixDesign(this);
            ControlHelpers.SetDGVDisplay(dgvMain, AppSettings.WarehouseFontSize);
            dgvMain.DoubleBuffered();
            Size = AppSettings.WarehouseSize;
        }

        /// <summary>
        /// Asks for the period, weekdays, shops and stock groups and reads the products anew.
        /// </summary>
        private async void ChoosePeriod(object sender, EventArgs e)
        {
            var picker = new DatePicker();
            if (picker.ShowDialog(this) == DialogResult.OK)
            {
                await LoadProducts(picker);
            }
        }

        /// <summary>
        /// Reads the products of the picker's period and stock groups in the weekdays and shops it
        /// saved to AppSettings.
        /// </summary>
        internal async Task LoadProducts(DatePicker picker)
        {
            datePicker = picker;
            checkedDays = AppSettings.CheckedDays.ToArray();
            selectedConnections = AppSettings.SelectedConnections.ToList();

            TOWR.ProductsList.Clear();
            var ct = CancellationToken.None;
            var ds = ShowProgress("Loading products...");
            List<string> wrongBlozes = new List<string>();
            try
            {
                await Main.DB.GetBlozAndNames(TOWR.ProductsList, ct, ds, selectedConnections);
                await Main.DB.GetENSAndNamesWhenBlozIs0(TOWR.ProductsList, ct, ds, selectedConnections);
                await Main.DB.GetTOWRWhenBlozAndEANIsBroken(TOWR.ProductsList, ct, ds, selectedConnections);
                await Main.DB.GetCurrentQty(TOWR.ProductsList, ct, ds, selectedConnections);
                await Main.DB.GetSoldQty(picker, TOWR.ProductsList, checkedDays, ct, ds, selectedConnections);

                // With stock groups ticked, only their products are kept.
                var groups = picker.StockGroups.Where(g => g.Enabled).ToList();
                if (groups.Any())
                {
                    await Main.DB.GetStockGroupsItems(ct, groups);
                    foreach (var key in TOWR.ProductsList.Keys.Where(k => !groups.Any(g => g.Items.Contains(k))))
                    {
                        TOWR.ProductsList.TryRemove(key, out _);
                    }
                }

                wrongBlozes = await Main.DB.GetDuplicatedBloz07(selectedConnections);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not read the products: " + ex.Message);
            }
            finally
            {
                ds.Close();
            }

            SetupDGV();
            FilterDGV();

            if (AppSettings.ShowWrongBlozes && wrongBlozes.Any())
            {
                new ShowTextForm("Duplicated BLOZ07 codes", string.Join(Environment.NewLine, wrongBlozes)).Show(this);
            }
        }

        private DisplayConnectionInfo ShowProgress(string text)
        {
            var ds = new DisplayConnectionInfo(Width - 20, Height - 100, text);
            ds.Show(this);
            return ds;
        }

        private static string NameOf(TOWR product)
        {
            // The main shop's name comes first when that shop has the product.
            return product.ShopToInfo.Where(s => s.Key == AppSettings.MainShop).Concat(product.ShopToInfo).Select(s => s.Value.Name).FirstOrDefault();
        }

        private static decimal? ShopValue(TOWR product, string shop, Func<TOWRShopInfo, decimal> value)
        {
            return product.ShopToInfo.TryGetValue(shop, out var info) ? value(info) : (decimal?)null;
        }

        /// <summary>
        /// The ColumnOrder columns before the data come first, then each shop's current, sold,
        /// lacking and basket quantity, then the ColumnOrder columns after the data. Each column's
        /// Tag gives its cell value from a product's key, the product and its position.
        /// </summary>
        private void SetupDGV()
        {
            dgvMain.Columns.Clear();
            foreach (var column in AppSettings.ColumnOrder.Where(c => !c.AfterData).OrderBy(c => c.Order))
            {
                AddOrderedColumn(column.Name);
            }
            foreach (var shop in selectedConnections)
            {
                AddColumn(shop + " current", (k, p, i) => ShopValue(p, shop, s => s.CurrentQty));
                AddColumn(shop + " sold", (k, p, i) => ShopValue(p, shop, s => s.SoldQty));
                AddColumn(shop + " lack", (k, p, i) => ShopValue(p, shop, s => s.ShopLack));
                AddColumn(shop + " basket", (k, p, i) => Basket.basketItems.Where(b => b.Key == k && b.Quantities.ContainsKey(shop)).Select(b => (decimal?)b.Quantities[shop]).FirstOrDefault());
            }
            foreach (var column in AppSettings.ColumnOrder.Where(c => c.AfterData).OrderBy(c => c.Order))
            {
                AddOrderedColumn(column.Name);
            }
        }

        private void AddOrderedColumn(string name)
        {
            switch (name)
            {
                case ConstantStrings.Pozice:
                    AddColumn(name, (k, p, i) => i.ToString());
                    break;
                case ConstantStrings.Ref:
                    AddColumn(name, (k, p, i) => k);
                    break;
                case ConstantStrings.Ean:
                    AddColumn(name, (k, p, i) => p.EAN);
                    break;
                case ConstantStrings.BI1:
                    AddColumn(name, (k, p, i) => p.BLOZ07);
                    break;
                case ConstantStrings.ProductName:
                    var column = AddColumn(name, (k, p, i) => NameOf(p));
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    column.Width = AppSettings.NameColumnWidth;
                    break;
                case ConstantStrings.Pocet:
                    AddColumn(name, (k, p, i) => p.ProductLacks);
                    break;
                case ConstantStrings.Stav:
                    AddColumn(name, (k, p, i) => p.ProductCurrentQty);
                    break;
            }
        }

        private DataGridViewColumn AddColumn(string name, Func<string, TOWR, int, object> value)
        {
            DataGridViewColumn column = new DataGridViewColumn(new DataGridViewTextBoxCell())
            {
                Name = name,
                HeaderText = name,
                MinimumWidth = AppSettings.MaxColumnWidth,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
                SortMode = DataGridViewColumnSortMode.NotSortable,
                ReadOnly = true,
                Tag = value
            };
            column.DefaultCellStyle.Format = "N" + AppSettings.DecimalPlaces;
            dgvMain.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// Lists the products whose key or name holds the search text, at most DgvRowsLimit of
        /// them.
        /// </summary>
        public void FilterDGV()
        {
            dgvMain.Rows.Clear();
            string text = tbSearch.Text;
            int position = 0;
            foreach (var product in TOWR.ProductsList.Where(p => p.Key.Contains(text, true) || (NameOf(p.Value) ?? "").Contains(text, true)).Take(AppSettings.DgvRowsLimit))
            {
                position++;
                var values = dgvMain.Columns.Cast<DataGridViewColumn>().Select(c => ((Func<string, TOWR, int, object>)c.Tag)(product.Key, product.Value, position)).ToArray();
                int index = dgvMain.Rows.Add(values);
                dgvMain.Rows[index].Tag = product.Key;
            }
        }

        private List<string> SelectedKeys()
        {
            return dgvMain.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => (string)r.Tag).ToList();
        }

        private Dictionary<string, TOWR> Listed()
        {
            return dgvMain.Rows.Cast<DataGridViewRow>().ToDictionary(r => (string)r.Tag, r => TOWR.ProductsList[(string)r.Tag]);
        }

        private void AddToBasket_Click(object sender, EventArgs e)
        {
            foreach (var key in SelectedKeys().Where(k => !Basket.basketItems.Any(b => b.Key == k)))
            {
                TOWR product = TOWR.ProductsList[key];
                Basket.basketItems.Add(new BasketItem()
                {
                    Name = NameOf(product),
                    Bloz07 = product.BLOZ07,
                    Key = key,
                    Quantities = DatabaseConnectionInfo.Names.ToDictionary(n => n, n => ShopValue(product, n, s => s.ShopLack) ?? 0),
                    TworIDInShops = product.ShopToInfo.ToDictionary(s => s.Key, s => s.Value.IDTowr)
                });
            }
            basket.ApplyChanges();
            basket.Show();
            FilterDGV();
        }

        private async void Sales_Click(object sender, EventArgs e)
        {
            var key = SelectedKeys().FirstOrDefault();
            if (key == null)
            {
                return;
            }
            var ds = ShowProgress("Loading sales...");
            var sales = await Main.DB.GetSalesForProductWith(key, checkedDays, datePicker, Listed(), ds, selectedConnections);
            ds.Close();
            new ShowTextForm(NameOf(TOWR.ProductsList[key]), string.Join(Environment.NewLine, sales.Select(s => SalesLine(s.Key, s.Value)))).Show(this);
        }

        private async void SalesForPerson_Click(object sender, EventArgs e)
        {
            var key = SelectedKeys().FirstOrDefault();
            var chooser = new DDLChooser("Shop", selectedConnections);
            if (key == null || chooser.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            var ds = ShowProgress("Loading sales...");
            var sales = await Main.DB.GetSalesForPersonWith(key, datePicker, ds, Listed(), chooser.SelectedItem);
            ds.Close();
            new ShowTextForm(NameOf(TOWR.ProductsList[key]) + " - " + chooser.SelectedItem, string.Join(Environment.NewLine, sales.Select(s => SalesLine(s.Person, s)))).Show(this);
        }

        private async void AllSales_Click(object sender, EventArgs e)
        {
            var listed = Listed();
            if (!listed.Any())
            {
                return;
            }
            var sales = await Main.DB.GetAllSalesForProductWith(checkedDays, datePicker, listed, selectedConnections);
            new ShowTextForm("Sales", string.Join(Environment.NewLine, sales.SelectMany(s => s.Value.Select(v => SalesLine(NameOf(TOWR.ProductsList[s.Key]) + ", " + v.Key, v.Value))))).Show(this);
        }

        private static string SalesLine(string label, SalesInfo sales)
        {
            return string.Format("{0}: quantity {1}, net {2}, gross {3}", label, sales.Quantity, sales.NetSelling, sales.GrossSelling);
        }

        private void Warehouse_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the window, so Instance stays in use.
            e.Cancel = true;
            Hide();
        }

        private void InitializeComponent()
        {
            this.dgvMain = new DataGridView();
            this.msMain = new MenuStrip();
            this.tbSearch = new TextBox();
            ((System.ComponentModel.ISupportInitialize)this.dgvMain).BeginInit();
            this.msMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            this.dgvMain.Dock = DockStyle.Fill;
            this.dgvMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvMain.BackgroundColor = ConstantValues.BackgroundColor;
            // 
            // tbSearch
            // 
            this.tbSearch.Dock = DockStyle.Top;
            this.tbSearch.TextChanged += (s, e) => this.FilterDGV();
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new ToolStripItem[]
            {
                new ToolStripMenuItem("Add to basket", null, this.AddToBasket_Click),
                new ToolStripMenuItem("Basket", null, (s, e) => this.basket.Show()),
                new ToolStripMenuItem("Sales", null, this.Sales_Click),
                new ToolStripMenuItem("Sales in a shop", null, this.SalesForPerson_Click),
                new ToolStripMenuItem("Sales of the listed", null, this.AllSales_Click),
                new ToolStripMenuItem("Period...", null, this.ChoosePeriod)
            });
            // 
            // Warehouse
            // 
            this.Controls.Add(this.dgvMain);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.msMain);
            this.MainMenuStrip = this.msMain;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Warehouse";
            this.Load += this.ChoosePeriod;
            this.FormClosing += this.Warehouse_FormClosing;
            ((System.ComponentModel.ISupportInitialize)this.dgvMain).EndInit();
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
