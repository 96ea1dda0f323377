/*
 * Starts the whole site once per test collection by running scripts/start.sh and waiting for its
 * "is running" line. On Dispose it stops the script and restores the WeiXin settings file, which
 * tests may change. SiteClient wraps an HttpClient with a cookie jar, so one instance acts as one
 * browser session, and every request keeps its response in Last. Web Forms pages are submitted by
 * first getting the page, copying its hidden fields, then adding the caller's fields and the
 * clicked button. NewMember chains registration, admin approval and mall login, and WriteRows
 * writes straight into the garmerel.db file under App_Data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace GARMEREL.Tests.Site
{
    /// <summary>
    /// 按 README 的启动命令 (scripts/start.sh) 启动整个网站: 新建数据库, redis-server, fastcgi-mono-server4, nginx。
    /// 测试像用户一样通过 HTTP 使用网站 (浏览器的表单和链接, 或调用 handler 的客户端)。
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>网站测试端口 (环境变量 SITE_PORT 可改, 默认 18080)</summary>
        public static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("SITE_PORT") ?? "18080");
        /// <summary>
        /// This is built from the static Port, which reads SITE_PORT only once, when the type is
        /// first used.
        /// </summary>
        public readonly string BaseUrl = "http://127.0.0.1:" + Port;
        public readonly string Root;
        public readonly string SiteRoot;
        private readonly Process start;
        /// <summary>微信设置文件 (微信的测试会写入 AppId), 测试后还原</summary>
        private readonly string weixinConfig, weixinConfigText;

        public SiteFixture()
        {
            Root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up one directory at a time until GARMEREL.sln is found; TrimEnd('/') stops
            // GetDirectoryName from returning the same folder when the path has a trailing slash.
            // If no ancestor has the file, Root eventually becomes null and Path.Combine throws.
            while (!File.Exists(Path.Combine(Root, "GARMEREL.sln")))
                Root = Path.GetDirectoryName(Root.TrimEnd('/'));
            SiteRoot = Path.Combine(Root, "GARMEREL.Web", "site");
            weixinConfig = Path.Combine(SiteRoot, "WeiXin", "WeiXinConfig.xml");
            // The file is read before the site starts, so Dispose can write back the exact
            // original text.
            weixinConfigText = File.ReadAllText(weixinConfig);
            var psi = new ProcessStartInfo("bash", "scripts/start.sh " + Port)
            {
                WorkingDirectory = Root,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            psi.EnvironmentVariables["SKIP_BUILD"] = "1";
            psi.EnvironmentVariables["FRESH_DB"] = "1";
            start = Process.Start(psi);
            // Stderr is drained asynchronously to the console, so a full error pipe cannot stall
            // the script while stdout is read line by line below.
            start.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine(e.Data); };
            start.BeginErrorReadLine();
            string line;
            // Blocks until a stdout line contains "is running", then returns and leaves the script
            // process running for Dispose to stop; stdout is not read after that.
            while ((line = start.StandardOutput.ReadLine()) != null)
            {
                if (line.Contains("is running")) return;
            }
            // Stdout closed without the ready line, so the fixture fails and no test in the
            // collection runs.
            throw new Exception("scripts/start.sh ended before the site answered");
        }

        public SiteClient NewClient() { return new SiteClient(BaseUrl); }

        /// <summary>直接在网站的数据库里执行 SQL: 只用于程序自己不写的数据 (外部系统写的, 或程序里没有录入页面的)</summary>
        public void WriteRows(string sql)
        {
            // Opens a new connection on every call and runs the whole sql text as one non-query
            // command; nothing comes back, so callers check the effect through the site.
            using (var conn = new SqlServerLite.SqlServerLiteConnection("Data Source=" + Path.Combine(SiteRoot, "App_Data", "garmerel.db")))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>会员在注册页注册 (密码 abc123; 部门为注册页下拉框的第一项, 即 GetRegisterTo.ashx 的第一个部门),
        /// 管理员在学员列表勾选该会员点 "审核", 然后会员在商城登录; 返回会员的会话</summary>
        public SiteClient NewMember(string account, string name, string phone = "")
        {
            var c = NewClient();
            // The first Obj1 value in the org handler's JSON becomes the department; the form
            // field sends that id and a label joined by a pipe.
            string org = Regex.Match(c.Get("/RMBase/SysUser/GetRegisterTo.ashx?action=org"), "\"Obj1\":\"([^\"]+)\"").Groups[1].Value;
            Assert.Contains("注册成功", c.Post("/Member/Register.aspx", new Dictionary<string, string> {
                { "z_Org", org + "|所属部门" }, { "i_User_A", account }, { "i_SysUp", "abc123" }, { "i_User_N", name }, { "i_User_Sex", "1" }, { "i_E", "" }, { "i_User_Phone", phone } }));
            var admin = NewClient();
            admin.LoginAdmin();
            string list = admin.PostBack("/Training/UserStudents/UserStudent_List.aspx", "lbtSearch", new Dictionary<string, string> { { "Searchwhere", "User_Account" }, { "txt_Search", account } });
            // The user id is the checkbox value in the row whose account cell equals the account;
            // the account is escaped so any regex characters in it match literally.
            string uid = Regex.Match(list, "value=\"([^\"]+)\" name=\"checkbox\" /></td><td>[^<]*</td><td>" + Regex.Escape(account) + "</td>").Groups[1].Value;
            // keys carries the id wrapped in single quotes and URL-escaped, and the list page
            // answers 1 when the approval went through.
            Assert.Equal("1", admin.Get("/Training/UserStudents/UserStudent_List.aspx?action=shenhe&keys=" + Uri.EscapeDataString("'" + uid + "'")).Trim());
            // The login happens only after approval, and Login asserts that the handler answers 3.
            c.Login(account, "abc123");
            return c;
        }

        public void Dispose()
        {
            try
            {
                // Sends SIGTERM to the bash process running start.sh through the kill command,
                // then waits up to 30 seconds for it to exit. Any failure here is swallowed, so
                // the settings file below is still restored.
                Process.Start("kill", "-TERM " + start.Id).WaitForExit();
                start.WaitForExit(30000);
            }
            catch (Exception) { }
            File.WriteAllText(weixinConfig, weixinConfigText);
        }
    }

    /// <summary>
    /// xUnit builds one SiteFixture for every class marked Collection("Site") and does not run
    /// those classes in parallel, so they share one site and one database.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>一个浏览器会话: 保存 Cookie (登录状态), 能提交 Web Forms 的回发</summary>
    public class SiteClient
    {
        public readonly HttpClient Http;
        public readonly CookieContainer Cookies = new CookieContainer();
        /// <summary>
        /// Every Get and Post overwrites this, so it only ever describes the most recent request.
        /// </summary>
        public HttpResponseMessage Last;

        public SiteClient(string baseUrl)
        {
            // The handler uses the shared Cookies container, so every request made through Http
            // carries the session cookie.
            Http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { BaseAddress = new Uri(baseUrl), Timeout = TimeSpan.FromMinutes(5) };
        }

        public string Get(string url)
        {
            // .Result blocks until the response and its body are read; the handler follows
            // redirects by default, so Last is the final response.
            Last = Http.GetAsync(url).Result;
            return Last.Content.ReadAsStringAsync().Result;
        }

        public string Post(string url, IDictionary<string, string> form)
        {
            Last = Http.PostAsync(url, new FormUrlEncodedContent(form)).Result;
            return Last.Content.ReadAsStringAsync().Result;
        }

        public string Post(string url, MultipartFormDataContent content)
        {
            Last = Http.PostAsync(url, content).Result;
            return Last.Content.ReadAsStringAsync().Result;
        }

        /// <summary>打开页面, 带上它的隐藏字段 (__VIEWSTATE 等) 和给定的字段回发, button 为点击的按钮名 (或 __EVENTTARGET)</summary>
        public string PostBack(string url, string button, IDictionary<string, string> fields)
        {
            return Post(url, PostBackForm(url, button, fields));
        }

        /// <summary>回发的字段 (PostBack 和 MultipartPostBack 共用): 页面的隐藏字段加上给定的字段; 提交按钮按名字提交, 其他 (LinkButton) 放进 __EVENTTARGET</summary>
        public Dictionary<string, string> PostBackForm(string url, string button, IDictionary<string, string> fields)
        {
            // Fetching the page also replaces Last and counts as a request in this session.
            string page = Get(url);
            var form = HiddenFields(page);
            // A caller's field overwrites a hidden field with the same name.
            foreach (var f in fields) form[f.Key] = f.Value;
            if (button != null)
            {
                // If the page has an __EVENTTARGET field and no submit input with the button's
                // name, in either attribute order, the name goes into __EVENTTARGET. Otherwise it
                // is posted as a field whose name and value are both the button name. A null
                // button posts only the fields, as TrainingPlanTests does.
                if (form.ContainsKey("__EVENTTARGET") && !Regex.IsMatch(page, "name=\"" + Regex.Escape(button) + "\"[^>]*type=\"submit\"|type=\"submit\"[^>]*name=\"" + Regex.Escape(button) + "\""))
                    form["__EVENTTARGET"] = button;
                else
                    form[button] = button;
            }
            return form;
        }

        public static Dictionary<string, string> HiddenFields(string page)
        {
            var form = new Dictionary<string, string>();
            // Hidden inputs are matched without regard to case, and name and value are read
            // separately, so attribute order does not matter.
            foreach (Match m in Regex.Matches(page, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                var name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                var value = Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value;
                // Inputs with no name are skipped, values are HTML-decoded, and when a name
                // appears twice the later input wins.
                if (name != "") form[name] = WebUtility.HtmlDecode(value);
            }
            return form;
        }

        /// <summary>管理员登录 (种子账号 admin / 123456), 与登录页调用的 handler 相同</summary>
        public void LoginAdmin()
        {
            Login("admin", "123456");
        }

        /// <summary>在商城登录 (登录页调用的 handler), 须答 "3" (登录成功)</summary>
        public void Login(string account, string password)
        {
            string r = Post("/Mall/MallLogin.ashx", new Dictionary<string, string> { { "action", "login" }, { "user_Account", account }, { "userPwd", password } });
            Assert.Equal("3", r.Trim());
        }

        /// <summary>服务器错误: 500 / 错误页, 或被 customErrors 转到错误页 (/Error/ErrorPage.aspx?aspxerrorpath=出错的页)</summary>
        public static bool IsServerError(HttpResponseMessage response, string body)
        {
            Uri final = response.RequestMessage.RequestUri;
            // A response counts as an error when its status is 500 or above, when the body holds
            // the ASP.NET error title, or when the final URL is the error page with aspxerrorpath
            // in its query.
            return (int)response.StatusCode >= 500 || body.Contains("Server Error in '/' Application")
                || (final.AbsolutePath == "/Error/ErrorPage.aspx" && final.Query.Contains("aspxerrorpath="));
        }
    }
}
