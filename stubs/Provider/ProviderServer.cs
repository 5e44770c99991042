// Stand-in for the IPTV provider's web API and the app-record script: a small HttpListener server.
//
// Times: a channel's daily schedule is in the machine's local time. Catch-up listings and the
// timeshift address use local "yyyy-MM-dd HH:mm:ss" / "yyyy-MM-dd:HH-mm"; XMLTV and server_info use UTC.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Xml.Linq;

namespace Provider
{
    public sealed class ProviderServer : IDisposable
    {
        // A 2x2 white PNG, the placeholder for every image.
        static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAADklEQVR42mP4DwYMEAoAU7oL9YXEbhEAAAAASUVORK5CYII=");
        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        const string LocalFormat = "yyyy-MM-dd HH:mm:ss";

        readonly HttpListener listener = new HttpListener();
        readonly Catalog catalog;
        readonly int port;

        public string BaseUrl { get; }
        internal string AppId => catalog.app["APP_ID"];

        public ProviderServer(int port, string catalogPath)
        {
            this.port = port;
            BaseUrl = "http://127.0.0.1:" + port;
            catalog = Catalog.Load(catalogPath, BaseUrl);
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        void Loop()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }   // the listener was closed
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            Reply reply;
            try { reply = Route(context.Request); }
            catch (Exception e) { reply = new Reply(500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); }
            try
            {
                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = reply.Type;
                context.Response.ContentLength64 = reply.Body.Length;
                context.Response.OutputStream.Write(reply.Body);
                context.Response.Close();
            }
            catch (Exception) { }               // the client went away
        }

        sealed record Reply(int Status, string Type, byte[] Body);

        static Reply Json(object value) => new Reply(200, "application/json; charset=utf-8", JsonSerializer.SerializeToUtf8Bytes(value, JsonOptions));
        static Reply Text(string type, string text) => new Reply(200, type, Encoding.UTF8.GetBytes(text));
        static Reply Status(int status) => new Reply(status, "text/plain", Encoding.UTF8.GetBytes(status.ToString()));

        Reply Route(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            NameValueCollection q = request.QueryString;
            if (path.EndsWith("/exec"))
                return q["action"] == "GETDATA" && q["appid"] == AppId ? Json(new { data = new[] { catalog.app } }) : Status(404);
            if (path == "/player_api.php") return PlayerApi(q);
            if (path == "/xmltv.php") return Xmltv(q);
            if (path.StartsWith("/images/") && path.EndsWith(".png")) return new Reply(200, "image/png", Png);
            return Stream(path.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray());
        }

        // ---- accounts ----

        User FindUser(string username, string password) => catalog.users.Find(u => u.username == username && u.password == password);

        static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        static string StatusOf(User u) =>
            u.status == "Active" && u.exp_date != null && long.Parse(u.exp_date, Inv) < Now ? "Expired" : u.status;

        // Lists, guide and streams need the right password and an Active (not expired) account.
        static bool Allowed(User u) => u != null && StatusOf(u) == "Active";

        // ---- player_api.php ----

        Reply PlayerApi(NameValueCollection q)
        {
            User user = FindUser(q["username"], q["password"]);
            string action = q["action"];
            if (string.IsNullOrEmpty(action))
                return user == null ? Json(new { user_info = new { auth = 0 } }) : Json(new { user_info = UserInfo(user), server_info = ServerInfo() });
            if (!Allowed(user)) return Status(401);
            string category = q["category_id"];
            switch (action)
            {
                case "get_live_categories": return Json(Categories(catalog.live_categories));
                case "get_vod_categories": return Json(Categories(catalog.vod_categories));
                case "get_series_categories": return Json(Categories(catalog.series_categories));
                case "get_live_streams": return Json(InCategory(catalog.channels, c => c.category_id, category).Select((c, i) => LiveStream(c, i + 1)));
                case "get_vod_streams": return Json(InCategory(catalog.movies, m => m.category_id, category).Select((m, i) => VodStream(m, i + 1)));
                case "get_series": return Json(InCategory(catalog.series, s => s.category_id, category).Select((s, i) => SeriesJson(s, i + 1)));
                case "get_vod_info": return VodInfo(catalog.movies.Find(m => m.stream_id.ToString(Inv) == q["vod_id"]));
                case "get_series_info": return SeriesInfo(catalog.series.Find(s => s.series_id.ToString(Inv) == q["series_id"]));
                case "get_simple_data_table": return Listings(FindChannel(q["stream_id"]));
                default: return Status(404);
            }
        }

        object UserInfo(User u) => new
        {
            u.username, u.password, catalog.message, auth = 1, status = StatusOf(u), u.exp_date, u.is_trial,
            u.active_cons, u.created_at, u.max_connections, allowed_output_formats = new[] { "m3u8", "ts" },
        };

