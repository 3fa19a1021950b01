/*
 * A plain data record for one subscription account: its identity, whether it is the main account,
 * and its granted rights.
 */
using OrdersManager.UserManagement;
using System.Collections.Generic;

namespace OrdersManager.UserManagement
{
    public class SubscriptionUser
    {
        public int Id { get; set; }
        public string Login { get; set; }
        public string Email { get; set; }
        public bool IsMainAccount { get; set; }
        public List<UserRights> UserRightsList { get; set; }
    }
}
