/*
 * Keeps a static key-value store and persists it to a binary file under the persistent data path.
 * A bootstrap method creates a persistent SaveManager object, whose Awake sets the file path and
 * loads the file. Setters and deletes change the in-memory dictionary and then call Save, which
 * restarts one coroutine so that the file is written once on the following frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;


/// Class that serialize and deserialize data for game persistence.
public class SaveManager : MonoBehaviour
{
    private static string _filePath;

    private static Dictionary<string, object> _data = new Dictionary<string, object>();

    private static SaveManager _saveManager;

    private static Coroutine _saveCoroutine;

    [RuntimeInitializeOnLoadMethod]
    private static void _init ()
    {
        // The component on the instantiated copy is the one kept for running save coroutines, and
        // DontDestroyOnLoad keeps it alive across scene loads.
        _saveManager = Instantiate(new GameObject("SaveManager", typeof(SaveManager))).GetComponent<SaveManager>();
        DontDestroyOnLoad(_saveManager);
    }

    // Sets the save file path and loads the saved data
    void Awake ()
    {
        _filePath = Application.persistentDataPath + "/data.sav";
		_load ();
    }

    /// <summary>
    /// The default is returned only when the key is absent; a stored value of another type, such as
    /// an int read as float, makes the unboxing cast throw.
    /// </summary>
    public static T Get<T>(string key, T def = default(T))
    {
        if(_data.ContainsKey(key))
        {
            return (T)_data[key];
        }
        return def;
    }

    public static int GetInt(string key, int def = 0)
    {
        if (_data.ContainsKey(key))
        {
            return (int)_data[key];
        }
        return def;
    }

    public static void SetInt(string key, int val)
    {
        _data[key] = val;
        Save();
    }

    public static void Set<T>(string key, T val)
    {
        _data[key] = val;
        Save();
    }

    public static bool Exist(string key)
    {
        return _data.ContainsKey(key);
    }

    public static void Delete(string key)
    {
        _data.Remove(key);
        Save();
    }

    public static void DeleteAll()
    {
        _data.Clear();
        Save();
    }

    // Opens save file to load data
    public static void _load ()
	{
		try {
			// OpenOrCreate makes an empty file on first run; reading its count then throws at end
			// of stream, and the exception is logged with the data left empty.
			using (Stream stream = File.Open(_filePath, FileMode.OpenOrCreate))
            using (var reader = new BinaryReader(stream)) {
                // The dictionary is replaced only after the whole file parses, so a failure
                // part-way keeps the earlier contents.
                _data = _read(reader);
            }
		} catch (System.Exception e) {
			Debug.Log (e);
		}
	}

    // Opens save file to save data
    public static void Save()
    {
        if(_saveCoroutine != null)
        {
            // Cancels a write that is still waiting for its frame, so repeated calls within one
            // frame lead to a single write.
            _saveManager.StopCoroutine(_saveCoroutine);
        }
        _saveCoroutine = _saveManager.StartCoroutine( _save() );
    }

    static IEnumerator _save()
    {
        // The write runs on the next frame and serialises the dictionary as it is then, not as it
        // was when Save was called.
        yield return null;
		try
		{
			using (Stream stream = File.Open(_filePath, FileMode.Create))
            using (var writer = new BinaryWriter(stream))
            {
                _write(writer, _data);
            }
        }
		catch (System.Exception e)
		{
			Debug.Log(e);
		}
	}

    // Type codes of the values that can be stored in the save file
    private static int _typeCode(object value)
    {
        // These codes must match the cases in _read and _write; -1 marks a value that cannot be
        // stored.
        if (value is int) return 0;
        if (value is float) return 1;
        if (value is bool) return 2;
        if (value is string) return 3;
        if (value is double) return 4;
        if (value is long) return 5;
        if (value is Level) return 6;
        return -1;
    }

    private static Dictionary<string, object> _read(BinaryReader reader)
    {
        var data = new Dictionary<string, object>();
        // The layout is a 32-bit entry count, then for each entry a length-prefixed key, a type
        // byte and the value.
        var count = reader.ReadInt32();
        for (var i = 0; i < count; i++)
        {
            var key = reader.ReadString();
            switch (reader.ReadByte())
            {
                case 0: data[key] = reader.ReadInt32(); break;
                case 1: data[key] = reader.ReadSingle(); break;
                case 2: data[key] = reader.ReadBoolean(); break;
                case 3: data[key] = reader.ReadString(); break;
                case 4: data[key] = reader.ReadDouble(); break;
                case 5: data[key] = reader.ReadInt64(); break;
                case 6: data[key] = _readLevel(reader); break;
                // An unknown code throws; _load catches it, so a file with any unknown entry loads
                // nothing.
                default: throw new InvalidDataException("Unknown value type in save file.");
            }
        }
        return data;
    }

    private static void _write(BinaryWriter writer, Dictionary<string, object> data)
    {
        // Unsupported values are left out of both the file and the count, so the written count
        // always matches the entries that follow; they stay only in memory.
        var entries = data.Where(e => _typeCode(e.Value) >= 0).ToList();
        foreach (var skipped in data.Where(e => _typeCode(e.Value) < 0))
        {
            Debug.LogWarning("Value of key '" + skipped.Key + "' can't be saved.");
        }

        writer.Write(entries.Count);
        foreach (var entry in entries)
        {
            writer.Write(entry.Key);
            var code = _typeCode(entry.Value);
            // For example, int 3 under key "a" is written as the key string, the byte 0, then the
            // four bytes of the int.
            writer.Write((byte)code);
            switch (code)
            {
                case 0: writer.Write((int)entry.Value); break;
                case 1: writer.Write((float)entry.Value); break;
                case 2: writer.Write((bool)entry.Value); break;
                case 3: writer.Write((string)entry.Value); break;
                case 4: writer.Write((double)entry.Value); break;
                case 5: writer.Write((long)entry.Value); break;
                case 6: _writeLevel(writer, (Level)entry.Value); break;
            }
        }
    }

    // A level is its map, versus flag and mode, the PNG preview's length and bytes, then the
    // count of bricks and each brick's x, y, type, hit points and colour.
    private static void _writeLevel(BinaryWriter writer, Level level)
    {
        writer.Write(level.map);
        writer.Write(level.versus);
        writer.Write(level.mode);
        writer.Write(level.image.Length);
        writer.Write(level.image);
        writer.Write(level.bricks.Count);
        foreach (var brick in level.bricks)
        {
            writer.Write(brick.x);
            writer.Write(brick.y);
            writer.Write(brick.type);
            writer.Write(brick.hp);
            writer.Write(brick.col);
        }
    }

    private static Level _readLevel(BinaryReader reader)
    {
        // Arguments are read in the order they are written.
        var level = new Level(reader.ReadString(), reader.ReadBoolean(), reader.ReadString(), reader.ReadBytes(reader.ReadInt32()));
        var count = reader.ReadInt32();
        for (var i = 0; i < count; i++)
        {
            level.bricks.Add(new Brick(new Vector2Int(reader.ReadInt32(), reader.ReadInt32()), reader.ReadString(), reader.ReadInt32(), reader.ReadInt32()));
        }
        return level;
    }
}
