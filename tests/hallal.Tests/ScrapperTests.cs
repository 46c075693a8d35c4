/*
 * Runs both site scrapers, and the controller's scrape-and-store run, against a local Python stub
 * that each test starts and uses as the HTTP proxy. WebRequest.DefaultWebProxy and Console.Out are
 * process-wide, so tests replace them before scraping. Results are checked in memory and read back
 * from a fresh SQLite database.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using hallal.Controllers;
using hallal.Models;
using Scrapper;
using Xunit;

namespace hallal.Tests
{
    /// <summary>
    /// Runs the scrapers against stubs/catalogues.py, reached as the HTTP proxy.
    /// </summary>
    public class ScrapperTests : IDisposable
    {
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        // name | brand | status | comment | declared by, in the order the scrapers read them.
        static readonly string[] Expected =
        {
            "Honey Oat Bars|Sunrise Foods Inc.|halal||Islamic Food And Nutrition Council of America",
            "Flax Granola|Sunrise Foods Inc.|halal||Islamic Food And Nutrition Council of America",
            "Vanilla Whey Protein|Peak Nutrition|halal||Islamic Food And Nutrition Council of America",
            "Dry Yeast|Golden Bakery|halal||Islamic Food And Nutrition Council of America",
            "Chicken Nuggets|Maple Farms|Halal|Hand slaughtered|Muslims Consumer Group ( Canada )",
            "Gummy Bears|Jelly Co|Haram|Contains pork gelatin|Muslims Consumer Group ( Canada )",
            "Cheddar Cheese|Maple Farms|Mushbooh|Enzyme source unknown|Muslims Consumer Group ( Canada )",
            "Plain Bagels|Golden Bakery|Halal||Muslims Consumer Group ( Canada )",
        };

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own stub process,
        /// killed in Dispose.
        /// </summary>
        readonly Process stub;

        public ScrapperTests()
        {
            stub = StartPython(Path.Combine(Data, "catalogues.py") + " 0");
            // ReadLine blocks until the stub prints its port. Setting the global default proxy
            // routes the scrapers' requests to it without changing them.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + stub.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            stub.Kill();
        }

        static Process StartPython(string arguments)
        {
            return Process.Start(new ProcessStartInfo("python3", arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
        }

        [Fact]
        public void BothScrapersReadEveryProductRow()
        {
            var list = new List<Products.Product>();
            new IFANCA_Scrapper().scrapData(list);
            new MCG_Scrapper().scrapData(list);
            // Both scrapers append to one list, so IFANCA rows must precede MCG rows, and status
            // text is kept exactly as each site spells it.
            Assert.Equal(Expected, list.Select(p => string.Join("|", p.name, p.brand, p.status, p.comment, p.declaredBy)));
        }

        [Fact]
        public void UnreachableSiteIsLoggedAndSkipped()
        {
            // Nothing is expected to listen on loopback port 1, so every request fails to connect.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            var log = new StringWriter();
            var console = Console.Out;
            // The scrapers log failures to the console; the finally block restores the real writer
            // even if a scraper throws.
            Console.SetOut(log);
            var list = new List<Products.Product>();
            try
            {
                new IFANCA_Scrapper().scrapData(list);
                new MCG_Scrapper().scrapData(list);
            }
            finally
            {
                Console.SetOut(console);
            }
            // A failed fetch adds nothing and is not rethrown, and the log must name each scraper
            // with the page number shown.
            Assert.Empty(list);
            Assert.Contains("I am IFANCA:fill_Data with page No : 221", log.ToString());
            Assert.Contains("I am MCG:fill_Data with page No : 37", log.ToString());
        }

        [Fact]
        public void PageWithoutTheCatalogueTableIsSkipped()
        {
            // Python's file server knows no catalogue page, so every page is its error page.
            var server = StartPython("-u -m http.server 0 --bind 127.0.0.1 --directory " + Data);
            var list = new List<Products.Product>();
            try
            {
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.StandardOutput.ReadLine().Split(' ')[5]);
                new IFANCA_Scrapper().scrapData(list);
                new MCG_Scrapper().scrapData(list);
            }
            finally
            {
                server.Kill();
            }
            Assert.Empty(list);
        }

        [X64Fact]
        public void RunScrapperStoresEveryProductWithOneLookupRowPerText()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // Set before the database file is created and before the controller and entities
            // context run, so |DataDirectory| resolves to the new folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(dir, "hallal.db")))
            {
                connection.Open();
                new SQLiteCommand(File.ReadAllText(Path.Combine(Data, "schema.sql")), connection).ExecuteNonQuery();
            }

            new HomeController().runScrapper();

            using (var db = new HallalScannerEntities4())
            {
                // Ordering by Id gives insertion order. ToList brings the rows into memory so
                // string.Join is not sent to the database.
                Assert.Equal(Expected, db.Products.OrderBy(p => p.Id).ToList().Select(p => string.Join("|",
                    p.Name, p.Brand.Brand1, p.status.status1, p.Comment, p.Organization.Name)));
                // Five distinct brand texts across eight rows, since repeated brands such as
                // Sunrise Foods Inc. and Maple Farms share one row.
                Assert.Equal(5, db.Brands.Count());
                Assert.Equal(2, db.Organizations.Count());
                // "halal" and "Halal" count separately, giving four status rows together with
                // Haram and Mushbooh.
                Assert.Equal(4, db.status.Count());
            }
        }
    }

    /// <summary>
    /// SQLite's native library ships for x86_64 only, so database tests are skipped elsewhere.
    /// </summary>
    public class X64FactAttribute : FactAttribute
    {
        public X64FactAttribute()
        {
            if (RuntimeInformation.OSArchitecture != Architecture.X64)
                Skip = "SQLite's native library ships for x86_64 only";
        }
    }
}
