/*
 * Collects sales totals for a chosen set of shops, each from its own Oracle database.
 * GetTotalSales picks the connection strings of the requested shops, queries them in parallel
 * through GetTotalSale, and gathers each shop's TotalSummaryReport into a concurrent dictionary
 * keyed by shop. An optional display is told as each shop finishes.
 */
using App.Localization;
using Oracle.ManagedDataAccess.Client;
using OrdersManager.Forms;
using OrdersManager.Forms.HelperForms;
using OrdersManager.Summaries;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace OrdersManager.DatabaseConnection
{
    public class OracleSummariesDatabase : ISummariesDatabase
    {
        public async Task<ConcurrentDictionary<string, TotalSummaryReport>> GetTotalSales(DatePicker d, DisplayConnectionInfo ds, List<string> forThisShops, int[] daysOfWeek)
        {
            ConcurrentDictionary<string, TotalSummaryReport> reportsFetched = new ConcurrentDictionary<string, TotalSummaryReport>();
            // Runs the blocking Parallel.ForEach on a separate task, so the caller awaits instead
            // of blocking while all shops are queried.
            await Task.Factory.StartNew(() =>
            {
                // Keeps only shops listed in forThisShops, then drops entries whose connection
                // string equals a fixed table value.
                Parallel.ForEach(DatabaseConnectionInfo.ConnStrings.Where(c => forThisShops.Contains(c.Key))
                .ToDictionary(e => e.Key, e => e.Value).Where(f => f.Value != StringTable.StringAt37()), i =>
                {
                    // Each shop's query is waited for here, so the method returns with every shop's
                    // result and its errors reach the caller.
                    using (var c = new OracleConnection(i.Value))
                    {
                        c.Open();
                        var totalSaleReport = GetTotalSale(d, c, daysOfWeek).GetAwaiter().GetResult();
                        reportsFetched.TryAdd(i.Key, totalSaleReport);
                    }
                    // The display may already have been closed while shops were still being
                    // queried, so it is notified only while it is still undisposed.
                    if (ds != null && !ds.IsDisposed) ds.MakeDone(i.Key);
                });
            });
            return reportsFetched;
        }
        private static async Task<TotalSummaryReport> GetTotalSale(DatePicker dates, OracleConnection connection, int[] daysOfWeek)
        {
            // Each day index is raised by one before it goes into the query text: {0, 6} becomes 1
            // and 7, joined by a separator string.
            var com = new OracleCommand(StringTable.GetText541() + string.Join(StringTable.StringAt217(), daysOfWeek.Select(a => a + 1)) + StringTable.GetText542(), connection);
            // Both date bounds are passed as strings in the same format.
            com.Parameters.Add(new OracleParameter(StringTable.GetText543(), dates.From.ToString(StringTable.GetText544())));
            com.Parameters.Add(new OracleParameter(StringTable.GetText545(), dates.To.ToString(StringTable.GetText544())));
            var reader = await com.ExecuteReaderAsync();
            var totalSummaryReport = new TotalSummaryReport();
            // Null columns read as 0. With several rows the last row's values win; with no rows
            // the report keeps its defaults.
            while (reader.Read())
            {
                var netBuying = reader.IsDBNull(0) ? 0 : reader.GetDecimal(0);
                var grossBuying = reader.IsDBNull(1) ? 0 : reader.GetDecimal(1);
                var netSelling = reader.IsDBNull(2) ? 0 : reader.GetDecimal(2);
                var grossSelling = reader.IsDBNull(3) ? 0 : reader.GetDecimal(3);
                var customerPaid = reader.IsDBNull(4) ? 0 : reader.GetDecimal(4);
                totalSummaryReport.NetBuying = netBuying;
                totalSummaryReport.GrossBuying = grossBuying;
                totalSummaryReport.NetSelling = netSelling;
                totalSummaryReport.GrossSelling = grossSelling;
                totalSummaryReport.CustomerPaid = customerPaid;
            }
            com.Dispose();
            reader.Dispose();
            return totalSummaryReport;
        }
    }
}
