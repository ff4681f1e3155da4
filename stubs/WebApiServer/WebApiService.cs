// Stand-in for the provider's web API server: the accounts, contacts, avatars, files and settings the service keeps,
// seeded from accounts.json, and the answer to each request the program's web API client sends. The program's own
// requests (hello, balancing, register) carry the program's credentials; sign-in (authorize) carries the user's login
// and password; every other request carries the SIP login and password that sign-in gave.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ProfileApi;
using SipPhone.CommApp.WebApiClient;

namespace WebApiServer
{
    public class Account
    {
        public string login, password, sipUser, sipPassword, domain, email;
        public double balance;
        public CTpresonalData profile = new CTpresonalData();
        public List<CTcontact> contacts = new List<CTcontact>();
        public Dictionary<string, string> voicemail = new Dictionary<string, string>();
        [JsonIgnore] public byte[] avatar;
        [JsonIgnore] public DateTime avatarTime;
    }

    /// <summary>The call and message rate of the numbers that start with prefix.</summary>
    public class Rate
    {
        public string prefix;
        public double call, sms;
    }

    public class WebApiService
    {
        public class Reply
        {
            public int Code;
            public string ContentType = "application/json; charset=utf-8";
            public byte[] Body = new byte[0];
        }

        public string clientUser, clientPassword, minVersion, turn, offnetPrefix;
        public List<Rate> rates = new List<Rate>();
        public List<Account> accounts = new List<Account>();
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private readonly List<string> feedback = new List<string>();
        private int lastContactId;

        public static WebApiService Load(string path)
        {
            WebApiService service = JsonConvert.DeserializeObject<WebApiService>(File.ReadAllText(path));
            foreach (Account account in service.accounts)
            {
                account.contacts = account.contacts.Select(service.Stored).ToList();
            }
            return service;
        }

        public Reply Handle(string path, string user, string password, byte[] body, string fileName)
        {
            if (path == "hello.ashx" || path == "balancing.ashx" || path == "register.ashx")
            {
                return user == clientUser && password == clientPassword ? ProgramRequest(path, Data(body)) : Status(401);
            }
            Account account = path == "authorize.ashx"
                ? accounts.Find(a => a.login == user && a.password == password)
                : accounts.Find(a => a.sipUser == user && a.sipPassword == password);
            if (account == null)
            {
                return Status(401);
            }
            if (path == "upload.ashx" || path == "avatar_upload.ashx")
            {
                return FileRequest(path, account, body, fileName);
            }
            return UserRequest(path, account, Data(body));
        }

        private Reply ProgramRequest(string path, JToken data)
        {
            switch (path)
            {
                case "hello.ashx":
                    return Json(new HData { mv = minVersion });
                case "balancing.ashx":
                    BServers servers = new BServers { turn = turn };
                    foreach (string domain in accounts.Select(a => a.domain).Distinct())
                    {
                        servers.servers.Add(new BOneServer { dns = domain, prefix = "" });
                        servers.servers.Add(new BOneServer { dns = domain, prefix = offnetPrefix });
                    }
                    return Json(servers);
                default:
                    string login = (string)data["login"];
                    if (string.IsNullOrEmpty(login) || accounts.Exists(a => a.login == login))
                    {
                        return Status(409);
                    }
                    long lastSipUser = accounts.Select(a => { long n; return long.TryParse(a.sipUser, out n) ? n : 0; }).DefaultIfEmpty(100000).Max();
                    Account account = new Account
                    {
                        login = login, password = (string)data["password"], email = (string)data["email"],
                        sipUser = (lastSipUser + 1).ToString(), sipPassword = Guid.NewGuid().ToString("N").Substring(0, 12),
                        domain = accounts.Count > 0 ? accounts[0].domain : "127.0.0.1",
                    };
                    account.profile.un = login;
                    account.profile.em = account.email;
                    accounts.Add(account);
                    return Status(201);
            }
        }

        private Reply FileRequest(string path, Account account, byte[] body, string fileName)
        {
            if (path == "avatar_upload.ashx")
            {
                account.avatar = body;
                account.avatarTime = DateTime.UtcNow;
                return Json(new Dictionary<string, DateTime> { { "t", account.avatarTime } });
            }
            string id = Guid.NewGuid().ToString("N") + Path.GetExtension(fileName ?? "");
            files[id] = body;
            return new Reply { Code = 200, ContentType = "text/plain", Body = Encoding.UTF8.GetBytes(id) };
        }

