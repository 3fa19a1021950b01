/*
 * Maps four user rights to display names taken from the localization string table. Indexing with a
 * right not listed here throws KeyNotFoundException.
 */
using System.Collections.Generic;
using App.Localization;

namespace OrdersManager.UserManagement
{
    public static class UserRightsInfo
    {
        public static Dictionary<UserRights, string> UserRightsNames = new Dictionary<UserRights, string>()
        {
            {UserRights.USER_MANAGEMENT, StringTable.StringAt9() },
            {UserRights.WAREHOUSE_NORM_CHANGE, StringTable.StringAt25() },
            {UserRights.SETTINGS, StringTable.StringAt11() },
            {UserRights.SEND_ORDER_TO_KAMSOFT, StringTable.StringAt26() }
        };
    }
}
