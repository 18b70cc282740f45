// Stand-in for the listening portal's web service, not the real one. It answers the client's
// SOAP calls from portal-data.xml, keeps login sessions in memory (cookie PortalSession) and
// never sells anything: Purchase always fails.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Xml.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Prilevo.English.Listening.Client.Common.PortalWS;
using Prilevo.Util.Encrypt;

namespace PortalServer
{
    [ServiceContract(Name = "PortalService", Namespace = PortalNamespace.Value)]
    public class PortalService
    {
        private const string SessionCookie = "PortalSession";
        private static readonly char[] KeywordSeparators = { ' ', ',', ';', '\t', '，', '；' };

        private readonly IHttpContextAccessor http;
        private readonly ClientVersion version;
        private readonly List<Category> categories = new List<Category>();
        // Materials as stored: AudioUrl relative to the base URL, OriginalText in plain text.
        private readonly List<Material> materials = new List<Material>();
        private readonly List<User> users = new List<User>();
        private readonly List<AdPage> ads = new List<AdPage>();
        private readonly ConcurrentDictionary<string, User> sessions = new ConcurrentDictionary<string, User>();

        public PortalService(string dataFile, string webRoot, IConfiguration config, IHttpContextAccessor http)
        {
            this.http = http;
            XElement root = XDocument.Load(dataFile).Root;

            XElement v = root.Element("clientVersion");
            version = new ClientVersion
            {
                Version = config["ClientVersion"] ?? (string)v.Attribute("version"),
                ForceInstall = int.Parse(config["ForceInstall"] ?? (string)v.Attribute("forceInstall"), CultureInfo.InvariantCulture),
                UpdateLog = (string)v.Element("updateLog"),
                DownloadUrl = (string)v.Attribute("downloadUrl"),
            };

            foreach (XElement e in root.Element("categories").Elements("category"))
            {
                categories.Add(new Category
                {
                    CategoryId = (int)e.Attribute("id"),
                    ParentId = (int)e.Attribute("parentId"),
                    Name = (string)e.Attribute("name"),
                    EnglishName = (string)e.Attribute("englishName"),
                    Description = (string)e.Attribute("description"),
                });
            }

            foreach (XElement e in root.Element("materials").Elements("material"))
            {
                Material m = new Material
                {
                    MaterialId = (int)e.Attribute("id"),
                    CategoryId = (int)e.Attribute("categoryId"),
                    Name = (string)e.Attribute("name"),
                    EnglishName = (string)e.Attribute("englishName"),
                    Description = (string)e.Element("description"),
                    AudioUrl = (string)e.Attribute("audio"),
                    ProgramDate = DateTime.ParseExact((string)e.Attribute("date"), "yyyy-MM-dd", CultureInfo.InvariantCulture),
                    Price = (int)e.Attribute("price"),
                    OriginalText = TrimLines((string)e.Element("text")),
                };
                // The audio is a silent MP3 of the given length, made here if missing; the size
                // is taken from that file so both always agree.
                string audioFile = Path.Combine(webRoot, m.AudioUrl);
                byte[] audio = SilentMp3((double)e.Attribute("seconds"));
                if (!File.Exists(audioFile) || new FileInfo(audioFile).Length != audio.Length)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(audioFile));
                    File.WriteAllBytes(audioFile, audio);
                }
                m.Size = (int)Math.Round(audio.Length / 1024.0);
                materials.Add(m);
            }

            foreach (XElement e in root.Element("users").Elements("user"))
            {
                users.Add(new User
                {
                    UserId = (int)e.Attribute("id"),
                    UserName = (string)e.Attribute("userName"),
                    Password = (string)e.Attribute("password"),
                    NickName = (string)e.Attribute("nickName"),
                    Balance = (int)e.Attribute("balance"),
                });
            }

