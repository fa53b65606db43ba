// Small working replacement of the Data.com REST service, which can't be reached from here: it serves
// http://127.0.0.1:<port>/rest/ with answers computed from a JSON data file (tokens, users, companies,
// contacts, purchases). Usage: mono DataComService.exe <port> <data.json>
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DataComService
{
    public sealed class DataComServer : IDisposable
    {
        private static readonly string[] mControlParameters = { "token", "username", "password", "offset", "pageSize", "purchaseFlag", "includeGraveyard", "endUserId", "endOrgId" };

        // Filter parameters whose record member has another name.
        private static readonly Dictionary<string, string> mRecordMembers = new Dictionary<string, string>
        {
            { "levels", "level" }, { "departments", "department" }, { "zipCode", "zip" }
        };

        private readonly JObject mData;
        private readonly HttpListener mListener = new HttpListener();

        public DataComServer(JObject data, int port)
        {
            mData = data;
            BaseUrl = string.Format("http://127.0.0.1:{0}/rest/", port);
            mListener.Prefixes.Add(BaseUrl);
        }

        public string BaseUrl { get; private set; }

        public static void Main(string[] args)
        {
            var server = new DataComServer(JObject.Parse(File.ReadAllText(args[1])), int.Parse(args[0]));
            server.Start();
            Console.WriteLine("Data.com replacement listening on " + server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            mListener.Start();
            // Requests are answered one at a time on this single background thread, where the
            // public service serves many at once.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            mListener.Close();
        }

        private IEnumerable<JObject> Records(string name)
        {
            return mData[name].Children<JObject>();
        }

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = mListener.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }

                int status = 200;
                string body;
                lock (mData)
                {
                    try
                    {
                        body = Answer(context.Request.Url.AbsolutePath.Substring("/rest/".Length), context.Request.QueryString).ToString(Formatting.None);
                    }
                    catch (ServiceException ex)
                    {
                        status = ex.Status;
                        body = ex.Message;
                    }
                }

                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = body.StartsWith("[") || body.StartsWith("{") ? "application/json" : "text/plain";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JToken Answer(string path, NameValueCollection query)
        {
            var token = Records("tokens").FirstOrDefault(x => (string)x["token"] == query["token"]);
            if (token == null)
            {
                throw Error(403, "TOKEN_FAIL", "The API token is not valid.");
            }

            if ((long)token["allowance"] <= 0)
            {
                throw new ServiceException(403, "API plan limit exceeded");
            }

            token["allowance"] = (long)token["allowance"] - 1;

            JObject user = null;
            if (query["username"] != null)
            {
                user = Records("users").FirstOrDefault(x => (string)x["username"] == query["username"] && (string)x["password"] == query["password"]);
                if (user == null)
                {
                    throw Error(403, "LOGIN_FAIL", "The user name or password is not valid.");
                }
            }

            var segments = path.Split('/');
            var ids = segments.Length > 1 ? segments[1].Replace(".json", "").Split(',').Select(x => long.Parse(x, CultureInfo.InvariantCulture)).ToList() : new List<long>();
            switch (segments[0])
            {
                case "searchContact.json":
                    return Search("contacts", "graveyardStatus", query, Known, x => ContactView(x, user != null ? (string)user["username"] : null));

                case "searchCompany.json":
                    return Search("companies", "graveyarded", query, x => x, x => x);

                case "contacts":
                    if (user == null)
                    {
                        throw Error(403, "LOGIN_FAIL", "A user name and password are required.");
                    }

                    return GetContacts(ids, query, user, "points", (string)user["username"]);

                case "partnerContacts":
                    var buyer = query["endOrgId"] != null ? query["endOrgId"] + "/" + query["endUserId"] : (string)token["token"];
                    return GetContacts(ids, query, token, "pointBalance", buyer);

                case "companies":
                    return new JObject { ["companies"] = new JArray(FindRecord("companies", "companyId", ids[0])) };

                case "companyContactCount":
                    return CountContacts(FindRecord("companies", "companyId", ids[0]));

                case "user.json":
                    if (user == null)
                    {
                        throw Error(403, "LOGIN_FAIL", "A user name and password are required.");
                    }

                    return new JObject { ["points"] = user["points"], ["purchasePointsUrl"] = BaseUrl + "points" };

                case "partner.json":
                    return new JObject { ["pointBalance"] = token["pointBalance"] };
            }

            throw Error(404, "NOT_FOUND", "Unknown resource.");
        }

        /// <summary>
        /// Matches each filter parameter against the record as the service knows it (case-insensitive, '|' between
        /// alternatives), leaves graveyarded records out unless asked for, counts every match and returns the page asked for.
        /// </summary>
        private JObject Search(string collection, string graveyardMember, NameValueCollection query, Func<JObject, JObject> known, Func<JObject, JObject> view)
        {
            var matches = Records(collection).Where(x => query["includeGraveyard"] == "true" || !((bool?)x[graveyardMember] ?? false)).Select(x => Tuple.Create(x, known(x)));
            foreach (var key in query.AllKeys.Where(x => x != null && !mControlParameters.Contains(x)))
            {
                string member;
                member = mRecordMembers.TryGetValue(key, out member) ? member : key;
                var alternatives = query[key].Split('|');
                matches = matches.Where(x => x.Item2[member] is JValue value && alternatives.Any(a => string.Equals(value.ToString(CultureInfo.InvariantCulture), a, StringComparison.OrdinalIgnoreCase)));
            }

            var list = matches.ToList();
            var pageSize = int.Parse(query["pageSize"] ?? "0", CultureInfo.InvariantCulture);
            var page = list.Skip(int.Parse(query["offset"] ?? "0", CultureInfo.InvariantCulture)).Take(pageSize > 0 ? pageSize : list.Count);
            return new JObject { ["totalHits"] = list.Count, [collection] = new JArray(page.Select(x => view(x.Item1))) };
        }

        /// <summary>
        /// Returns the contacts; with purchaseFlag=true buys those the buyer does not own, a point each.
        /// </summary>
        private JObject GetContacts(List<long> ids, NameValueCollection query, JObject wallet, string pointsMember, string buyer)
        {
            var contacts = ids.Select(x => FindRecord("contacts", "contactId", x)).ToList();
            if (query["purchaseFlag"] == "true")
            {
                var toBuy = contacts.Where(x => !Owns(buyer, x)).ToList();
                if ((long)wallet[pointsMember] < toBuy.Count)
                {
                    throw Error(400, "PURCHASE_LOW_POINTS", "There are not enough points to buy the contacts.");
                }

                wallet[pointsMember] = (long)wallet[pointsMember] - toBuy.Count;
                foreach (var contact in toBuy)
                {
                    ((JArray)mData["purchases"]).Add(new JObject { ["owner"] = buyer, ["contactId"] = contact["contactId"] });
                }
            }

            return new JObject
            {
                ["totalHits"] = contacts.Count,
                ["pointBalance"] = wallet[pointsMember],
                ["contacts"] = new JArray(contacts.Select(x => ContactView(x, buyer)))
            };
        }

        private bool Owns(string owner, JObject contact)
        {
            return Records("purchases").Any(x => (string)x["owner"] == owner && (long)x["contactId"] == (long)contact["contactId"]);
        }

        /// <summary>
        /// The contact as the service knows it: one without a company name of its own is named by its company.
        /// </summary>
        private JObject Known(JObject contact)
        {
            var known = (JObject)contact.DeepClone();
            if (string.IsNullOrEmpty((string)known["companyName"]) && known["companyId"] != null)
            {
                var company = Records("companies").FirstOrDefault(x => (long)x["companyId"] == (long)known["companyId"]);
                known["companyName"] = company != null ? company["name"] : null;
            }

            return known;
        }

        /// <summary>
        /// The contact as the service shows it: owned or not for an owner; for the token alone, named by its company.
        /// </summary>
        private JObject ContactView(JObject contact, string owner)
        {
            var view = owner != null ? (JObject)contact.DeepClone() : Known(contact);
            view.Remove("department");
            view.Remove("level");
            if (owner != null)
            {
                view["owned"] = Owns(owner, contact);
            }

            return view;
        }

        /// <summary>
        /// Counts the company's contacts by department and by level.
        /// </summary>
        private JObject CountContacts(JObject company)
        {
            var id = (long)company["companyId"];
            var contacts = Records("contacts").Where(x => (long?)x["companyId"] == id && !((bool?)x["graveyardStatus"] ?? false)).ToList();
            Func<string, string, JArray> count = (member, parameter) => new JArray(contacts.GroupBy(x => (string)x[member]).Select(x => new JObject
            {
                ["name"] = x.Key,
                ["contact_count"] = x.Count(),
                ["url"] = string.Format("{0}searchContact.json?companyId={1}&{2}={3}", BaseUrl, id, parameter, Uri.EscapeDataString(x.Key ?? ""))
            }));

            return new JObject
            {
                ["id"] = id,
                ["url"] = BaseUrl + "searchContact.json?companyId=" + id,
                ["contact_count"] = contacts.Count,
                ["departments"] = count("department", "departments"),
                ["levels"] = count("level", "levels")
            };
        }

        private JObject FindRecord(string collection, string idMember, long id)
        {
            var record = Records(collection).FirstOrDefault(x => (long)x[idMember] == id);
            if (record == null)
            {
                throw Error(404, "NOT_FOUND", string.Format("No record {0} in {1}.", id, collection));
            }

            return record;
        }

        private static ServiceException Error(int status, string code, string message)
        {
            var body = new JArray(new JObject { ["httpStatusCode"] = status, ["errorCode"] = code, ["errorMsg"] = message });
            return new ServiceException(status, body.ToString(Formatting.None));
        }

        private sealed class ServiceException : Exception
        {
            public ServiceException(int status, string body) : base(body)
            {
                Status = status;
            }

            public int Status { get; private set; }
        }
    }
}
