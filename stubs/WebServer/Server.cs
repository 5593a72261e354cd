// Stand-in for the three web servers the game calls: the update file host (GET /version/version.txt),
// the speech service's token endpoint (GET /oauth/2.0/token) and LeanCloud's SMS code pair
// (POST /1.1/requestSmsCode, POST /1.1/verifySmsCode/{code}?mobilePhoneNumber=). Nothing is sent
// anywhere: each requested code is printed to stdout.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace WebServer
{
    public class Server
    {
        private readonly ConcurrentDictionary<string, string> codes = new ConcurrentDictionary<string, string>();
        private HttpListener listener;

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0])
                : int.Parse(Environment.GetEnvironmentVariable("GAME_WEB_PORT") ?? "8089");
            new Server().Start(port);
            Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            listener.BeginGetContext(OnContext, listener);
        }

        public void Stop()
        {
            listener.Close();
        }

        private void OnContext(IAsyncResult result)
        {
            var current = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = current.EndGetContext(result);
                current.BeginGetContext(OnContext, current);
            }
            catch (Exception)
            {
                return;
            }
            var status = 200;
            string body;
            try
            {
                body = Handle(context.Request, ref status);
            }
            catch (Exception e)
            {
                status = 500;
                body = Error(500, e.Message);
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private string Handle(HttpListenerRequest request, ref int status)
        {
            var path = request.Url.AbsolutePath;
            var get = request.HttpMethod == "GET";
            var post = request.HttpMethod == "POST";
            if (get && path == "/version/version.txt")
            {
                return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "version", "version.txt"));
            }
            if (get && path == "/oauth/2.0/token")
            {
                if (request.QueryString["grant_type"] != "client_credentials")
                {
                    status = 400;
                    return "{\"error\":\"unsupported_grant_type\",\"error_description\":\"grant type not supported\"}";
                }
                // Unlike a real token service, this one keeps no record of the random hex tokens
                // it hands out, so nothing checks them later; expires_in is 30 days in seconds, 30
                // × 86400.
                return JsonSerializer.Serialize(new
                {
                    access_token = Random(32),
                    session_key = Random(32),
                    session_secret = Random(32),
                    expires_in = 2592000
                });
            }
            if (post && path == "/1.1/requestSmsCode")
            {
                string number;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                using (var json = JsonDocument.Parse(reader.ReadToEnd()))
                {
                    number = json.RootElement.TryGetProperty("mobilePhoneNumber", out var value) ? value.GetString() : null;
                }
                if (string.IsNullOrEmpty(number))
                {
                    status = 400;
                    return Error(1, "Missing mobilePhoneNumber.");
                }
                var code = RandomNumberGenerator.GetInt32(1000000).ToString("D6");
                codes[number] = code;
                Console.WriteLine("SMS code for " + number + ": " + code);
                return "{}";
            }
            if (post && path.StartsWith("/1.1/verifySmsCode/"))
            {
                var number = request.QueryString["mobilePhoneNumber"] ?? "";
                if (codes.TryGetValue(number, out var code) && code == path.Substring("/1.1/verifySmsCode/".Length))
                {
                    return "{}";
                }
                status = 400;
                return Error(603, "Invalid SMS code.");
            }
            status = 404;
            return Error(404, "Not Found");
        }

        private static string Error(int code, string error)
        {
            return JsonSerializer.Serialize(new { code, error });
        }

        private static string Random(int length)
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(length / 2)).ToLowerInvariant();
        }
    }
}