            foreach (XElement e in root.Element("ads").Elements("ad"))
            {
                ads.Add(new AdPage
                {
                    ImageUrl = (string)e.Attribute("image"),
                    ClickUrl = (string)e.Attribute("click"),
                    Duration = (int)e.Attribute("duration"),
                });
            }
        }

        [OperationContract(Action = PortalNamespace.Value + "GetLatestVersion")]
        public ClientVersion GetLatestVersion(string clientVersion)
        {
            return version;
        }

        [OperationContract(Action = PortalNamespace.Value + "GetAllCategories")]
        public Category[] GetAllCategories()
        {
            return categories.ToArray();
        }

        [OperationContract(Action = PortalNamespace.Value + "Login")]
        public User Login(string userName, string password, out int[] purchasedMaterialIds)
        {
            User user = users.FirstOrDefault(u => u.UserName == userName && u.Password == password);
            if (user == null)
            {
                throw Fault("Client", "用户名或密码错误");
            }
            string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            sessions[token] = user;
            http.HttpContext.Response.Cookies.Append(SessionCookie, token, new CookieOptions { Path = "/", HttpOnly = true });
            // The stand-in sells nothing, so nobody owns a priced material.
            purchasedMaterialIds = new int[0];
            return PublicUser(user);
        }

        [OperationContract(Action = PortalNamespace.Value + "Logout")]
        public void Logout()
        {
            string token = http.HttpContext.Request.Cookies[SessionCookie];
            if (token != null)
            {
                sessions.TryRemove(token, out _);
                http.HttpContext.Response.Cookies.Delete(SessionCookie, new CookieOptions { Path = "/" });
            }
        }

        [OperationContract(Action = PortalNamespace.Value + "Purchase")]
        public User Purchase(int materialId, out int[] purchasedMaterialIds)
        {
            string token = http.HttpContext.Request.Cookies[SessionCookie];
            if (token == null || !sessions.ContainsKey(token))
            {
                throw Fault("Client", "请先登录");
            }
            // A billing stand-in must never sell: every purchase fails, nothing is charged.
            throw Fault("Server", "支付服务不可用，购买未完成");
        }

        [OperationContract(Action = PortalNamespace.Value + "GetMaterial")]
        public Material GetMaterial(int materialId)
        {
            Material m = materials.FirstOrDefault(x => x.MaterialId == materialId);
            return m == null ? null : Outgoing(m);
        }

        [OperationContract(Action = PortalNamespace.Value + "GetMaterials")]
        public Material[] GetMaterials(int[] materialIds)
        {
            // The order of the ids asked is kept; unknown ids are skipped.
            List<Material> list = new List<Material>();
            foreach (int id in materialIds ?? new int[0])
            {
                Material m = GetMaterial(id);
                if (m != null)
                {
                    list.Add(m);
                }
            }
            return list.ToArray();
        }

        [OperationContract(Action = PortalNamespace.Value + "QueryMaterials")]
        public int[] QueryMaterials(int[] categoryIds, string keyword, string filter, string orderBy)
        {
            // filter is always empty from the client and is ignored. A material belongs only to
            // its own category, not to that category's parents.
            IEnumerable<Material> query = materials;
            if (categoryIds != null && categoryIds.Length > 0)
            {
                query = query.Where(m => categoryIds.Contains(m.CategoryId));
            }
            string[] words = (keyword ?? string.Empty).Split(KeywordSeparators, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                query = query.Where(m => words.Any(w => Contains(m.Name, w) || Contains(m.EnglishName, w) || Contains(m.Description, w)));
            }

            // orderBy is "" (data file order) or Name, CategoryId, Size or Price, then " DESC"
            // for descending. An unknown column keeps the data file order.
            string[] order = (orderBy ?? string.Empty).Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            bool descending = order.Length > 1 && string.Equals(order[1], "DESC", StringComparison.OrdinalIgnoreCase);
            Func<Material, object> key = null;
            switch (order.Length > 0 ? order[0] : string.Empty)
            {
                case "Name": key = m => m.Name; break;
                case "CategoryId": key = m => m.CategoryId; break;
                case "Size": key = m => m.Size; break;
                case "Price": key = m => m.Price; break;
            }
            if (key != null)
            {
                // Stable sorts, so equal keys keep the data file order.
                query = descending ? query.OrderByDescending(key) : query.OrderBy(key);
            }
            return query.Select(m => m.MaterialId).ToArray();
        }

        [OperationContract(Action = PortalNamespace.Value + "QueryLastUpdated")]
        public int[] QueryLastUpdated(int[] categoryIds)
        {
            // The client passes null; all materials, newest first.
            return materials.OrderByDescending(m => m.ProgramDate).Select(m => m.MaterialId).ToArray();
        }

        [OperationContract(Action = PortalNamespace.Value + "GetAllAdPages")]
        public AdPage[] GetAllAdPages()
        {
            return ads.Select(a => new AdPage { ImageUrl = BaseUrl() + a.ImageUrl, ClickUrl = a.ClickUrl, Duration = a.Duration }).ToArray();
        }

        // A SOAP 1.1 fault: faultcode s:Client or s:Server, the text as faultstring and a detail
        // element, so the client's proxy throws a SoapException (not a SoapHeaderException)
        // whose Message is the text.
        private static FaultException Fault(string code, string text)
        {
            return new FaultException<string>(text, new FaultReason(text), new FaultCode(code), null);
        }

        private static bool Contains(string text, string word)
        {
            return text != null && text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        // The copy sent to the client: absolute audio URL, transcript encrypted with the key the
        // client decrypts with.
        private Material Outgoing(Material m)
        {
            return new Material
            {
                MaterialId = m.MaterialId,
                CategoryId = m.CategoryId,
                Name = m.Name,
                EnglishName = m.EnglishName,
                Description = m.Description,
                AudioUrl = BaseUrl() + m.AudioUrl,
                ProgramDate = m.ProgramDate,
                Size = m.Size,
                Price = m.Price,
                OriginalText = TripleDESEncrypt.Encrypt(m.OriginalText, m.MaterialId.GetHashCode().ToString(CultureInfo.InvariantCulture)),
            };
        }

        private static User PublicUser(User u)
        {
            // The password is never sent back.
            return new User { UserId = u.UserId, UserName = u.UserName, NickName = u.NickName, Balance = u.Balance };
        }

        // The server's own base URL as the client reached it, e.g. "http://127.0.0.1:8731/".
        private string BaseUrl()
        {
            HttpRequest request = http.HttpContext.Request;
            return request.Scheme + "://" + request.Host + request.PathBase + "/";
        }

        // The transcript as written in the data file, each line trimmed of its indentation.
        private static string TrimLines(string text)
        {
            string[] lines = (text ?? string.Empty).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            return string.Join("\r\n", lines);
        }

        // A silent MP3: MPEG-1 Layer III, 32 kbps, 44.1 kHz, mono, no CRC (header FF FB 10 C4).
        // A frame holds 1152 samples in 144 * 32000 / 44100 = 104.49 bytes, so about every
        // second frame carries a padding byte. All-zero side info and main data decode as silence.
        private static byte[] SilentMp3(double seconds)
        {
            int frames = (int)Math.Round(seconds * 44100 / 1152);
            MemoryStream stream = new MemoryStream();
            int rest = 0;
            for (int i = 0; i < frames; i++)
            {
                rest += 144 * 32000 % 44100;
                bool padding = rest >= 44100;
                if (padding)
                {
                    rest -= 44100;
                }
                byte[] frame = new byte[144 * 32000 / 44100 + (padding ? 1 : 0)];
                frame[0] = 0xFF;
                frame[1] = 0xFB;
                frame[2] = (byte)(padding ? 0x12 : 0x10);
                frame[3] = 0xC4;
                stream.Write(frame, 0, frame.Length);
            }
            return stream.ToArray();
        }
    }
}
