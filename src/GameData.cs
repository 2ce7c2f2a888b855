/*
 * Save data for a play mode. SerializeGameData holds the level, timer, score, counters, life and a
 * list of placed objects, and is written to and read from disk with BinaryFormatter. Each mode has
 * its own files under persistentDataPath, named from the mode and a FileType. VectorSerialized and
 * ObjectData store object positions as plain floats, and GetVector rebuilds the Vector3 from them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SerializeGameData {

    public int level, timer, score, shufflingTimes, hintTimes, life;
    public List<ObjectData> objData = new List<ObjectData>();

    public SerializeGameData () {}
    public SerializeGameData (int level, int score, int shufflingTimes, int hintTimes, int life, int timer) {
        this.life = life;
        this.level = level;
        this.score = score;
        this.shufflingTimes = shufflingTimes;
        this.hintTimes = hintTimes;
        this.timer = timer;
    }
    /// <summary>
    /// Only a missing file gives null. Any other open or deserialize error propagates to the
    /// caller.
    /// </summary>
    public static SerializeGameData Parse (string path) {
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();        
        System.IO.FileStream file;
        try {
            file = System.IO.File.Open(path, System.IO.FileMode.Open);
        }catch (System.IO.FileNotFoundException) {
            return null;
        }
        
        using (file)
            return (SerializeGameData)bf.Deserialize(file);
    }
    public static void Write (string path, SerializeGameData data) {
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

        // Any existing file is removed first, so the new data replaces it completely.
        if (System.IO.File.Exists(path))
            System.IO.File.Delete(path);

        System.IO.FileStream file = System.IO.File.Create(path);

        bf.Serialize(file, data);
        file.Close();
    }
    public static string GetPath (string mode, FileType type) {
        // For example, mode "Arcade" with FileType.Data gives "ArcadeData.dat" in
        // persistentDataPath.
        return System.IO.Path.Combine(Application.persistentDataPath, mode.ToString() + type.ToString() + ".dat");
    }
    public static int GetLevel (string mode, FileType type = FileType.Data) {
        string path = GetPath(mode, type);
        SerializeGameData sdata = SerializeGameData.Parse(path);
        // With no save file for the mode, play starts at level 1.
        if (sdata == null)
            return 1;

        return sdata.level;
    }

}

[System.Serializable]
public struct VectorSerialized {
    public float x, y, z;

    public VectorSerialized (Vector3 input) {
        this.x = input.x;
        this.y = input.y;
        this.z = input.z;        
    }
    public Vector3 GetVector () {
        return new Vector3(x, y, z);
    }
}

[System.Serializable]
public struct ObjectData {
    public VectorSerialized position;
    public string id;
    public ObjectData (Vector3 position, string id) {
        this.position = new VectorSerialized(position);
        this.id = id;
    }
}
