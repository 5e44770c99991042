using System;
using System.Collections.Generic;

// Data read from the provider and kept in the stores of DataHandler. Lists start empty, so stored
// and parsed data never hold a null list.

#region User
/// <summary>
/// One saved account, keyed in the user store by user_info.username + server_info.url.
/// </summary>
[Serializable]
public class USERDATA
{
    public USERINFO user_info = new USERINFO();
    public SERVERINFO server_info = new SERVERINFO();
}

/// <summary>
/// Account values as the server sends them (strings). exp_date and created_at are Unix seconds;
/// an empty exp_date means no expiry. password is the one typed at sign-in.
/// </summary>
[Serializable]
public class USERINFO
{
    public string username = "";
    public string password = "";
    public int auth;
    public string status = "";
    public string exp_date = "";
    public string is_trial = "0";
    public string active_cons = "";
    public string created_at = "";
    public string max_connections = "";
}

/// <summary>
/// url is the server's own address (part of the store keys); serverurl is the address signed in
/// with, which the stream and API addresses are built from.
/// </summary>
[Serializable]
public class SERVERINFO
{
    public string url = "";
    public string serverurl = "";
}
#endregion

#region Channels
/// <summary>
/// Everything downloaded for one user. Index 0 of the live, movie and series category lists is the
/// favourites category. categories_Seasons and available_episodes hold the series opened last.
/// </summary>
[Serializable]
public class ServerAPIDATA
{
    // The store key (username + server url) these channels belong to.
    public string userKey = "";

    public List<Categories> categories_LiveStream = new List<Categories>();
    public List<AvailableChannel> available_channels_LiveStream = new List<AvailableChannel>();

    public List<Categories> categories_Movie = new List<Categories>();
    public List<AvailableChannel> available_channele_Movie = new List<AvailableChannel>();

    public List<Categories> categories_SeriesStream = new List<Categories>();
    public List<AvailableChannel_Stream> available_channels_SeriesStream = new List<AvailableChannel_Stream>();

    public List<Categories> categories_Seasons = new List<Categories>();
    public List<Episode> available_episodes = new List<Episode>();
}

/// <summary>
/// A live, movie or series category, or a season (then category_id is the season number).
/// </summary>
[Serializable]
public class Categories
{
    public string category_id = "";
    public string category_name = "";
    public List<AvailableChannel> availableChannel = new List<AvailableChannel>();
    public List<AvailableChannel_Stream> availableChannel_Stream = new List<AvailableChannel_Stream>();
    public List<Episode> availableEpisode = new List<Episode>();
}

/// <summary>
/// A live channel or a movie. Two copies with the same stream_id are equal, so a favourite read
/// back from the favourites store is found in (and removed from) the channel lists.
/// </summary>
[Serializable]
public class AvailableChannel
{
    public int num;
    public string name = "";
    public int stream_id;
    public string stream_icon = "";
    public string epg_channel_id = "";
    public string added = "";
    public string category_id = "";
    public int tv_archive;
    public string container_extension = "";

    public override bool Equals(object obj)
    {
        AvailableChannel other = obj as AvailableChannel;
        return other != null && other.stream_id == stream_id;
    }

    public override int GetHashCode()
    {
        return stream_id;
    }
}

/// <summary>
/// A series. Two copies with the same series_id are equal.
/// </summary>
[Serializable]
public class AvailableChannel_Stream
{
    public int num;
    public string name = "";
    public int series_id;
    public string cover = "";
    public string plot = "";
    public string cast = "";
    public string director = "";
    public string genre = "";
    public string releaseDate = "";
    public string rating = "";
    public List<string> backdrop_path = new List<string>();
    public string category_id = "";

    public override bool Equals(object obj)
    {
        AvailableChannel_Stream other = obj as AvailableChannel_Stream;
        return other != null && other.series_id == series_id;
    }

    public override int GetHashCode()
    {
        return series_id;
    }
}