        object ServerInfo() => new
        {
            url = "127.0.0.1", port = port.ToString(Inv), https_port = "", server_protocol = "http", rtmp_port = "",
            timezone = "UTC", timestamp_now = Now, time_now = DateTime.UtcNow.ToString(LocalFormat, Inv),
        };

        static IEnumerable<object> Categories(List<Category> list) =>
            list.Select(c => new { c.category_id, c.category_name, parent_id = 0 });

        static IEnumerable<T> InCategory<T>(List<T> items, Func<T, string> categoryOf, string id) =>
            string.IsNullOrEmpty(id) ? items : items.Where(i => categoryOf(i) == id);

        static object LiveStream(Channel c, int num) => new
        {
            num, c.name, stream_type = "live", c.stream_id, c.stream_icon, c.epg_channel_id, c.added, c.category_id,
            custom_sid = "", c.tv_archive, direct_source = "", c.tv_archive_duration,
        };

        static object VodStream(Movie m, int num) => new
        {
            num, m.name, stream_type = "movie", m.stream_id, m.stream_icon, m.rating, rating_5based = FiveBased(m.rating),
            m.added, m.category_id, m.container_extension, custom_sid = "", direct_source = "",
        };

        static object SeriesJson(Series s, int num) => new
        {
            num, s.name, s.series_id, s.cover, s.plot, s.cast, s.director, s.genre, s.releaseDate, s.last_modified,
            s.rating, rating_5based = FiveBased(s.rating), s.backdrop_path, youtube_trailer = "", s.episode_run_time, s.category_id,
        };

        // An unrated item ("") scores 0.
        static double FiveBased(string rating) => double.TryParse(rating, NumberStyles.Float, Inv, out double r) ? Math.Round(r / 2, 1) : 0;

        static string Duration(int seconds) => TimeSpan.FromSeconds(seconds).ToString(@"hh\:mm\:ss", Inv);

        static Reply VodInfo(Movie m)
        {
            if (m == null) return Status(404);
            var info = new
            {
                movie_image = m.stream_icon, cover_big = m.stream_icon, m.backdrop_path, m.tmdb_id, m.name, o_name = m.name,
                m.releasedate, m.director, m.cast, actors = m.cast, description = m.plot, m.plot, m.genre, m.duration_secs,
                duration = Duration(m.duration_secs), video = new { duration = m.duration_secs.ToString(Inv) }, m.rating, m.country,
            };
            var movie_data = new { m.stream_id, m.name, m.added, m.category_id, m.container_extension, custom_sid = "", direct_source = "" };
            return Json(new { info, movie_data });
        }

        Reply SeriesInfo(Series s)
        {
            if (s == null) return Status(404);
            var seasons = s.seasons.Select(se => new
            {
                se.air_date, episode_count = se.episodes.Count, id = se.season_number, se.name, se.overview, se.season_number, se.cover,
            });
            var episodes = s.seasons.ToDictionary(se => se.season_number.ToString(Inv), se => se.episodes.Select((e, i) => new
            {
                e.id, episode_num = i + 1, e.title, e.container_extension,
                info = new { e.movie_image, e.plot, e.duration_secs, duration = Duration(e.duration_secs), e.releasedate, e.rating },
                custom_sid = "", e.added, season = se.season_number, direct_source = "",
            }));
            return Json(new { seasons, info = SeriesJson(s, catalog.series.IndexOf(s) + 1), episodes });
        }

        // ---- schedules: catch-up listings and XMLTV ----

        Channel FindChannel(string id) => catalog.channels.Find(c => c.stream_id.ToString(Inv) == id);

        sealed record Show(DateTime Start, DateTime End, Programme Item);

        /// <summary>The channel's programmes on `days` local days from `firstDay` (local midnight).</summary>
        static IEnumerable<Show> Shows(Channel c, DateTime firstDay, int days)
        {
            if (c.schedule == null) yield break;
            for (int d = 0; d < days; d++)
                foreach (Programme p in c.schedule)
                {
                    DateTime start = firstDay.AddDays(d).Add(TimeSpan.ParseExact(p.start, @"hh\:mm", Inv));
                    yield return new Show(start, start.AddMinutes(p.minutes), p);
                }
        }

        static string Unix(DateTime local) => new DateTimeOffset(local).ToUnixTimeSeconds().ToString(Inv);