        private Reply UserRequest(string path, Account account, JToken data)
        {
            switch (path)
            {
                case "authorize.ashx":
                    return Json(new CTauthorize { l = account.sipUser, p = account.sipPassword });
                case "contacts.ashx":
                    int group = (int?)data["id"] ?? 0;
                    return Json(account.contacts.Where(c => group == 0 || c.id == group).ToList());
                case "contact_add.ashx":
                    CTcontact added = Stored(data.ToObject<CTcontact>());
                    account.contacts.Add(added);
                    return Json(added);
                case "contact_update.ashx":
                case "contact_delete.ashx":
                    int index = account.contacts.FindIndex(c => c.id == (int)data["id"]);
                    if (index < 0)
                    {
                        return Status(404);
                    }
                    if (path == "contact_delete.ashx")
                    {
                        account.contacts.RemoveAt(index);
                        return Status(200);
                    }
                    CTcontact changed = data.ToObject<CTcontact>();
                    MarkProfiles(changed);
                    account.contacts[index] = changed;
                    return Json(changed);
                case "avatars.ashx":
                    DateTime after = (DateTime)data["date"];
                    HashSet<string> logins = new HashSet<string>(account.contacts.SelectMany(c => c.items).Select(i => i.login));
                    return Json(accounts.Where(a => a.avatar != null && a.avatarTime > after && logins.Contains(a.sipUser))
                        .Select(a => new ATcheck { l = a.sipUser }).ToList());
                case "avatar.ashx":
                    Account owner = accounts.Find(a => a.sipUser == (string)data["id"] || a.login == (string)data["id"]);
                    return owner == null || owner.avatar == null ? Status(404) : new Reply { Code = 200, ContentType = "image/jpeg", Body = owner.avatar };
                case "avatar_delete.ashx":
                    account.avatar = null;
                    account.avatarTime = DateTime.UtcNow;
                    return Status(200);
                case "download.ashx":
                    byte[] file;
                    return files.TryGetValue((string)data["id"] ?? "", out file) ? new Reply { Code = 200, ContentType = "application/octet-stream", Body = file } : Status(404);
                case "profile.ashx":
                    return Json(account.profile);
                case "profile_update.ashx":
                    ContactClass update = data.ToObject<ContactClass>();
                    foreach (FieldInfo field in typeof(ContactClass).GetFields())
                    {
                        string value = (string)field.GetValue(update);
                        if (value != null)
                        {
                            field.SetValue(account.profile, value == "NULL" ? "" : value);
                        }
                    }
                    return Status(200);
                case "password.ashx":
                    if ((string)data["old"] != account.password || string.IsNullOrEmpty((string)data["new"]))
                    {
                        return Status(403);
                    }
                    account.password = (string)data["new"];
                    return Status(200);
                case "feedback.ashx":
                    feedback.Add(account.login + ": " + (string)data["text"]);
                    return Status(200);
                case "search.ashx":
                    return Json(Search(data.Children<JProperty>().FirstOrDefault()));
                case "balance.ashx":
                    return Json(new CTbalance { bv = account.balance });
                case "voicemail.ashx":
                    return Json(account.voicemail);
                case "voicemail_set.ashx":
                    account.voicemail[(string)data["setting"]] = (string)data["value"];
                    return Status(200);
                case "rates.ashx":
                    string number = (string)data["number"] ?? "";
                    Rate rate = rates.Where(r => number.StartsWith(r.prefix)).OrderByDescending(r => r.prefix.Length).FirstOrDefault();
                    CRnumber numberRates = new CRnumber();
                    numberRates.cr.r = rate == null ? -1 : rate.call;
                    numberRates.sr.r = rate == null ? -1 : rate.sms;
                    return Json(numberRates);
                case "remove.ashx":
                    accounts.Remove(account);
                    return Status(200);
                default:
                    return Status(404);
            }
        }

        /// <summary>The users found by phone number ("pn"), e-mail ("em") or a text in their login or name ("q").</summary>
        private List<CTcontact> Search(JProperty query)
        {
            string text = query == null ? "" : (string)query.Value ?? "";
            IEnumerable<Account> found = accounts.Where(a =>
                query == null ? false
                : query.Name == "pn" ? a.sipUser.Contains(text)
                : query.Name == "em" ? string.Equals(a.profile.em, text, StringComparison.OrdinalIgnoreCase)
                : (a.login + " " + a.profile.fn + " " + a.profile.ln).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            return found.Select(a => new CTcontact
            {
                firstName = a.profile.fn,
                lastName = a.profile.ln,
                items = { new CTitem { login = a.sipUser, value = a.sipUser, firstName = a.profile.fn, lastName = a.profile.ln, email = a.profile.em } },
            }).ToList();
        }

        /// <summary>A new contact with the next id, its items of the service's users marked as their profiles.</summary>
        private CTcontact Stored(CTcontact contact)
        {
            contact.id = ++lastContactId;
            MarkProfiles(contact);
            return contact;
        }

        private void MarkProfiles(CTcontact contact)
        {
            foreach (CTitem item in contact.items)
            {
                Account user = accounts.Find(a => a.sipUser == item.value);
                item.login = user == null ? null : user.sipUser;
            }
        }

        private static JToken Data(byte[] body)
        {
            string text = Encoding.UTF8.GetString(body);
            return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text)["d"] ?? new JObject();
        }

        private static Reply Json(object answer)
        {
            return new Reply { Code = 200, Body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer)) };
        }

        private static Reply Status(int code)
        {
            return new Reply { Code = code };
        }
    }
}
