/*
 * Checks how IDb reads and writes rows on a fresh SQLite database that is built from the site's
 * schema script for every test. The constructor creates the database file, points DataDirectory at
 * it and opens the driver. Each test then works only through IDb, and Dispose closes the driver
 * before it deletes the folder. Dates are written and compared as text in the zh-CN culture that
 * is set on the test thread.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using PelsaVio.Data;
using Xunit;

namespace PelsaVio.Tests
{
    /// <summary>The rules of IDb that the pages rest on, on a database made from the site's schema.</summary>
    public class DataLayerTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance. xUnit makes one instance per test, so no test sees rows
        /// written by another test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pelsavio-db-" + Guid.NewGuid().ToString("N"));
        private readonly IDb _db;

        public DataLayerTests()
        {
            // DateTime.ToString in AddLog and in the asserts formats with this culture, so stored
            // dates and the strings compared against them share one format.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            Directory.CreateDirectory(_folder);
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "host", "start"))) repo = Path.GetDirectoryName(repo);
            // Feeds Schema.sql to the sqlite3 shell through bash, so both programs must be on the
            // path. WaitForExit makes sure the file is complete before the driver is built.
            Process.Start(new ProcessStartInfo("bash", string.Format("-c \"sqlite3 '{0}/PelsaVio.db' < '{1}/src/App_Data/Schema.sql'\"", _folder, repo)) { UseShellExecute = false }).WaitForExit();
            AppDomain.CurrentDomain.SetData("DataDirectory", _folder);
            _db = new DbFactory().DriverDb();
            _db.Open();
        }

        public void Dispose()
        {
            _db.Close();
            Directory.Delete(_folder, true);
        }

        private void AddLog(string name, DateTime time)
        {
            // Each inner row holds a column, a value, a type name and a flag. DateTime.MinValue
            // becomes an empty value, so a test can leave AddTime unset.
            _db.Insert("log", new string[,] { { "ManagerName", name, "NVarChar", "0" }, { "AddTime", time == DateTime.MinValue ? "" : time.ToString(), "dateTime", "0" } });
        }

        [Fact]
        public void TopRowGivesTextAndNullAsEmpty()
        {
            AddLog("nobody", DateTime.MinValue);
            _db.Insert("menu", new string[,] { { "MenuName", "m", "NVarChar", "0" }, { "Encrypt", "True", "Bit", "0" }, { "OrderId", "", "Int", "0" } });
            DataRow log = _db.TopRow("ManagerName,AddTime", "log", "ManagerName='nobody'", "");
            Assert.Equal("", log["AddTime"]);
            DataRow manager = _db.TopRow("LoginCount,AddTime", "manager", "ManagerName='admin'", "");
            Assert.Equal("0", manager["LoginCount"]);
            // The admin row comes from the schema's seed data. Its date already reads in the
            // current culture's format, so parsing and reprinting it gives the same text.
            Assert.Equal(DateTime.Parse((string)manager["AddTime"]).ToString(), manager["AddTime"]);
            DataRow menu = _db.TopRow("Encrypt,OrderId", "menu", "MenuName='m'", "");
            Assert.Equal("True", menu["Encrypt"]);
            // Read by position: this is OrderId, the second selected column, which was inserted as
            // an empty Int value.
            Assert.Equal("0", menu[1]);
            Assert.Null(_db.TopRow("LogId", "log", "ManagerName='none'", ""));
        }

        [Fact]
        public void DataTableKeepsTypesAndTopLimits()
        {
            for (int i = 0; i < 5; i++)
                _db.Insert("menu", new string[,] { { "MenuName", "t" + i, "NVarChar", "0" }, { "Attributer", "1", "int", "0" }, { "Show", "false", "bit", "0" } });
            DataTable all = _db.DataTable("MenuId,MenuName,Attributer,Show", "menu", "MenuName LIKE 't%'", "MenuId ASC");
            Assert.Equal(5, all.Rows.Count);
            Assert.IsType<int>(all.Rows[0]["MenuId"]);
            Assert.Equal(1, (int)all.Rows[0]["Attributer"]);
            Assert.Equal(false, all.Rows[0]["Show"]);
            Assert.Equal(2, _db.DataTable("TOP 2 MenuId", "menu", "MenuName LIKE 't%'", "").Rows.Count);
            // The arguments after the order are the page and the page size. Page 2 of size 2 skips
            // t0 and t1, so its first row is t2.
            DataTable second = _db.DataTablePageSplit("MenuName", "menu", "MenuName LIKE 't%'", "MenuId ASC", "2", "2", "MenuId");
            Assert.Equal("t2", second.Rows[0]["MenuName"]);
            // Page 4 of size 2 would start at row seven, past the five rows inserted, so the page
            // is empty.
            Assert.Equal(0, _db.DataTablePageSplit("MenuName", "menu", "MenuName LIKE 't%'", "MenuId ASC", "4", "2", "MenuId").Rows.Count);
        }

        [Fact]
        public void QuotedDateComparesAsDate()
        {
            AddLog("old", DateTime.Now.AddDays(-10));
            AddLog("new", DateTime.Now);
            // The quoted cutoff, seven days back, lies between the ten-day-old row and the current
            // one. So exactly one row must be counted and deleted.
            string where = string.Format("AddTime<'{0}'", DateTime.Now.AddDays(-7).ToString());
            Assert.Equal(1, _db.Scalar("count(LogId)", "log", where));
            _db.Delete("log", where);
            Assert.Null(_db.TopRow("LogId", "log", "ManagerName='old'", ""));
            Assert.NotNull(_db.TopRow("LogId", "log", "ManagerName='new'", ""));
        }

        [Fact]
        public void NamesAndTextCompareWithoutCase()
        {
            Assert.NotNull(_db.TopRow("managername", "MANAGER", "ManagerName='ADMIN'", ""));
            Assert.Equal(1, _db.Scalar("count('ManagerName')", "Manager", "managerName='Admin'"));
        }
    }
}
