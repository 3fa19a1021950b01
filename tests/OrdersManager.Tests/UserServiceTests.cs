/*
 * Checks the user-account client and the sign-in helpers end to end against a local user service,
 * which start.sh launches from the static constructor, by reading the service's JSON state file
 * back after each call. Every helper parses that file afresh, so each assertion sees the latest
 * write, and EditState rewrites it to change what the service answers. Logins and topics carry a
 * new GUID, so tests never collide on shared records. The window tests drive WinForms forms
 * through Ui.Run, gather the message boxes shown, and depend on UserInfo.CurrentUser as the last
 * successful sign-in left it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Localization;
using AppStartup;
using Newtonsoft.Json.Linq;
using OrdersManager.DatabaseConnection;
using OrdersManager.Forms;
using OrdersManager.UserManagement;
using Xunit;

namespace OrdersManager.Tests
{
    /// <summary>
    /// AzureUserApi and UserMethods against the user-service stand-in (started here if setup has not), each result read
    /// back from the stand-in's state file. UserInfo.CurrentUser is shared, hence the collection.
    /// </summary>
    [Collection("UserService")]
    public class UserServiceTests
    {
        /// <summary>
        /// This must name the file the service writes, or every read below fails or sees stale
        /// data.
        /// </summary>
        private static readonly string StatePath = Environment.GetEnvironmentVariable("USERSERVICE_STATE")
            ?? Path.Combine(Path.GetTempPath(), "userservice", "state.json");
        /// <summary>
        /// xUnit builds a new instance for each test, so no client is shared between tests.
        /// </summary>
        private readonly AzureUserApi api = new AzureUserApi();

        /// <summary>
        /// Runs once, before the first test of the class touches it.
        /// </summary>
        static UserServiceTests()
        {
            var root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output directory to the project folder; if none holds
            // OrdersManager.csproj, root becomes null and Path.Combine throws.
            while (!File.Exists(Path.Combine(root, "OrdersManager.csproj")))
                root = Path.GetDirectoryName(root);
            // WaitForExit blocks until the script ends, so the service should be reachable before
            // any test calls it.
            Process.Start("bash", Path.Combine(root, "stubs", "userservice", "start.sh")).WaitForExit();
        }

        private static JObject State() => JObject.Parse(File.ReadAllText(StatePath));

        /// <summary>
        /// The lambda changes the parsed object in place, and the whole document is then written
        /// back over the file.
        /// </summary>
        private static void EditState(Action<JObject> edit)
        {
            var state = State();
            edit(state);
            File.WriteAllText(StatePath, state.ToString());
        }

        /// <summary>
        /// Gives null when no user has that login, which the removal check relies on.
        /// </summary>
        private static JToken StoredUser(string login) => State()["users"].FirstOrDefault(u => (string)u["login"] == login);

        /// <summary>
        /// First throws when no subscription has that id.
        /// </summary>
        private static JToken StoredSubscription(int id) => State()["subscriptions"].First(s => (int)s["id"] == id);

        /// <summary>
        /// Registers a unique account and signs it in, so UserInfo.CurrentUser holds it afterwards;
        /// either step failing fails the calling test here.
        /// </summary>
        private async Task<string> SignedInNewAccount(string password)
        {
            var login = "user" + Guid.NewGuid().ToString("N");
            Assert.True(await api.CreateUser(login, password, login + "@example.com", true, false, "", MachineFingerprint.ComputeFingerprint()));
            Assert.True(await UserMethods.SetCurrentUser(login, password, api));
            return login;
        }

        [Fact]
        public async Task RegisteredAccountSignsInWithItsOwnPasswordAndSubscriptionOnly()
        {
            var login = await SignedInNewAccount("secret");

            var stored = StoredUser(login);
            // The stored hash must equal SHA-256 of the password followed by this account's salt,
            // as in "secret" plus salt.
            Assert.Equal(Tools.Extensions.CalculateSHA256Hash("secret" + stored["salt"]), (string)stored["hash"]);
            Assert.Equal(login, UserInfo.CurrentUser.Login);
            // A newly registered main account gets exactly these four rights in this order, and
            // its subscription holds no shops.
            Assert.Equal(new List<UserRights> { UserRights.WAREHOUSE_NORM_CHANGE, UserRights.USER_MANAGEMENT, UserRights.SETTINGS, UserRights.SEND_ORDER_TO_KAMSOFT },
                UserInfo.CurrentUser.UserRights);
            Assert.Equal(0, UserInfo.CurrentUser.SubscriptionInfo.NumberOfShops);
            Assert.Empty(UserInfo.CurrentUser.SubscriptionInfo.UserShopIDs);
            // A wrong password and an unknown login are both refused.
            Assert.False(await UserMethods.SetCurrentUser(login, "wrong", api));
            Assert.False(await UserMethods.SetCurrentUser("x" + login, "secret", api));
            // Registering a taken login returns false, and the next line shows that no second
            // record was written.
            Assert.False(await api.CreateUser(login, "other", "other@example.com", true, false, "", "pc"));
            Assert.Single(State()["users"], u => (string)u["login"] == login);
        }

        [Fact]
        public async Task ChangedPasswordReplacesTheOldOne()
        {
            var login = await SignedInNewAccount("old");

            // The stored hash must then match the new password, so the new password signs in and
            // the old one no longer does.
            Assert.True(await api.ChangePassword(login, "new"));

            var stored = StoredUser(login);
            Assert.Equal(Tools.Extensions.CalculateSHA256Hash("new" + stored["salt"]), (string)stored["hash"]);
            Assert.True(await UserMethods.SetCurrentUser(login, "new", api));
            Assert.False(await UserMethods.SetCurrentUser(login, "old", api));
            // Changing the password of an unknown login returns false.
            Assert.False(await api.ChangePassword("x" + login, "new"));
        }

        /// <summary>
        /// Runs the Users button's handler of a new main window: the messages shown, and how many users the window that opened
        /// lists (0 when none opened).
        /// </summary>
        private static (string, int) ClickUsers()
        {
            var shown = new List<string>();
            int listed = 0;
            Ui.Run(async () =>
            {
                // Texts of message boxes closed while the body runs are gathered into shown.
                using (Ui.CloseMessages(shown))
                using (var main = new Main())
                {
                    main.UsersButton_Click(main, EventArgs.Empty);
                    // SingleOrDefault gives null when the handler refused and throws if two user
                    // windows are open.
                    var opened = Application.OpenForms.OfType<UsersForm>().SingleOrDefault();
                    if (opened != null)
                    {
                        var grid = opened.Controls.OfType<DataGridView>().Single();
                        // The rows load after the window opens, so the count is read only once
                        // there is at least one.
                        await Ui.Until(() => grid.RowCount > 0);
                        listed = grid.RowCount;
                        opened.Close();
                    }
                }
            });
            // Messages are joined with newlines, so a click that shows none gives an empty string.
            return (string.Join("\n", shown), listed);
        }

        [Fact]
        public async Task SubscriptionUsersAreAddedGivenRightsAndRemoved()
        {
            var mainLogin = await SignedInNewAccount("secret");
            var main = UserInfo.CurrentUser;
            var login = "user" + Guid.NewGuid().ToString("N");
            // Adds a second account to the main account's subscription and company, with the same
            // acceptance flags.
            Assert.True(await api.CreateUser(login, "pw", "Added", main.RegulationAccept, main.NewsletterAccept, "", "pc",
                main.SubscriptionInfo.SubscriptionID, main.SubscriptionInfo.CompanyID));

            var users = await api.GetSubscriptionUsers(main.SubscriptionInfo.ApiKey);
            var added = users.Single(u => u.Login == login);
            Assert.False(added.IsMainAccount);
            Assert.Empty(await api.GetUserRights(added.Id));
            // The service reports the main account with the rights that sign-in put on
            // CurrentUser.
            Assert.Equal(main.UserRights, users.Single(u => u.IsMainAccount).UserRightsList);

            // The main window's Users button keeps out a user without USER_MANAGEMENT and lets the main account in.
            Assert.True(await UserMethods.SetCurrentUser(login, "pw", api));
            Assert.Equal(("You have no right to manage users.", 0), ClickUsers());
            Assert.True(await UserMethods.SetCurrentUser(mainLogin, "secret", api));
            // The main account sees no message and a list of two users: itself and the account
            // just added.
            Assert.Equal(("", 2), ClickUsers());

            // Add user with a login that is taken: the user is told, and the dialog stays open.
            var refused = new List<string>();
            var result = DialogResult.None;
            Ui.Run(async () =>
            {
                using (Ui.CloseMessages(refused))
                using (var addUser = new Forms.HelperForms.AddUser())
                {
                    addUser.Show();
                    Ui.Field<TextBox>(addUser, "loginTextBox").Text = login;
                    Ui.Field<TextBox>(addUser, "passwordTextBox").Text = "other";
                    Ui.Field<Button>(addUser, "createButton").PerformClick();
                    // Waits for the refusal message and for the form to be enabled again, which
                    // marks the end of the create attempt.
                    await Ui.Until(() => refused.Any() && addUser.Enabled);
                    result = addUser.DialogResult;
                }
            });
            Assert.EndsWith("User not created", refused.Single());
            // A result of None means that the dialog did not close on the refusal.
            Assert.Equal(DialogResult.None, result);
            Assert.Equal(2, (await api.GetSubscriptionUsers(main.SubscriptionInfo.ApiKey)).Count);

            // Each entry is built from StringAt183 with a user id, a right and a 1 or 0; the
            // checks below show that 1 grants the right and 0 takes it away.
            await api.UpdateUserRights(new List<string> {
                string.Format(StringTable.StringAt183(), added.Id, UserRights.SETTINGS, 1),
                string.Format(StringTable.StringAt183(), main.ID, UserRights.SEND_ORDER_TO_KAMSOFT, 0) });
            Assert.Equal(new[] { "SETTINGS" }, StoredUser(login)["rights"].Values<string>());
            Assert.DoesNotContain("SEND_ORDER_TO_KAMSOFT", StoredUser(mainLogin)["rights"].Values<string>());

            // After removal the record is gone and only the main account is listed.
            await api.RemoveUserWithId(added.Id, main.SubscriptionInfo.ApiKey, main.PasswordHash, main.ID);
            Assert.Null(StoredUser(login));
            Assert.Equal(new[] { main.ID }, (await api.GetSubscriptionUsers(main.SubscriptionInfo.ApiKey)).Select(u => u.Id));
        }

        [Fact]
        public async Task SignInThatFailsIsToldAndLeavesTheLoginWindowUsable()
        {
            // An e-mail typed with a comma, which Add user takes unchecked, breaks the sign-in answer apart.
            var login = "user" + Guid.NewGuid().ToString("N");
            Assert.True(await api.CreateUser(login, "pw", "jan,kowalski@example.com", true, false, "", "pc"));
            var shown = new List<string>();
            Ui.Run(async () =>
            {
                using (Ui.CloseMessages(shown))
                using (var form = new LoginForm())
                {
                    form.Show();
                    var busy = Ui.Field<PictureBox>(form, "busyPictureBox");
                    // Typing waits until the busy picture hides, so startup work cannot overwrite
                    // the fields.
                    await Ui.Until(() => !busy.Visible);
                    Ui.Field<TextBox>(form, "usernameTextBox").Text = login;
                    Ui.Field<TextBox>(form, "passwordTextBox").Text = "pw";
                    var loginButton = Ui.Field<Button>(form, "loginButton");
                    loginButton.PerformClick();
                    // Waits for the error message and for the login button to be enabled again.
                    await Ui.Until(() => shown.Any() && loginButton.Enabled);
                    Assert.False(busy.Visible);
                    // A result of None means the login window stays open for another try.
                    Assert.Equal(DialogResult.None, form.DialogResult);
                }
            });
            Assert.Single(shown);
        }

        [Fact]
        public async Task FeedbackIsStoredAndAnEmptyMessageRefused()
        {
            // The unique topic keeps this test's feedback apart from any other in the shared
            // state.
            var topic = Guid.NewGuid().ToString();

            Assert.False(await api.SendFeedback("", "a@example.com", topic));
            Assert.True(await api.SendFeedback("Hello", "a@example.com", topic));

            // Only the non-empty message is stored.
            Assert.Equal(new[] { "Hello" }, State()["feedback"].Where(f => (string)f["topic"] == topic).Select(f => (string)f["message"]));
        }

        [Fact]
        public async Task ShopsOverTheSubscriptionsLimitAreDropped()
        {
            var login = await SignedInNewAccount("secret");
            var subscriptionId = UserInfo.CurrentUser.SubscriptionInfo.SubscriptionID;
            string first = login + "a", second = login + "b";
            // Connection strings are keyed by shop name, and CheckShopIds removes those of shops
            // it drops.
            DatabaseConnectionInfo.ConnStrings[first] = first;

            // A fresh subscription pays for 0 shops, so shop 11 is over the limit: the check
            // returns false and removes its connection string.
            Assert.False(await UserMethods.CheckShopIds(new Dictionary<string, int> { { first, 11 } }));
            Assert.False(DatabaseConnectionInfo.ConnStrings.ContainsKey(first));

            // Only a test's own state changes what the subscription pays for.
            EditState(state => state["subscriptions"].First(s => (int)s["id"] == subscriptionId)["numberOfShops"] = 1);
            // Signs in again so that CurrentUser picks up the limit of 1.
            Assert.True(await UserMethods.SetCurrentUser(login, "secret", api));
            DatabaseConnectionInfo.ConnStrings[first] = first;
            DatabaseConnectionInfo.ConnStrings[second] = second;

            // With a limit of 1, shop 11 is kept and 12 is dropped, and dropping any shop makes
            // the result false.
            Assert.False(await UserMethods.CheckShopIds(new Dictionary<string, int> { { first, 11 }, { second, 12 } }));
            Assert.Equal(new[] { 11 }, StoredSubscription(subscriptionId)["shopIds"].Values<int>());
            Assert.Equal(new[] { 11 }, UserInfo.CurrentUser.SubscriptionInfo.UserShopIDs);
            // The kept shop's entry stays, and it is removed here so that the shared dictionary is
            // left as it was.
            Assert.True(DatabaseConnectionInfo.ConnStrings.Remove(first));
            Assert.False(DatabaseConnectionInfo.ConnStrings.ContainsKey(second));
        }

        [Fact]
        public async Task NewerVersionIsDownloadedAndStarted()
        {
            // With the version the service offers at first, the check returns true.
            Assert.True(await UpdateChecker.CheckForUpdatesAsync());

            // The update offered is a small program that leaves a mark when it is started.
            var files = Path.Combine(Path.GetDirectoryName(StatePath), "files");
            var marker = Path.Combine(files, "started");
            Directory.CreateDirectory(files);
            File.Delete(marker);
            // AssemblyBuilderAccess.Save writes the emitted assembly into the folder the service
            // offers files from.
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Update"), AssemblyBuilderAccess.Save, files);
            var type = assembly.DefineDynamicModule("Update", "Update.exe").DefineType("Update");
            var main = type.DefineMethod("Main", MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            var il = main.GetILGenerator();
            // The body is File.WriteAllText(marker, "") followed by a return, so starting the
            // program creates an empty marker file.
            il.Emit(OpCodes.Ldstr, marker);
            il.Emit(OpCodes.Ldstr, "");
            il.Emit(OpCodes.Call, typeof(File).GetMethod("WriteAllText", new[] { typeof(string), typeof(string) }));
            il.Emit(OpCodes.Ret);
            type.CreateType();
            // The entry point must be set before Save, or the saved file is not a runnable
            // program.
            assembly.SetEntryPoint(main);
            assembly.Save("Update.exe");
            // The original block is kept so that the finally clause can put it back even when an
            // assertion fails.
            var versions = State()["versions"];
            EditState(state => state["versions"]["assemblyVersion"] = "99.0.0.0");
            try
            {
                Assert.False(await UpdateChecker.CheckForUpdatesAsync());
                // The copy placed in Constants.Temp must match the offered file byte for byte.
                Assert.Equal(File.ReadAllBytes(Path.Combine(files, "Update.exe")), File.ReadAllBytes(Path.Combine(Constants.Temp, "Update.exe")));
                // Polls up to 100 times at 100 ms, about 10 seconds, for the started program to
                // write the marker.
                for (var i = 0; i < 100 && !File.Exists(marker); i++)
                    await Task.Delay(100);
                Assert.True(File.Exists(marker));
            }
            finally
            {
                EditState(state => state["versions"] = versions);
            }
        }
    }
}
