/*
 * Enumerates summary kinds; TOTAL is its only member, with value 0.
 */
using OrdersManager.Forms;
using OrdersManager.Forms.HelperForms;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace OrdersManager.Summaries
{
    public enum SummaryType
    {
        TOTAL,
    }
}
