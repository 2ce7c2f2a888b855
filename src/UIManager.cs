/*
 * Sets the music and sound-effect toggle icons from PlayerPrefs, where a missing key or a value of
 * 1 means on, then calls AdsControl.ApplySound after each update. Start skips this when a
 * MapData<Map> instance exists with LevelDesign set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : Singleton<UIManager, MonoBehaviour>
{
    [HideInInspector]
    public string playMode;
    public Image bgm, sfx;
    public GameObject selection;
    public Sprite bgmOn, bgmOff;
    public Sprite sfxOn, sfxOff;


    void Start()
    {
        if(MapData<Map>.instance != null && MapData<Map>.instance.LevelDesign)  return;

        UpdateBGM();
        UpdateSFX();
    }

    public void UpdateBGM()
    {
        bgm.sprite = PlayerPrefs.GetInt("bgm", 1) == 1 ? bgmOn : bgmOff;
        AdsControl.instance.ApplySound();
    }

    public void UpdateSFX()
    {
        sfx.sprite = PlayerPrefs.GetInt("sfx", 1) == 1 ? sfxOn : sfxOff; 
        AdsControl.instance.ApplySound();
    }
}
