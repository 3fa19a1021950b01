/*
 * A data holder for a subscription. CheckShopIds treats NumberOfShops as the cap on UserShopIDs,
 * with -1 meaning no limit.
 */
using System;
using System.Collections.Generic;

namespace OrdersManager.UserManagement
{
    public class Subscription
    {
        public int SubscriptionID { get; set; }
        public int CompanyID { get; set; }
        public int NumberOfShops { get; set; }

        public DateTime ValidTo { get; set; }

        public string ApiKey { get; set; }

        public List<int> UserShopIDs { get; set; }
    }
}
