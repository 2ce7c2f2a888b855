/*
 * Handles tile selection and matching for a pair-matching game: a click stores the tile in pointer
 * and moves a highlight onto it, and clicking a different tile with the same ID runs a path search
 * on mapMatrix. When a path is found, the code plays explosions, applies gravity if enabled,
 * clears both tiles, adds score and hides the highlights. Unused highlights are parked at
 * Vector3.one * 100, and OnClickedCallback checks that position to tell whether the second
 * highlight is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLogic
{
    public bool clickEvent;

    public bool disableEvent;

    public GameObject[] explosion;

    public GameObject lineRenderer;

    public Matrix mapMatrix = new Matrix();

    public Objective pointer;

    public GameObject[] clickedEffect;

    /// <summary>
    /// pointer changes only when p1 is passed alone. Each null argument parks its highlight at
    /// (100,100,100), so SetPointer(null, null) hides both highlights but leaves pointer unchanged.
    /// </summary>
    public void SetPointer(Objective p1 = null, Objective p2 = null)
    {
        if (p2 == null && p1 != null)
        {
            pointer = p1;
        }

        if (p1 == null)
        {
            clickedEffect[0].transform.position = Vector3.one * 100f;
        }
        else
        {
            clickedEffect[0].transform.position = p1.transform.position;
        }

        if (p2 == null)
        {
            clickedEffect[1].transform.position = Vector3.one * 100f;
            return;
        }

        clickedEffect[1].transform.position = p2.transform.position;
    }

    public void OnClickedCallback(Objective callbackObject)
    {
        if (disableEvent)
        {
            return;
        }

        if (pointer == null)
        {
            if (clickedEffect[1].transform.position != Vector3.one * 100f)
            {
                SetPointer(null, null);
            }

            SetPointer(callbackObject, null);
            AdsControl.instance.PlaySoundFX(AdsControl.instance.objFX);
        }
        else if (pointer.GetInstanceID() != callbackObject.GetInstanceID())
        {
            // Reaching this point means a different object was clicked, since clicking the
            // selected tile again does nothing.
            bool connected = false;
            if (pointer.ID == callbackObject.ID)
            {
                MapData<Map>.instance.UpdateNode();
                // Any algor value other than Breadth1stSearch uses A*.
                if (MapData<Map>.instance.algor == Algor.Breadth1stSearch)
                {
                    mapMatrix.BFSearch(ref connected, pointer, callbackObject, true);
                }
                else
                {
                    mapMatrix.aStar(ref connected, pointer, callbackObject, true);
                }

                // connected is set by the search only when a clear path joins the two tiles.
                if (connected)
                {
                    explosion[0].transform.position = pointer.transform.position;
                    explosion[1].transform.position = callbackObject.transform.position;
                    explosion[0].GetComponent<Animator>().SetTrigger("explosion");
                    explosion[1].GetComponent<Animator>().SetTrigger("explosion");
                    if (MapData<Map>.instance.useGravity)
                    {
                        // SPointer takes the higher position and EPointer the lower, with ties
                        // going to pointer. For example, y values of 3 and 1 give SPointer y 3 and
                        // EPointer y 1.
                        MapData<Map>.instance.SPointer = (pointer.transform.position.y >= callbackObject.transform.position.y) ? pointer.transform.position : callbackObject.transform.position;
                        MapData<Map>.instance.EPointer = (pointer.transform.position.y >= callbackObject.transform.position.y) ? callbackObject.transform.position : pointer.transform.position;
                        MapData<Map>.instance.UpdateGravity();
                    }

                    MapData<Map>.instance.ClearObject(pointer);
                    MapData<Map>.instance.ClearObject(callbackObject);
                    // Both IDs are equal here, so scoring by pointer.ID covers the pair.
                    MapData<Map>.instance.UpdateScore(pointer.ID);
                    SetPointer(null, null);
                    AdsControl.instance.PlaySoundFX(AdsControl.instance.coinFX);
                }
                else
                {
                    // When no path is found, the clicked tile becomes the new selection.
                    SetPointer(callbackObject, null);
                    AdsControl.instance.PlaySoundFX(AdsControl.instance.wrongFX);
                }

                // This runs after every same-ID attempt, whether or not the tiles matched.
                MapData<Map>.instance.UpdateMap();
            }
            else
            {
                // When the IDs differ, the clicked tile replaces the selection.
                SetPointer(callbackObject, null);
                AdsControl.instance.PlaySoundFX(AdsControl.instance.wrongFX);
            }
        }
    }
}
