// Stand-in for the IPTV provider's data: the classes that catalog.json is read into.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Provider
{
    public sealed class Catalog
    {
        public Dictionary<string, string> app;          // the app record, sent as stored
        public string message;                          // user_info.message
        public List<string> default_audio;              // tracks of streams that name none
        public List<string> default_subtitles;
        public List<User> users;
        public List<Category> live_categories;
        public List<Channel> channels;
        public List<Category> vod_categories;
        public List<Movie> movies;
        public List<Category> series_categories;
        public List<Series> series;

        /// <summary>Reads the catalog, replacing every "{host}" with the server's base URL.</summary>
        public static Catalog Load(string path, string baseUrl)
        {
            string text = File.ReadAllText(path).Replace("{host}", baseUrl);
            return JsonSerializer.Deserialize<Catalog>(text, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public sealed class User
    {
        public string username, password, status, exp_date, is_trial, active_cons, created_at, max_connections;
    }

    public sealed class Category
    {
        public string category_id, category_name;
    }

    /// <summary>Anything that plays: its track names (null = the catalog's defaults, [] = none).</summary>
    public class Playable
    {
        public List<string> audio, subtitles;
    }

    public sealed class Channel : Playable
    {
        public int stream_id, tv_archive, tv_archive_duration;
        public string name, category_id, epg_channel_id, stream_icon, added;
        public List<Programme> schedule;                // one day, repeated every day (local time)
    }

    public sealed class Programme
    {
        public string start;                            // "HH:mm"
        public int minutes;
        public string title, desc;
    }

    public sealed class Movie : Playable
    {
        public int stream_id, duration_secs;
        public string name, category_id, added, rating, container_extension, stream_icon, tmdb_id;
        public string releasedate, director, cast, genre, plot, country;
        public List<string> backdrop_path;
    }

    public sealed class Series
    {
        public int series_id;
        public string name, category_id, cover, plot, cast, director, genre, releaseDate, last_modified, rating, episode_run_time;
        public List<string> backdrop_path;
        public List<Season> seasons;
    }

    public sealed class Season
    {
        public int season_number;
        public string name, air_date, overview, cover;
        public List<Episode> episodes;
    }

    public sealed class Episode : Playable
    {
        public int duration_secs;
        public string id, title, container_extension, movie_image, plot, releasedate, rating, added;
    }
}
