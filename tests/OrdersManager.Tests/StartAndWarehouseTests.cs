/*
 * Checks start-up and the Warehouse window against freshly made shops A and B. A class fixture
 * remakes both shop databases before the tests and, when disposed, puts back whatever shop
 * connections were loaded before it. The sign-in test creates a user, cuts its subscription to one
 * shop by editing the user service's state file, and checks that connecting keeps one reachable
 * shop and records that shop's company id. The warehouse test loads the products for the seeded
 * week, filters them by name, and puts the remaining rows into the basket.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Localization;
using Newtonsoft.Json.Linq;
using OrdersManager.DatabaseConnection;
using OrdersManager.Forms;
using OrdersManager.Forms.HelperForms;
using OrdersManager.Tools;
using OrdersManager.UserManagement;
using Xunit;

// The test classes share static state (the shops, the settings, the signed-in user, XDG_CONFIG_HOME), so they run
// one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OrdersManager.Tests
{
    /// <summary>
    /// Job 1 (sign-in, then Main's connection test and subscription check) and job 7 (the Warehouse window) against
    /// the user-service stand-in and the shops A and B of ShopDatabasesFixture.
    /// </summary>
    [Collection("UserService")]
    public class StartAndWarehouseTests : IClassFixture<StartAndWarehouseTests.ShopDatabases>
    {
        /// <summary>
        /// ShopDatabasesFixture's shops made anew; the shops loaded before are given back afterwards.
        /// </summary>
        public class ShopDatabases : IDisposable
        {
            /// <summary>
            /// Field initializers run before the constructor body, so this copies the shops loaded
            /// before the fixture below reloads A and B.
            /// </summary>
            private readonly Dictionary<string, string> before = new Dictionary<string, string>(DatabaseConnectionInfo.ConnStrings);

            /// <summary>
            /// Only the constructor's effects are wanted: new databases, and shops A and B in the
            /// connection list.
            /// </summary>
            public ShopDatabases() => new ShopDatabasesFixture();

            public void Dispose()
            {
                // The list is cleared first so that shops changed since then, such as a trimmed
                // set, do not stay behind.
                DatabaseConnectionInfo.ConnStrings.Clear();
                foreach (var shop in before)
                    DatabaseConnectionInfo.ConnStrings.Add(shop.Key, shop.Value);
            }
        }

        [Fact]
        public async Task SignedInUserKeepsTheReachableShopsItsSubscriptionPaysFor()
        {
            // The user service keeps its data in this JSON file, and the test edits it directly to
            // shrink the subscription.
            var statePath = Environment.GetEnvironmentVariable("USERSERVICE_STATE") ?? Path.Combine(Path.GetTempPath(), "userservice", "state.json");
            var login = "user" + Guid.NewGuid().ToString("N");
            Assert.True(await Main.UserDB.CreateUser(login, "secret", login + "@example.com", true, false, "", "pc"));
            var state = JObject.Parse(File.ReadAllText(statePath));
            var subscriptionId = (int)state["users"].First(u => (string)u["login"] == login)["subscriptionId"];
            // One paid shop against two reachable ones forces the connect step to drop one shop.
            state["subscriptions"].First(s => (int)s["id"] == subscriptionId)["numberOfShops"] = 1;
            File.WriteAllText(statePath, state.ToString());
            Assert.True(await UserMethods.SetCurrentUser(login, "secret", Main.UserDB));

            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string shops = Path.Combine(config, StringTable.StringAt18());
            Directory.CreateDirectory(shops);
            // A blank line between the shops is passed over.
            File.WriteAllLines(Path.Combine(shops, StringTable.StringAt127()), new[] {
                "A|localhost|5432|testshop_a|shop|shop", "", "B|localhost|5432|testshop_b|shop|shop" });
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            try
            {
                bool allKept = true;
                Ui.Run(async () => allKept = await Main.ConnectShops());

                // False because not every reachable shop could be kept; which shop stays is not
                // fixed, so either one is accepted.
                Assert.False(allKept);
                var kept = DatabaseConnectionInfo.Names.Single();
                Assert.Contains(kept, new[] { "A", "B" });
                var stored = JObject.Parse(File.ReadAllText(statePath))["subscriptions"].First(s => (int)s["id"] == subscriptionId);
                // The subscription now lists only the kept shop's company id.
                Assert.Equal(new[] { kept == "A" ? 101 : 102 }, stored["shopIds"].Values<int>());
            }
            finally
            {
                // Shops A and B again for the other tests.
                DatabaseConnectionInfo.LoadConnectionStringsFrom();
                // The reload above must run before the variable is put back, or it would read the
                // shops file of the previous folder.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                Directory.Delete(config, true);
            }
        }

        [Fact]
        public void WarehouseFiltersByNameAndPutsTheChosenProductsIntoTheBasket()
        {
            AppSettings.SelectedConnections = new List<string> { "A", "B" };
            // The basket's items are static and outlive a test, so they are emptied first.
            Basket.basketItems.Clear();
            Ui.Run(async () =>
            {
                using (var basket = new Basket())
                using (var warehouse = new Warehouse(basket))
                {
                    var grid = warehouse.Controls.OfType<DataGridView>().Single();
                    Func<IEnumerable<object>> listed = () => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[ConstantStrings.Ref].Value);

                    // Loads both shops' products for the seeded week, keyed as in the database
                    // tests.
                    await warehouse.LoadProducts(new DatePicker { From = new DateTime(2024, 3, 4), To = new DateTime(2024, 3, 10) });
                    Assert.Equal(new[] { "1111111", "2222222", "5902222222222", "Bandage" }, listed().OrderBy(k => k));

                    // Only rows whose name holds an "a" in either case stay: the product stocked
                    // in both shops and the bandage.
                    warehouse.Controls.OfType<TextBox>().Single().Text = "A";
                    Assert.Equal(new[] { "1111111", "Bandage" }, listed().OrderBy(k => k));
                    foreach (DataGridViewRow row in grid.Rows)
                    {
                        row.Selected = true;
                    }
                    warehouse.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "Add to basket").PerformClick();

                    // Each shop's lack (norm less stock), every shop named; the product's id in the shops that have it.
                    var items = Basket.basketItems.OrderBy(b => b.Key).ToList();
                    Assert.Equal(new[] { "1111111", "Bandage" }, items.Select(b => b.Key));
                    // Quantities are each shop's lack, 10 - 4 and 5 - 2; the bandage lacks 3 - 1
                    // in A and 0 in B, where it is not stocked, yet B is still listed.
                    Assert.Equal(new Dictionary<string, decimal> { { "A", 6 }, { "B", 3 } }, items[0].Quantities);
                    Assert.Equal(new Dictionary<string, int> { { "A", 1 }, { "B", 7 } }, items[0].TworIDInShops);
                    Assert.Equal(new Dictionary<string, decimal> { { "A", 2 }, { "B", 0 } }, items[1].Quantities);
                    Assert.Equal(new Dictionary<string, int> { { "A", 3 } }, items[1].TworIDInShops);
                    var basketGrid = basket.Controls.OfType<DataGridView>().Single();
                    Assert.Equal(items.Select(b => b.Name).OrderBy(n => n), basketGrid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[2].Value).OrderBy(n => n));
                    // The warehouse grid shows each shop's basketed quantity in a column of its
                    // own.
                    Assert.Equal(6m, grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[ConstantStrings.Ref].Value == "1111111").Cells["A basket"].Value);
                }
            });
        }
    }
}
