/*
 * Sets a board piece's sprite and forwards hovers to the game logic. Start reads the shared
 * MapData<Map> instance. Under Breadth1stSearch the piece shows the objective sprite for its ID.
 * Under aStar only pieces in objList get that sprite, and the rest take the border sprite. Both
 * lookups throw if no sprite exists for that key.
 */
using UnityEngine;

public enum Algor{
    Breadth1stSearch,
    aStar
}

public class Objective : MonoBehaviour
{
    public Vector3 destination;
    public string ID;
    public object state{get;internal set;}
    public bool border;
    private SpriteRenderer borderRenderer;
    private SpriteRenderer objRenderer;
    void Start()
    {
        if(MapData<Map>.instance.algor == Algor.Breadth1stSearch)
        {
            objRenderer=GetComponent<SpriteRenderer>();
            objRenderer.sprite = MapData<Map>.instance.spriteList["objective_"+ID];
        }
        if(MapData<Map>.instance.algor == Algor.aStar)
        {
            if(MapData<Map>.instance.objList.Contains(this))
            {
                objRenderer=GetComponent<SpriteRenderer>();
                objRenderer.sprite = MapData<Map>.instance.spriteList["objective_"+ID];
            }
            else 
            {
                borderRenderer=GetComponent<SpriteRenderer>();
                borderRenderer.sprite = MapData<Map>.instance.borderSpriteList["border_"+ID];
                Debug.Log("Name sprite" + borderRenderer.sprite.name);
            }
        }
    }

    /// <summary>
    /// Unity calls this on every frame the pointer is over the collider, so the callback runs on
    /// each such frame while clickEvent is true and the piece is not a border.
    /// </summary>
    void OnMouseOver() 
    {
        if(MapData<Map>.instance.gameLogic.clickEvent == true && border == false)
        {
            MapData<Map>.instance.gameLogic.OnClickedCallback(this);
        }
    }
    
}
