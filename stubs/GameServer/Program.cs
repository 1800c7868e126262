// Stand-in for the game's servers: an HTTP endpoint on 127.0.0.1 that the game reaches through http_proxy;
// it answers PvPBattle.php, ES2.php, ES2PVP.php, ip-api.com/json and google.com, anything else 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>A request as the game sends it: host and path of the URL, its query and its form fields.</summary>
    public class Request
    {
        public string Method;
        public string Host;
        public string Path;
        public Dictionary<string, string> Query = new Dictionary<string, string>();
        public Dictionary<string, string> Form = new Dictionary<string, string>();

        public static string Get(Dictionary<string, string> fields, string key)
        {
            string value;
            return fields.TryGetValue(key, out value) ? value : "";
        }
    }

    public class Response
    {
        public int Status;
        public string ContentType;
        public byte[] Body;

        public Response(int status, string contentType, byte[] body)
        {
            Status = status;
            ContentType = contentType;
            Body = body;
        }
        public static Response Text(int status, string text)
        {
            return new Response(status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }
    }

    public static class Program
    {
        static readonly string[] GameHosts = { "zenrovia.net", "game.example", "game-backend.example" };
        static string country = "VN";
        static string dataDir;
        static PvPBattle pvp;
        static SaveStore saves;

        public static int Main(string[] args)
        {
            int port = 8080;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port)) i++;
                else if (args[i] == "--data" && i + 1 < args.Length) dataDir = args[++i];
                else if (args[i] == "--country" && i + 1 < args.Length) country = args[++i];
                else
                {
                    Console.Error.WriteLine("usage: GameServer [--port N] [--data DIR] [--country CC]");
                    return 2;
                }
            }
            if (dataDir != null) Directory.CreateDirectory(dataDir);
            pvp = new PvPBattle();
            saves = new SaveStore();
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client));
            }
        }

        static Response Answer(Request request)
        {
            string account;
            if (Array.IndexOf(GameHosts, request.Host) >= 0 && request.Path == "/PvPBattle.php") return pvp.Answer(request);
            if (SaveStore.Accounts.TryGetValue(request.Host + request.Path, out account)) return saves.Answer(request, account);
            if (request.Host == "ip-api.com" && request.Path == "/json")
            {
                // Unlike ip-api.com, which answers from the caller's address with many more fields
                // such as country, city and query, this always gives success, the --country code
                // and this machine's local time zone id.
                Dictionary<string, string> geo = new Dictionary<string, string>
                {
                    ["status"] = "success",
                    ["countryCode"] = country,
                    ["timezone"] = TimeZoneInfo.Local.Id
                };
                return new Response(200, "application/json", JsonSerializer.SerializeToUtf8Bytes(geo));
            }
            if ((request.Host == "google.com" || request.Host == "www.google.com") && request.Path == "/")
            {
                return new Response(200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(
                    "<!doctype html><html itemscope itemtype=\"http://schema.org/WebPage\"><head><title>Search</title></head><body></body></html>"));
            }
            return Response.Text(404, "not found");
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    Request request = Read(new BufferedStream(stream), stream);
                    Response response;
                    if (request == null) response = Response.Text(400, "bad request");
                    else
                    {
                        try { response = Answer(request); }
                        catch (Exception e) { Console.Error.WriteLine(e); response = Response.Text(500, "server error"); }
                    }
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + response.Status + " " + Reason(response.Status) +
                        "\r\nContent-Type: " + response.ContentType + "\r\nContent-Length: " + response.Body.Length +
                        "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(response.Body, 0, response.Body.Length);
                }
                catch (IOException) { }
                catch (SocketException) { }
            }
        }

        // Reads one request; the target is a whole URL (through a proxy) or a path with a Host header.
        static Request Read(Stream input, Stream output)
        {
            StringBuilder head = new StringBuilder();
            while (head.Length < 4 || head.ToString(head.Length - 4, 4) != "\r\n\r\n")
            {
                int b = input.ReadByte();
                if (b < 0 || head.Length > 65536) return null;
                head.Append((char)b);
            }
            string[] lines = head.ToString().Split("\r\n");
            string[] first = lines[0].Split(' ');
            if (first.Length != 3) return null;
            Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0) headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
            }
            string target = first[1];
            if (target.StartsWith("/")) target = "http://" + Request.Get(headers, "Host") + target;
            Uri uri;
            if (!Uri.TryCreate(target, UriKind.Absolute, out uri)) return null;
            Request request = new Request { Method = first[0].ToUpperInvariant(), Host = uri.Host.ToLowerInvariant(), Path = uri.AbsolutePath };
            ParseFields(uri.Query.TrimStart('?'), request.Query);

            if (Request.Get(headers, "Expect").ToLowerInvariant() == "100-continue")
            {
                byte[] go = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                output.Write(go, 0, go.Length);
            }
            int length;
            int.TryParse(Request.Get(headers, "Content-Length"), out length);
            byte[] body = new byte[Math.Max(length, 0)];
            input.ReadExactly(body, 0, body.Length);
            if (Request.Get(headers, "Content-Type").StartsWith("application/x-www-form-urlencoded"))
            {
                ParseFields(Encoding.UTF8.GetString(body), request.Form);
            }
            return request;
        }

        static void ParseFields(string text, Dictionary<string, string> fields)
        {
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0) continue;
                int equals = pair.IndexOf('=');
                string key = equals < 0 ? pair : pair.Substring(0, equals);
                string value = equals < 0 ? "" : pair.Substring(equals + 1);
                fields[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
            }
        }

        static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 400: return "Bad Request";
                case 403: return "Forbidden";
                case 404: return "Not Found";
                default: return "Internal Server Error";
            }
        }

        /// <summary>What a store kept in the --data folder, or a new one when there is none.</summary>
        public static T Load<T>(string name) where T : new()
        {
            if (dataDir == null || !File.Exists(Path.Combine(dataDir, name))) return new T();
            return JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(dataDir, name)), JsonOptions);
        }

        public static void Save(string name, object value)
        {
            if (dataDir == null) return;
            string path = Path.Combine(dataDir, name);
            File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(value, JsonOptions));
            File.Move(path + ".tmp", path, true);
        }

        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true };
    }
}
