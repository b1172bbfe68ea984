/*
 * Runs one throwaway copy of the site for the whole "Site" test collection. It copies src without
 * .db files or obj folders into a new temp folder, takes a free loopback port, launches host/start
 * through bash, and polls the login page until it answers. Tests then build addresses with Url,
 * read App_Data files, and run SQL on the site's database through the sqlite3 command line. Admin
 * and Manager hand out signed-in browsers, and Dispose stops the host and removes the copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>
    /// A copy of src/ served by host/start on a free loopback port, with a new database.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        public readonly string Root;
        public readonly int Port;
        private readonly Process _host;

        public SiteFixture()
        {
            // Walks up from the test output folder until it reaches the folder containing
            // host/start.
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "host", "start"))) repo = Path.GetDirectoryName(repo);
            // A GUID in the folder name gives every fixture its own copy.
            Root = Path.Combine(Path.GetTempPath(), "pelsavio-site-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(repo, "src"), Root);
            // Binding to port 0 makes the OS pick a free port, which is read and then released for
            // the host to use.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The script receives the copied root and the port as arguments, with the paths
            // quoted.
            _host = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}\" \"{1}\" {2}", Path.Combine(repo, "host", "start"), Root, Port)) { UseShellExecute = false });
            // Up to 240 tries, 500 ms apart (about two minutes); errors while nothing is listening
            // yet are swallowed and the loop retries.
            for (int i = 0; i < 240; i++)
            {
                try
                {
                    // The site counts as up once the login page contains its LoginBt button.
                    if (new Browser(this).Get("manage/Login.aspx").Contains("LoginBt")) return;
                }
                catch (Exception) { }
                Thread.Sleep(500);
            }
            throw new Exception("the site did not start");
        }

        public string Url(string path)
        {
            return string.Format("http://127.0.0.1:{0}/{1}", Port, path);
        }

        public string DataFile(string name)
        {
            return File.ReadAllText(Path.Combine(Root, "App_Data", name));
        }

        /// <summary>Runs SQL on the site's database (a test's own rows).</summary>
        public string Sql(string sql)
        {
            // The SQL goes in through standard input and the output is read back, so any number of
            // statements runs in one sqlite3 session.
            ProcessStartInfo start = new ProcessStartInfo("sqlite3", "\"" + Path.Combine(Root, "App_Data", "PelsaVio.db") + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process sqlite = Process.Start(start))
            {
                // .timeout 5000 makes sqlite3 wait up to five seconds for a lock held by the
                // running site instead of failing at once.
                sqlite.StandardInput.WriteLine(".timeout 5000");
                sqlite.StandardInput.WriteLine(sql);
                // Closing standard input ends the session, so sqlite3 exits and ReadToEnd returns.
                sqlite.StandardInput.Close();
                string output = sqlite.StandardOutput.ReadToEnd();
                sqlite.WaitForExit();
                // Rows come out one per line with columns separated by "|"; statements that return
                // nothing yield an empty string.
                return output.Trim();
            }
        }

        /// <summary>Runs an insert of the test's own rows and gives the new row's id.</summary>
        public string Insert(string sql)
        {
            // The id is read in the same session as the insert, as last_insert_rowid requires.
            return Sql(sql + "; SELECT last_insert_rowid();");
        }

        /// <summary>A browser signed in as the first manager, on the back-office page.</summary>
        public Browser Admin(string page = "Default.aspx")
        {
            Browser b = new Browser(this);
            b.SignIn("admin", "admin");
            b.Get("manage/" + page);
            return b;
        }

        /// <summary>A browser signed in as a new manager (password "admin") of a new group that holds only the rights.</summary>
        public Browser Manager(string name, string rights)
        {
            // Name and rights are placed straight into the SQL, so they must not contain quotes;
            // the manager's RoleId is the new group's id wrapped in commas.
            Sql(string.Format("INSERT INTO managerRole (Title,RoleList,IsAdmin,SiteLanguage) VALUES ('{0}','{1}',0,1);" +
                "INSERT INTO manager (ManagerName,Password,PenName,RoleId,LoginUrl) VALUES ('{0}','21232F297A57A5A743894A0E4A801FC3','{0}',','||last_insert_rowid()||',','Default.aspx');", name, rights));
            Browser b = new Browser(this);
            b.SignIn(name, "admin");
            return b;
        }

        public void Dispose()
        {
            // Sends TERM to the host process, then waits up to 20 seconds for it to exit.
            Process.Start("kill", "-TERM " + _host.Id).WaitForExit();
            _host.WaitForExit(20000);
            // An IOException from files still in use is ignored, which leaves the copy behind.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        private static void Copy(string from, string to)
        {
            // Copies recursively, skipping .db files and any folder named obj.
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                if (!file.EndsWith(".db")) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                if (Path.GetFileName(dir) != "obj") Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }

    /// <summary>
    /// Ties SiteFixture to the "Site" collection: xUnit creates it once for every class in that
    /// collection and does not run those classes in parallel.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }
}
