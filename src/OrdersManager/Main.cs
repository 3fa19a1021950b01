using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using OrdersManager.DatabaseConnection;
using OrdersManager.Forms;
using OrdersManager.Forms.HelperForms;
using OrdersManager.Tools;
using OrdersManager.UserManagement;

namespace OrdersManager
{
    /// <summary>
    /// The main window: signs the user in, connects the shops and opens the program's windows.
    /// </summary>
    public class Main : Form
    {
        public static IUserApi UserDB = new AzureUserApi();
        public static IOrderDatabase OrderDB = new OracleOrderDatabase();
        public static ISummariesDatabase SummariesDB = new OracleSummariesDatabase();
        public static ITowrDatabaseConnection DB = new OracleTowrDatabaseConnection();

        /// <summary>
        /// The program's one basket; it hides itself when closed.
        /// </summary>
        private Basket basket;
        private FlowLayoutPanel buttonsPanel;

        public Main()
        {
            this.buttonsPanel = new FlowLayoutPanel();
            this.buttonsPanel.Dock = DockStyle.Fill;
            this.buttonsPanel.Padding = new Padding(10);
            this.AddButton("Warehouse", (s, e) => Warehouse.Instance.Show());
            this.AddButton("Basket", (s, e) => this.basket.Show());
            this.AddButton("Summaries", (s, e) => new SummariesMain().Show());
            this.AddButton("Users", this.UsersButton_Click);
            this.AddButton("Contact", (s, e) => new ContactForm().Show());
            this.Controls.Add(this.buttonsPanel);
            this.ClientSize = new Size(420, 200);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Orders manager";
            this.Load += this.Main_Load;
        }

        private void AddButton(string text, EventHandler click)
        {
            var button = new Button();
            button.Size = new Size(120, 70);
            button.Text = text;
            button.Click += click;
            this.buttonsPanel.Controls.Add(button);
        }

        internal void UsersButton_Click(object sender, EventArgs e)
        {
            if (!UserInfo.CurrentUser.UserRights.Contains(UserRights.USER_MANAGEMENT))
            {
                MessageBox.Show("You have no right to manage users.");
                return;
            }

            new UsersForm().Show();
        }

        private async void Main_Load(object sender, EventArgs e)
        {
            if (new LoginForm().ShowDialog() != DialogResult.OK)
            {
                this.Close();
                return;
            }

            this.Enabled = false;
            if (!await ConnectShops())
            {
                MessageBox.Show("Your subscription does not cover every shop; the shops over its limit are left out.");
            }

            // Both are made once the shops are known, since their grids have a column per shop.
            this.basket = new Basket();
            Warehouse.Instance = new Warehouse(this.basket);
            this.Enabled = true;
        }

        /// <summary>
        /// Reads the shops and settings, tests the connections and keeps the shops the subscription
        /// allows; false when any shop was dropped.
        /// </summary>
        internal static async Task<bool> ConnectShops()
        {
            // The connections come first: AppSettings selects every known shop when first used.
            DatabaseConnectionInfo.LoadConnectionStringsFrom();
            AppSettings.ReadFromFile();

            var ds = new DisplayConnectionInfo(700, 400, "Testing the shops' connections...");
            ds.Show();
            var shopIds = await DB.TestConnections(ds);
            ds.Close();
            return await UserMethods.CheckShopIds(shopIds);
        }
    }
}
