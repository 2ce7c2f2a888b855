using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One board cell. Matrix tests state; aStar links cells through parent and picks the lowest
/// fCost, and getNeighbour gives the cells one step away on MapData's node list.
/// </summary>
public class Node : MonoBehaviour
{
    public NodeState state;
    [HideInInspector]
    public Node parent;
    [HideInInspector]
    public int fCost;

    /// <summary>
    /// A drawn cell is dealt a tile and a bordered one a border piece by Map.Start.
    /// </summary>
    void Start()
    {
        if(state == NodeState.Bordered)
        {
            MapData<Map>.instance.nodeBorder.Add(this);
        }
        else if(GetComponent<SpriteRenderer>().color != Color.clear)
        {
            MapData<Map>.instance.nodeVisible.Add(this);
        }
    }

    public void UpdateState(NodeState newState)
    {
        state = newState;
    }

    public List<Node> getNeighbour()
    {
        Vector3 p = transform.position;
        float step = Const.neighbourEvalute;
        return MapData<Map>.instance.nodeList.Where(n =>
            n.transform.position.y == p.y && (n.transform.position.x == p.x - step || n.transform.position.x == p.x + step) ||
            n.transform.position.x == p.x && (n.transform.position.y == p.y - step || n.transform.position.y == p.y + step)).ToList();
    }
}
