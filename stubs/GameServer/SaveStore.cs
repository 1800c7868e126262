// Stand-in for the game's servers: ES2.php and ES2PVP.php, the save servers behind ES2Web; they keep the bytes
// uploaded per service, file name and tag, and check the user name and password that the code sends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class SaveStore
    {
        // The accounts the code sends, per host and script: "user name/password".
        public static readonly Dictionary<string, string> Accounts = new Dictionary<string, string>
        {
            ["saves.example/ES2.php"] = "YOUR_WEB_USERNAME/YOUR_WEB_PASSWORD",
            ["saves-old.example/ES2.php"] = "YOUR_OLD_WEB_USERNAME/YOUR_OLD_WEB_PASSWORD",
            ["zenrovia.net/ES2PVP.php"] = "YOUR_WEB_USERNAME/YOUR_WEB_PASSWORD",
            ["game.example/ES2PVP.php"] = "YOUR_PVP_USERNAME/YOUR_PVP_PASSWORD"
        };

        const string File = "es2.json";
        // service (ES2.php or ES2PVP.php) -> file name -> tag -> bytes
        readonly Dictionary<string, Dictionary<string, Dictionary<string, byte[]>>> services =
            Program.Load<Dictionary<string, Dictionary<string, Dictionary<string, byte[]>>>>(File);

        public Response Answer(Request request, string account)
        {
            Dictionary<string, string> query = request.Query;
            if (Request.Get(query, "webusername") + "/" + Request.Get(query, "webpassword") != account) return Response.Text(403, "02");
            string fileName = Request.Get(query, "webfilename");
            string tag = Request.Get(query, "tag");
            lock (services)
            {
                Dictionary<string, Dictionary<string, byte[]>> files;
                if (!services.TryGetValue(request.Path.Substring(1), out files))
                {
                    files = new Dictionary<string, Dictionary<string, byte[]>>();
                    services[request.Path.Substring(1)] = files;
                }
                Dictionary<string, byte[]> tags;
                byte[] data;
                switch (Request.Get(query, "mode"))
                {
                    case "upload":
                        if (fileName == "" || tag == "" || !request.Form.ContainsKey("data")) return Response.Text(400, "no file, tag or data");
                        try { data = Convert.FromBase64String(request.Form["data"]); }
                        catch (FormatException) { return Response.Text(400, "data is not base64"); }
                        if (!files.TryGetValue(fileName, out tags)) files[fileName] = tags = new Dictionary<string, byte[]>();
                        tags[tag] = data;
                        Program.Save(File, services);
                        return Response.Text(200, "ok");
                    case "download":
                        if (files.TryGetValue(fileName, out tags) && tags.TryGetValue(tag, out data)) return new Response(200, "application/octet-stream", data);
                        return Response.Text(404, "01");
                    case "filenames":
                        return Response.Text(200, string.Join("|", files.Keys.OrderBy(f => f, StringComparer.Ordinal)));
                }
            }
            return Response.Text(400, "no such mode");
        }
    }
}
