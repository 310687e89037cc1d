// Stand-in for the VelriRen Manage server, which can't be had here. It serves only what the
// capture form, its web service proxies, BrowserForm and SingleSignOnForm call, working from the
// data file (companies, members, contacts, version reply). What it stores, the member hashes it
// issues and the codes it mails go to files in the state folder, where a person or a test reads
// them. The identity provider for single sign-on and the mail service are plain stand-ins too.
//
// usage: ManageServer.exe [--data data.json] [--state manage-state] [--prefix http://*:80/]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ManageServer
{
    class Data
    {
        public string Version;
        public List<Company> Companies = new List<Company>();
    }

    class Company
    {
        public string Id, Codebase;
        public bool Ssl;
        public List<Member> Members = new List<Member>();
        public List<Contact> Contacts = new List<Contact>();
    }

    class Member
    {
        public string Id, Password, Email, SecondFactor, Pin, Secret;
        public bool SingleSignOn;
    }

    class Contact
    {
        public string Email, CompanyName;
        public int ContactId, CompanyId;
    }

    class Record
    {
        public int Id, CompanyRecId, ContactRecId;
        public string Type, Company, Member, Subject, Body, Sender, Receiver, CompanyName;
    }

    class IssuedHash
    {
        public string Company, Member, Hash;
    }

    static class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Ns = "http://tempuri.org/";
        static string dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
        static string statePath = "manage-state";
        static readonly List<Record> records = new List<Record>();
        static readonly List<IssuedHash> hashes = new List<IssuedHash>();
        static readonly Dictionary<string, string> emailCodes = new Dictionary<string, string>();
        static readonly Dictionary<string, IssuedHash> sessions = new Dictionary<string, IssuedHash>();
        static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

        static void Main(string[] args)
        {
            var prefix = "http://*:80/";
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--data": dataPath = Path.GetFullPath(args[i + 1]); break;
                    case "--state": statePath = args[i + 1]; break;
                    case "--prefix": prefix = args[i + 1]; break;
                }
            }
            Directory.CreateDirectory(statePath);
            records.AddRange(ReadLines<Record>("records.jsonl"));
            hashes.AddRange(ReadLines<IssuedHash>("hashes.jsonl"));
            LoadData();

            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Manage stand-in listening on " + prefix + ", data " + dataPath + ", state " + Path.GetFullPath(statePath));
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    Reply(context, 500, "text/plain", ex.Message);
                }
            }
        }

        // The data file is read at each request, so an edit (the version reply, say) takes effect
        // without a restart.
        static Data LoadData() => JsonConvert.DeserializeObject<Data>(File.ReadAllText(dataPath));

        static IEnumerable<T> ReadLines<T>(string file)
        {
            var path = Path.Combine(statePath, file);
            return File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Trim() != "").Select(JsonConvert.DeserializeObject<T>).ToList() : new List<T>();
        }

        static void AppendLine(string file, object value)
        {
            File.AppendAllText(Path.Combine(statePath, file), JsonConvert.SerializeObject(value) + "\n");
        }

        static void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            var segments = path.Trim('/').Split('/');
            var query = HttpUtility.ParseQueryString(request.Url.Query);
            var body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            Console.WriteLine(request.HttpMethod + " " + request.RawUrl);
            var data = LoadData();
            var codebases = new HashSet<string>(data.Companies.Select(c => c.Codebase), StringComparer.OrdinalIgnoreCase);

            if (segments.Length == 3 && path.StartsWith("/login/companyinfo/", StringComparison.OrdinalIgnoreCase))
            {
                var company = FindCompany(data, segments[2]);
                if (company == null)
                {
                    Reply(context, 404, "application/json", "{\"Message\":\"Unknown company\"}");
                    return;
                }
                var current = data.Version.Split('|').Last();
                Json(context, new JObject
                {
                    ["CompanyName"] = company.Id,
                    ["Codebase"] = company.Codebase,
                    ["VersionCode"] = "v20" + current,
                    ["VersionNumber"] = current,
                    ["SiteUrl"] = request.Url.Host
                });
            }
            else if (path.Equals("/login/login_io.asmx", StringComparison.OrdinalIgnoreCase))
            {
                var operation = Operation(body);
                var company = FindCompany(data, Arg(operation, "companyName"));
                SoapReply(context, operation, company != null && company.Ssl);
            }
            else if (path.StartsWith("/sso/signin", StringComparison.OrdinalIgnoreCase))
            {
                // The identity provider's stand-in: it signs in the member it names and sends the
                // browser back with a new member hash.
                var member = FindMember(data, query["company"], query["member"]);
                if (member == null || !member.SingleSignOn)
                {
                    Reply(context, 403, "text/html", "<h1>Single sign-on refused</h1>");
                    return;
                }
                var hash = IssueHash(query["company"], member.Id);
                context.Response.Redirect("/sso/done?memberHash=" + hash);
                context.Response.Close();
            }
            else if (path.StartsWith("/sso/done", StringComparison.OrdinalIgnoreCase))
            {
                Reply(context, 200, "text/html", "<h1>Signed in</h1><p>You can close this window.</p>");
            }
            else if (segments.Length >= 2 && codebases.Contains(segments[0]))
            {
                HandleCodebase(context, data, string.Join("/", segments.Skip(1)).ToLowerInvariant(), segments, query, body);
            }
            else
            {
                Reply(context, 404, "text/html", "<h1>Not found</h1>");
            }
        }

        static void HandleCodebase(HttpListenerContext context, Data data, string rest, string[] segments, NameValueCollection query, string body)
        {
            if (rest == "services/system_io/activitycapture_io.asmx")
            {
                HandleActivityCapture(context, data, Operation(body));
            }
            else if (segments.Length == 4 && segments[1].ToLowerInvariant() == "auth" && segments[3].ToLowerInvariant() == "settings")
            {
                var member = FindMember(data, segments[2], query["memberId"]);
                var sso = member != null && member.SingleSignOn;
                var host = context.Request.Url.Host;
                Json(context, new JObject
                {
                    ["Data"] = new JObject
                    {
                        ["Enabled"] = sso,
                        ["Redirect"] = sso,
                        ["SignInUrl"] = sso ? "http://" + host + "/sso/signin?company=" + Uri.EscapeDataString(segments[2]) + "&member=" + Uri.EscapeDataString(member.Id) : ""
                    }
                });
            }
            else if (segments.Length == 4 && segments[1].ToLowerInvariant() == "auth" && segments[3].ToLowerInvariant() == "initmfa")
            {
                var form = HttpUtility.ParseQueryString(body);
                var member = FindMember(data, form["Company"], form["MemberId"]);
                var success = member != null && member.SecondFactor == "Email MFA" && member.Password == form["Password"];
                if (success)
                {
                    var code = (RandomNumber() % 1000000).ToString("D6");
                    emailCodes[Key(form["Company"], member.Id)] = code;
                    // The mail service's stand-in: the code goes to the console and the outbox.
                    var mail = "To: " + member.Email + " | Subject: Your VelriRen Manage security code | Code: " + code;
                    Console.WriteLine("MAIL " + mail);
                    File.AppendAllText(Path.Combine(statePath, "outbox.txt"), mail + "\n");
                }
                Json(context, new JObject { ["Data"] = new JObject { ["Success"] = success } });
            }
            else if (rest == "login/login.aspx")
            {
                var form = HttpUtility.ParseQueryString(body);
                var company = form["CompanyName"];
                var member = FindMember(data, company, form["UserName"]);
                var signedIn = member != null && (HashIsValid(company, member.Id, form["MemberHash"]) || CredentialsAreValid(member, company, form["Password"], form["auth_pin"], form["auth_token"]));
                if (!signedIn)
                {
                    Reply(context, 200, "text/html", "<h1>Sign-in failed</h1><p>Invalid member ID, password or code.</p>");
                    return;
                }
                var session = Guid.NewGuid().ToString("N");
                sessions[session] = new IssuedHash { Company = company, Member = member.Id };
                context.Response.AppendCookie(new Cookie("ManageSession", session, "/"));
                var target = HttpUtility.ParseQueryString(context.Request.Url.Query)["RedirectTo"];
                context.Response.Redirect(string.IsNullOrEmpty(target) ? "/" : target);
                context.Response.Close();
            }
            else if (rest == "services/system_io/myactivities/view_so_activity_from_outlook_addin.rails" || rest == "services/system_io/service/viewticketfromoutlookaddin.rails")
            {
                var cookie = context.Request.Cookies["ManageSession"];
                var session = cookie != null && sessions.ContainsKey(cookie.Value) ? sessions[cookie.Value] : null;
                if (session == null)
                {
                    Reply(context, 401, "text/html", "<h1>Please sign in to VelriRen Manage</h1>");
                    return;
                }
                int.TryParse(query["outlookAddinTempRecID"], out var id);
                var type = rest.EndsWith("viewticketfromoutlookaddin.rails") ? "service" : "sales";
                var record = records.FirstOrDefault(r => r.Id == id && r.Type == type && string.Equals(r.Company, session.Company, StringComparison.OrdinalIgnoreCase));
                if (record == null)
                {
                    Reply(context, 404, "text/html", "<h1>Record not found</h1>");
                    return;
                }
                Reply(context, 200, "text/html",
                    "<h1>" + (type == "sales" ? "Sales Activity " : "Service Ticket ") + record.Id + "</h1>" +
                    "<p>Subject: " + WebUtility.HtmlEncode(record.Subject) + "</p>" +
                    "<p>Contact: " + WebUtility.HtmlEncode(record.Sender) + (record.ContactRecId > 0 ? " (" + record.ContactRecId + ")" : "") + "</p>" +
                    "<p>Company: " + WebUtility.HtmlEncode(record.CompanyName ?? "(none)") + "</p>" +
                    "<p>Signed in as " + WebUtility.HtmlEncode(session.Member) + "</p>");
            }
            else
            {
                Reply(context, 404, "text/html", "<h1>Not found</h1>");
            }
        }

        static void HandleActivityCapture(HttpListenerContext context, Data data, XElement operation)
        {
            var parameters = operation.Element(Ns + "parameters");
            string Param(string name) => Arg(parameters, name);
            switch (operation.Name.LocalName)
            {
                case "GetVersion":
                    SoapReply(context, operation, data.Version);
                    break;
                case "GetMemberAuthService":
                    var member = FindMember(data, Param("Company"), Param("Member"));
                    SoapReply(context, operation, new XElement(Ns + "Name", member?.SecondFactor ?? ""));
                    break;
                case "IsAuthenticated":
                    SoapReply(context, operation, HashIsValid(Arg(operation, "companyId"), Arg(operation, "memberId"), Arg(operation, "memberHash")));
                    break;
                case "GetMemberHash":
                    member = FindMember(data, Param("Company"), Param("Member"));
                    var valid = member != null && CredentialsAreValid(member, Param("Company"), Param("Password"), Param("Pin"), Param("Token"));
                    SoapReply(context, operation, valid ? IssueHash(Param("Company"), member.Id) : null);
                    break;
                case "GetContactCompanies":
                    if (!HashIsValid(Arg(operation, "company"), Arg(operation, "member"), Arg(operation, "memberHash")))
                    {
                        SoapFault(context, "The member is not signed in.");
                        return;
                    }
                    var contact = Arg(operation, "contact");
                    var matches = FindCompany(data, Arg(operation, "company")).Contacts.Where(c => string.Equals(c.Email, contact, StringComparison.OrdinalIgnoreCase));
                    SoapReply(context, operation, matches.Select(c => new XElement(Ns + "MyReturnType",
                        new XElement(Ns + "CompanyRecId", c.CompanyId),
                        new XElement(Ns + "CompanyName", c.CompanyName),
                        new XElement(Ns + "ContactRecId", c.ContactId))).ToArray());
                    break;
                case "Capture":
                    SoapReply(context, operation, Capture(data, parameters));
                    break;
                default:
                    SoapFault(context, "Unknown operation " + operation.Name.LocalName);
                    break;
            }
        }

        static int Capture(Data data, XElement parameters)
        {
            string Param(string name) => Arg(parameters, name);
            var type = (Param("Type") ?? "").ToLowerInvariant();
            if (!HashIsValid(Param("Company"), Param("Member"), Param("MemberHash")) || (type != "sales" && type != "service"))
            {
                return 0;
            }
            int.TryParse(Param("CompanyRecId"), out var companyRecId);
            int.TryParse(Param("SenderRecid"), out var contactRecId);
            var record = new Record
            {
                Id = records.Count + 1,
                Type = type,
                Company = Param("Company"),
                Member = Param("Member"),
                Subject = Param("Subject"),
                Body = Param("Body"),
                Sender = Param("Sender"),
                Receiver = Param("Receiver"),
                CompanyRecId = companyRecId,
                ContactRecId = contactRecId,
                CompanyName = FindCompany(data, Param("Company")).Contacts.FirstOrDefault(c => c.CompanyId == companyRecId && companyRecId != 0)?.CompanyName
            };
            records.Add(record);
            AppendLine("records.jsonl", record);
            return record.Id;
        }

        static bool CredentialsAreValid(Member member, string company, string password, string pin, string token)
        {
            if (string.IsNullOrEmpty(password) || member.Password != password)
            {
                return false;
            }
            switch (member.SecondFactor)
            {
                case "AuthAnvil":
                    return pin == member.Pin && TotpMatches(member.Secret, token);
                case "Google Authenticator":
                    return TotpMatches(member.Secret, pin);
                case "Email MFA":
                    // An emailed code is good for one sign-in.
                    var key = Key(company, member.Id);
                    var sent = emailCodes.ContainsKey(key) ? emailCodes[key] : null;
                    emailCodes.Remove(key);
                    return sent != null && sent == pin;
                default:
                    return true;
            }
        }

        // RFC 6238 codes: 6 digits, 30-second steps, HMAC-SHA1; the step before and after count
        // too, for clock drift.
        static bool TotpMatches(string secret, string code)
        {
            var key = Base32(secret);
            var step = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 30;
            return !string.IsNullOrEmpty(code) && Enumerable.Range(-1, 3).Any(d => Totp(key, step + d) == code.Trim());
        }

        static string Totp(byte[] key, long counter)
        {
            var message = BitConverter.GetBytes(counter);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(message);
            }
            using (var hmac = new HMACSHA1(key))
            {
                var h = hmac.ComputeHash(message);
                var offset = h[h.Length - 1] & 0xf;
                var binary = ((h[offset] & 0x7f) << 24) | (h[offset + 1] << 16) | (h[offset + 2] << 8) | h[offset + 3];
                return (binary % 1000000).ToString("D6");
            }
        }

        static byte[] Base32(string secret)
        {
            var bytes = new List<byte>();
            int buffer = 0, bits = 0;
            foreach (var c in secret.ToUpperInvariant().TrimEnd('='))
            {
                buffer = (buffer << 5) | "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567".IndexOf(c);
                bits += 5;
                if (bits >= 8)
                {
                    bits -= 8;
                    bytes.Add((byte)(buffer >> bits));
                    buffer &= (1 << bits) - 1;
                }
            }
            return bytes.ToArray();
        }

        static string IssueHash(string company, string member)
        {
            var bytes = new byte[24];
            random.GetBytes(bytes);
            var issued = new IssuedHash { Company = company, Member = member, Hash = Convert.ToBase64String(bytes).Replace('+', '-').Replace('/', '_') };
            hashes.Add(issued);
            AppendLine("hashes.jsonl", issued);
            return issued.Hash;
        }

        static bool HashIsValid(string company, string member, string hash)
        {
            return !string.IsNullOrEmpty(hash) && hashes.Any(h => h.Hash == hash && Key(h.Company, h.Member) == Key(company, member));
        }

        static int RandomNumber()
        {
            var bytes = new byte[4];
            random.GetBytes(bytes);
            return BitConverter.ToInt32(bytes, 0) & int.MaxValue;
        }

        static string Key(string company, string member) => (company ?? "").Trim().ToLowerInvariant() + "|" + (member ?? "").Trim().ToLowerInvariant();

        static Company FindCompany(Data data, string id) =>
            data.Companies.FirstOrDefault(c => string.Equals(c.Id, (id ?? "").Trim(), StringComparison.OrdinalIgnoreCase));

        static Member FindMember(Data data, string company, string member) =>
            FindCompany(data, company)?.Members.FirstOrDefault(m => string.Equals(m.Id, (member ?? "").Trim(), StringComparison.OrdinalIgnoreCase));

        static XElement Operation(string body) => XDocument.Parse(body).Root.Element(Soap + "Body").Elements().First();

        static string Arg(XElement parent, string name) => (string)parent?.Element(Ns + name);

        static void SoapReply(HttpListenerContext context, XElement operation, object result)
        {
            var name = operation.Name.LocalName;
            var response = new XElement(Ns + (name + "Response"), result == null ? null : new XElement(Ns + (name + "Result"), result));
            Envelope(context, 200, response);
        }

        static void SoapFault(HttpListenerContext context, string message)
        {
            var fault = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", message));
            Envelope(context, 500, fault);
        }

        static void Envelope(HttpListenerContext context, int status, XElement content)
        {
            Reply(context, status, "text/xml; charset=utf-8", new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", content)).ToString());
        }

        static void Json(HttpListenerContext context, JObject value) => Reply(context, 200, "application/json", value.ToString(Formatting.None));

        static void Reply(HttpListenerContext context, int status, string contentType, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
