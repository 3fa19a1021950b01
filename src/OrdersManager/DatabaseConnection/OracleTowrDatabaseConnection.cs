using App.Localization;
using Oracle.ManagedDataAccess.Client;
using OrdersManager.Forms;
using OrdersManager.Forms.HelperForms;
using OrdersManager.ProductManagement;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OrdersManager.DatabaseConnection
{
    /// <summary>
    /// Reads the products, stock, sales and stock groups of the chosen shops, each shop on its own
    /// connection and all shops at once. A cancelled token starts no further shop and stops the
    /// rows being read, leaving what was read so far.
    /// </summary>
    public class OracleTowrDatabaseConnection : ITowrDatabaseConnection
    {
        private const string ProductColumns = "p.id, p.bloz07, p.ean, p.name";

        private static readonly int[] AllDays = Enumerable.Range(0, 7).ToArray();

        /// <summary>
        /// Gives each reachable shop's company id under the shop's name; an unreachable shop is
        /// left out and its panel shows why.
        /// </summary>
        public async Task<Dictionary<string, int>> TestConnections(DisplayConnectionInfo ds)
        {
            ConcurrentDictionary<string, int> shopIds = new ConcurrentDictionary<string, int>();
            await Task.WhenAll(DatabaseConnectionInfo.Names.Select(async shop =>
            {
                try
                {
                    await ForEachShop(new[] { shop }, CancellationToken.None, ds, (s, conn) =>
                        ReadRows(new OracleCommand(StringTable.GetText538(), conn), CancellationToken.None, reader => shopIds.TryAdd(shop, reader.GetInt32(0))));
                }
                catch (Exception e)
                {
                    if (ds != null && !ds.IsDisposed) ds.SetLabelText(shop, StringTable.StringAt24(), e.Message);
                }
            }));
            return new Dictionary<string, int>(shopIds);
        }

        public Task GetBlozAndNames(ConcurrentDictionary<string, TOWR> ProductsList, CancellationToken ct, DisplayConnectionInfo ds, List<string> selectedConns)
        {
            return GetProductsKeyedBy(KeyType.BLOZ07, ProductsList, ct, ds, selectedConns);
        }

        public Task GetENSAndNamesWhenBlozIs0(ConcurrentDictionary<string, TOWR> ProductsList, CancellationToken ct, DisplayConnectionInfo ds, List<string> selectedConns)
        {
            return GetProductsKeyedBy(KeyType.EAN, ProductsList, ct, ds, selectedConns);
        }

        public Task GetTOWRWhenBlozAndEANIsBroken(ConcurrentDictionary<string, TOWR> ProductsList, CancellationToken ct, DisplayConnectionInfo ds, List<string> selectedConns)
        {
            return GetProductsKeyedBy(KeyType.NAZWA, ProductsList, ct, ds, selectedConns);
        }

        /// <summary>
        /// Adds the shops' products listed under a key of keyType, with each shop's name and id of
        /// the product.
        /// </summary>
        private static Task GetProductsKeyedBy(KeyType keyType, ConcurrentDictionary<string, TOWR> ProductsList, CancellationToken ct, DisplayConnectionInfo ds, List<string> selectedConns)
        {
            return ForEachShop(selectedConns, ct, ds, (shop, conn) => ReadRows(new OracleCommand("SELECT " + ProductColumns + " FROM products p", conn), ct, reader =>
            {
                ProductRow row = ReadProduct(reader);
                if (row.KeyType == keyType)
                {
                    TOWR product = ProductsList.GetOrAdd(row.Key, k => new TOWR { BLOZ07 = row.Bloz07, EAN = row.Ean, Key = keyType });
                    TOWRShopInfo info = product.ShopToInfo.GetOrAdd(shop, s => new TOWRShopInfo());
                    info.Name = row.Name;
                    info.IDTowr = row.Id;
                }
            }));
        }

        /// <summary>
        /// Lists the BLOZ07 codes that more than one product of a chosen shop has.
        /// </summary>
        public async Task<List<string>> GetDuplicatedBloz07(List<string> selectedConns)
        {
            ConcurrentBag<string> codes = new ConcurrentBag<string>();
            await ForEachShop(selectedConns, CancellationToken.None, null, (shop, conn) =>
                ReadRows(new OracleCommand("SELECT bloz07 FROM products GROUP BY bloz07 HAVING COUNT(*) > 1", conn), CancellationToken.None, reader =>
                {
                    string code = Code(reader, 0);
                    if (code != null) codes.Add(code);
                }));
            return codes.Distinct().ToList();
        }

        /// <summary>
        /// Sets each shop's sold quantity of the listed products in the picked period on the given
        /// weekdays, and each product's total.
        /// </summary>
        public async Task GetSoldQty(DatePicker d, ConcurrentDictionary<string, TOWR> ProductsList, int[] daysOfWeek, CancellationToken ct, DisplayConnectionInfo ds, List<string> selectedConns)
        {
            await ForEachShop(selectedConns, ct, ds, (shop, conn) => ReadRows(SalesCommand(ProductColumns, null, d, daysOfWeek, conn), ct, reader =>
            {
                ProductRow row = ReadProduct(reader);
                if (ProductsList.TryGetValue(row.Key, out TOWR product))
                {
                    TOWRShopInfo info = product.ShopToInfo.GetOrAdd(shop, s => new TOWRShopInfo { Name = row.Name });
                    info.IDTowr = row.Id;
                    info.SoldQty = reader.GetDecimal(4);
                }
            }));
            foreach (TOWR product in ProductsList.Values)
            {
                product.ProductSoldQty = product.ShopToInfo.Values.Sum(i => i.SoldQty);
            }
        }

        /// <summary>
        /// Sets each shop's stock and norm of the listed products, and each product's total stock
        /// and lack.
        /// </summary>
        public async Task GetCurrentQty(ConcurrentDictionary<string, TOWR> ProductsList, CancellationToken ct, DisplayConnectionInfo ds, List<string> selectedConns)
        {
            await ForEachShop(selectedConns, ct, ds, (shop, conn) => ReadRows(new OracleCommand("SELECT " + ProductColumns + ", p.stock, p.norm FROM products p", conn), ct, reader =>
            {
                ProductRow row = ReadProduct(reader);
                if (ProductsList.TryGetValue(row.Key, out TOWR product))
                {
                    TOWRShopInfo info = product.ShopToInfo.GetOrAdd(shop, s => new TOWRShopInfo { Name = row.Name });
                    info.IDTowr = row.Id;
                    info.CurrentQty = reader.GetDecimal(4);
                    info.Norm = reader.GetDecimal(5);
                }
            }));
            foreach (TOWR product in ProductsList.Values)
            {
                product.ProductCurrentQty = product.ShopToInfo.Values.Sum(i => i.CurrentQty);
                product.ProductLacks = product.ShopToInfo.Values.Sum(i => i.ShopLack);
            }
        }

        /// <summary>
        /// The stock groups of every shop, ordered by shop and name.
        /// </summary>
        public async Task<List<StockGroup>> GetStockGroups(CancellationToken ct)
        {
            ConcurrentBag<StockGroup> groups = new ConcurrentBag<StockGroup>();
            await ForEachShop(DatabaseConnectionInfo.Names, ct, null, (shop, conn) => ReadRows(new OracleCommand("SELECT id, name FROM stock_groups", conn), ct, reader =>
                groups.Add(new StockGroup { Id = reader.GetInt32(0), Name = reader.GetString(1), ShopOrigin = shop })));
            return groups.OrderBy(g => g.ShopOrigin).ThenBy(g => g.Name).ToList();
        }

        /// <summary>
        /// Adds to each group's Items the keys of its products.
        /// </summary>
        public async Task GetStockGroupsItems(CancellationToken ct, List<StockGroup> groups)
        {
            await ForEachShop(groups.Select(g => g.ShopOrigin).Distinct().ToList(), ct, null, (shop, conn) =>
                ReadRows(new OracleCommand("SELECT " + ProductColumns + ", i.group_id FROM stock_group_items i JOIN products p ON p.id = i.product_id", conn), ct, reader =>
                {
                    StockGroup group = groups.FirstOrDefault(g => g.ShopOrigin == shop && g.Id == reader.GetInt32(4));
                    group?.Items.Add(ReadProduct(reader).Key);
                }));
        }

        /// <summary>
        /// What each chosen shop that has the product sold of it in the picked period on the given
        /// weekdays, under the shop's name.
        /// </summary>
        public async Task<ConcurrentDictionary<string, SalesInfo>> GetSalesForProductWith(string key, int[] daysOfWeek, DatePicker d, Dictionary<string, TOWR> ProductsList, DisplayConnectionInfo ds, List<string> selectedConns)
        {
            ConcurrentDictionary<string, SalesInfo> sales = new ConcurrentDictionary<string, SalesInfo>();
            TOWR product = ProductsList[key];
            await ForEachShop(selectedConns, CancellationToken.None, ds, (shop, conn) =>
            {
                if (!product.ShopToInfo.TryGetValue(shop, out TOWRShopInfo info)) return Task.CompletedTask;
                sales[shop] = new SalesInfo();
                return ReadRows(SalesCommand(ProductColumns, info.IDTowr, d, daysOfWeek, conn), CancellationToken.None, reader => sales[shop] = ReadSales<SalesInfo>(reader, 4));
            });
            return sales;
        }

        /// <summary>
        /// What each person sold of the product in the shop connKey in the picked period.
        /// </summary>
        public async Task<ConcurrentBag<SalesForPerson>> GetSalesForPersonWith(string key, DatePicker d, DisplayConnectionInfo ds, Dictionary<string, TOWR> ProductsList, string connKey)
        {
            ConcurrentBag<SalesForPerson> sales = new ConcurrentBag<SalesForPerson>();
            await ForEachShop(new[] { connKey }, CancellationToken.None, ds, (shop, conn) =>
            {
                if (!ProductsList[key].ShopToInfo.TryGetValue(shop, out TOWRShopInfo info)) return Task.CompletedTask;
                return ReadRows(SalesCommand("u.login", info.IDTowr, d, AllDays, conn), CancellationToken.None, reader =>
                {
                    SalesForPerson person = ReadSales<SalesForPerson>(reader, 1);
                    person.Person = reader.IsDBNull(0) ? null : reader.GetString(0);
                    sales.Add(person);
                });
            });
            return sales;
        }

        /// <summary>
        /// What each chosen shop sold of each listed product in the picked period on the given
        /// weekdays, under the product's key and then the shop's name.
        /// </summary>
        public async Task<ConcurrentDictionary<string, Dictionary<string, SalesInfo>>> GetAllSalesForProductWith(int[] daysOfWeek, DatePicker d, Dictionary<string, TOWR> ProductsList, List<string> selectedConns)
        {
            ConcurrentDictionary<string, Dictionary<string, SalesInfo>> sales = new ConcurrentDictionary<string, Dictionary<string, SalesInfo>>();
            await ForEachShop(selectedConns, CancellationToken.None, null, (shop, conn) => ReadRows(SalesCommand(ProductColumns, null, d, daysOfWeek, conn), CancellationToken.None, reader =>
            {
                ProductRow row = ReadProduct(reader);
                if (ProductsList.ContainsKey(row.Key))
                {
                    Dictionary<string, SalesInfo> shops = sales.GetOrAdd(row.Key, k => new Dictionary<string, SalesInfo>());
                    lock (shops)
                    {
                        shops[shop] = ReadSales<SalesInfo>(reader, 4);
                    }
                }
            }));
            return sales;
        }

        /// <summary>
        /// Runs work for each chosen shop on its own connection, all shops at once, and marks each
        /// shop done on ds when its work ends.
        /// </summary>
        private static Task ForEachShop(IEnumerable<string> shops, CancellationToken ct, DisplayConnectionInfo ds, Func<string, OracleConnection, Task> work)
        {
            return Task.WhenAll(DatabaseConnectionInfo.ConnStrings.Where(c => shops.Contains(c.Key)).ToList().Select(c => Task.Run(async () =>
            {
                if (ct.IsCancellationRequested) return;
                using (OracleConnection conn = new OracleConnection(c.Value))
                {
                    conn.Open();
                    await work(c.Key, conn);
                }
                if (ds != null && !ds.IsDisposed) ds.MakeDone(c.Key);
            })));
        }

        private static async Task ReadRows(OracleCommand cmd, CancellationToken ct, Action<DbDataReader> read)
        {
            DbDataReader reader = await cmd.ExecuteReaderAsync();
            while (!ct.IsCancellationRequested && reader.Read())
            {
                read(reader);
            }
            reader.Dispose();
            cmd.Dispose();
        }

        /// <summary>
        /// Sums a shop's sales in the picked period on the given weekdays (0 is Monday), grouped
        /// by columns and, when productId is given, of that product only. The quantity, net and
        /// gross selling value follow the columns.
        /// </summary>
        private static OracleCommand SalesCommand(string columns, int? productId, DatePicker d, int[] daysOfWeek, OracleConnection conn)
        {
            OracleCommand cmd = new OracleCommand("SELECT " + columns + ", SUM(s.quantity), SUM(s.net_selling), SUM(s.gross_selling)"
                + " FROM sales s JOIN products p ON p.id = s.product_id LEFT JOIN users u ON u.id = s.user_id"
                + " WHERE s.sale_date BETWEEN :date_from AND :date_to"
                + " AND MOD(s.sale_date - DATE '1900-01-01', 7) + 1 IN (" + string.Join(StringTable.StringAt217(), daysOfWeek.Select((day, i) => ":day" + i)) + ")"
                + (productId == null ? "" : " AND s.product_id = :product_id")
                + " GROUP BY " + columns, conn);
            cmd.BindByName = true;
            cmd.Parameters.Add(new OracleParameter("date_from", d.From.Date));
            cmd.Parameters.Add(new OracleParameter("date_to", d.To.Date));
            for (int i = 0; i < daysOfWeek.Length; i++)
            {
                cmd.Parameters.Add(new OracleParameter("day" + i, daysOfWeek[i] + 1));
            }
            if (productId != null)
            {
                cmd.Parameters.Add(new OracleParameter("product_id", productId));
            }
            return cmd;
        }

        private static T ReadSales<T>(DbDataReader reader, int first) where T : SalesInfo, new()
        {
            return new T { Quantity = reader.GetDecimal(first), NetSelling = reader.GetDecimal(first + 1), GrossSelling = reader.GetDecimal(first + 2) };
        }

        private class ProductRow
        {
            public int Id;
            public string Bloz07;
            public string Ean;
            public string Name;
            public KeyType KeyType;
            public string Key;
        }

        /// <summary>
        /// Reads the id, BLOZ07, EAN and name in a row's first columns. A product is listed under
        /// its BLOZ07, under its EAN when the BLOZ07 is 0 or empty, and under its name when both
        /// are.
        /// </summary>
        private static ProductRow ReadProduct(DbDataReader reader)
        {
            ProductRow row = new ProductRow { Id = reader.GetInt32(0), Bloz07 = Code(reader, 1), Ean = Code(reader, 2), Name = reader.GetString(3) };
            row.KeyType = row.Bloz07 != null ? KeyType.BLOZ07 : row.Ean != null ? KeyType.EAN : KeyType.NAZWA;
            row.Key = row.Bloz07 ?? row.Ean ?? row.Name;
            return row;
        }

        /// <summary>
        /// A code, or null when it is missing, empty or only zeros.
        /// </summary>
        private static string Code(DbDataReader reader, int column)
        {
            string code = reader.IsDBNull(column) ? "" : reader.GetString(column).Trim();
            return code.Trim('0') == "" ? null : code;
        }
    }
}
