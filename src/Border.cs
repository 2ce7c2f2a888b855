/*
 * Sets this object's sprite at startup to the map's border sprite named "border_" plus its type
 * number.
 */
using UnityEngine;

public class Border : MonoBehaviour {

    public int type;
    SpriteRenderer borderRenderer;

    void Start () {
        borderRenderer = GetComponent<SpriteRenderer>();
        borderRenderer.sprite = MapData<Map>.instance.borderSpriteList["border_" + type];
    }
}
