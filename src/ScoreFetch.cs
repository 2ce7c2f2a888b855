/*
 * Fills the high-score table for the Arcade, Classic and Endless modes. Fetch first writes a dash
 * into every Text under each mode's panel. Then, for each mode whose score file exists, GetScore
 * reads a serialized list of ints, orders it from highest to lowest and writes it into the panel's
 * Text slots in order. A nested binder rejects any type in the file other than an Int32 list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

public class ScoreFetch : MonoBehaviour
{
    public GameObject arcade, classic, endless;
    public void Fetch()
    {
        Text[] arcadeScore  = arcade.GetComponentsInChildren<Text>();
        Text[] classicScore  = classic.GetComponentsInChildren<Text>();
        Text[] endlessScore  = endless.GetComponentsInChildren<Text>();

        string arcadeDir = SerializeGameData.GetPath(Mode.Arcade.ToString(), FileType.Score);
        string classicDir = SerializeGameData.GetPath(Mode.Classic.ToString(), FileType.Score);
        string endlessDir = SerializeGameData.GetPath(Mode.Endless.ToString(), FileType.Score);


        // Dashes remain in slots that get no score and in panels of modes with no file.
        arcadeScore.ToList().ForEach(score=>{
            score.text = "-";
        });
        classicScore.ToList().ForEach(score=>{
            score.text = "-";
        });
        endlessScore.ToList().ForEach(score=>{
            score.text = "-";
        });

        if(File.Exists(arcadeDir))
            GetScore(arcadeDir, arcadeScore);

        if(File.Exists(classicDir))
            GetScore(classicDir, classicScore);

        if(File.Exists(endlessDir))
            GetScore(endlessDir, endlessScore);
    }

    public void GetScore(string path, Text[] scoreText)
    {
        using FileStream FS = File.Open(path, FileMode.Open);
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        binaryFormatter.Binder = new ScoreListBinder();
        List<int> scoreList = (List<int>)binaryFormatter.Deserialize(FS);
        // Sort then Reverse gives descending order: [300, 1200, 50] becomes [1200, 300, 50], so
        // the top score goes in the first Text.
        scoreList.Sort();
        scoreList.Reverse();
        for(int i=0;i<scoreList.Count;i++)
        {
            scoreText[i].text = scoreList[i].ToString();
        }
    }

    private class ScoreListBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // An ordinal prefix match on the serialized type name; any other type throws
            // SerializationException, which neither Deserialize's caller here nor Fetch catches.
            if(typeName != null && typeName.StartsWith("System.Collections.Generic.List`1[[System.Int32,", StringComparison.Ordinal))
                return typeof(List<int>);
            throw new SerializationException("Unexpected type in score file: " + typeName);
        }
    }
}
