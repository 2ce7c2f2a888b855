/*
 * The shared base for a game board. Awake registers the singleton, loads sprites from Resources
 * into dictionaries keyed by name, binds the HUD objects by name and tag, and reads the "PlayMode"
 * preference. It then derives the three per-mode file paths from that mode. The Load and Save
 * helpers move board state through those files using BinaryFormatter. serializeData is shared:
 * SaveData replaces it with fresh values, SaveMap adds the objective list to it and writes it out,
 * and LoadMap fills its objData. So serializeData must be non-null before LoadMap or SaveMap runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// The constraint lets instance be typed as the concrete Map subclass, so callers reach its members
/// through MapData&lt;Map&gt;.instance.
/// </summary>
public class MapData<T> : MonoBehaviour where T:Map {
    [HideInInspector]
    public Vector2 crNum = new Vector2(0, 0), centerX = new Vector2(0, 0), centerY = new Vector2(0, 0);
    public int scoreBase = 5000;
    public int startTime = 300;
    public float oneStar = 0.275f, twostar = 0.5f, threeStar = 0.825f;
    /// <summary>
    /// For Endless, SaveMap keeps this value in PlayerPrefs, and a restart from the selection panel
    /// deletes it.
    /// </summary>
    [Range(0, 96)]
    public int typeLength;
    [HideInInspector]
    public int shufflingTimes, hintTimes;
    [HideInInspector]
    public bool hintCallback;
    [HideInInspector]
    public float timer;
    public Gravity gravity;
    public Algor algor;
    [HideInInspector]
    public bool useGravity, evenColNum, evenRowNum;    
    public bool LevelDesign, availableMove;

    protected string gameData, mapData, scoreData;
    protected bool isUpdated, loadable, gameend, Congrat;

    [HideInInspector]
    public List<Node> nodeVisible = new List<Node>();
    [HideInInspector]
    public List<Node> nodeList = new List<Node>();    
    [HideInInspector]
    public List<Objective> objList = new List<Objective>();

    [HideInInspector]
    public List<int> scoreList = new List<int>();

    [HideInInspector]
    public List<Node> nodeBorder = new List<Node>();
    [HideInInspector]
    public List<Objective> borderList = new List<Objective>();


    [HideInInspector]
    public int score, life, level;
    [HideInInspector]
    public Text scoreText, shufflingText, hintText, goscoreText, bestscoreText, lifeText, levelText;

    protected Image fillStar;
    protected Image[] star;
    public Sprite star_disable, star_enable, star_reward;

    [HideInInspector]
    public Vector3 SPointer, EPointer;

    [HideInInspector]
    public SerializeGameData serializeData;
    [HideInInspector]
    public float maxX, minX, maxY, minY;

    /// <summary>
    /// spriteList and borderSpriteList map each sprite asset's name to the sprite. Border builds
    /// keys of the form "border_" plus a number.
    /// </summary>
    public Dictionary<string, bool> objValidate = new Dictionary<string, bool>();
    public Dictionary<int, Objective[]> objMoveable = new Dictionary<int, Objective[]>();
    public Dictionary<string, Sprite> spriteList = new Dictionary<string, Sprite>();
    public Dictionary<string, Sprite> borderSpriteList = new Dictionary<string, Sprite>();

    [HideInInspector]
    public Mode playMode;

    public GameObject gameoverPop, gameendPop, congratPop;
    public GameLogic gameLogic = new GameLogic();
    [HideInInspector]
    public Camera mapCamera;

    public List<string> hashConnector;
    public static T instance;

    private void Awake () {
        // The first instance to wake wins. Unlike Singleton, later copies are neither destroyed
        // nor kept across scenes.
        if (instance == null)
            instance = GetComponent<T>();

        //loading resources to dictionary
        var sprites =  Resources.LoadAll<Sprite>("objective");
        sprites.ToList().ForEach(sprite => {
            // Dictionary.Add throws on a duplicate key, so two sprites with the same name in the
            // folder stop Awake here.
            spriteList.Add(sprite.name, sprite);
        });

        // Border sprites are loaded only for aStar, so Border lookups find nothing under any other
        // algorithm.
        if (algor == Algor.aStar) {
            var bsprites = Resources.LoadAll<Sprite>("border");
            bsprites.ToList().ForEach(bsprite => {
                borderSpriteList.Add(bsprite.name, bsprite);
            });
        }

        gameLogic.clickedEffect = GameObject.FindGameObjectsWithTag("effect");
        gameLogic.lineRenderer = Resources.Load("line", typeof(GameObject)) as GameObject;
        gameLogic.explosion = GameObject.FindGameObjectsWithTag("explosion");

        // GameObject.Find matches exact names. If an object is missing, GetComponent is called on
        // null and Awake throws.
        scoreText = GameObject.Find("score_text").GetComponent<Text>();
        shufflingText = GameObject.Find("shuffling_text").GetComponent<Text>();
        hintText = GameObject.Find("hint_text").GetComponent<Text>();
        levelText = GameObject.Find("level_text").GetComponent<Text>();
        mapCamera = GameObject.Find("2. Camera Scale").GetComponent<Camera>();
        lifeText = GameObject.Find("life_text").GetComponent<Text>();
        fillStar = GameObject.Find("fill_star").GetComponent<Image>();
        star = GameObject.FindGameObjectsWithTag("star").ToList().Select(s => s.GetComponent<Image>()).ToArray();

        string getMode = PlayerPrefs.GetString("PlayMode");
        // Any stored value other than Arcade, Classic or ClassicHard, or no value at all, maps to
        // Endless.
        playMode = getMode == "Arcade" ? Mode.Arcade : (getMode == "Classic") ? Mode.Classic : (getMode == "ClassicHard") ? Mode.ClassicHard : Mode.Endless;

        // Endless shows no stars. The other modes start with every star disabled.
        if (playMode != Mode.Endless)
            star.ToList().ForEach(s => s.sprite = star_disable);
        else
            star.ToList().ForEach(s => s.gameObject.SetActive(false));
        
        scoreText.text = "Let's go";
        shufflingText.text = "-";
        levelText.text = "-";
        hintText.text = "-";
        lifeText.text = "-";
        fillStar.fillAmount = 0;

        gameData = SerializeGameData.GetPath(playMode.ToString(), FileType.Data);
        mapData = SerializeGameData.GetPath(playMode.ToString(), FileType.Map);
        scoreData = SerializeGameData.GetPath(playMode.ToString(), FileType.Score);
        // Arcade and Classic have their own backgrounds, and every other mode, including
        // ClassicHard, uses the Endless one.
        if (!LevelDesign) 
            GameObject.Find("BG0").GetComponent<SpriteRenderer>().sprite = playMode == Mode.Arcade ? AdsControl.instance.backgroundArcade : (playMode == Mode.Classic) ? AdsControl.instance.backgroundClassic : AdsControl.instance.backgroundEndless;

        useGravity = gravity != Gravity.None ? true : false;
        Congrat = false;
    }
    /// <summary>
    /// Only objData is taken from the map file. The other fields of serializeData are left as they
    /// were.
    /// </summary>
    protected void LoadMap () {
        using FileStream file = File.Open(mapData, FileMode.OpenOrCreate);

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        serializeData.objData = ((SerializeGameData)bf.Deserialize(file)).objData;
    }
    protected void LoadData () {
        using FileStream file = File.Open(gameData, FileMode.OpenOrCreate);

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        var sdata = (SerializeGameData)bf.Deserialize(file);

        level = sdata.level;
        // A saved timer of 0 counts as unset. For example, sdata.timer 0 gives startTime, which
        // defaults to 300.
        timer = sdata.timer != 0 ? sdata.timer : startTime;
        life = sdata.life;
        score = sdata.score;
        hintTimes = sdata.hintTimes;
        shufflingTimes = sdata.shufflingTimes;
    }
    protected void LoadScore () {
        using FileStream file = File.Open(scoreData, FileMode.OpenOrCreate);

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        scoreList = (List<int>)bf.Deserialize(file);
    }
    /// <summary>
    /// Keeps the five best distinct scores. For example, with [100, 200, 300, 400, 500] a score of
    /// 250 replaces 100. A score already in the list, or one not above the lowest once the list is
    /// full, changes nothing. While fewer than five are stored, only positive scores are added.
    /// </summary>
    public void SaveScore () {
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        FileStream file = File.Open(scoreData, FileMode.OpenOrCreate);

        if (!scoreList.Contains(score)) {
            if (scoreList.Count < 5) {                

                if (score > 0) {
                    scoreList.Add(score);
                }
            }
            else {
                Debug.Log("FETCHING NEW");
                int lowest = scoreList.Min();                
                if (score > lowest) {
                    scoreList[scoreList.IndexOf(lowest)] = score;
                }
            }
        }

        bf.Serialize(file, scoreList);
        file.Close();
    }
    protected void SaveMap () {
        if (playMode == Mode.Endless)
            PlayerPrefs.SetInt(playMode.ToString() + "TypeLength", typeLength);
        // objData is rebuilt from each objective's current position and ID. Level, score and the
        // counters are written from serializeData as SaveData last set them.
        serializeData.objData = new List<ObjectData>();
        FileStream file = File.Open(mapData, FileMode.OpenOrCreate);

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();        
        objList.ForEach(obj => {
            serializeData.objData.Add(new ObjectData(obj.transform.position, obj.ID));
        });

        bf.Serialize(file, serializeData);
        file.Close();
    }
    protected void SaveData () {
        // The float timer is rounded for storage, so 123.6 is saved as 124.
        serializeData = new SerializeGameData(level, score, shufflingTimes, hintTimes, life, Mathf.RoundToInt(timer));

        if (File.Exists(gameData))
            File.Delete(gameData);
        FileStream file = File.Create(gameData);

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

        bf.Serialize(file, serializeData);
        file.Close();
    }
}
