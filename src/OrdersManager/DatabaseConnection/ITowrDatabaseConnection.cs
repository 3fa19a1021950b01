/*
 * Declares asynchronous queries that load and read product data across the selected database
 * connections. Most loaders take a shared ConcurrentDictionary of TOWR entries, a
 * CancellationToken, a DisplayConnectionInfo and the list of selected connection names, and return
 * a bare Task with no result value. The concurrent collection types allow several tasks to write
 * into one collection at once.
 */
using OrdersManager.Forms;
using OrdersManager.Forms.HelperForms;
using OrdersManager.ProductManagement;
using OrdersManager.Summaries;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace OrdersManager.DatabaseConnection
{
    public interface ITowrDatabaseConnection
    {
        Task<Dictionary<string, int>> TestConnections(DisplayConnectionInfo ds);

        /// <summary>
        /// This and the next two loaders share one parameter list, so a caller can run them in turn
        /// against the same dictionary and token.
        /// </summary>
        Task GetBlozAndNames(ConcurrentDictionary<string, TOWR> ProductsList, CancellationToken ct, DisplayConnectionInfo ds, List<string> selectedConns);

        Task GetENSAndNamesWhenBlozIs0(ConcurrentDictionary<string, TOWR> ProductsList, CancellationToken ct, DisplayConnectionInfo ds, List<string> selectedConns);

        Task GetTOWRWhenBlozAndEANIsBroken(ConcurrentDictionary<string, TOWR> ProductsList, CancellationToken ct, DisplayConnectionInfo ds, List<string> selectedConns);

        Task<List<string>> GetDuplicatedBloz07(List<string> selectedConns);

        Task GetSoldQty(DatePicker d, ConcurrentDictionary<string, TOWR> ProductsList, int[] daysOfWeek, CancellationToken ct, DisplayConnectionInfo ds, List<string> selectedConns);

        Task GetCurrentQty(ConcurrentDictionary<string, TOWR> ProductsList, CancellationToken ct, DisplayConnectionInfo ds, List<string> selectedConns);

        Task<List<StockGroup>> GetStockGroups(CancellationToken ct);

        /// <summary>
        /// Accepts a list of StockGroup such as the one GetStockGroups returns.
        /// </summary>
        Task GetStockGroupsItems(CancellationToken ct, List<StockGroup> groups);

        Task<ConcurrentDictionary<string, SalesInfo>> GetSalesForProductWith(string key, int[] daysOfWeek, DatePicker d, Dictionary<string, TOWR> ProductsList, DisplayConnectionInfo ds, List<string> selectedConns);

        /// <summary>
        /// Unlike its neighbours it takes a single connKey instead of a list of selected
        /// connections, and returns a ConcurrentBag, which keeps duplicates and no order.
        /// </summary>
        Task<ConcurrentBag<SalesForPerson>> GetSalesForPersonWith(string key, DatePicker d, DisplayConnectionInfo ds, Dictionary<string, TOWR> ProductsList, string connKey);
        /// <summary>
        /// Returns a nested map from an outer string key to an inner Dictionary of SalesInfo;
        /// unlike GetSalesForProductWith it takes no key and no DisplayConnectionInfo.
        /// </summary>
        Task<ConcurrentDictionary<string, Dictionary<string, SalesInfo>>> GetAllSalesForProductWith(int[] daysOfWeek, DatePicker d, Dictionary<string, TOWR> ProductsList, List<string> selectedConns);
    }
}
