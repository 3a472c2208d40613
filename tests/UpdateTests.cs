/*
 * Runs the update steps end to end in a fresh temp folder. A one-shot local HTTP server serves a
 * zip, HttpHelper saves it and ZipHelper unpacks it over an older Release folder. Failing steps
 * are checked to throw.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using AlreTraUtils;
using Xunit;

namespace Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string install = Directory.CreateTempSubdirectory().FullName;
        private string userAgent;

        /// <summary>
        /// 在 127.0.0.1 的空闲端口上应答一次请求，返回下载地址
        /// </summary>
        private string ServeOnce(int status, byte[] body)
        {
            // Port 0 lets the OS pick a free port. The listener is stopped again only to free that
            // port for HttpListener.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            string prefix = "http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port + "/";
            tcp.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            // Answers only the first request and then stops. It records the User-Agent for the
            // assertion.
            listener.GetContextAsync().ContinueWith(task =>
            {
                userAgent = task.Result.Request.UserAgent;
                task.Result.Response.StatusCode = status;
                task.Result.Response.Close(body, false);
                listener.Stop();
            });
            // Any path under the prefix matches, so the file name only labels the URL.
            return prefix + "Release.rar";
        }

        private string Write(string path, string text)
        {
            path = Path.Combine(install, path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public async Task DownloadAndUnZipReplaceTheRelease()
        {
            Write("new/Release/App.exe", "new app");
            Write("new/Release/Data/config.txt", "new config");
            // Entries are stored relative to "new", so they unpack as Release/... directly under
            // install.
            ZipFile.CreateFromDirectory(Path.Combine(install, "new"), Path.Combine(install, "new.zip"));
            // The old text is longer than the new, so the test shows the file is fully replaced
            // and no old tail is left.
            string app = Write("Release/App.exe", "old app, longer than the new one");
            // The downloaded file is named .rar but holds zip data.
            string rar = Path.Combine(Directory.CreateDirectory(Path.Combine(install, "Update")).FullName, "Release.rar");

            await HttpHelper.DownloadFileAsync(ServeOnce(200, File.ReadAllBytes(Path.Combine(install, "new.zip"))), rar);
            ZipHelper.UnZip(rar, install);

            Assert.Equal(Util.GetUserAgent(), userAgent);
            Assert.Equal("new app", File.ReadAllText(app));
            Assert.Equal("new config", File.ReadAllText(Path.Combine(install, "Release", "Data", "config.txt")));
        }

        [Fact]
        public async Task FailedStepsThrow()
        {
            string rar = Path.Combine(install, "Release.rar");
            await Assert.ThrowsAsync<HttpRequestException>(() => HttpHelper.DownloadFileAsync(ServeOnce(404, new byte[0]), rar));
            Assert.ThrowsAny<Exception>(() => ZipHelper.UnZip(Write("Release.rar", "not a zip"), install));
            // Release/App.exe was never written in this test, so the launch fails.
            Assert.Throws<Win32Exception>(() => Util.StartProcess(Path.Combine(install, "Release", "App.exe")));
        }
    }
}