/// <summary>
/// An episode; id is the episode's stream id as a string.
/// </summary>
[Serializable]
public class Episode
{
    public string id = "";
    public int episode_num;
    public string title = "";
    public string container_extension = "";
    public int season;
    public EpisodeInfo info = new EpisodeInfo();
}

[Serializable]
public class EpisodeInfo
{
    public string movie_image = "";
}

/// <summary>
/// Movie details from get_vod_info.
/// </summary>
[Serializable]
public class Movie_INFO
{
    public MovieDetails info = new MovieDetails();
}

[Serializable]
public class MovieDetails
{
    public string movie_image = "";
    public string cover_big = "";
    public string description = "";
    public string director = "";
    public string actors = "";
    public string genre = "";
    public string releasedate = "";
    public string rating = "";
    public List<string> backdrop_path = new List<string>();
    public VideoDetails video = new VideoDetails();
}

/// <summary>
/// duration is a count of seconds.
/// </summary>
[Serializable]
public class VideoDetails
{
    public string duration = "";
}
#endregion

#region Guide
/// <summary>
/// One XMLTV programme; start and stop stay as sent ("yyyyMMddHHmmss +HHMM").
/// </summary>
[Serializable]
public class programme
{
    public string start = "";
    public string stop = "";
    public string channel = "";
    public string title = "";
    public string desc = "";
}

[Serializable]
public class EPGDATA
{
    public List<programme> epgProgramme = new List<programme>();
}
#endregion

#region Favourites and resume points
[Serializable]
public class FAVDATA
{
    public List<AvailableChannel> FavLive = new List<AvailableChannel>();
    public List<AvailableChannel> FavMovies = new List<AvailableChannel>();
    public List<AvailableChannel_Stream> FavSeries = new List<AvailableChannel_Stream>();
    public List<RecentWatchMovies> RecentWatchMovies = new List<RecentWatchMovies>();
    public List<RecentWatchEpisode> RecentWatchEpisode = new List<RecentWatchEpisode>();
}

/// <summary>
/// Resume point of a movie (the played time GameController saves).
/// </summary>
[Serializable]
public class RecentWatchMovies
{
    public int MovieStreamid;
    public float Movietime;
}

/// <summary>
/// Resume point of an episode; SeriesStreamid is the episode id.
/// </summary>
[Serializable]
public class RecentWatchEpisode
{
    public int SeriesStreamid;
    public float Seriestime;
}
#endregion

#region Catch-up
/// <summary>
/// One archived listing: title is Base64, start and end are "yyyy-MM-dd HH:mm:ss".
/// </summary>
[Serializable]
public class Catchup
{
    public string title = "";
    public string start = "";
    public string end = "";
    public int now_playing;
    public int has_archive;
}

[Serializable]
public class CATCHUPDATA
{
    public List<Catchup> epg_listings = new List<Catchup>();
}
#endregion

#region App record
/// <summary>
/// The app record that GameController.GetDns reads: up to five named server addresses.
/// </summary>
[Serializable]
public class ExcelData
{
    public string APP_ID = "";
    public string APP_DATE = "";
    public string APP_NAME = "";
    public string APP_TYPE = "";
    public string CLIENT_ID = "";
    public string CLIENT_NAME = "";
    public string CLIENT_EMAIL = "";
    public string CLIENT_PASSWORD = "";
    public string DNS_NAME_1 = "";
    public string DNS_URL_1 = "";
    public string DNS_NAME_2 = "";
    public string DNS_URL_2 = "";
    public string DNS_NAME_3 = "";
    public string DNS_URL_3 = "";
    public string DNS_NAME_4 = "";
    public string DNS_URL_4 = "";
    public string DNS_NAME_5 = "";
    public string DNS_URL_5 = "";
    public string NOTES = "";
    public string IS_ACTIVE = "";
    public string LAST_UPDATE = "";
}
#endregion

#region M3U (nothing loads these)
[Serializable]
public class M3UPlaylist
{
}

[Serializable]
public class M3UCategories
{
}

[Serializable]
public class M3UCategory
{
}
#endregion
