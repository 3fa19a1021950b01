/*
 * Declares one asynchronous query that builds total sales reports keyed by string, limited by the
 * DatePicker, the listed shops and the given days of the week.
 */
using OrdersManager.Forms;
using OrdersManager.Forms.HelperForms;
using OrdersManager.Summaries;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OrdersManager.DatabaseConnection
{
    public interface ISummariesDatabase
    {
        Task<ConcurrentDictionary<string, TotalSummaryReport>> GetTotalSales(DatePicker d, DisplayConnectionInfo ds, List<string> forThisShops, int[] daysOfWeek);
    }
}
