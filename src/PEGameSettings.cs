/*
 * Keeps a single persistent settings object that survives scene loads and mirrors a GameData
 * record saved with BinaryFormatter to settings.dat under Application.persistentDataPath. Awake
 * makes the first instance the shared one and loads the file, creating a default file through
 * Reset when none exists. Most setters write to data and call Save only when the value actually
 * changes, so every real change rewrites the whole file. Load restricts deserialization to
 * GameData through GameDataBinder.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
public class PEGameSettings : MonoBehaviour
{
/// <summary>
/// Set by the first Awake to run; other components read settings through it.
/// </summary>
public static PEGameSettings instance = null;
public long currentScore;
public GameData data; // The main save file

public bool music {
    get { return data.music; }
    set { if (data.music != value) { data.music = value; Save(); } }
}
public bool sound {
    get { return data.sound; }
    set { if (data.sound != value) { data.sound = value; Save(); } }
}
public long highscore {
    get { return data.highscore; }
    // Each assignment counts as one finished game, even when it is not a new best: with highscore
    // 100, assigning 80 adds 1 to playcount and 80 to totalscore and leaves highscore at 100.
    set {
        data.playcount++;
        data.totalscore += value;
        if (data.highscore < value) {
            data.highscore = value;
        }
        Save();
    }
}
public int totalwin {
    get { return data.totalwin; }
    set { if (data.totalwin != value) { data.totalwin = value; Save(); } }
}
public int playcount {
    get { return data.playcount; }
}
public bool ads {
    get { return data.ads; }
    set { if (data.ads != value) { data.ads = value; Save(); } }
}
public int theme {
    get { return data.theme; }
    set { if (data.theme != value) { data.theme = value; Save(); } }
}
public long average {
    get { return data.average; }
}

void Awake() {
    if (instance == null) {
        // Keeps the holder alive across scene changes; a later copy in a newly loaded scene is
        // destroyed so only one instance owns the file.
        DontDestroyOnLoad(gameObject);
        instance = this;
        Load();
    } else if (instance != this) {
        Destroy(gameObject);
    }
}

string FilePath() {
    return Path.Combine(Application.persistentDataPath, "settings.dat");
}

public void Save() {
    // Open a file, it will then be ready for editing
    BinaryFormatter bf = new BinaryFormatter();
    FileStream file = GetFileStream();
    // Send this data to the file called 'file'
    bf.Serialize(file, this.data);
    // Stop reading/modifying this file
    file.Close();
}

public void Load() {
    string fp = FilePath();
    if(!File.Exists(fp)) {
        Reset();
    } else {
        BinaryFormatter bf = new BinaryFormatter();
        // Any serialized type name other than GameData makes the binder throw
        // SerializationException, which Load does not catch.
        bf.Binder = new GameDataBinder();
        using FileStream file = GetFileStream();
        // Read the saved file and keep it in this game
        this.data = bf.Deserialize(file) as GameData;
        // stop reading file
        file.Close();
    }
}

/// <summary>
/// Deletes the file first, then writes a fresh GameData with its field defaults, so loading right
/// after gives the default values.
/// </summary>
public void Reset() {
    Delete();
    data = new GameData();
    Save();
}

public void Delete() {
    string fp = FilePath();
    if(File.Exists(fp)) {
        File.Delete(fp);
    }
}

FileStream GetFileStream() {
    return File.Open(FilePath(), FileMode.OpenOrCreate);
}

/// <summary>
/// Maps only GameData's full type name to a type; every other name is rejected.
/// </summary>
sealed class GameDataBinder : SerializationBinder {
    public override Type BindToType(string assemblyName, string typeName) {
        if (typeName == typeof(GameData).FullName) {
            return typeof(GameData);
        }
        throw new SerializationException("Unexpected type in settings file: " + typeName);
    }
}

}

[Serializable] public class GameData {

public bool sound       = true;
public bool music       = true;
public long highscore   = 0;
public int  playcount   = 0;
public int  totalwin    = 0;
public long totalscore  = 0;
public bool ads         = true;
public int  coins 	    = 0;
public int  theme       = 0;
public DateTime lastPlayedDate;
public long average {
    // Integer division, returning 0 before any game is counted: totalscore 250 over 3 games gives
    // 83.
    get { return playcount==0? 0 : totalscore/playcount; }
}

}
