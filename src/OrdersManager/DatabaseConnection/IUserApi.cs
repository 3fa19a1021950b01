/*
 * Declares asynchronous user-account calls: login lookup, account creation, password change,
 * rights and subscription queries, user removal, feedback and settings storage.
 */
using OrdersManager.UserManagement;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OrdersManager.DatabaseConnection
{
    public interface IUserApi
    {
        Task<UserInfo> GetUserWith(string login, string password);

        /// <summary>
        /// subscriptionId and companyId default to -1 when a caller omits them.
        /// </summary>
        Task<bool> CreateUser(string tLoginText, string tPasswordText, string email, bool regulationsAccept, bool newsletterAccept, string sellerName, string pchash, int subscriptionId = -1, int companyId = -1);

        Task<bool> ChangePassword(string tLoginText, string tPasswordText);

        /// <summary>
        /// User identity appears as an int here and as a Guid in GetUserSubscriptionInfo.
        /// </summary>
        Task<List<UserRights>> GetUserRights(int userID);

        Task<Subscription> GetUserSubscriptionInfo(Guid userID);

        Task UpdateUserRights(List<string> usersRightsChanges);

        Task RemoveUserWithId(int id, string apiKey, string userPasswordHash, int currentUserId);

        Task<bool> SendFeedback(string body, string mail, string topic);

        Task AddShopsToSubscription(List<int> shopIdsFromDbs);

        Task<string> GetSettings();

        Task SaveSettings(string encrypted);
    }
}
