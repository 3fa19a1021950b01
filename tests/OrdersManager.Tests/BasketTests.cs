/*
 * Tests the basket end to end: BasketItem's CSV save and read, editing per-shop quantities in the
 * Basket window's grid while Ui.CloseMessages captures the message boxes, and the workbook written
 * by BasketItem.SaveAsXLSX. The window and export tests replace the shared
 * DatabaseConnectionInfo.ConnStrings with two known shops and copy the old entries back in finally
 * blocks, so later tests see the original list even when an assert fails. Each test gets its own
 * temp folder for the saved files, deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Localization;
using ClosedXML.Excel;
using OrdersManager.ProductManagement;
using OrdersManager.DatabaseConnection;
using OrdersManager.Forms;
using Xunit;

namespace OrdersManager.Tests
{
    /// <summary>
    /// Job 8: the basket saved as CSV is read back whole, a shop's quantity typed into the grid is
    /// refused unless it is a number (also in a shop the item has no quantity for, which no workbook can
    /// then be saved with), and the XLSX export's per-row formula adds up exactly the shops' quantities.
    /// </summary>
    public class BasketTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public BasketTests() => Directory.CreateDirectory(dir);

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// Each item gets quantities for both shops but a TworIDInShops entry only for Shop A, so a
        /// shop with a quantity and no id is covered too.
        /// </summary>
        private static BasketItem Item(string name, decimal a, decimal b) => new BasketItem
        {
            Name = name,
            Bloz07 = "1234567",
            Key = "k-" + name,
            Quantities = new Dictionary<string, decimal> { { "Shop A", a }, { "Shop B", b } },
            TworIDInShops = new Dictionary<string, int> { { "Shop A", 11 } }
        };

        [Fact]
        public void CsvRoundTripKeepsEveryField()
        {
            var path = Path.Combine(dir, "basket.csv");
            var saved = new List<BasketItem> { Item("Apap", 2.5m, 0m), Item("Ibum", 1m, 12m) };
            // Clearing the second item's ids checks that an empty dictionary also survives the
            // round trip.
            saved[1].TworIDInShops.Clear();

            BasketItem.SaveAsCSV(path, saved);
            var read = BasketItem.ReadFromCSV(path);

            Assert.Equal(saved.Count, read.Count);
            for (int i = 0; i < saved.Count; i++)
            {
                // Besides ToString, both dictionaries are compared entry by entry.
                Assert.Equal(saved[i].ToString(), read[i].ToString());
                Assert.Equal(saved[i].Quantities, read[i].Quantities);
                Assert.Equal(saved[i].TworIDInShops, read[i].TworIDInShops);
            }
        }

        [Fact]
        public void QuantityThatIsNoNumberIsRefusedAndANumberChangesTheSum()
        {
            var shops = new Dictionary<string, string>(DatabaseConnectionInfo.ConnStrings);
            DatabaseConnectionInfo.ConnStrings.Clear();
            DatabaseConnectionInfo.ConnStrings["Shop A"] = "a";
            DatabaseConnectionInfo.ConnStrings["Shop B"] = "b";
            // The product list is cleared so no products from earlier tests are there when the
            // windows are built.
            TOWR.ProductsList.Clear();
            var item = Item("Apap", 2.5m, 4m);
            // An item read from a CSV of other shops has no quantity for Shop B.
            var other = Item("Ibum", 1m, 0m);
            other.Quantities.Remove("Shop B");
            // Basket.basketItems is static, so it is set before the window is built and cleared
            // again in finally.
            Basket.basketItems = new List<BasketItem> { item, other };
            var shown = new List<string>();
            try
            {
                Ui.Run(async () =>
                {
                    using (Ui.CloseMessages(shown))
                    using (var basket = new Basket())
                    using (Warehouse.Instance = new Warehouse(basket))
                    {
                        basket.Show();
                        var grid = basket.Controls.OfType<DataGridView>().Single();
                        // Selects the cell, opens its editor, types the text and commits it, as a
                        // user would, so the grid's own checks on the value run.
                        Action<string, string, int> type = (text, shop, row) =>
                        {
                            grid.CurrentCell = grid[shop, row];
                            grid.BeginEdit(true);
                            grid.EditingControl.Text = text;
                            grid.EndEdit();
                        };

                        // The refused text leaves both the cell and the item at 2.5 and shows one
                        // message.
                        type("abc", "Shop A", 0);
                        Assert.Equal(new[] { StringTable.StringAt62() }, shown);
                        Assert.Equal("2.5", grid["Shop A", 0].Value.ToString());
                        Assert.Equal(2.5m, item.Quantities["Shop A"]);

                        type("7", "Shop A", 0);
                        Assert.Single(shown);
                        Assert.Equal(7m, item.Quantities["Shop A"]);
                        // Column 3 holds the row's sum, which after the edit is 7 + 4 = 11.
                        Assert.Equal(11m, grid[3, 0].Value);

                        // In a shop with no quantity, the refused text leaves the cell empty and
                        // adds no key to the item.
                        type("abc", "Shop B", 1);
                        Assert.Equal(2, shown.Count);
                        Assert.Null(grid["Shop B", 1].Value);
                        Assert.False(other.Quantities.ContainsKey("Shop B"));

                        // The workbook can't be made with that item; saving it tells so, and the basket stays open.
                        using (Ui.Answer(form =>
                        {
                            var fileName = form.Controls.OfType<ComboBox>().FirstOrDefault(c => c.Text.EndsWith(".xlsx"));
                            if (fileName != null)
                            {
                                fileName.Text = Path.Combine(dir, "basket.xlsx");
                                form.AcceptButton.PerformClick();
                            }
                        }))
                        {
                            // saveAsXLSX_Click is private, so it is called by reflection; the
                            // Ui.Answer callback fills in the dialog's .xlsx file name and accepts
                            // it.
                            typeof(Basket).GetMethod("saveAsXLSX_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(basket, new object[] { null, EventArgs.Empty });
                            // Waiting for the third message, which says the workbook can't be
                            // made, keeps the visibility check from running before the save
                            // attempt ends.
                            await Ui.Until(() => shown.Count == 3);
                        }
                        Assert.True(basket.Visible);
                    }
                });
            }
            finally
            {
                Basket.basketItems.Clear();
                DatabaseConnectionInfo.ConnStrings.Clear();
                foreach (var shop in shops)
                    DatabaseConnectionInfo.ConnStrings.Add(shop.Key, shop.Value);
            }
        }

        [Fact]
        public async Task XlsxRowFormulaSumsTheShopQuantities()
        {
            var path = Path.Combine(dir, "basket.xlsx");
            var shops = new Dictionary<string, string>(DatabaseConnectionInfo.ConnStrings);
            DatabaseConnectionInfo.ConnStrings.Clear();
            DatabaseConnectionInfo.ConnStrings["Shop A"] = "a";
            DatabaseConnectionInfo.ConnStrings["Shop B"] = "b";
            try
            {
                // Nothing here opens .xlsx files; the workbook stays saved all the same.
                await BasketItem.SaveAsXLSX(path, new List<BasketItem> { Item("Apap", 2.5m, 4m), Item("Ibum", 0m, 7m) });
            }
            finally
            {
                DatabaseConnectionInfo.ConnStrings.Clear();
                foreach (var shop in shops)
                    DatabaseConnectionInfo.ConnStrings.Add(shop.Key, shop.Value);
            }

            // The file is opened only after the shop list is restored, so the values below come
            // from the saved workbook alone.
            using (var workbook = new XLWorkbook(path))
            {
                var ws = workbook.Worksheet(1);
                // The shop columns start at column 4, and column 3 of each item row holds the
                // formula's sum: 2.5 + 4 = 6.5 for row 2 and 0 + 7 = 7 for row 3.
                Assert.Equal("Shop A", ws.Cell(1, 4).GetString());
                Assert.Equal(6.5, ws.Cell(2, 3).GetDouble());
                Assert.Equal(7.0, ws.Cell(3, 3).GetDouble());
            }
        }
    }
}
