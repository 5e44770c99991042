using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// The stores in Application.persistentDataPath, each a dictionary keyed by username + server url:
/// users, channels, guide and favourites. References are preserved, so a channel listed in its
/// category and in the favourites category is read back as one object. A missing or unreadable
/// file reads as an empty dictionary.
/// </summary>
public static class DataHandler
{
    const string UserFile = "USERDATABASE.bin";
    const string ChannelFile = "USERCHANNELDATABASE.bin";
    const string EpgFile = "EPGDATABASE.bin";
    const string FavFile = "FAVDATABASE.bin";

    static readonly JsonSerializerOptions options = new JsonSerializerOptions
    {
        IncludeFields = true,
        ReferenceHandler = ReferenceHandler.Preserve
    };

    #region Users
    public static Dictionary<string, USERDATA> GetUsersdata()
    {
        return Load<USERDATA>(UserFile);
    }

    public static void SaveUsersdata(Dictionary<string, USERDATA> data)
    {
        Save(UserFile, data);
    }
    #endregion

    #region Channels
    public static Dictionary<string, ServerAPIDATA> GetChannelInfo()
    {
        return Load<ServerAPIDATA>(ChannelFile);
    }

    /// <summary>
    /// The user's channels, or null when none are stored.
    /// </summary>
    public static ServerAPIDATA GetChannelInfo(string key)
    {
        ServerAPIDATA data;
        GetChannelInfo().TryGetValue(key, out data);
        return data;
    }

    public static void SaveUsers_ChannelInfo(Dictionary<string, ServerAPIDATA> data)
    {
        Save(ChannelFile, data);
    }
    #endregion

    #region Guide
    public static Dictionary<string, EPGDATA> GetEpgInfo()
    {
        return Load<EPGDATA>(EpgFile);
    }

    /// <summary>
    /// The user's guide; an empty guide when none is stored for this user, as GetChannels uses the
    /// result without a null check.
    /// </summary>
    public static EPGDATA GetEpgData(string key)
    {
        EPGDATA data;
        if (!GetEpgInfo().TryGetValue(key, out data) || data == null)
        {
            data = new EPGDATA();
        }
        return data;
    }

    public static void SaveEpg(Dictionary<string, EPGDATA> data)
    {
        Save(EpgFile, data);
    }
    #endregion

    #region Favourites
    public static Dictionary<string, FAVDATA> GetFavInfo()
    {
        return Load<FAVDATA>(FavFile);
    }

    /// <summary>
    /// The user's favourites and resume points, or null when none are stored.
    /// </summary>
    public static FAVDATA GetFavData(string key)
    {
        FAVDATA data;
        GetFavInfo().TryGetValue(key, out data);
        return data;
    }

    public static void SaveFav(Dictionary<string, FAVDATA> data)
    {
        Save(FavFile, data);
    }
    #endregion

    static Dictionary<string, T> Load<T>(string fileName)
    {
        string path = Application.persistentDataPath + "/" + fileName;
        if (File.Exists(path))
        {
            try
            {
                Dictionary<string, T> data = JsonSerializer.Deserialize<Dictionary<string, T>>(File.ReadAllText(path), options);
                if (data != null)
                {
                    return data;
                }
            }
            catch (Exception e)
            {
                Debug.Log(fileName + ": " + e.Message);
            }
        }
        return new Dictionary<string, T>();
    }

    static void Save<T>(string fileName, Dictionary<string, T> data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Application.persistentDataPath + "/" + fileName, JsonSerializer.Serialize(data, options));
    }
}
