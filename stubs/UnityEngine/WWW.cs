// Stand-in for UnityEngine.WWW: a real HTTP GET, or a POST when there is a body, run on the thread
// pool. When the environment variable GAME_WEB_BASE is set (e.g. http://127.0.0.1:8089), every
// request goes to that base instead of the scheme, host and port the code names, keeping path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient client = new HttpClient();
        private volatile bool done;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var target = new Uri(url);
            var webBase = Environment.GetEnvironmentVariable("GAME_WEB_BASE");
            if (!string.IsNullOrEmpty(webBase))
            {
                // Unity's WWW has no such redirect. The trailing slash is trimmed because
                // PathAndQuery begins with one, so a base ending in a slash plus /a/b?c=1 gives no
                // doubled slash.
                target = new Uri(webBase.TrimEnd('/') + target.PathAndQuery);
            }
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
            }
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(header.Value);
                    }
                    else
                    {
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
            }
            Task.Run(() => Send(request));
        }

        public byte[] bytes { get; private set; }

        public string error { get; private set; }

        public bool isDone
        {
            get { return done; }
        }

        public string text
        {
            get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); }
        }

        public override bool keepWaiting
        {
            get { return !done; }
        }

        private async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (var response = await client.SendAsync(request))
                {
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                bytes = new byte[0];
                error = e.Message;
            }
            done = true;
        }
    }
}
