/*
 * Builds two PostgreSQL shop databases from the repository's schema plus fixed rows, registers
 * them as shops A and B through a temporary shops file, and runs the program's connection, order,
 * warehouse, totals and stock-group code against them. The fixture's constructor runs once for the
 * collection before any of its tests. Each test then reaches the databases through the connection
 * list the constructor filled. Rows lets a test read a database directly to check what the program
 * wrote. Tests that add a shop C or point XDG_CONFIG_HOME elsewhere undo it in finally, because
 * the connection list, the settings and the variable are process-wide. Each expected figure is a
 * sum over the seeded sales rows that fall on the checked weekdays of the chosen period.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Localization;
using Npgsql;
using OrdersManager.DatabaseConnection;
using OrdersManager.Forms.HelperForms;
using OrdersManager.ProductManagement;
using OrdersManager.Summaries;
using OrdersManager.Tools;
using Xunit;

namespace OrdersManager.Tests
{
    /// <summary>
    /// Makes two shop databases from ShopSchema.sql on the local PostgreSQL (role "shop" from
    /// stubs/shopdb/start.sh), fills them with the data the checks count on, and loads them as
    /// shops "A" and "B" through the program's shops file. Its tests run alone, after the others,
    /// since the shops and ApplicationData are the whole program's.
    /// </summary>
    [CollectionDefinition(nameof(ShopDatabasesFixture), DisableParallelization = true)]
    public class ShopDatabasesFixture : IDisposable, ICollectionFixture<ShopDatabasesFixture>
    {
        /// <summary>
        /// Every connection string is this prefix plus a database name; the shops file written in
        /// the constructor repeats the same host, port, role and password, so the program connects
        /// the same way the fixture does.
        /// </summary>
        private const string Server = "Host=localhost;Port=5432;Username=shop;Password=shop;Database=";

        public ShopDatabasesFixture()
        {
            // The schema text is put before each shop's inserts, so both databases get the same
            // tables before any rows go in; the inserts give values by position and so follow the
            // schema's column order.
            string schema = File.ReadAllText(Path.Combine(RepositoryRoot(), "src", "OrdersManager", "DatabaseConnection", "ShopSchema.sql"));
            // Shop A: company 101, two users, three products keyed three ways (a BLOZ07, a BLOZ07
            // of '0' with an EAN, and neither), two supplier orders differing in their last
            // column, and six sales spread around the tested week, so that checking weekdays and
            // widening the period both change the sums.
            Create("testshop_a", schema + @"
                INSERT INTO company VALUES (101);
                INSERT INTO users VALUES (1, 'anna'), (2, 'piotr');
                INSERT INTO products VALUES (1, '1111111', '5901111111111', 'Apap', 4, 10), (2, '0', '5902222222222', 'Vit C', 12, 10),
                    (3, NULL, '', 'Bandage', 1, 3);
                INSERT INTO supplier_orders VALUES (5, 'HURT1', 'First wholesaler', 1), (6, 'HURT2', 'Old wholesaler', 0);
                INSERT INTO stock_groups VALUES (1, 'Painkillers');
                INSERT INTO stock_group_items VALUES (1, 1);
                INSERT INTO sales VALUES
                    (1, 1, 1, DATE '2024-03-04', 2, 10, 10.80, 15, 16.20, 16.20),
                    (2, 1, 2, DATE '2024-03-05', 1, 5, 5.40, 7.50, 8.10, 8.10),
                    (3, 1, 2, DATE '2024-03-06', 3, 15, 16.20, 22.50, 24.30, 12),
                    (4, 2, 1, DATE '2024-03-10', 1, 4, 4.32, 6, 6.48, 6.48),
                    (5, 1, 1, DATE '2024-03-11', 5, 25, 27, 37.50, 40.50, 40.50),
                    (6, 1, 1, DATE '2024-03-03', 7, 35, 37.80, 52.50, 56.70, 56.70);");
            // Shop B: company 102, a product sharing A's BLOZ07 and EAN so that both shops' rows
            // meet under one key, two products sharing another BLOZ07, and two sales, on a Friday
            // and a Sunday, of which only the Sunday one counts when Monday, Wednesday and Sunday
            // are checked.
            Create("testshop_b", schema + @"
                INSERT INTO company VALUES (102);
                INSERT INTO users VALUES (1, 'ewa');
                INSERT INTO products VALUES (7, '1111111', '5901111111111', 'Apap 10', 2, 5), (8, '2222222', NULL, 'Ibum', 0, 2),
                    (9, '2222222', NULL, 'Ibum forte', 1, 1);
                INSERT INTO stock_groups VALUES (3, 'Cold');
                INSERT INTO stock_group_items VALUES (3, 8);
                INSERT INTO sales VALUES
                    (1, 7, 1, DATE '2024-03-08', 4, 32, 34.56, 48, 51.84, 20),
                    (2, 7, 1, DATE '2024-03-10', 1, 8, 8.64, 12, 12.96, 5);");

            // The program reads its shops file from under XDG_CONFIG_HOME, so the variable points
            // at a fresh temporary folder during the load and is put back afterwards; each line is
            // name|host|port|database|user|password.
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(config, StringTable.StringAt18()));
            File.WriteAllLines(Path.Combine(config, StringTable.StringAt18(), StringTable.StringAt127()),
                new[] { "A|localhost|5432|testshop_a|shop|shop", "B|localhost|5432|testshop_b|shop|shop" });
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            try
            {
                // The load must happen while the variable still points here; restoring it first
                // would make the program read the shops file of the previous folder instead.
                DatabaseConnectionInfo.LoadConnectionStringsFrom();
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                // The connections are in the in-memory list by now, so the folder can be deleted.
                Directory.Delete(config, true);
            }
        }

        public void Dispose()
        {
            // Only A and B are removed here; tests that add shop C remove it themselves.
            DatabaseConnectionInfo.ConnStrings.Remove("A");
            DatabaseConnectionInfo.ConnStrings.Remove("B");
        }

        /// <summary>
        /// Recreates the database from nothing on each run, so leftovers of an earlier run, such as
        /// order lines written by the order test, never change the counts; DROP ... WITH (FORCE)
        /// also ends other sessions on it.
        /// </summary>
        private static void Create(string database, string sql)
        {
            // Pooled connections to a database dropped here would be broken on their next use.
            NpgsqlConnection.ClearAllPools();
            // Creating and dropping a database has to be done while connected to another database,
            // here the server's postgres one.
            using (var conn = new NpgsqlConnection(Server + "postgres"))
            {
                conn.Open();
                new NpgsqlCommand("DROP DATABASE IF EXISTS " + database + " WITH (FORCE)", conn).ExecuteNonQuery();
                new NpgsqlCommand("CREATE DATABASE " + database, conn).ExecuteNonQuery();
            }
            using (var conn = new NpgsqlConnection(Server + database))
            {
                conn.Open();
                // The whole script, schema and inserts together, is sent as one command; a failing
                // statement makes the constructor throw, and the collection's tests then fail.
                new NpgsqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads every row of a query straight from a database, bypassing the program, as arrays in
        /// column order; the values keep the types Npgsql gives them, such as int, decimal and
        /// DateTime, which the order test compares against.
        /// </summary>
        public static List<object[]> Rows(string database, string sql)
        {
            var rows = new List<object[]>();
            using (var conn = new NpgsqlConnection(Server + database))
            {
                conn.Open();
                using (var reader = new NpgsqlCommand(sql, conn).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Walks up from the test binaries' folder to the first folder holding
        /// OrdersManager.csproj; the schema path is built from that folder.
        /// </summary>
        private static string RepositoryRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "OrdersManager.csproj")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }

    /// <summary>
    /// Jobs 7-10 against the shops' databases: an order sent through OracleOrderDatabase, the
    /// sales totals, the warehouse's figures and the stock groups.
    /// </summary>
    [Collection(nameof(ShopDatabasesFixture))]
    public class ShopDatabaseTests
    {
        /// <summary>
        /// The shops every database call in these tests is asked about, A then B.
        /// </summary>
        private static readonly List<string> Shops = new List<string> { "A", "B" };

        // Monday, Wednesday and Sunday of the week 2024-03-04 to 2024-03-10.
        private static readonly int[] Days = { 0, 2, 6 };

        /// <summary>
        /// Gives a picker spanning Monday to Sunday of the seeded week, without showing it, for the
        /// data calls that take their period from a picker.
        /// </summary>
        private static DatePicker Period()
        {
            // Making a form installs a WinForms context, whose awaits would wait for a message loop
            // that a test does not run; the picker is never shown, so the test's context is put back.
            var context = SynchronizationContext.Current;
            var picker = new DatePicker { From = new DateTime(2024, 3, 4), To = new DateTime(2024, 3, 10) };
            SynchronizationContext.SetSynchronizationContext(context);
            return picker;
        }

        [Fact]
        public async Task ConnectionTestGivesEachReachableShopsCompanyId()
        {
            // C is A's connection with a database name the fixture never creates, so opening it
            // fails; the expected result holds only A and B with their seeded company ids, so an
            // unreachable shop is left out instead of failing the whole call.
            DatabaseConnectionInfo.ConnStrings["C"] = DatabaseConnectionInfo.ConnStrings["A"].Replace("testshop_a", "testshop_none");
            try
            {
                var ids = await new OracleTowrDatabaseConnection().TestConnections(null);
                Assert.Equal(new Dictionary<string, int> { { "A", 101 }, { "B", 102 } }, ids);
            }
            finally
            {
                // Removed even when an assertion fails, so later tests never meet shop C.
                DatabaseConnectionInfo.ConnStrings.Remove("C");
            }
        }

        [Fact]
        public async Task OrderOfTwoLinesLandsAsTwoRows()
        {
            var db = new OracleOrderDatabase();

            // Only supplier order 5 is expected; order 6 differs from it only in its last seeded
            // column, which is 0.
            var orders = await db.GetActiveOrdersWith("A");
            Assert.Equal(new[] { "5 HURT1 First wholesaler" }, orders.Select(o => o.Id + " " + o.Symbol + " " + o.Supplier));
            // An unknown login gives -1 rather than an error; the second seeded user's login gives
            // id 2, which goes into both lines.
            Assert.Equal(-1, await db.GetKamsoftUserIDWith("nobody", "A"));
            int userId = await db.GetKamsoftUserIDWith("piotr", "A");

            var lines = new List<OrderLine>
            {
                new OrderLine { Bloz07 = "1111111", IDPers = userId, IDTowr = 1, IDZMNG = 5, ILZAM = 3 },
                new OrderLine { Bloz07 = "0", IDPers = userId, IDTowr = 2, IDZMNG = 5, ILZAM = 1.5m }
            };
            // The lines carry neither product name nor company id, yet the rows below have both,
            // so these come from the shop's data during preparing or writing.
            await db.PrepareOrderLines(lines, "A");
            // The call returns the number of rows written, one per line, and fills each line's ID,
            // which the next assertion matches against the table.
            Assert.Equal(2, await db.CreateOrderLinesWith(lines, "A"));

            var rows = ShopDatabasesFixture.Rows("testshop_a",
                "SELECT id, name, company_id, user_id, supplier_order_id, product_id, quantity, bloz07, order_date FROM order_lines ORDER BY product_id");
            // Rows are ordered by product id, so they line up with lines[0] (product 1) and
            // lines[1] (product 2).
            Assert.Equal(new[] { lines[0].ID, lines[1].ID }, rows.Select(r => (int)r[0]));
            Assert.NotEqual(lines[0].ID, lines[1].ID);
            // Columns 1 to 7 are compared: name, company id, user id, supplier order, product id,
            // quantity and BLOZ07; the fractional quantity 1.5 comes back unchanged as a decimal.
            Assert.Equal(new object[] { "Apap", 101, 2, 5, 1, 3m, "1111111" }, rows[0].Skip(1).Take(7));
            Assert.Equal(new object[] { "Vit C", 101, 2, 5, 2, 1.5m, "0" }, rows[1].Skip(1).Take(7));
            // The lines give no date; the written row holds today's date.
            Assert.Equal(DateTime.Today, (DateTime)rows[0][8]);
        }

        [Fact]
        public void TotalsWindowShowsEachShopsFiguresForTwoPeriods()
        {
            // The pickers' OK saves the settings, here into a folder of the test's own.
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            // Only Monday, Wednesday and Sunday are checked, so Tuesday and Friday sales drop out
            // of every sum below.
            AppSettings.CheckedDays = Days;
            AppSettings.SelectedConnections = Shops;
            // The first picker takes the week 4th-10th, the second 3rd-11th; both keep the chosen weekdays and shops.
            var periods = new Queue<DateTime>(new[] { 4, 10, 3, 11 }.Select(day => new DateTime(2024, 3, day)));
            try
            {
                Ui.Run(async () =>
                {
                    using (Ui.Answer(form =>
                    {
                        // Only a shown and not yet answered picker is filled, so the 50 ms timer
                        // never answers one picker twice and takes too many dates from the queue.
                        if (form is DatePicker picker && picker.Visible && picker.DialogResult == DialogResult.None)
                        {
                            foreach (var calendar in picker.Controls.OfType<MonthCalendar>().OrderBy(c => c.Top))
                                calendar.SetDate(periods.Dequeue());
                            // The single visible button is clicked as OK, which takes the dates
                            // just set.
                            picker.Controls.OfType<Button>().Single(b => b.Visible).PerformClick();
                        }
                    }))
                    using (var window = new ShowSummariesInfo(SummaryType.TOTAL))
                    {
                        window.Show();
                        var tabs = window.Controls.OfType<TabControl>().Single();
                        // A grid is found by tab (0 is A, 1 is B) and by side: the left panel
                        // holds the first period, the right panel the compared one.
                        Func<int, bool, DataGridView> grid = (tab, right) => tabs.TabPages[tab].Controls.OfType<SplitContainer>()
                            .Select(s => right ? s.Panel2 : s.Panel1).Single().Controls.OfType<DataGridView>().Single();
                        // Net, VAT and gross of buying and of selling, and the refunds, as the grid shows them.
                        Func<DataGridView, string> figures = g => string.Join(" ", new[] { 0, 1 }.SelectMany(r => new[] { 1, 2, 3 }.Select(c => g[c, r].Value))) + " " + g[3, 6].Value;
                        // The tabs fill in after the window is shown; the wait ends once both tabs
                        // exist and B's first-period grid has rows.
                        await Ui.Until(() => tabs.TabCount == 2 && grid(1, false).RowCount > 0);
                        window.Refresh();

                        // A: the sales of Monday 4th, Wednesday 6th and Sunday 10th; B: Sunday 10th only.
                        Assert.Equal("29,00 2,32 31,32 43,50 3,48 46,98 12,30", figures(grid(0, false)));
                        // B's Friday sale is left out: 8 net buying, and 12.96 gross selling less
                        // 5 paid gives 7.96 in refunds.
                        Assert.Equal("8,00 0,64 8,64 12,00 0,96 12,96 7,96", figures(grid(1, false)));

                        // The second period from the right-hand button of the tab on show, focused as a click leaves it:
                        // A adds Sunday 3rd and Monday 11th.
                        tabs.SelectedIndex = 1;
                        // The compare button sits next to the right-hand grid on B's tab, which
                        // was just selected.
                        var compare = grid(1, true).Parent.Controls.OfType<Button>().Single();
                        compare.Focus();
                        // The click opens a second picker, which the timer fills with the wider
                        // period.
                        compare.PerformClick();
                        // Both right-hand grids must have rows, because the compared period is
                        // loaded for every shop.
                        await Ui.Until(() => tabs.TabCount == 2 && grid(0, true).RowCount > 0 && grid(1, true).RowCount > 0);
                        window.Refresh();
                        Assert.Equal("29,00 2,32 31,32 43,50 3,48 46,98 12,30", figures(grid(0, false)));
                        // The wider period adds a Sunday sale of 35 and a Monday sale of 25 net
                        // buying, so 29 + 35 + 25 = 89; both were paid in full, so the refunds
                        // stay at 12.30.
                        Assert.Equal("89,00 7,12 96,12 133,50 10,68 144,18 12,30", figures(grid(0, true)));
                        // B has no sale on the added days, so its figures repeat those of the
                        // first period.
                        Assert.Equal("8,00 0,64 8,64 12,00 0,96 12,96 7,96", figures(grid(1, true)));
                    }
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                // The settings folder is only made when a picker saves, so it may not exist.
                if (Directory.Exists(config))
                    Directory.Delete(config, true);
            }
        }

        [Fact]
        public void TotalsWindowTellsWhenAShopCannotBeReached()
        {
            string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            // C again points at a database that does not exist.
            DatabaseConnectionInfo.ConnStrings["C"] = DatabaseConnectionInfo.ConnStrings["A"].Replace("testshop_a", "testshop_none");
            AppSettings.CheckedDays = Days;
            // The settings select A and C, so every load in this test meets the failing shop.
            AppSettings.SelectedConnections = new List<string> { "A", "C" };
            var shown = new List<string>();
            try
            {
                // A period picker tells that C's stock groups can't be loaded, and stays usable.
                Ui.Run(async () =>
                {
                    using (Ui.CloseMessages(shown))
                    using (var picker = new DatePicker())
                    {
                        picker.Show();
                        await Ui.Until(() => !Ui.Field<PictureBox>(picker, "pictureBox_loading").Visible);
                    }
                });
                // Exactly one message, and it holds the missing database's name.
                Assert.Contains("testshop_none", shown.Single());

                Ui.Run(async () =>
                {
                    using (Ui.CloseMessages(shown))
                    using (Ui.Answer(form =>
                    {
                        if (form is DatePicker picker && picker.Visible && picker.DialogResult == DialogResult.None)
                            picker.Controls.OfType<Button>().Single(b => b.Visible).PerformClick();
                    }))
                    using (var window = new ShowSummariesInfo(SummaryType.TOTAL))
                    {
                        window.Show();
                        // shown still holds the first run's message, so a count of two means the
                        // window's own message has arrived; the wait also requires that no
                        // connection-info window is left open.
                        await Ui.Until(() => shown.Count == 2 && !Application.OpenForms.OfType<Forms.DisplayConnectionInfo>().Any());
                        // The second message starts with the window's fixed prefix for totals it
                        // could not get.
                        Assert.StartsWith("Ne mogu dobiti top-nove: ", shown[1]);
                        // With C failing, the window makes no tab at all, not even one for the
                        // reachable shop A.
                        Assert.Equal(0, window.Controls.OfType<TabControl>().Single().TabCount);
                    }
                });
            }
            finally
            {
                DatabaseConnectionInfo.ConnStrings.Remove("C");
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                if (Directory.Exists(config))
                    Directory.Delete(config, true);
            }
        }

        [Fact]
        public async Task WarehouseListsEachShopsStockSalesAndLack()
        {
            var db = new OracleTowrDatabaseConnection();
            var products = new ConcurrentDictionary<string, TOWR>();
            // The key-building calls run first and fill one dictionary; the stock and sales calls
            // then add their figures to the entries already there.
            await db.GetBlozAndNames(products, CancellationToken.None, null, Shops);
            await db.GetENSAndNamesWhenBlozIs0(products, CancellationToken.None, null, Shops);
            await db.GetTOWRWhenBlozAndEANIsBroken(products, CancellationToken.None, null, Shops);
            await db.GetCurrentQty(products, CancellationToken.None, null, Shops);
            // Sales are summed only over the checked weekdays of the picked week.
            await db.GetSoldQty(Period(), products, Days, CancellationToken.None, null, Shops);

            // BLOZ07 first, the EAN when the BLOZ07 is 0, the name when both are missing.
            Assert.Equal(new[] { "1111111 BLOZ07", "2222222 BLOZ07", "5902222222222 EAN", "Bandage NAZWA" },
                products.OrderBy(p => p.Key).Select(p => p.Key + " " + p.Value.Key));
            var apap = products["1111111"];
            Func<TOWRShopInfo, object[]> figures = i => new object[] { i.Name, i.IDTowr, i.CurrentQty, i.Norm, i.SoldQty, i.ShopLack };
            // Lack is norm less stock: 10 - 4 = 6 in A and 5 - 2 = 3 in B; A's sold 5 is the
            // Monday 2 plus the Wednesday 3, with the Tuesday sale skipped.
            Assert.Equal(new object[] { "Apap", 1, 4m, 10m, 5m, 6m }, figures(apap.ShopToInfo["A"]));
            Assert.Equal(new object[] { "Apap 10", 7, 2m, 5m, 1m, 3m }, figures(apap.ShopToInfo["B"]));
            // Totals over both shops: stock 4 + 2, sold 5 + 1, lack 6 + 3.
            Assert.Equal(new[] { 6m, 6m, 9m }, new[] { apap.ProductCurrentQty, apap.ProductSoldQty, apap.ProductLacks });
            // Only the BLOZ07 shared by two of B's products is reported.
            Assert.Equal(new[] { "2222222" }, await db.GetDuplicatedBloz07(Shops));

            var listed = products.ToDictionary(p => p.Key, p => p.Value);
            var perShop = await db.GetSalesForProductWith("1111111", Days, Period(), listed, null, Shops);
            // A's Monday and Wednesday sales sell 15 + 22.50 net, and B's counted Sunday sale
            // sells 12.
            Assert.Equal(new[] { 5m, 37.5m, 1m, 12m }, new[] { perShop["A"].Quantity, perShop["A"].NetSelling, perShop["B"].Quantity, perShop["B"].NetSelling });
            // Every weekday of the period counts here: Piotr's Tuesday sale too.
            var perPerson = await db.GetSalesForPersonWith("1111111", Period(), null, listed, "A");
            // User 1 sold 2 for 16.20 gross; user 2 sold 1 + 3 for 8.10 + 24.30.
            Assert.Equal(new object[] { "anna", 2m, 16.2m, "piotr", 4m, 32.4m }, perPerson.OrderBy(s => s.Person).SelectMany(s => new object[] { s.Person, s.Quantity, s.GrossSelling }));
            var all = await db.GetAllSalesForProductWith(Days, Period(), listed, Shops);
            // The EAN-keyed product's only sale in A falls on the Sunday, so it counts.
            Assert.Equal(1m, all["5902222222222"]["A"].Quantity);
        }

        [Fact]
        public async Task StockGroupsOfEveryShopWithTheirProducts()
        {
            var db = new OracleTowrDatabaseConnection();
            var groups = await db.GetStockGroups(CancellationToken.None);
            // Each group's display name carries its shop in brackets, with A's groups first.
            Assert.Equal(new[] { "Painkillers (A)", "Cold (B)" }, groups.Select(g => g.DisplayMember));

            await db.GetStockGroupsItems(CancellationToken.None, groups);
            // Items are given by the product's BLOZ07, not its id: A's group holds product 1 and
            // B's holds product 8.
            Assert.Equal(new[] { "1111111" }, groups[0].Items);
            Assert.Equal(new[] { "2222222" }, groups[1].Items);
        }
    }
}
