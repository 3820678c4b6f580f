/*
 * Runs AutoUpdateClass.AutoUpdate against a local HTTP server that answers once. The tests check
 * that a 200 reply is written byte for byte to fbupdate.dat in the temp folder and that a 404
 * raises one "Error!" box, with both calls returning 1.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace FlashbackDLL.Tests
{
    public class AutoUpdateTests
    {
        // Answers one request on this machine with the status and the data, and returns its URL.
        static string Serve(HttpListener listener, int status, byte[] data)
        {
            // Binding to port 0 lets the system pick a free port; the probe is stopped again so
            // that HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(url);
            listener.Start();
            // Only one context is awaited, so the server answers a single request. The trailing
            // file name in the returned URL is still served, since the prefix covers the whole
            // path.
            listener.BeginGetContext(ar =>
            {
                HttpListenerContext context = listener.EndGetContext(ar);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }, null);
            return url + "update.bin";
        }

        [Fact]
        public void AutoUpdateWritesTheDownloadToFbupdateDat()
        {
            // The cast keeps the low eight bits, so i = 40 gives 280, stored as 24; 5000 varied
            // bytes show up truncated or reordered writes.
            byte[] data = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
            string saved = Path.Combine(Path.GetTempPath(), "fbupdate.dat");
            // Deleted first so that a file left by an earlier run cannot pass the comparison.
            File.Delete(saved);
            using (var listener = new HttpListener())
            {
                string url = Serve(listener, 200, data);
                double result = 0;
                // Under the test host updater.exe is looked for beside the SDK's test host, so
                // starting it fails there with a box that Drive answers.
                Host.Drive(() => result = AutoUpdateClass.AutoUpdate(url));
                Assert.Equal(1, result);
                Assert.Equal(data, File.ReadAllBytes(saved));
            }
        }

        [Fact]
        public void AutoUpdateShowsA404AndStillCloses()
        {
            using (var listener = new HttpListener())
            {
                string url = Serve(listener, 404, new byte[0]);
                double result = 0;
                List<string> boxes = Host.Drive(() => result = AutoUpdateClass.AutoUpdate(url));
                Assert.Equal(1, result);
                Assert.Equal(new[] { "Error!" }, boxes);
            }
        }
    }
}
