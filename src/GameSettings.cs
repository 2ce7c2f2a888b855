/*
 * At start, sets the main camera to a 9:16 aspect and targets 60 fps. It then shows the banner ad
 * with true when no map instance exists and with false when one does, skipping this if AdsControl
 * is absent.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {

    void Start () {
        ApplySettings();
    }

    void ApplySettings () {
        Camera.main.aspect = 9 / 16f;
        Application.targetFrameRate = 60;
        if (MapData<Map>.instance == null) {
            if (AdsControl.instance != null)
                AdsControl.instance.Show(AdsType.Banner, true);
        }
        else {
            if (AdsControl.instance != null)
                AdsControl.instance.Show(AdsType.Banner, false);
        }
    }
}
