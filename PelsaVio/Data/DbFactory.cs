using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace PelsaVio.Data
{
    /// <summary>
    /// Gives the database that the connection string "PelsaVio" of web.config names, e.g.
    /// Data Source=|DataDirectory|PelsaVio.db (|DataDirectory| is the site's App_Data folder, ~/ the site folder).
    /// </summary>
    public class DbFactory
    {
        public IDb DriverDb()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["PelsaVio"];
            string connectionString = setting != null ? setting.ConnectionString : "Data Source=|DataDirectory|PelsaVio.db";
            string root = HostingEnvironment.IsHosted ? HttpRuntime.AppDomainAppPath : null;
            string dataDirectory = root != null ? Path.Combine(root, "App_Data") : AppDomain.CurrentDomain.GetData("DataDirectory") as string;
            if (dataDirectory == null)
                dataDirectory = Environment.CurrentDirectory;
            if (root == null)
                root = Environment.CurrentDirectory;
            connectionString = connectionString.Replace("|DataDirectory|", dataDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar);
            connectionString = connectionString.Replace("~/", root.TrimEnd('/', '\\') + Path.DirectorySeparatorChar);
            return new SqliteDb(connectionString);
        }
    }
}
