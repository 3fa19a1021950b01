/*
 * Keeps the signed-in user in the static CurrentUser and fills it from an IUserApi at login.
 * SetCurrentUser must succeed before CheckShopIds, because CheckShopIds reads
 * CurrentUser.SubscriptionInfo. CheckShopIds compares the shop IDs found in the configured
 * databases with the subscription's limit. It registers the shops that fit through Main.UserDB and
 * drops the rest from DatabaseConnectionInfo.
 */
using OrdersManager.DatabaseConnection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OrdersManager.UserManagement
{
    public class UserInfo
    {
        /// <summary>
        /// Shared across the process; SetCurrentUser leaves it unchanged when the credential lookup
        /// returns null.
        /// </summary>
        public static UserInfo CurrentUser { get; set; }

        public int ID { get; set; }
        public string Login { get; set; }
        public string Email { get; set; }
        public string PasswordHash { get; set; }
        public DateTime AccountCreatedDate { get; set; }
        public DateTime LastLoginDate { get; set; }
        public bool RegulationAccept { get; set; }
        public bool NewsletterAccept { get; set; }

        public bool IsMainAccount { get; set; }

        public List<UserRights> UserRights { get; set; }

        public Subscription SubscriptionInfo { get; set; }

        public Guid GuidID { get; set; }
    }

    public static class UserMethods
    {
        public static async Task<bool> SetCurrentUser(string login, string password, IUserApi db)
        {
            UserInfo user = await db.GetUserWith(login, password);
            if (user == null)
            {
                return false;
            }
            // Assigned before rights and subscription are fetched, so an exception in either call
            // leaves CurrentUser set but incomplete.
            UserInfo.CurrentUser = user;

            await SetUserRightsAndSubscription(db, user);
            return true;
        }

        static async Task SetUserRightsAndSubscription(IUserApi db, UserInfo user)
        {
            UserInfo.CurrentUser.UserRights = await db.GetUserRights(user.ID);
            UserInfo.CurrentUser.SubscriptionInfo = await db.GetUserSubscriptionInfo(user.GuidID);
        }

        /// <summary>
        /// Changes its argument: keys match DatabaseConnectionInfo entries and values are shop IDs.
        /// Returns false when some new shops were dropped for exceeding the subscription limit.
        /// </summary>
        public static async Task<bool> CheckShopIds(Dictionary<string,int> shopIdsFromDbs)
        {
            // A reference to the cached list, so the AddRange calls below update CurrentUser's
            // subscription in place.
            var subscriptionInfoUserShopIDs = UserInfo.CurrentUser.SubscriptionInfo.UserShopIDs;
            foreach (var shopToRemove in shopIdsFromDbs.Where(k => subscriptionInfoUserShopIDs.Contains(k.Value)).ToList())
            {
                shopIdsFromDbs.Remove(shopToRemove.Key);
            }
            
            if (shopIdsFromDbs.Any())
            {
                int numberOfShops = UserInfo.CurrentUser.SubscriptionInfo.NumberOfShops;
                if (numberOfShops == -1/*Wersja bety - czyli nielimitowana liczba sklepów.*/)
                {
                    // Each new shop is registered through the API first, then added to the cached
                    // list.
                    await Main.UserDB.AddShopsToSubscription(shopIdsFromDbs.Values.ToList());

                    subscriptionInfoUserShopIDs.AddRange(shopIdsFromDbs.Values.ToList());
                    return true;
                }
                // For example, a limit of 3 with 2 registered leaves 1 free slot; with 4 new
                // shops, one is added and three are removed from the connection lists.
                int idsThatCanBeUsed = numberOfShops - subscriptionInfoUserShopIDs.Count;
                if (idsThatCanBeUsed <= 0)
                {
                    foreach (var config in shopIdsFromDbs)
                    {
                        DatabaseConnectionInfo.ConnStrings.Remove(config.Key);
                        DatabaseConnectionInfo.Names.Remove(config.Key);
                    }
                    return false;
                }
                else if (idsThatCanBeUsed >= shopIdsFromDbs.Count)
                {
                    await Main.UserDB.AddShopsToSubscription(shopIdsFromDbs.Values.ToList());

                    subscriptionInfoUserShopIDs.AddRange(shopIdsFromDbs.Values.ToList());
                    return true;
                }

                // Take follows the dictionary's enumeration order, which decides which shops get
                // the free slots.
                var shopsToAdd = shopIdsFromDbs.Take(idsThatCanBeUsed).ToDictionary(k => k.Key, k => k.Value);
                // Removal is by value, so another entry with the same shop ID as an added one is
                // also counted as added.
                foreach (var shopToRemove in shopIdsFromDbs.Where(k => shopsToAdd.ContainsValue(k.Value)).ToList())
                {
                    shopIdsFromDbs.Remove(shopToRemove.Key);
                }

                await Main.UserDB.AddShopsToSubscription(shopsToAdd.Values.ToList());

                subscriptionInfoUserShopIDs.AddRange(shopsToAdd.Values.ToList());

                foreach (var config in shopIdsFromDbs)
                {
                    DatabaseConnectionInfo.ConnStrings.Remove(config.Key);
                    DatabaseConnectionInfo.Names.Remove(config.Key);
                }

                // True only if every remaining entry shared a shop ID with an added one.
                return !shopIdsFromDbs.Any();
            }
            return true;
        }
    }
}
