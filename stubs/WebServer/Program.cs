// Stands in for the game's web servers: one loopback program answering every host the scripts call.
// The engine stand-in's WWW (env WWW_BASE=http://127.0.0.1:8091) sends http://HOST/PATH to
// $WWW_BASE/HOST/PATH; the first path segment is the original host, the rest is dispatched on:
//   projects/realkite/tip/tip            tip text "EN||PT||ES"
//   projects/realkite/tip/videolink      video code
//   projects/realkite/ranking.php        POST useruniqueid, records ("MMSSmmm,score|..." one per stage,
//                                        stage 1 first), username, stage (1-based), limit: stores the
//                                        device's records, answers "stage N<br><br>" + time list +
//                                        "<br><br>" + battle list; each list is "<br>empty" or
//                                        "<br>name,value,deviceId" lines, best first, at most limit;
//                                        a request it can't serve answers "aviso" + message.
//   projects/general/startPromo          promotion flag
//   projects/general/interGamesStats.php POST idDevice, idGame: stored ("ok"); GET lists "idDevice,idGame,count"
//   ".../lvlN_Name.unity3d"              level bundle: a text file, one asset name a line ("lvlN_Name")
//   "" or "/" (any host)                 connectivity check: a few bytes
// A bundle request is served by the mirror1 source when its host or path holds "mirror1" or
// "/examplea", by mirror2 for "mirror2" or "/exampleb", else by the root (the RootURL).
// Settings (command line / env):
//   first argument or WEBSERVER_PORT   port on 127.0.0.1 (default 8091)
//   WEBSERVER_DOWN     comma list of services answering 500 with an empty body:
//                      root, mirror1, mirror2, ranking, tip, video, promo, stats, net (connectivity), all
//   WEBSERVER_TIP      tip text (default below); WEBSERVER_VIDEO video code; WEBSERVER_PROMO flag (default "1")
//   WEBSERVER_RANKING_FILE  file keeping the ranking records (read at start, rewritten after each post)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

static class Program
{
    record Entry(string Name, int Time, long Score);

    static readonly Dictionary<(string Device, int Stage), Entry> ranking = new();
    static readonly Dictionary<(string Device, string Game), int> stats = new();
    static HashSet<string> down;
    static string rankingFile;

    static string Env(string name, string def) => Environment.GetEnvironmentVariable(name) is { Length: > 0 } v ? v : def;

