/*
 * Saves a URL's body to a local file. Every call uses one shared HttpClient and sends the
 * User-Agent from Util.GetUserAgent.
 */
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace AlreTraUtils
{
    /// <summary>
    /// HTTP 下载
    /// </summary>
    public static class HttpHelper
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// 下载 url 到文件，状态码不成功或连接失败时抛出异常
        /// </summary>
        public static async Task DownloadFileAsync(string url, string fileName)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            // Adds the header without format checks.
            request.Headers.TryAddWithoutValidation("User-Agent", Util.GetUserAgent());
            // Returns once the headers arrive, so the body streams to disk instead of being
            // buffered in memory.
            using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
            {
                // A non-success status such as 404 throws HttpRequestException here, before any
                // file is created.
                response.EnsureSuccessStatusCode();
                // Any existing file at this path is truncated and replaced.
                using (FileStream file = File.Create(fileName))
                {
                    await response.Content.CopyToAsync(file);
                }
            }
        }
    }
}
