/*
 * Declares asynchronous order database operations: reading active orders, writing order lines,
 * preparing them and looking up a user ID by login, each aimed at the connection named by
 * dbConName.
 */
using OrdersManager.Forms;
using OrdersManager.OrderManagement;
using OrdersManager.ProductManagement;
using OrdersManager.Summaries;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace OrdersManager.DatabaseConnection
{
    public interface IOrderDatabase
    {
        Task<List<ExistingOrder>> GetActiveOrdersWith(string dbConName);

        Task<int> CreateOrderLinesWith(List<OrderLine> orderLines, string dbConName);

        Task<int> GetKamsoftUserIDWith(string login, string dbConName);

        Task PrepareOrderLines(List<OrderLine> orderLines, string dbConName);
    }
}