    static void Main(string[] args)
    {
        int port = int.Parse(args.Length > 0 ? args[0] : Env("WEBSERVER_PORT", "8091"));
        down = new HashSet<string>(Env("WEBSERVER_DOWN", "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries), StringComparer.OrdinalIgnoreCase);
        rankingFile = Env("WEBSERVER_RANKING_FILE", null);
        if (rankingFile != null && File.Exists(rankingFile))
            foreach (var line in File.ReadAllLines(rankingFile))
            {
                var f = line.Split('\t');
                if (f.Length == 5) ranking[(f[0], int.Parse(f[1]))] = new Entry(f[2], int.Parse(f[3]), long.Parse(f[4]));
            }
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Console.WriteLine($"WebServer listening on http://127.0.0.1:{port}/ (down: {string.Join(",", down)})");
        while (true)
        {
            var ctx = listener.GetContext();
            int status = 200;
            string body;
            try { body = Handle(ctx.Request, ref status); }
            catch (Exception e) { status = 500; body = ""; Console.WriteLine("error: " + e.Message); }
            Console.WriteLine($"{ctx.Request.HttpMethod} {ctx.Request.Url.PathAndQuery} -> {status}");
            var bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    static bool Down(string service) => down.Contains(service) || down.Contains("all");

    // Answers the request; a service taken down (or an unknown address) sets the status and answers nothing.
    static string Handle(HttpListenerRequest req, ref int status)
    {
        string full = Uri.UnescapeDataString(req.Url.AbsolutePath).TrimStart('/');
        int slash = full.IndexOf('/');
        string host = slash < 0 ? full : full.Substring(0, slash);
        string path = slash < 0 ? "" : full.Substring(slash + 1).TrimEnd('/');
        var form = ReadForm(req);
        string service = path switch
        {
            "" => "net",
            "projects/realkite/tip/tip" => "tip",
            "projects/realkite/tip/videolink" => "video",
            "projects/realkite/ranking.php" => "ranking",
            "projects/general/startPromo" => "promo",
            "projects/general/interGamesStats.php" => "stats",
            _ when path.EndsWith(".unity3d") => full.Contains("mirror1") || full.Contains("/examplea") ? "mirror1"
                : full.Contains("mirror2") || full.Contains("/exampleb") ? "mirror2" : "root",
            _ => null
        };
        if (service == null) { status = 404; return ""; }
        if (Down(service)) { status = 500; return ""; }
        switch (service)
        {
            case "net": return $"<html><body>{host} is up</body></html>";
            case "tip": return Env("WEBSERVER_TIP", "Tip: cut the other kites' lines by crossing them from above." +
                "||Dica: corte as linhas das outras pipas cruzando-as por cima." +
                "||Consejo: corta los hilos de las otras cometas cruzándolos por arriba.");
            case "video": return Env("WEBSERVER_VIDEO", "kT3xVid0001");
            case "promo": return Env("WEBSERVER_PROMO", "1");
            case "stats":
                if (req.HttpMethod == "GET")
                    return string.Join("\n", stats.Select(s => $"{s.Key.Device},{s.Key.Game},{s.Value}"));
                if (!form.TryGetValue("idDevice", out var dev) || !form.TryGetValue("idGame", out var game)) { status = 400; return "missing idDevice or idGame"; }
                stats[(dev, game)] = stats.GetValueOrDefault((dev, game)) + 1;
                return "ok";
            case "ranking": return Ranking(form);
            default: // a level bundle: the material it holds is named as the file
                string file = path.Substring(path.LastIndexOf('/') + 1);
                string asset = file.Substring(0, file.Length - ".unity3d".Length);
                if (!Regex.IsMatch(asset, @"^lvl\d+_\w+$")) { status = 404; return ""; }
                return asset + "\n";
        }
    }

    static string Ranking(Dictionary<string, string> form)
    {
        if (!form.TryGetValue("useruniqueid", out var device) || device.Length == 0) return "avisoNo device id. Ranking not saved.";
        if (!form.TryGetValue("records", out var records) || !form.TryGetValue("stage", out var stageText)
            || !int.TryParse(stageText, out int stage)) return "avisoIncomplete request. Try again later.";
        int limit = form.TryGetValue("limit", out var l) && int.TryParse(l, out int n) && n > 0 ? n : 50;
        string name = Regex.Replace(form.GetValueOrDefault("username", ""), "[,|<>\t\r\n]", "");
        var parsed = new List<Entry>();
        foreach (var rec in records.Split('|'))
        {
            var f = rec.Split(',');
            if (f.Length != 2 || f[0].Length != 7 || !int.TryParse(f[0], out int time) || !long.TryParse(f[1], out long score))
                return "avisoInvalid records. Ranking not saved.";
            parsed.Add(new Entry(name, time, score));
        }
        if (stage < 1 || stage > parsed.Count) return "avisoUnknown stage. Ranking not available.";
        for (int i = 0; i < parsed.Count; i++) ranking[(device, i + 1)] = parsed[i];
        if (rankingFile != null)
            File.WriteAllLines(rankingFile, ranking.Select(r => $"{r.Key.Device}\t{r.Key.Stage}\t{r.Value.Name}\t{r.Value.Time}\t{r.Value.Score}"));
        var ofStage = ranking.Where(r => r.Key.Stage == stage).ToList();
        var times = ofStage.Where(r => r.Value.Time > 0).OrderBy(r => r.Value.Time).ThenBy(r => r.Key.Device)
            .Take(limit).Select(r => $"{r.Value.Name},{FormatTime(r.Value.Time)},{r.Key.Device}");
        var scores = ofStage.Where(r => r.Value.Score > 0).OrderByDescending(r => r.Value.Score).ThenBy(r => r.Key.Device)
            .Take(limit).Select(r => $"{r.Value.Name},{r.Value.Score},{r.Key.Device}");
        return $"stage {stage}<br><br>{List(times)}<br><br>{List(scores)}";
    }

    // "<br>line<br>line..." or "<br>empty": the sections SaveLoad.ActualizeRanking compares and FillRankingList splits.
    static string List(IEnumerable<string> lines) => lines.Any() ? string.Concat(lines.Select(x => "<br>" + x)) : "<br>empty";

    // MMSSmmm as posted by LevelData.getScoreToRanking, shown as MM'SS''mmm.
    static string FormatTime(int t) => $"{t / 100000:00}'{t / 1000 % 100:00}''{t % 1000:000}";

    static Dictionary<string, string> ReadForm(HttpListenerRequest req)
    {
        var form = new Dictionary<string, string>();
        string text = req.Url.Query.TrimStart('?');
        if (req.HasEntityBody)
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) text += "&" + reader.ReadToEnd();
        foreach (var pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
            form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return form;
    }
}
