/*
 * Handlers for UI buttons. Most of them play the button sound through AdsControl and then hand the
 * action to the MapData<Map> singleton, UIManager or RewardStage. Starting a mode takes two steps.
 * Load stores the mode in UIManager.playMode and, if a save file exists, opens the selection panel
 * instead of loading. LoadWithSelection then reads that stored mode, can wipe the saves, and loads
 * the scene. Both steps write the "PlayMode" preference, which MapData reads in Awake to pick the
 * mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class Button : MonoBehaviour {
    public void ShowRank (GameObject rankPop) {
        rankPop.SetActive(true);
        rankPop.GetComponent<ScoreFetch>().Fetch();
    }
    public void Link (bool isTop) {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        Application.OpenURL(isTop ? AdsControl.instance.topLink : AdsControl.instance.botLink);
    }
    public void BGM () {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        // Flips the stored flag between 1 and 0. A missing key counts as 1, so the first press
        // stores 0.
        PlayerPrefs.SetInt("bgm", PlayerPrefs.GetInt("bgm", 1) == 1 ? 0 : 1);
        UIManager.instance.UpdateBGM();
    }
    public void ShowRewardAds (GameObject reward) {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        AdsControl.instance.Show(AdsType.Reward, false);
        MapData<Map>.instance.Resume(reward);
    }
    public void SFX () {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        PlayerPrefs.SetInt("sfx", PlayerPrefs.GetInt("sfx", 1) == 1 ? 0 : 1);
        UIManager.instance.UpdateSFX();
    }
    public void Rate () {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        Application.OpenURL(AdsControl.instance.rateLink);
    }
    public void CloseSelection () {
        UIManager.instance.selection.SetActive(false);
    }
    public void Load (string mode) {
        Debug.Log(Application.persistentDataPath);
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        UIManager.instance.playMode = mode;
        // This file name matches SerializeGameData.GetPath(mode, FileType.Data). If a save exists,
        // the choice between continue and restart is left to LoadWithSelection, which finds the
        // mode in UIManager.playMode.
        if (File.Exists(Path.Combine(Application.persistentDataPath, mode + "Data.dat"))) {
            UIManager.instance.selection.SetActive(true);
            return;
        }

        PlayerPrefs.SetString("PlayMode", mode);        

        // The string concatenation gives level scene names, so with no save "Classic" loads scene
        // "Classic1". Endless has a single scene named after the mode.
        if (mode != "Endless")
            SceneManager.LoadScene(mode + 1);
        else
            SceneManager.LoadScene(mode);
    }
    public void LoadWithSelection (bool restart) {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        string mode = UIManager.instance.playMode;
        // Restarting deletes the mode's Data and Map files, and for Endless also the TypeLength
        // key that SaveMap writes. GetLevel then finds no file and returns 1.
        if (restart) {
            if (mode == "Endless")
                PlayerPrefs.DeleteKey(mode + "TypeLength");
            File.Delete(Path.Combine(Application.persistentDataPath, mode + "Data.dat"));
            File.Delete(Path.Combine(Application.persistentDataPath, mode + "Map.dat"));
        }

        PlayerPrefs.SetString("PlayMode", mode);

        // The scene is chosen from the saved level. For example, a saved Arcade level of 4 loads
        // "Arcade4", and level 1 is used when no Data file exists.
        if (mode != "Endless")
            SceneManager.LoadScene(mode + SerializeGameData.GetLevel(mode));
        else
            SceneManager.LoadScene(mode);
    }
    public void Shuffling () {        
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        MapData<Map>.instance.ReGeneration();
    }
    public void Hint () {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        MapData<Map>.instance.GetHelper();
    }
    public void ShowPopup (GameObject popUp) {
        popUp.SetActive(true);
    }
    public void HidePopup (GameObject popUp) {
        popUp.SetActive(false);
    }
    public void Pause (GameObject pause) {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        MapData<Map>.instance.Pause(pause);
    }
    public void Resume (GameObject pause) {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        MapData<Map>.instance.Resume(pause);
    }
    public void Restart (bool substract = false) {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);        
        MapData<Map>.instance.Restart(substract);
    }
    public void NextLevel () {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        MapData<Map>.instance.Next();
    }

    public void Home (bool save = false) {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        MapData<Map>.instance.SaveAndQuit(save);
    }
    public void ShowReward () {
        AdsControl.instance.PlaySoundFX(AdsControl.instance.buttonFX);
        // AvaiableReward works as a one-shot gate: it is cleared before the flip animation starts,
        // so later presses do nothing until it is set again elsewhere.
        if (RewardStage.instance.AvaiableReward) {
            RewardStage.instance.AvaiableReward = false;
            GetComponent<Animator>().SetTrigger("FlipIn");
        }            
    }
    public void SetReward () {
        // The gate is set first so that only one card can be picked. The card's reward is applied
        // and the card is removed from RewardStage.rewardCard before FlipAll starts.
        if (!RewardStage.instance.unAvaiableReward) {
            RewardStage.instance.unAvaiableReward = true;
            RewardStage.instance.SetReward(GetComponentInChildren<RewardCard>().reward);
            RewardStage.instance.rewardCard.Remove(GetComponentInChildren<RewardCard>());
            StartCoroutine(RewardStage.instance.FlipAll());
        }
    }

}
