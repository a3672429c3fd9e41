/*
 * Checks HN_HtmlService's PLM scrape against an HttpListener on loopback that serves one fixed
 * page, and checks its word wrapping. The server task captures the requested path. The scrape runs
 * on a second task, so a failure can only hold the test for the length of the wait.
 */
using System;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using H_InterfacePLM;
using Xunit;

namespace Velranex.Tests.InterfacePLM
{
    public class HN_HtmlServiceTests
    {
        [Fact]
        public void ReadsTheSeriesArticleTableOfABrandIntoADataTable()
        {
            // Binding to port 0 lets the system choose a free port; the probe is stopped so the
            // HttpListener can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string prefix = "http://127.0.0.1:" + port + "/";
            // Four rows come before a header row and one data row. The assertions expect the item
            // column named "nummer", the letters dropped from "W123", and the double space and
            // newline in the description collapsed to single spaces.
            string page = "<html><body><table>" +
                "<tr><td>PLM</td></tr><tr><td>Series</td></tr><tr><td>x</td></tr><tr><td>y</td></tr>" +
                "<tr><td>Art ITEM</td><td>Col WICONA_BID</td><td>Col TECHNAL_BID</td><td>Col DESCRIPTION</td></tr>" +
                "<tr><td>100</td><td>W123</td><td>T9</td><td>Frame  profile\nwide</td></tr>" +
                "</table></body></html>";
            string requested = null;
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                Task serve = Task.Run(() =>
                {
                    // GetContext blocks until a request arrives, and only one request is answered.
                    HttpListenerContext ctx = server.GetContext();
                    requested = ctx.Request.Url.PathAndQuery;
                    byte[] body = Encoding.UTF8.GetBytes(page);
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                    ctx.Response.Close();
                });

                // Any failure shows a modal message box; the wait keeps that from stalling the run.
                Task<DataTable> scrape = Task.Run(() => HN_HtmlService.GetArticlesInfoFromPLM("4711", 1, prefix + "plm?series=", prefix + "all"));
                bool done = scrape.Wait(30000);
                Assert.True(done, "the scrape failed and shows its message box");
                DataTable table = scrape.Result;

                Assert.Equal("/plm?series=4711&sort=&submit=GO%21", requested);
                Assert.NotNull(table);
                Assert.Equal(4, table.Columns.Count);
                Assert.Equal(1, table.Columns.IndexOf("nummer"));
                Assert.StartsWith("not_used_ID", table.Columns[2].ColumnName);
                Assert.Single(table.Rows);
                Assert.Equal("123", table.Rows[0]["nummer"]);
                Assert.Equal("Frame profile wide", table.Rows[0]["Description"]);
            }
        }

        [Fact]
        public void WordWrapExCarriesAShortOverflowWordDownWithThePreviousWord()
        {
            // At width 10 a plain wrap would leave "ij" alone on the second line, but it is
            // carried down together with "defgh". In the second case no word is split, and each
            // overflowing word starts a new line after the marker.
            Assert.Equal("abc<<<>>>defgh ij", HN_HtmlService.WordWrapEx("abc defgh ij", 10));
            Assert.Equal("a long<<<>>>sentence<<<>>>overflowing", HN_HtmlService.WordWrapEx("a long sentence overflowing", 8));
        }
    }
}