        static string Base64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));

        // From tv_archive_duration days ago up to the end of today. has_archive: finished, started
        // inside the archive window, and the channel keeps an archive.
        static Reply Listings(Channel c)
        {
            if (c == null) return Status(404);
            DateTime now = DateTime.Now, archiveStart = now.AddDays(-c.tv_archive_duration);
            var list = Shows(c, DateTime.Today.AddDays(-c.tv_archive_duration), c.tv_archive_duration + 1).Select(s => new
            {
                id = c.stream_id.ToString(Inv) + s.Start.ToString("yyyyMMddHHmm", Inv), epg_id = "1", title = Base64(s.Item.title),
                lang = "en", start = s.Start.ToString(LocalFormat, Inv), end = s.End.ToString(LocalFormat, Inv),
                description = Base64(s.Item.desc), channel_id = c.epg_channel_id, start_timestamp = Unix(s.Start), stop_timestamp = Unix(s.End),
                now_playing = s.Start <= now && now < s.End ? 1 : 0,
                has_archive = c.tv_archive == 1 && s.End <= now && s.Start >= archiveStart ? 1 : 0,
            });
            return Json(new { epg_listings = list });
        }

        // Programmes from yesterday 00:00 to tomorrow 24:00 UTC, times in UTC ("+0000").
        Reply Xmltv(NameValueCollection q)
        {
            if (!Allowed(FindUser(q["username"], q["password"]))) return Status(401);
            DateTime from = DateTime.UtcNow.Date.AddDays(-1), to = from.AddDays(3);
            List<Channel> guided = catalog.channels.Where(c => !string.IsNullOrEmpty(c.epg_channel_id) && c.schedule != null).ToList();
            var tv = new XElement("tv", guided.Select(c =>
                new XElement("channel", new XAttribute("id", c.epg_channel_id), new XElement("display-name", c.name))));
            foreach (Channel c in guided)
                foreach (Show s in Shows(c, DateTime.Today.AddDays(-2), 5))
                {
                    DateTime start = s.Start.ToUniversalTime(), stop = s.End.ToUniversalTime();
                    if (stop <= from || start >= to) continue;
                    tv.Add(new XElement("programme",
                        new XAttribute("start", start.ToString("yyyyMMddHHmmss", Inv) + " +0000"),
                        new XAttribute("stop", stop.ToString("yyyyMMddHHmmss", Inv) + " +0000"),
                        new XAttribute("channel", c.epg_channel_id),
                        new XElement("title", s.Item.title), new XElement("desc", s.Item.desc ?? "")));
                }
            return Text("application/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + tv);
        }

        // ---- streams: a plain-text media descriptor ----

        Reply Stream(string[] p)
        {
            string kind = p.Length == 3 ? "bare" : p[0];        // "bare" = /U/P/ID, live without extension
            int expected = kind switch { "bare" => 3, "live" or "movie" or "series" => 4, "timeshift" => 6, _ => -1 };
            if (p.Length != expected) return Status(404);
            int o = kind == "bare" ? 0 : 1;
            if (!Allowed(FindUser(p[o], p[o + 1]))) return Status(403);

            string file = p[p.Length - 1];
            string id = Path.GetFileNameWithoutExtension(file), ext = Path.GetExtension(file).TrimStart('.');
            bool liveExt = ext == "ts" || ext == "m3u8";
            switch (kind)
            {
                case "bare": return Media(ext == "" ? FindChannel(id) : null, 0);
                case "live": return Media(liveExt ? FindChannel(id) : null, 0);
                case "movie":
                    Movie m = catalog.movies.Find(x => x.stream_id.ToString(Inv) == id && x.container_extension == ext);
                    return Media(m, m == null ? 0 : m.duration_secs * 1000L);
                case "series":
                    Episode e = catalog.series.SelectMany(s => s.seasons).SelectMany(se => se.episodes)
                        .FirstOrDefault(x => x.id == id && x.container_extension == ext);
                    return Media(e, e == null ? 0 : e.duration_secs * 1000L);
                default:                                          // /timeshift/U/P/MINUTES/yyyy-MM-dd:HH-mm/ID.ts
                    Channel c = FindChannel(id);
                    double.TryParse(p[3], NumberStyles.Float, Inv, out double minutes);
                    bool timeOk = DateTime.TryParseExact(p[4], "yyyy-MM-dd:HH-mm", Inv, DateTimeStyles.AssumeLocal, out DateTime start);
                    bool ok = c != null && c.tv_archive == 1 && liveExt && minutes > 0 && timeOk
                        && start < DateTime.Now && start >= DateTime.Now.AddDays(-c.tv_archive_duration);
                    return Media(ok ? c : null, (long)Math.Round(minutes * 60000));
            }
        }

        Reply Media(Playable item, long lengthMs)
        {
            if (item == null) return Status(404);
            string audio = string.Join("|", item.audio ?? catalog.default_audio);
            string subtitle = string.Join("|", item.subtitles ?? catalog.default_subtitles);
            return Text("text/plain; charset=utf-8", $"MEDIA\nlength={lengthMs}\naudio={audio}\nsubtitle={subtitle}\n");
        }
    }
}
