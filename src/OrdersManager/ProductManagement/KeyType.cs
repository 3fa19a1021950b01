/*
 * Enumerates three product key kinds: BLOZ07, EAN and NAZWA.
 */
using OrdersManager.DatabaseConnection;
using OrdersManager.Forms.HelperForms;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace OrdersManager.ProductManagement
{
    public enum KeyType
    {
        /// <summary>
        /// Underlying values run 0, 1, 2 in declaration order.
        /// </summary>
        BLOZ07,
        EAN,
        NAZWA,
    }
}
