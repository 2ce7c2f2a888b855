using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class SaveFileTests : PlayTest
{
    /// <summary>
    /// Job 21: the save file gives back what was written, sits at the path of its mode and kind,
    /// and a mode without one is at level 1.
    /// </summary>
    [Fact]
    public void WriteParseGetPathAndGetLevel()
    {
        string path = SerializeGameData.GetPath("Arcade", FileType.Data);
        Assert.Equal(Path.Combine(folder, "ArcadeData.dat"), path);
        Assert.Equal(Path.Combine(folder, "EndlessMap.dat"), SerializeGameData.GetPath("Endless", FileType.Map));
        Assert.Equal(1, SerializeGameData.GetLevel("Arcade"));

        var data = new SerializeGameData(4, 1200, 2, 1, 3, 250);
        data.objData.Add(new ObjectData(new UnityEngine.Vector3(-2.5f, 4, 0), "17"));
        SerializeGameData.Write(path, data);
        SerializeGameData read = SerializeGameData.Parse(path);

        Assert.Equal((4, 1200, 2, 1, 3, 250), (read.level, read.score, read.shufflingTimes, read.hintTimes, read.life, read.timer));
        Assert.Equal("17", Assert.Single(read.objData).id);
        Assert.Equal(new UnityEngine.Vector3(-2.5f, 4, 0), read.objData[0].position.GetVector());
        Assert.Equal(4, SerializeGameData.GetLevel("Arcade"));
    }
}
