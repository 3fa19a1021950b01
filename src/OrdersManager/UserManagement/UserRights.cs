/*
 * Enumerates four user permissions.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using OrdersManager.DatabaseConnection;
using OrdersManager.Forms;
using OrdersManager.OrderManagement;
using RestSharp;
using System.Data.OleDb;
using System.Timers;
using System.Windows.Forms;

namespace OrdersManager.UserManagement
{
    /// <summary>
    /// StringEnumConverter makes Json.NET write and read these values as their names, such as
    /// "SETTINGS", rather than as the numbers 0 to 3.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum UserRights
    {
        WAREHOUSE_NORM_CHANGE,
        USER_MANAGEMENT,
        SETTINGS,
        SEND_ORDER_TO_KAMSOFT
    }
}
