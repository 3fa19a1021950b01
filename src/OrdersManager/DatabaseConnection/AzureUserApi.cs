/*
 * Wraps calls to a remote HTTP service behind IUserApi. Each method builds a RestSharp request on
 * one shared client and adds a query parameter. Most also add a text body built from StringTable
 * fragments and the caller's values, then await the response and turn its raw content into a
 * result. Responses are parsed by position, from comma-, pipe- or semicolon-separated text trimmed
 * by fixed character counts; the one exception is subscription users, which are read as JSON.
 * Several methods read UserInfo.CurrentUser, so they need a current user, and for
 * AddShopsToSubscription its SubscriptionInfo, set before they run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading.Tasks;
using App.Localization;
using AppStartup;
using Newtonsoft.Json;
using OrdersManager.Tools;
using OrdersManager.UserManagement;
using RestSharp;

namespace OrdersManager.DatabaseConnection
{
    public class AzureUserApi : IUserApi
    {
        /// <summary>
        /// Static, so it is read once when the class is first used and is shared by every instance.
        /// </summary>
        static string baseUrl = StringTable.GetText475();
        public AzureUserApi()
        {
            // Every request in this class goes through this client, and requests give relative
            // resources against this base.
            Client = new RestClient(baseUrl);
        }
        public void PingAzureFunctions()
        {
            var request = new RestRequest(StringTable.GetText469(), Method.GET);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText471());
            // The returned task is not awaited, so the method returns as soon as the call starts
            // and neither the response nor any failure is observed.
            Client.ExecuteTaskAsync(request);
        }

        public async Task<UserInfo> GetUserWith(string login, string password)
        {
            var request = new RestRequest(StringTable.GetText507(), Method.POST);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText508(), ParameterType.QueryStringWithoutEncode);
            var data = StringTable.GetText509() + login + StringTable.GetText510() + password + StringTable.GetText488();
            request.AddParameter(StringTable.GetText474(), data, ParameterType.RequestBody);

            var response = await Client.ExecuteTaskAsync(request);
            // The cleanup runs before the status check, so a non-OK response still has its content
            // processed before null is returned.
            var responseContent = response.Content.Replace(StringTable.GetText492(), StringTable.StringAt37());

            if (response.StatusCode != System.Net.HttpStatusCode.OK)
                return null;

            // Fields are found only by position, so the server must send at least nine values in
            // exactly this order with no comma inside any value.
            var responseValues = responseContent.Split(new char[] { ',' });
            
            var userid = responseValues[0];
            var accountEmail = responseValues[1];
            var accountCreationDate = responseValues[2];
            var lastLoginDate = responseValues[3];
            var regulationAccept = responseValues[4];
            var newsletterAccept = responseValues[5];
            var isMainAccount = responseValues[6];
            var pchash = responseValues[7];
            var userGuidId = responseValues[8];            

            // Each Parse throws FormatException on a malformed field; for example, a first field
            // "42" becomes ID 42. Dates use the GetText511 format with the invariant culture, so
            // the local culture does not change the result.
            UserInfo result = new UserInfo()
            {
                Login = login,
                Email = accountEmail,
                ID = int.Parse(userid),
                AccountCreatedDate = DateTime.ParseExact(accountCreationDate, StringTable.GetText511(), CultureInfo.InvariantCulture),
                LastLoginDate = DateTime.ParseExact(lastLoginDate, StringTable.GetText511(), CultureInfo.InvariantCulture),
                RegulationAccept = bool.Parse(regulationAccept),
                NewsletterAccept = bool.Parse(newsletterAccept),
                IsMainAccount = bool.Parse(isMainAccount),
                PasswordHash = pchash,
                GuidID = Guid.Parse(userGuidId)
            };

            return result;
        }

        public async Task<bool> CreateUser(string tLoginText, string tPasswordText, string email, bool regulationsAccept, 
            bool newsletterAccept, string sellerName, string pchash, int subscriptionId = -1, int companyID = -1)
        {
            var request = new RestRequest(StringTable.GetText489(), Method.POST);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText490(), ParameterType.QueryStringWithoutEncode);

            // A fresh 30-character salt per account means two users with the same password still
            // get different hashes.
            var salt = RandomText.RandomString(30);
            var saltedPassword = tPasswordText + salt;
            // Hashes the password followed by the salt. The salt is sent next to the hash so that
            // the same concatenation can be hashed again later for comparison.
            var hash = Tools.Extensions.CalculateSHA256Hash(saltedPassword);
            
            // The template is filled positionally with ten values in this order. The bools format
            // as "True" or "False", and the ids stay -1 when the caller omits them.
            string request_body = string.Format(StringTable.GetText491(),
                                  tLoginText, hash, salt, email , regulationsAccept, newsletterAccept, pchash, sellerName, subscriptionId, companyID);

            request.AddParameter(StringTable.GetText474(), request_body, ParameterType.RequestBody);
            var response = await Client.ExecuteTaskAsync(request);
            // A non-OK status becomes an exception whose message is the raw response content,
            // unlike GetUserWith, which returns null.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
                throw new Exception(response.Content);

            // Even a 200 response can mean rejection: if the cleaned content contains the
            // GetText493 fragment, the method reports false.
            if (response.Content.Replace(StringTable.GetText492(), StringTable.StringAt37()).Contains(StringTable.GetText493()))
                return false;

            return true;

        }

        public async Task<bool> ChangePassword(string login, string password)
        {
            var request = new RestRequest(StringTable.GetText483(), Method.POST);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText484(), ParameterType.QueryStringWithoutEncode);

            // A new salt on every change means the stored hash differs even when the same password
            // is set again.
            var salt = RandomText.RandomString(30);
            var saltedPassword = password + salt;
            var hash = Tools.Extensions.CalculateSHA256Hash(saltedPassword);
            var request_body = StringTable.GetText485() + login + StringTable.GetText486()
                + hash + StringTable.GetText487() + salt + StringTable.GetText488();
            request.AddParameter(StringTable.GetText474(), request_body, ParameterType.RequestBody);
            var response = await Client.ExecuteTaskAsync(request);

            // Only HTTP 200 counts as success; any other status, including other 2xx codes,
            // returns false.
            return response.StatusCode == System.Net.HttpStatusCode.OK;
        }

        public async Task<string> GetLatestVersions()
        {
            var request = new RestRequest(StringTable.GetText494(), Method.GET);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText495(), ParameterType.QueryStringWithoutEncode);

            var response = await Client.ExecuteTaskAsync(request);

            // Any non-success status is turned into a ServerException with a localized message.
            if (!response.IsSuccessful)
                throw new ServerException(StringTable.GetText496());

            var responseContent = response.Content;
            
            // Drops three characters from each end of the content. For example, a 10-character
            // content keeps the 4 characters at indexes 3 to 6. Content shorter than 6 characters
            // makes Substring throw ArgumentOutOfRangeException.
            return responseContent.Substring(3, responseContent.Length - 6);
        }

        public async Task<List<UserRights>> GetUserRights(int userid)
        {
            var request = new RestRequest(StringTable.GetText502(), Method.POST);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText503(), ParameterType.QueryStringWithoutEncode);

            var body = string.Format(StringTable.GetText504(), userid);

            request.AddParameter(StringTable.GetText474(), body, ParameterType.RequestBody);
            var response = await Client.ExecuteTaskAsync(request);
            var responseContent = response.Content;

            // Null or empty content yields an empty list instead of an error, so callers see "no
            // rights" in that case.
            if (string.IsNullOrEmpty(responseContent))
                return new List<UserRights>();

            // Removes one character from each end; for example, a 7-character content keeps its
            // middle 5.
            responseContent = responseContent.Substring(1, responseContent.Length - 2);
            var rights = responseContent.Split(new char[] { ',' }).Select(p =>
            {
                UserRights right;
                // TryParse accepts enum names or numeric strings. When it fails, right keeps the
                // enum's zero value, and that value is still added to the list.
                Enum.TryParse(p, out right);
                return right;
            }).ToList();
            
            return rights;
        }

        public async Task<Subscription> GetUserSubscriptionInfo(Guid userid)
        {
            var request = new RestRequest(StringTable.GetText505(), Method.POST);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText506(), ParameterType.QueryStringWithoutEncode);


            // Reuses the single-placeholder body template from GetUserRights; the Guid is
            // formatted in its default hyphenated form.
            var body = string.Format(StringTable.GetText504(), userid);
            request.AddParameter(StringTable.GetText474(), body, ParameterType.RequestBody);
            var response = await Client.ExecuteTaskAsync(request);
            var responseContent = response.Content;

            // Trims one character from each end, then splits on '|'. At least six fields must
            // follow in this order, or the indexing below throws.
            var responseValues = responseContent.Substring(1, responseContent.Length - 2).Split(new char[] { '|' });

            var result = new Subscription();
            result.SubscriptionID = int.Parse(responseValues[0]);
            result.CompanyID = int.Parse(responseValues[1]);
            result.NumberOfShops = int.Parse(responseValues[2]);
            // This date uses the StringAt214 format, not the GetText511 format used for login
            // dates.
            result.ValidTo = DateTime.ParseExact(responseValues[3], StringTable.StringAt214(), CultureInfo.InvariantCulture);
            result.ApiKey = responseValues[4];
            // An empty sixth field gives an empty list. Otherwise it holds semicolon-separated
            // ids, so "3;7" becomes [3, 7].
            if (string.IsNullOrEmpty(responseValues[5]))
                result.UserShopIDs = new List<int>();
            else
                result.UserShopIDs = responseValues[5].Split(new char[] { ';' }).Select(int.Parse).ToList();

            return result;
        }

        /// <summary>
        /// Not async: it hands back RestSharp's task so the caller can await completion, but the
        /// response is never inspected.
        /// </summary>
        public Task UpdateUserRights(List<string> usersRightsChanges)
        {
            var request = new RestRequest(StringTable.GetText472(), Method.POST);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText473(), ParameterType.QueryStringWithoutEncode);

            // Entries are joined with the StringAt41 separator, so an empty list sends an empty
            // body.
            string body = string.Join(StringTable.StringAt41(), usersRightsChanges);
            request.AddParameter(StringTable.GetText474(), body, ParameterType.RequestBody);
            return Client.ExecuteTaskAsync(request);
        }

        public async Task<List<SubscriptionUser>> GetSubscriptionUsers(string apiKey)
        {
            var request = new RestRequest(StringTable.GetText499(), Method.GET);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText500(), ParameterType.QueryStringWithoutEncode);

            // The key goes as an encoded query parameter, unlike the unencoded parameter added
            // before it.
            request.AddParameter(StringTable.GetText501(), apiKey, ParameterType.QueryString);

            var response = await Client.ExecuteTaskAsync(request);

            // The content is read as a JSON array of SubscriptionUser, and the status code is not
            // checked first.
            return JsonConvert.DeserializeObject<List<SubscriptionUser>>(response.Content);
        }

        public async Task RemoveUserWithId(int id, string apiKey, string userPasswordHash, int currentUserId)
        {
            var request = new RestRequest(StringTable.GetText512(), Method.DELETE);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText513());

            request.AddParameter(StringTable.GetText514(), id);
            request.AddParameter(StringTable.GetText501(), apiKey);
            request.AddParameter(StringTable.GetText515(), userPasswordHash);
            request.AddParameter(StringTable.GetText516(), currentUserId);

            // The response is discarded, so a failed removal is not reported to the caller.
            await Client.ExecuteTaskAsync(request);
        }

        public async Task<bool> SendFeedback(string body, string email, string topic)
        {
            var request = new RestRequest(StringTable.GetText519(), Method.POST);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText520(), ParameterType.QueryStringWithoutEncode);
            var request_body = StringTable.GetText521() + body + StringTable.GetText522() + email + StringTable.GetText523() + topic + StringTable.GetText488();

            request.AddParameter(StringTable.GetText474(), request_body, ParameterType.RequestBody);
            var response = await Client.ExecuteTaskAsync(request);

            // Like ChangePassword, only HTTP 200 counts as success.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
                return false;

            return true;
        }

        public async Task AddShopsToSubscription(List<int> shopIdsFromDbs)
        {
            var request = new RestRequest(StringTable.GetText480(), Method.POST);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText481(), ParameterType.QueryStringWithoutEncode);

            // The joined shop ids fill the first placeholder and the current subscription id fills
            // the second. This throws NullReferenceException if CurrentUser or its
            // SubscriptionInfo is null.
            var request_body = string.Format(StringTable.GetText482(), string.Join(StringTable.StringAt41(), shopIdsFromDbs),
                UserInfo.CurrentUser.SubscriptionInfo.SubscriptionID);
            request.AddParameter(StringTable.GetText474(), request_body, ParameterType.RequestBody);

            await Client.ExecuteTaskAsync(request);
        }

        //settings handling
        public async Task<string> GetSettings()
        {
            var request = new RestRequest(StringTable.GetText497(), Method.GET);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText498(), ParameterType.QueryStringWithoutEncode);


            // The current user's ID is sent unencoded in the query string, so CurrentUser must be
            // set before the call.
            request.AddParameter(StringTable.StringAt180(), UserInfo.CurrentUser.ID, ParameterType.QueryStringWithoutEncode);
            var response = await Client.ExecuteTaskAsync(request);
            // The cleaned content is returned whatever the status code, so an error body reaches
            // the caller as if it were settings.
            var responseContent = response.Content.Replace(StringTable.GetText492(), StringTable.StringAt37());

            return responseContent;


        }

        public async Task SaveSettings(string encrypted)
        {
            var request = new RestRequest(StringTable.GetText517(), Method.POST);
            request.AddParameter(StringTable.GetText470(), StringTable.GetText518(), ParameterType.QueryStringWithoutEncode);

            // Shares the two-placeholder template used by AddShopsToSubscription, here filled with
            // the user ID and then the encrypted settings text.
            string body = string.Format(StringTable.GetText482(), UserInfo.CurrentUser.ID, encrypted);
            request.AddParameter(StringTable.GetText474(), body, ParameterType.RequestBody);
            
            await Client.ExecuteTaskAsync(request);
        }

        /// <summary>
        /// Assigned once in the constructor and reused for every request this instance makes.
        /// </summary>
        private RestClient Client { get; set; }
    }
}
