using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Project_Website.Tests
{
    /// <summary>
    /// Starts the site with the README's command (start.sh) on a free port, against a copy of the
    /// built site whose database is made fresh from the shipped SQL file, and ends it after.
    /// </summary>
    public class Site : IDisposable
    {
        public readonly string Root, Folder, Url;
        readonly Process process;

        public Site()
        {
            Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "start.sh"))) Root = Path.GetDirectoryName(Root);
            Folder = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
            var src = Path.Combine(Root, "src");
            foreach (var dir in new[] { "bin", "Views", "Content" }) Copy(Path.Combine(src, dir), Path.Combine(Folder, dir));
            foreach (var file in new[] { "Global.asax", "Web.config", "App_Data/schema.sql" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Folder, file)));
                File.Copy(Path.Combine(src, file), Path.Combine(Folder, file));
            }
            int port = FreePort();
            Url = "http://127.0.0.1:" + port;
            var start = new ProcessStartInfo("bash", "start.sh " + port) { WorkingDirectory = Root, UseShellExecute = false };
            start.EnvironmentVariables["SITE"] = Folder;
            process = Process.Start(start);
            for (int i = 0; i < 240; i++)
            {
                try { if (Client().GetAsync(Url + "/Admin").Result.StatusCode == HttpStatusCode.Found) return; }
                catch (AggregateException) { }
                Thread.Sleep(500);
            }
            throw new Exception("the site did not start");
        }

        static int FreePort()
        {
            for (int port = 20000 + new Random().Next(20000); ; port += 2)
            {
                try
                {
                    var a = new TcpListener(IPAddress.Loopback, port); a.Start();
                    var b = new TcpListener(IPAddress.Loopback, port + 1); b.Start();
                    a.Stop(); b.Stop();
                    return port;
                }
                catch (SocketException) { }
            }
        }

        static void Copy(string from, string to)
        {
            if (!Directory.Exists(from)) return;
            Directory.CreateDirectory(to);
            foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (var d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        public void Dispose()
        {
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(10000);
            Directory.Delete(Folder, true);
        }

        /// <summary>A browser of its own: cookies kept, redirects not followed.</summary>
        public HttpClient Client()
        {
            return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { Timeout = TimeSpan.FromMinutes(3) };
        }

        /// <summary>A browser signed in with the seeded administrator.</summary>
        public HttpClient Admin()
        {
            var c = Client();
            Post(c, "/Admin/Login", "txt_taikhoan", "admin@example.com", "txt_matkhau", "admin123");
            return c;
        }

        public HttpResponseMessage Post(HttpClient c, string path, params string[] fields)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < fields.Length; i += 2) pairs.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return c.PostAsync(Url + path, new FormUrlEncodedContent(pairs)).Result;
        }

        /// <summary>Posts as a visitor who has not signed in; the answer must be the sign-in page.</summary>
        public void Refused(string path, params string[] fields)
        {
            Assert.Equal("/Admin/Login", Post(Client(), path, fields).Headers.Location.OriginalString);
        }

        /// <summary>A visitor's GET of the path must lead to the not-found page.</summary>
        public void NotFound(string path)
        {
            Assert.Equal("/404-not-found", Client().GetAsync(Url + path).Result.Headers.Location.OriginalString);
        }

        /// <summary>The body that a POST answers.</summary>
        public string PostText(HttpClient c, string path, params string[] fields)
        {
            return Post(c, path, fields).Content.ReadAsStringAsync().Result;
        }

        public string Text(HttpClient c, string path)
        {
            var r = c.GetAsync(Url + path).Result;
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            return r.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The code that follows the highest Code of a table, as NextID makes it.</summary>
        public string NextCode(string table, string prefix)
        {
            var last = Sql("select max(Code) from " + table + " where Code like @p0", prefix + "%") as string;
            return prefix + (last == null ? 1 : int.Parse(last.Substring(prefix.Length)) + 1).ToString("00000");
        }

        /// <summary>A name no other test uses.</summary>
        public static string Unique(string name)
        {
            return name + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>Runs SQL on the test database, values going in as @p0, @p1, ...; an insert
        /// followed by "; select last_insert_rowid()" gives the new row's ID.</summary>
        public object Sql(string sql, params object[] values)
        {
            using (var con = new SQLiteConnection("Data Source=" + Path.Combine(Folder, "App_Data", "Project_Website.db")))
            {
                con.Open();
                var cmd = new SQLiteCommand(sql, con);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }
}
