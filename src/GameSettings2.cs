/*
 * At start, fixes the map camera's aspect at 2:3 and logs which ratio the main camera matches. It
 * then places the map camera for the grid size in MapData.crNum. Both the map instance and crNum
 * must be set before this Start runs.
 */
using UnityEngine;

public class GameSettings2 : MonoBehaviour {

    void Start () {
        MapData<Map>.instance.mapCamera.aspect = 2 / 3f;

        // These checks only log; nothing below depends on which branch was taken. For example, an
        // aspect of 1.6 logs "3:2".
        if (Camera.main.aspect >= 1.7) {
            Debug.Log("16:9");
        }
        else if (Camera.main.aspect >= 1.5) {
            Debug.Log("3:2");
        }
        else {
            Debug.Log("4:3");
        }
        cameraScale(MapData<Map>.instance.mapCamera);
    }


    void cameraScale (Camera cameraScale) {
        Rect rect = cameraScale.rect;

        // Each supported grid (10x15, 8x12, 6x9) gets an orthographic size that grows with the
        // grid, and a viewport shifted downward. Any other grid size leaves the camera as it is.
        if (MapData<Map>.instance.crNum.x == 10 && MapData<Map>.instance.crNum.y == 15) {
            cameraScale.transform.position = new Vector3(0.5f, 0, -10);
            cameraScale.orthographic = true;
            cameraScale.orthographicSize = 8.5f;
            Debug.Log("Maxtrix: 10x15");
            rect.x = 0;
            rect.y = -0.17f;
            rect.width = 1f;
            rect.height = 1f;
            cameraScale.rect = rect;
        }
        else if (MapData<Map>.instance.crNum.x == 8 && MapData<Map>.instance.crNum.y == 12) {
            cameraScale.transform.position = new Vector3(0.5f, 0, -10);
            cameraScale.orthographic = true;
            cameraScale.orthographicSize = 7f;
            Debug.Log("Maxtrix: 8x12");
            rect.x = 0;
            rect.y = -0.17f;
            rect.width = 1f;
            rect.height = 1f;
            cameraScale.rect = rect;
        }
        else if (MapData<Map>.instance.crNum.x == 6 && MapData<Map>.instance.crNum.y == 9) {
            cameraScale.transform.position = new Vector3(0.5f, 0, -10);
            cameraScale.orthographic = true;
            cameraScale.orthographicSize = 5.5f;
            Debug.Log("Maxtrix: 6x9");
            rect.x = 0;
            rect.y = -0.12f;
            rect.width = 1f;
            rect.height = 1f;
            cameraScale.rect = rect;
        }
            
    }

    
}
