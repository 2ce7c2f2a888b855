/*
 * Runs one round of a pair-matching board. Start collects the board's nodes, then either deals a
 * fresh random layout of paired objects (adding edge pieces when algor is aStar) or rebuilds a
 * saved layout, and hands off to StartGameData, which animates the HUD and unlocks input. Player
 * actions come in through the public methods: UpdateObject searches gameLogic.mapMatrix for any
 * connectable same-ID pair, ClearObject removes objects and ends the round when none remain, and
 * UpdateGravity slides the remaining objects by the level's gravity rule. Update drains the timer
 * each frame and calls GameOver when it runs out. gameLogic.disableEvent is the shared input lock:
 * the board animations hold it while objects move, and Update, Shuffling and the button handlers
 * check it.
 */
using UnityEngine;
using System.IO;
using System.Linq;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using Random = UnityEngine.Random;
using Math = System.Math;
/// <summary>
/// The live pieces are kept in objList. A node counts as occupied only when an object's x and y
/// equal the node's exactly (see UpdateNode), so every movement here must end with objects on exact
/// grid coordinates.
/// </summary>
public class Map : MapData<Map>
{
    /// <summary>
    /// Saves progress and the board on quit so the round can resume. A round already won or lost
    /// has saved its outcome, so it is not written again.
    /// </summary>
    private void OnApplicationQuit() 
	{
		if(gameend || gameoverPop.activeInHierarchy) return;
		SaveData();
        SaveMap();
    }

	/// <summary>
	/// Runs as a coroutine, so the deal is spread over frames. Input stays locked from its first
	/// step until StartGameData releases it after the board is fully built.
	/// </summary>
	private IEnumerator Start() 
	{
		gameLogic.disableEvent = true;
		// A stored value under "<mode>TypeLength" overrides the inspector value. SubtractLife
		// deletes that key, so losing a life in Endless drops back to the default number of types.
		if(playMode == Mode.Endless)
            typeLength = PlayerPrefs.GetInt(playMode.ToString() + "TypeLength", typeLength);
	    // Breadth-first search works over every child node.
	    if(algor == Algor.Breadth1stSearch) 
		{
            Node[] nodes = GetComponentsInChildren<Node>();

            nodeList.Clear();
            nodeList.AddRange(nodes);
        } 
		else if(algor == Algor.aStar) 
		{
		    // For aStar, nodes with a fully transparent sprite and Bordered nodes are left out.
		    // The bounds found by centerXY therefore cover only the playable area, and the edge
		    // cells one step outside are filled separately below.
		    Node[] nodes = GetComponentsInChildren<Node>().Where(n => n.GetComponent<SpriteRenderer>().color != Color.clear && n.state != NodeState.Bordered).ToArray();

            nodeList.Clear();
            nodeList.AddRange(nodes);
        }
		yield return new WaitForSeconds(0.25f);
		// Every board, dealt or restored, needs its bounds and centers: the border loop reads the
		// min and max, and the gravity rules read the centers.
		centerXY();
		// First run in this mode. Classic, ClassicHard and Arcade get 3 shuffles and 3 hints; any
		// other mode gets 15 and 50. Endless starts with one life and the rest with three. The
		// values are saved at once so that LoadData below has a file to read.
		if(!File.Exists(gameData))
		{
            shufflingTimes = (playMode == Mode.Classic || playMode == Mode.ClassicHard) ? 3 : playMode == Mode.Arcade ? 3 : 15;
            hintTimes = (playMode == Mode.Classic || playMode == Mode.ClassicHard) ? 3 : playMode == Mode.Arcade ? 3 : 50;
			life = playMode == Mode.Endless ? 1 : 3;
			level = 1;
            SaveData();
        }
		if(!File.Exists(scoreData)) SaveScore();
        // LoadData and LoadScore overwrite the fields from disk. The defaults above therefore take
        // effect only through the file that was just written.
        LoadData();
        LoadScore();
		// Fresh deal, either when no board is saved or when LevelDesign is on. The current
		// shuffle, hint and score counts are stored in PlayerPrefs here, and RecoveryData restores
		// them if this board is lost.
		if(!File.Exists(mapData) || LevelDesign) 
		{
            PlayerPrefs.SetInt(playMode.ToString() + "Shuffling", shufflingTimes);
            PlayerPrefs.SetInt(playMode.ToString() + "Hint", hintTimes);
            PlayerPrefs.SetInt(playMode.ToString() + "Score", score);
            timer = startTime;
            // One pair for every two visible nodes. For example, 37 visible nodes give 18 pairs
            // and 36 IDs.
            int gameSize = Mathf.FloorToInt( nodeVisible.Count / 2);
            List<string> objectType = new List<string>();
            // Random.Range with int arguments excludes the upper bound, so each type is in
            // 0..typeLength-1. Both copies of a pair get the same ID, so every dealt type appears
            // an even number of times.
            for(int i=0; i<gameSize; i++) 
			{
                int z = Random.Range(0, typeLength);
                // IDs 3 and 47 are never dealt; they are turned into 2 before both copies are
                // added, so the pair still matches.
                if(z == 3 || z == 47) z = 2;
                objectType.Add( z.ToString());
                objectType.Add( z.ToString());
            }
            // Each visible node takes one ID drawn at random from the pool, without replacement.
            // The Count > 1 guard keeps the last ID in the pool, so with an odd node count (37
            // nodes, 36 IDs) the final node reuses the ID picked just before it. nodeList must
            // hold at least nodeVisible.Count nodes.
            if(algor == Algor.Breadth1stSearch) 
			{
                for(int i=0; i<nodeVisible.Count; i++) 
				{
					Objective obj = Instantiate(Resources.Load("obj", typeof(Objective)) as Objective, nodeList[i].transform.position, Quaternion.identity, transform);
                    int position = Random.Range(0, objectType.Count);
                    obj.ID = objectType[position];
                    objList.Add(obj);
                    if(objectType.Count > 1) objectType.RemoveAt(position);
                    // The small pause per object makes the deal visible. A 36-object deal takes at
                    // least 0.36 s.
                    yield return new WaitForSeconds(0.01f);
                }
            }
            // Same deal as above, followed by pieces on the edge nodes.
            if(algor == Algor.aStar) 
			{
                for(int i=0; i<nodeVisible.Count; i++) 
				{
					Objective obj = Instantiate(Resources.Load("obj", typeof(Objective)) as Objective, nodeList[i].transform.position, Quaternion.identity, transform);
                    int position = Random.Range(0, objectType.Count);
                    obj.ID = objectType[position];
                    objList.Add(obj);
                    if(objectType.Count > 1) objectType.RemoveAt(position);
                    yield return new WaitForSeconds(0.01f);
                }
                // Edge pieces are classified by exact float comparison with the bounds from
                // centerXY, one unit outside them. The four corner cells get "4TR", "4BR", "4TL"
                // and "4BL" without the border flag. Other cells in the outer columns get "R" or
                // "L", and those in the outer rows get "T" or "B", each with border set. A node
                // that matches none of these keeps the prefab's default ID.
                for(int i=0; i<nodeBorder.Count; i++) 
				{
                    Objective obj = Instantiate(Resources.Load("obj", typeof(Objective)) as Objective, nodeBorder[i].transform.position, Quaternion.identity, transform);
                    if(nodeBorder[i].transform.position.x == maxX + 1 && nodeBorder[i].transform.position.y == maxY + 1) obj.ID = "4TR";
                    else if(nodeBorder[i].transform.position.x == maxX + 1 && nodeBorder[i].transform.position.y == minY - 1) obj.ID = "4BR";
                    else if(nodeBorder[i].transform.position.x == minX - 1 && nodeBorder[i].transform.position.y == maxY + 1) obj.ID = "4TL";
                    else if(nodeBorder[i].transform.position.x == minX - 1 && nodeBorder[i].transform.position.y == minY - 1) obj.ID = "4BL";
                    else if(nodeBorder[i].transform.position.x == maxX + 1 || nodeBorder[i].transform.position.x == minX - 1) 
					{
                        obj.ID = nodeBorder[i].transform.position.x == maxX + 1 ? "R" : "L";
                        obj.border = true;
                    } 
					else if(nodeBorder[i].transform.position.y == maxY + 1 || nodeBorder[i].transform.position.y == minY - 1) 
					{
                        obj.ID = nodeBorder[i].transform.position.y == maxY + 1 ? "T" : "B";
                        obj.border = true;
                    }
                }
            }
            // Writes the dealt board at once, so quitting or resuming reloads this exact layout
            // rather than dealing again.
            SaveMap();
        } 
		else 
		{
			// Restore path: each saved entry becomes an object at its stored position with its
			// stored ID. The pool and PlayerPrefs snapshot are skipped, so the snapshot from the
			// original deal stays in force.
			LoadMap();
            for(int i=0; i<serializeData.objData.Count; i++) 
			{
                Objective obj = Instantiate(Resources.Load("obj", typeof(Objective)) as Objective, serializeData.objData[i].position.GetVector(), Quaternion.identity, transform);
	            obj.ID = serializeData.objData[i].id;
				objList.Add(obj);
                yield return new WaitForSeconds(0.01f);
			}
		}
		// Started as a separate coroutine, so Start ends here while the HUD animation runs on.
		StartCoroutine( StartGameData() );
    }

	private void Update() 
	{
		// Click state is tracked before the lock check, so a press or release made during an
		// animation is still recorded for gameLogic.
		if(Input.GetMouseButtonDown(0))
			gameLogic.clickEvent = true;
        else if(Input.GetMouseButtonUp(0))
			gameLogic.clickEvent = false;
		if(gameLogic.disableEvent)
            return;
        // The timer counts down by frame time. The bar shows timer/startTime rounded to 5
        // decimals; for example, startTime 120 and timer 90 give 0.75.
        if(timer > 0) 
		{
            timer -= Time.deltaTime;
		    fillStar.fillAmount = (float)Math.Round(timer / startTime, 5);
			// Stars are told apart by screen x: the one with the largest x goes dark first, below
			// threeStar; the middle one (strictly between min and max x) below twostar; the one
			// with the smallest x below oneStar. The sprite check makes each assignment happen
			// once, and the else-if chain changes at most one star per frame. This assumes
			// threeStar > twostar > oneStar and three stars at distinct x.
			if(playMode != Mode.Endless) 
			{
				if(fillStar.fillAmount < threeStar &&  fillStar.fillAmount > twostar && star.First(s => s.transform.position.x == star.Max(sm => sm.transform.position.x)).sprite != star_disable) 
				{
					star.First(s => s.transform.position.x == star.Max(sm => sm.transform.position.x)).sprite = star_disable;
                } 
				else if(fillStar.fillAmount < twostar && fillStar.fillAmount > oneStar && star.First(s => s.transform.position.x < star.Max(sm => sm.transform.position.x) && s.transform.position.x > star.Min(sm => sm.transform.position.x)).sprite != star_disable) 
				{
                    star.First(s => s.transform.position.x < star.Max(sm => sm.transform.position.x) && s.transform.position.x > star.Min(sm => sm.transform.position.x)).sprite = star_disable;
                }
				else if(fillStar.fillAmount < oneStar && star.First(s => s.transform.position.x == star.Min(sm => sm.transform.position.x)).sprite != star_disable) 
				{
                    star.First(s => s.transform.position.x == star.Min(sm => sm.transform.position.x)).sprite = star_disable;
                }
			}
        } 
		else if(!gameoverPop.activeInHierarchy && !gameend) GameOver();
    }

	/// <summary>
	/// Builds a key that ignores order: the larger hash comes first and the two are joined in
	/// decimal, so (12, 345) and (345, 12) both give "34512". UpdateObject uses it to skip pairs it
	/// has already searched.
	/// </summary>
	public string Connector(int hash1, int hash2) 
	{
        return hash1 > hash2 ? $"{hash1}{hash2}" : $"{hash2}{hash1}";
    }

    /// <summary>
    /// While another animation holds the lock, this waits 0.5 s, starts a fresh copy of itself and
    /// ends. It keeps doing so until the lock is released, so a shuffle asked for mid-animation is
    /// delayed, not lost.
    /// </summary>
    private IEnumerator Shuffling() 
	{
		if(gameLogic.disableEvent) 
		{
            yield return new WaitForSeconds(0.5f);
            StartCoroutine( Shuffling() );
            yield break;
        }
		gameLogic.disableEvent = true;
		// Clears any selected pair, since objects are about to change places.
		gameLogic.SetPointer(null, null);
        // The positions occupied now. Handing them out again in random order is what actually
        // shuffles, so the same cells stay filled after the animation.
        List<Vector3> listPosition = objList.Select(obj => obj.transform.position).ToList();
        yield return new WaitForSeconds(0.25f);
        // The int overload of Random.Range returns 0 or 1, so every object heads to one of four
        // gather points near the origin.
        foreach ( Objective obj in objList ) 
			obj.destination = new Vector3(Random.Range(0, 2), Random.Range(0, 2));
		// Each step lerps from the current position with a growing t. After 67 steps t is about
		// 1.005, and Vector3.Lerp clamps t to 1, so the last step lands exactly on the
		// destination.
		for ( float t = 0 ; t < 1f ; ) 
		{
            t += 0.015f;
			foreach ( Objective obj in objList ) 
				obj.transform.position = Vector3.Lerp(obj.transform.position, obj.destination, t);
            yield return new WaitForSeconds(0.016f);
        }
		foreach ( Objective obj in objList ) 
		{
            obj.destination = new Vector3(Random.Range(0, 2), Random.Range(0, 2));
			// While gathered, objects are drawn on the "GUI" sorting layer; they go back to
			// "Object" before they spread out again.
			obj.GetComponent<SpriteRenderer>().sortingLayerName = "GUI";
			obj.transform.position = obj.destination;
            yield return new WaitForSeconds(0.025f);
        }
		yield return new WaitForSeconds(0.15f);
		foreach ( Objective obj in objList ) 
		{
            obj.GetComponent<SpriteRenderer>().sortingLayerName = "Object";
            // Drawing without replacement from a list the same length as objList gives every
            // object one cell and uses every cell once.
            int position = Random.Range(0, listPosition.Count);
            obj.destination = listPosition[position];
            listPosition.RemoveAt(position);
        }
		for ( float t = 0 ; t < 1f ; ) 
		{
            t += 0.015f;
			foreach ( Objective obj in objList ) 
				obj.transform.position = Vector3.Lerp(obj.transform.position, obj.destination, t);
            yield return new WaitForSeconds(0.016f);
        }
		// The lock is released before UpdateMap. UpdateMap can start another shuffle, and
		// Shuffling would otherwise keep waiting on this lock.
		gameLogic.disableEvent = false;
        UpdateMap();
    }

	/// <summary>
	/// Picks which objects slide into the cells SPointer and EPointer and in which direction, then
	/// animates them. SObj and EObj are deferred LINQ queries over objList, filtered on current
	/// transform positions. They are evaluated again at every foreach and Contains, which stays
	/// consistent only while positions are unchanged, so the moving set is copied into a list
	/// before the animation starts.
	/// </summary>
	private IEnumerator Gravity() 
	{
		gameLogic.disableEvent = true;
        yield return new WaitForSeconds(0.3f);
        IEnumerable<Objective> SObj = new List<Objective>();
        IEnumerable<Objective> EObj = new List<Objective>();
        switch(gravity) 
		{
			// Endless works like Down but also adds two new objects at the top. Because the
			// queries are deferred, the objects added below match the column filters and fall with
			// the rest.
			case global::Gravity.Endless:
                SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
                EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
                if(SPointer.x == EPointer.x) 
				{
                    // Spawns above the object in SPointer's column that sits at the highest y of
                    // the whole board. If that column has nothing at that height, it spawns
                    // relative to SPointer itself.
                    Vector3 position =  objList.FirstOrDefault(obj => obj.transform.position.x == SPointer.x && obj.transform.position.y == objList.Max(o => o.transform.position.y)) != null ? objList.FirstOrDefault(obj => obj.transform.position.x == SPointer.x && obj.transform.position.y == objList.Max(o => o.transform.position.y)).transform.position : SPointer;
			        // With both cells in one column, the two new objects stack one and two units
			        // above that point.
			        Objective SO = Instantiate(Resources.Load("obj", typeof(Objective)) as Objective, position.SetIndex(position.y + 1, Vector.Y), Quaternion.identity, transform);
			        Objective EO = Instantiate(Resources.Load("obj", typeof(Objective)) as Objective, position.SetIndex(position.y + 2, Vector.Y), Quaternion.identity, transform);
                    // Unlike the deal, the two new IDs are drawn independently, so they need not
                    // match each other. The 3 and 47 to 2 replacement still applies.
                    string SOIndex = Random.Range(0, typeLength).ToString();
                    string EOIndex = Random.Range(0, typeLength).ToString();
                    SO.ID = SOIndex == "3" || SOIndex == "47" ? "2" : SOIndex;
                    EO.ID = EOIndex == "3" || EOIndex == "47" ? "2" : EOIndex;
					objList.Add(SO);
			        objList.Add(EO);
                } 
				else 
				{
                    // Cells in different columns: each column gets one new object, one unit above
                    // its own top point.
                    Vector3 position = objList.FirstOrDefault(obj => obj.transform.position.x == SPointer.x && obj.transform.position.y == objList.Max(o => o.transform.position.y)) != null ? objList.FirstOrDefault(obj => obj.transform.position.x == SPointer.x && obj.transform.position.y == objList.Max(o => o.transform.position.y)).transform.position : SPointer;
                    Vector3 EPosition = objList.FirstOrDefault(obj => obj.transform.position.x == EPointer.x && obj.transform.position.y == objList.Max(o => o.transform.position.y)) != null ? objList.FirstOrDefault(obj => obj.transform.position.x == EPointer.x && obj.transform.position.y == objList.Max(o => o.transform.position.y)).transform.position : EPointer;
            	    Objective SO = Instantiate(Resources.Load("obj", typeof(Objective)) as Objective, position.SetIndex(position.y + 1, Vector.Y), Quaternion.identity, transform);
                    Objective EO = Instantiate(Resources.Load("obj", typeof(Objective)) as Objective, EPosition.SetIndex(EPosition.y + 1, Vector.Y), Quaternion.identity, transform);
                    string SOIndex = Random.Range(0, typeLength).ToString();
                    string EOIndex = Random.Range(0, typeLength).ToString();
                    SO.ID = SOIndex == "3" || SOIndex == "47" ? "2" : SOIndex;
                    EO.ID = EOIndex == "3" || EOIndex == "47" ? "2" : EOIndex;
					objList.Add(SO);
			        objList.Add(EO);
                }
                break;
			// Down moves what lies above each cell in its column; Up moves what lies below it.
			case global::Gravity.Down:
                SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
                EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
                break;
			case global::Gravity.Up:
                SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
                EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
                break;
			// Left moves what lies right of each cell in its row; Right moves what lies left of
			// it.
			case global::Gravity.Left:
                SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
                EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
                break;
			case global::Gravity.Right:
                SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
                EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
                break;
			// Pull halves the board at the middle row and moves each half toward the middle. In an
			// even-row board centerY.x is the lowest row of the upper half: an 8-row board
			// spanning y 0..7 has centerY.x = 4 and centerY.y = 3.
			case global::Gravity.HorizontalPull:
		        switch(evenRowNum) 
				{
					case true:
                        if(SPointer.y >= centerY.x) SObj = objList.Where(obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
                        else SObj = objList.Where(obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
                        if(EPointer.y >= centerY.x) EObj = objList.Where(obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
                        else EObj = objList.Where(obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
			            break;
					// Odd row count: centerY.x is the middle row itself. If one cell is on it and
					// the other is above, both columns take the objects above. If the other is
					// below, both take the objects below. The break inside each if leaves the
					// inner switch. If both cells are on the middle row, the objects above one
					// cell and below the other move in.
					case false:
						if(SPointer.y == centerY.x || EPointer.y == centerY.x)
							if(SPointer.y > centerY.x || EPointer.y > centerY.x) 
							{
								SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
								EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
			                    break;
							}
						if(SPointer.y == centerY.x || EPointer.y == centerY.x)
							if(SPointer.y < centerY.x || EPointer.y < centerY.x) 
							{
								SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
								EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
			                    break;
							}
						if(SPointer.y == centerY.x && EPointer.y == centerY.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
							EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
						}
						else 
						{
							if(SPointer.y > centerY.x) SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
							else SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
							if(EPointer.y > centerY.x) EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
							else EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
						}
			            break;
				}
			    break;
			// Push moves objects away from the middle, so it takes only the objects between the
			// cell and the middle line. In an odd board a cell on the middle row gets no refill.
			// When both cells are on it, the break leaves both sets empty and nothing moves.
			case global::Gravity.HorizontalPush:
			    switch(evenRowNum) 
				{
					case true:
                        if(SPointer.y >= centerY.x) SObj = objList.Where(obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y && obj.transform.position.y >= centerY.x);
                        else SObj = objList.Where(obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y && obj.transform.position.y <= centerY.y);
                        if(EPointer.y >= centerY.x) EObj = objList.Where(obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y && obj.transform.position.y >= centerY.x);
                        else EObj = objList.Where(obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y && obj.transform.position.y <= centerY.y);
			            break;
					case false:
			            if(SPointer.y == centerY.x && EPointer.y > centerY.x) EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y && obj.transform.position.y >= centerY.x);
				        else if(EPointer.y == centerY.x && SPointer.y > centerY.x) SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y && obj.transform.position.y >= centerY.x);
			            else if(SPointer.y == centerY.x && EPointer.y < centerY.x) EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y && obj.transform.position.y <= centerY.x);
				        else if(EPointer.y == centerY.x && SPointer.y < centerY.x) SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y && obj.transform.position.y <= centerY.x);
			            else 
						{
							if(SPointer.y == centerY.x && EPointer.y == centerY.x) break;
							if(SPointer.y > centerY.x) SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y && obj.transform.position.y >= centerY.x);
							else SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y && obj.transform.position.y <= centerY.x);
			                if(EPointer.y > centerY.x) EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y && obj.transform.position.y >= centerY.x);
			                else EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y && obj.transform.position.y <= centerY.x);
			            }
			            break;
			    }
			    break;
			// Same rules as the horizontal pull, turned on their side: columns are split at
			// centerX, and objects move along their row.
			case global::Gravity.VerticalPull:
			    switch(evenColNum) 
				{
					case true:
			            if(SPointer.x >= centerX.x) SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
			            else SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
			            if(EPointer.x >= centerX.x) EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
			            else EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
			        break;
					case false:
						if(SPointer.x == centerX.x || EPointer.x == centerX.x)
							if(SPointer.x > centerX.x || EPointer.x > centerX.x) 
							{
								SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
								EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
			                    break;
							}
						if(SPointer.x == centerX.x || EPointer.x == centerX.x)
							if(SPointer.x < centerX.x || EPointer.x < centerX.x) 
							{
								SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
								EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
			                    break;
							}
						if(SPointer.x == centerX.x && EPointer.x == centerX.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
							EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
						}
						else 
						{
							if(SPointer.x > centerX.x) SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
							else SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
							if(EPointer.x > centerX.x) EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
							else EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
						}
			        break;
				}
			    break;
			// Same rules as the horizontal push, turned on their side: only objects between the
			// cell and the middle column move. A cell on the middle column in an odd board is not
			// refilled.
			case global::Gravity.VerticalPush:
			    switch(evenColNum) 
				{
					case true:
			            if(SPointer.x >= centerX.x) SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x && obj.transform.position.x >= centerX.x);
			            else SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x && obj.transform.position.x <= centerX.y);
			            if(EPointer.x >= centerX.x) EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x && obj.transform.position.x >= centerX.x);
			            else EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x && obj.transform.position.x <= centerX.y);
			        break;
					case false:
						if(SPointer.x == centerX.x && EPointer.x > centerX.x) EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x && obj.transform.position.x >= centerX.x);
						else if(EPointer.x == centerX.x && SPointer.x > centerX.x) SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x && obj.transform.position.x >= centerX.x);
						else if(SPointer.x == centerX.x && EPointer.x < centerX.x) EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x && obj.transform.position.x <= centerX.x);
						else if(EPointer.x == centerX.x && SPointer.x < centerX.x) SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x && obj.transform.position.x <= centerX.x);
						else 
						{
							if(SPointer.x == centerX.x && EPointer.x == centerX.x) break;
							if(SPointer.x > centerX.x) SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x && obj.transform.position.x >= centerX.x);
							else SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x && obj.transform.position.x <= centerX.x);
							if(EPointer.x > centerX.x) EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x && obj.transform.position.x >= centerX.x);
							else EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x && obj.transform.position.x <= centerX.x);
						}
			        break;
				}
			    break;
			// Rows slide along x in opposite directions above and below the middle: in the upper
			// half the objects left of the cell move in, and in the lower half those to its right
			// do. In an odd board, when both cells are on the middle row, the objects outside the
			// pair move toward each other. When one cell is on that row, it follows the other
			// cell's half.
			case global::Gravity.HorizontalClockwise:
			    switch(evenRowNum) 
				{
					case true:
			            if(SPointer.y >= centerY.x) SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
			            else SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
			            if(EPointer.y >= centerY.x) EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
			            else EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
			        break;
					case false:
						if(SPointer.y == centerY.x && EPointer.y == centerY.x && SPointer.x > EPointer.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
			                EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
			            }
						else if(SPointer.y == centerY.x && EPointer.y == centerY.x && SPointer.x < EPointer.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
			                EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
			            }
						else if(SPointer.y == centerY.x && EPointer.y > centerY.x || EPointer.y == centerY.x && SPointer.y > centerY.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
			                EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
			            }
						else if(SPointer.y == centerY.x && EPointer.y < centerY.x || EPointer.y == centerY.x && SPointer.y < centerY.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
			                EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
			            }
						else 
						{
							if(SPointer.y > centerY.x) SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
							else SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
							if(EPointer.y > centerY.x) EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
							else EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
						}
			        break;
				}
			    break;
			// Mirror of the clockwise case: every chosen side and direction is flipped.
			case global::Gravity.HorizontalCounterClockwise:
			    switch(evenRowNum) 
				{
					case true:
			            if(SPointer.y >= centerY.x) SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
			            else SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
			            if(EPointer.y >= centerY.x) EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
			            else EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
			        break;
					case false:
						if(SPointer.y == centerY.x && EPointer.y == centerY.x && SPointer.x > EPointer.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
			                EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
			            }
						else if(SPointer.y == centerY.x && EPointer.y == centerY.x && SPointer.x < EPointer.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
			                EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
			            }
						else if(SPointer.y == centerY.x && EPointer.y > centerY.x || EPointer.y == centerY.x && SPointer.y > centerY.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
			                EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
			            }
						else if(SPointer.y == centerY.x && EPointer.y < centerY.x || EPointer.y == centerY.x && SPointer.y < centerY.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
			                EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
			            }
						else 
						{
							if(SPointer.y > centerY.x) SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x > SPointer.x);
							else SObj = objList.Where( obj => obj.transform.position.y == SPointer.y && obj.transform.position.x < SPointer.x);
							if(EPointer.y > centerY.x) EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x > EPointer.x);
							else EObj = objList.Where( obj => obj.transform.position.y == EPointer.y && obj.transform.position.x < EPointer.x);
						}
			        break;
				}
			    break;
			// Columns slide along y: right of the middle, the objects above the cell move in; left
			// of it, those below. Both cells on an odd board's middle column are handled like the
			// horizontal case, by comparing their y.
			case global::Gravity.VerticalClockwise:
			    switch(evenColNum) 
				{
					case true:
			            if(SPointer.x >= centerX.x) SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
			            else SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
			            if(EPointer.x >= centerX.x) EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
			            else EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
			        break;
					case false:
						if(SPointer.x == centerX.x && EPointer.x == centerX.x && SPointer.y > EPointer.y) 
						{
							SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
			                EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
			            }
						else if(SPointer.x == centerX.x && EPointer.x == centerX.x && SPointer.y < EPointer.y) 
						{
							SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
			                EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
			            }
						else if(SPointer.x == centerX.x && EPointer.x > centerX.x || EPointer.x == centerX.x && SPointer.x > centerX.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
			                EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
			            }
						else if(SPointer.x == centerX.x && EPointer.x < centerX.x || EPointer.x == centerX.x && SPointer.x < centerX.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
			                EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
			            }
						else 
						{
							if(SPointer.x > centerX.x) SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
							else SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
							if(EPointer.x > centerX.x) EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
							else EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
						}
			        break;
				}
			    break;
			// Mirror of the vertical clockwise case.
			case global::Gravity.VerticalCounterClockwise:
			    switch(evenColNum) 
				{
					case true:
			            if(SPointer.x >= centerX.x) SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
			            else SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
			            if(EPointer.x >= centerX.x) EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
			            else EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
			        break;
					case false:
						if(SPointer.x == centerX.x && EPointer.x == centerX.x && SPointer.y > EPointer.y) 
						{
							SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
			                EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
			            }
						else if(SPointer.x == centerX.x && EPointer.x == centerX.x && SPointer.y < EPointer.y) 
						{
							SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
			                EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
			            }
						else if(SPointer.x == centerX.x && EPointer.x > centerX.x || EPointer.x == centerX.x && SPointer.x > centerX.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
			                EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
			            }
						else if(SPointer.x == centerX.x && EPointer.x < centerX.x || EPointer.x == centerX.x && SPointer.x < centerX.x) 
						{
							SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
			                EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
			            }
						else 
						{
							if(SPointer.x > centerX.x) SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y < SPointer.y);
							else SObj = objList.Where( obj => obj.transform.position.x == SPointer.x && obj.transform.position.y > SPointer.y);
							if(EPointer.x > centerX.x) EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y < EPointer.y);
							else EObj = objList.Where( obj => obj.transform.position.x == EPointer.x && obj.transform.position.y > EPointer.y);
						}
			        break;
				}
			    break;
		}
		// Destinations: each chosen object moves one unit. An object in both sets lies behind both
		// cells, so its second shift builds on its destination and it moves two. For example, in
		// Down with cells (2,1) and (2,3), objects at (2,2), (2,4) and (2,5) go to y 1, 2 and 3.
		if(gravity == global::Gravity.Up || gravity == global::Gravity.Down || gravity == global::Gravity.Endless) 
		{
			int index = gravity == global::Gravity.Up ? 1 : -1;
			foreach ( Objective obj in SObj ) 
				obj.destination = obj.transform.position.SetIndex(obj.transform.position.y + index , Vector.Y);
			foreach ( Objective obj in EObj ) 
				if(SObj.Contains(obj)) 
					obj.destination = obj.destination.SetIndex(obj.destination.y + index , Vector.Y);
				else 
					obj.destination = obj.transform.position.SetIndex(obj.transform.position.y + index , Vector.Y);
		} 
		else if(gravity == global::Gravity.Left || gravity == global::Gravity.Right) 
		{
			int index = gravity == global::Gravity.Right ? 1 : -1;
			foreach ( Objective obj in SObj ) 
				obj.destination = obj.transform.position.SetIndex(obj.transform.position.x + index , Vector.X);
			foreach ( Objective obj in EObj ) 
				if(SObj.Contains(obj)) 
					obj.destination = obj.destination.SetIndex(obj.destination.x + index , Vector.X);
				else 
					obj.destination = obj.transform.position.SetIndex(obj.transform.position.x + index , Vector.X);
		}
		else if(gravity == global::Gravity.HorizontalPull || gravity == global::Gravity.HorizontalPush) 
		{
			// For the halved modes, SIndex and EIndex give each cell's half (+1 upper, -1 lower),
			// using the same cases as the selection above. index flips the sign between pull and
			// push. With pull, an upper-half object goes to y - 1*1, one step down toward the
			// middle.
			int index = gravity == global::Gravity.HorizontalPull ? 1 : -1;
			int SIndex = 0, EIndex = 0;
			if(!evenRowNum && (SPointer.y == centerY.x || EPointer.y == centerY.x) && (SPointer.y > centerY.x || EPointer.y > centerY.x)) 
			{
				SIndex = EIndex = 1;
			} 
			else if(!evenRowNum && (SPointer.y == centerY.x || EPointer.y == centerY.x) && (SPointer.y < centerY.x || EPointer.y < centerY.x)) 
			{
				SIndex = EIndex = -1;
			}
			else if(!evenRowNum && SPointer.y == centerY.x && EPointer.y == centerY.x) { SIndex = 1; EIndex = -1;}
			else 
			{
				switch(evenRowNum) 
				{
					case false:
						SIndex = SPointer.y > centerY.x ? 1 : -1 ;
						EIndex = EPointer.y > centerY.x ? 1 : -1 ;
						break;
					case true:
						SIndex = SPointer.y >= centerY.x ? 1 : -1 ;
						EIndex = EPointer.y >= centerY.x ? 1 : -1 ;
						break;
				}
			}
			foreach ( Objective obj in SObj ) 
				obj.destination = obj.transform.position.SetIndex(obj.transform.position.y - SIndex * index , Vector.Y);
			foreach ( Objective obj in EObj ) 
				if(SObj.Contains(obj)) 
					obj.destination = obj.destination.SetIndex(obj.destination.y - EIndex * index , Vector.Y);
				else 
					obj.destination = obj.transform.position.SetIndex(obj.transform.position.y - EIndex * index , Vector.Y);
		} 
		else if(gravity == global::Gravity.VerticalPull || gravity == global::Gravity.VerticalPush) 
		{
			// The same sign rules on x, with halves split at centerX and evenColNum.
			int index = gravity == global::Gravity.VerticalPull ? 1 : -1;
			int SIndex = 0, EIndex = 0;
			if(!evenColNum && (SPointer.x == centerX.x || EPointer.x == centerX.x) && (SPointer.x > centerX.x || EPointer.x > centerX.x)) 
			{
				SIndex = EIndex = 1;
			} 
			else if(!evenColNum && (SPointer.x == centerX.x || EPointer.x == centerX.x) && (SPointer.x < centerX.x || EPointer.x < centerX.x)) 
			{
				SIndex = EIndex = -1;
			}
			else if(!evenColNum && SPointer.x == centerX.x && EPointer.x == centerX.x) { SIndex = 1; EIndex = -1;}
			else 
			{
				switch(evenColNum) 
				{
					case false:
						SIndex = SPointer.x > centerX.x ? 1 : -1 ;
						EIndex = EPointer.x > centerX.x ? 1 : -1 ;
						break;
					case true:
						SIndex = SPointer.x >= centerX.x ? 1 : -1 ;
						EIndex = EPointer.x >= centerX.x ? 1 : -1 ;
						break;
				}
			}
			foreach ( Objective obj in SObj ) 
				obj.destination = obj.transform.position.SetIndex(obj.transform.position.x - SIndex * index , Vector.X);
			foreach ( Objective obj in EObj ) 
				if(SObj.Contains(obj)) 
					obj.destination = obj.destination.SetIndex(obj.destination.x - EIndex * index , Vector.X);
				else 
					obj.destination = obj.transform.position.SetIndex(obj.transform.position.x - EIndex * index , Vector.X);
		} 
		else if(gravity == global::Gravity.HorizontalClockwise || gravity == global::Gravity.HorizontalCounterClockwise) 
		{
			
			// For the rotating modes the sign picks the slide direction along x per half. index =
			// -1 makes the counter-clockwise case move the same selected objects the other way.
			int index = gravity == global::Gravity.HorizontalClockwise ? 1 : -1;
			int SIndex = 0, EIndex = 0;
			if(!evenRowNum && SPointer.y == centerY.x && EPointer.y == centerY.x && SPointer.x > EPointer.x) 
			{
				SIndex = -1 ; EIndex = 1;
			}
			else if(!evenRowNum && SPointer.y == centerY.x && EPointer.y == centerY.x && SPointer.x < EPointer.x) 
			{
				SIndex = 1 ; EIndex = -1;
			}
			else if(!evenRowNum && (SPointer.y == centerY.x && EPointer.y > centerY.x || EPointer.y == centerY.x && SPointer.y > centerY.x)) 
			{
				SIndex = 1 ; EIndex = 1;
			}
			else if(!evenRowNum && (SPointer.y == centerY.x && EPointer.y < centerY.x || EPointer.y == centerY.x && SPointer.y < centerY.x)) 
			{
				SIndex = -1 ; EIndex = -1;
			}
			else
			{
				switch(evenRowNum) 
				{
					case false:
						SIndex = SPointer.y > centerY.x ? 1 : -1 ;
						EIndex = EPointer.y > centerY.x ? 1 : -1 ;
						break;
					case true:
						SIndex = SPointer.y >= centerY.x ? 1 : -1 ;
						EIndex = EPointer.y >= centerY.x ? 1 : -1 ;
						break;
				}
			}
			foreach ( Objective obj in SObj ) 
				obj.destination = obj.transform.position.SetIndex(obj.transform.position.x + SIndex * index , Vector.X);
			foreach ( Objective obj in EObj ) 
				if(SObj.Contains(obj)) 
					obj.destination = obj.destination.SetIndex(obj.destination.x + EIndex * index , Vector.X);
				else 
					obj.destination = obj.transform.position.SetIndex(obj.transform.position.x + EIndex * index , Vector.X);
		} 
		else if(gravity == global::Gravity.VerticalClockwise || gravity == global::Gravity.VerticalCounterClockwise) 
		{
			
			// Vertical rotation: the half sign times index is subtracted from y. With clockwise,
			// an object right of the middle gets SIndex 1 and moves down one.
			int index = gravity == global::Gravity.VerticalClockwise ? 1 : -1;
			int SIndex = 0, EIndex = 0;
			if(!evenColNum && SPointer.x == centerX.x && EPointer.x == centerX.x && SPointer.y > EPointer.y) 
			{
				SIndex = 1 ; EIndex = -1;
			}
			else if(!evenColNum && SPointer.x == centerX.x && EPointer.x == centerX.x && SPointer.y < EPointer.y) 
			{
				SIndex = -1 ; EIndex = 1;
			}
			else if(!evenColNum && (SPointer.x == centerX.x && EPointer.x > centerX.x || EPointer.x == centerX.x && SPointer.x > centerX.x)) 
			{
				SIndex = 1 ; EIndex = 1;
			}
			else if(!evenColNum && (SPointer.x == centerX.x && EPointer.x < centerX.x || EPointer.x == centerX.x && SPointer.x < centerX.x)) 
			{
				SIndex = -1 ; EIndex = -1;
			}
			else
			{
				switch(evenColNum) 
				{
					case false:
						SIndex = SPointer.x > centerX.x ? 1 : -1 ;
						EIndex = EPointer.x > centerX.x ? 1 : -1 ;
						break;
					case true:
						SIndex = SPointer.x >= centerX.x ? 1 : -1 ;
						EIndex = EPointer.x >= centerX.x ? 1 : -1 ;
						break;
				}
			}
			foreach ( Objective obj in SObj ) 
				obj.destination = obj.transform.position.SetIndex(obj.transform.position.y - SIndex * index , Vector.Y);
			foreach ( Objective obj in EObj ) 
				if(SObj.Contains(obj)) 
					obj.destination = obj.destination.SetIndex(obj.destination.y - EIndex * index , Vector.Y);
				else 
					obj.destination = obj.transform.position.SetIndex(obj.transform.position.y - EIndex * index , Vector.Y);
		} 
		// The moving set is copied before any position changes, because the deferred queries
		// filter on transform.position and would match different objects partway through the
		// slide. Objects found by both queries are added once, so they are not lerped twice per
		// step.
		List<Objective> joined = new List<Objective>();
		joined.AddRange(SObj);
		joined.AddRange(EObj.Where( obj => !joined.Contains(obj)));
		// At 0.035 per step the slide takes 29 steps, ending with t about 1.015. Lerp clamps t to
		// 1, so objects land exactly on the grid.
		for ( float t = 0 ; t < 1f ; ) 
		{
			t += 0.035f;
			foreach ( Objective obj in joined ) 
				obj.transform.position = Vector3.Lerp(obj.transform.position, obj.destination, t);
            yield return new WaitForSeconds(0.016f);
        }
		// The lock is released before the move check, because the Shuffle that follows would wait
		// for it. Shuffles started here cost nothing.
		gameLogic.disableEvent = false;
		UpdateObject();
        if(!availableMove) {
             Shuffle();
             Debug.Log("Shuffle() 2");
        }
    }
	/// <summary>
	/// Counts a Text from oldScore up to newScore, then starts callback if one is given. Chaining
	/// through callback is how EndGame runs score, best score and star awards one after another. If
	/// the text already shows newScore, the loop never runs and the callback starts at once.
	/// </summary>
	private IEnumerator UpdateText(Text scoreText, int oldScore, int newScore, IEnumerator callback=null) 
	{
        // Only one animation of the main score text may run at a time. A later call made while one
        // is running is dropped. When the running one finishes, the call at its end catches up to the
        // current score.
        if(isUpdated && this.scoreText == scoreText) yield break;
        if(this.scoreText == scoreText) isUpdated = true;
		// Ends when the text reaches newScore. Mathf.Lerp works in float, which past 2^24 cannot
		// hold every score, so the step where t reaches 1 writes newScore itself. At 0.025 per
		// step the animation takes about 40 frames.
		for ( float t = 0 ; scoreText.text != newScore.ToString() ; )
		{
			t += 0.025f;
			scoreText.text = (t >= 1f ? newScore : Mathf.RoundToInt(Mathf.Lerp(oldScore, newScore, t))).ToString();
            yield return new WaitForSeconds(0.016f);
        }
        if(this.scoreText == scoreText) isUpdated = false;

        // The score may have changed while the main score text ran and its own update was dropped,
        // so it chains another animation to reach the latest value. Other texts chain nothing.
        if(this.scoreText == scoreText && newScore != score) StartCoroutine( UpdateText(this.scoreText, newScore, score) );
        if(callback != null) StartCoroutine( callback );
    }

	/// <summary>
	/// Counts the HUD texts up in parallel, with lives counting from 10 to life, and fills the time
	/// bar from empty to timer/startTime over 40 steps. Stars light as the bar passes oneStar,
	/// twostar and threeStar. The counter on the main score text blocks UpdateScore animations
	/// until it finishes.
	/// </summary>
	private IEnumerator StartGameData() 
	{
		StartCoroutine( UpdateText(lifeText, 10, life) );
		StartCoroutine( UpdateText(shufflingText, 0, shufflingTimes) );
		StartCoroutine( UpdateText(hintText, 0, hintTimes) );
		StartCoroutine( UpdateText(scoreText, 0, score) );
		StartCoroutine( UpdateText(levelText, 0, level) );
        AdsControl.instance.PlaySoundFX(AdsControl.instance.startGame1);
        for ( float t = 0 ; t < 1f ; ) 
		{
			t += 0.025f;
			fillStar.fillAmount = Mathf.Lerp(0f, timer / startTime, t);
            if(fillStar.fillAmount > threeStar && star.First(s => s.transform.position.x == star.Max(sm => sm.transform.position.x)).sprite != star_enable) 
			{
                star.First(s => s.transform.position.x == star.Max(sm => sm.transform.position.x)).sprite = star_enable;
            } 
			else if(fillStar.fillAmount > twostar && star.First(s => s.transform.position.x < star.Max(sm => sm.transform.position.x) && s.transform.position.x > star.Min(sm => sm.transform.position.x)).sprite != star_enable) 
			{
                star.First(s => s.transform.position.x < star.Max(sm => sm.transform.position.x) && s.transform.position.x > star.Min(sm => sm.transform.position.x)).sprite = star_enable;
            } 
			else if(fillStar.fillAmount > oneStar && star.First(s => s.transform.position.x == star.Min(sm => sm.transform.position.x)).sprite != star_enable) 
			{
                star.First(s => s.transform.position.x == star.Min(sm => sm.transform.position.x)).sprite = star_enable;
            }
            yield return new WaitForSeconds(0.016f);
        }
		// Input is released only once the bar is full. UpdateMap then checks for a playable pair
		// and shuffles for free if there is none.
		gameLogic.disableEvent = false;
		AdsControl.instance.PlaySoundFX(AdsControl.instance.startGame2);
		UpdateMap();
    }

    private IEnumerator EndGame() 
	{
		// Set before the first yield, so it is already true by the next Update. The timer zeroed
		// by UpdateLevel then cannot also trigger GameOver during the 0.3 s before the lock is
		// set.
		gameend = true;
        yield return new WaitForSeconds(0.3f);
        gameLogic.disableEvent = true;
        mapCamera.gameObject.SetActive(false);
		gameendPop.SetActive(true);
        UpdateBestScore();
        // The popup's texts are found by child name, so the popup must contain children named
        // "score_text" and "bestscore_text".
        goscoreText = gameendPop.transform.Find("score_text").GetComponent<Text>();
        bestscoreText = gameendPop.transform.Find("bestscore_text").GetComponent<Text>();
        // Only the first count is awaited. It starts the best-score count, which starts
        // UpdateStar, and those run on while EndGame continues.
        yield return StartCoroutine( UpdateText(goscoreText, 0, score, UpdateText(bestscoreText, 0, PlayerPrefs.GetInt(playMode.ToString() + "Bestscore"), UpdateStar())) );
        // Congrat is set by UpdateLevel on reaching the last level. This path waits for a click
        // and loads Menu, ending the coroutine there, so the interstitial below is shown only when
        // Congrat is false.
        if(Congrat) 
		{
			yield return new WaitForSeconds(3);
			Congrat = false;
			congratPop.SetActive(true);
            congratPop.GetComponent<Animator>().SetTrigger("Congratulations");
            yield return new WaitForSeconds(5);
            while ( true ) 
			{
                if(Input.GetMouseButtonDown(0)) 
				{
                    SceneManager.LoadScene("Menu");
                    yield break;
                }
                yield return null;
			}
		}
		AdsControl.instance.Show(AdsType.Interstitial);
    }

    /// <summary>
    /// Awards at most one star per call, left to right by screen x. Each award raises score by 10%
    /// and truncates it, animates the count, and passes a new UpdateStar as the callback to try the
    /// next star. With a bar above all three thresholds, 1000 becomes 1100, 1210 and then 1331.
    /// fillStar still holds the fraction from the last running frame, because Update writes it only
    /// while timer &gt; 0.
    /// </summary>
    private IEnumerator UpdateStar() 
	{
        Image[] endstar = GameObject.FindGameObjectsWithTag("endstar").ToList().Select(es => es.GetComponent<Image>()).ToArray();
        yield return new WaitForSeconds(0.15f);
        int oldscore = 0;
        if(fillStar.fillAmount >= oneStar && endstar.First(s => s.transform.position.x == endstar.Min(sm => sm.transform.position.x)).sprite != star_reward) 
		{
            AdsControl.instance.PlaySoundFX(AdsControl.instance.starFX);
            endstar.First(s => s.transform.position.x == endstar.Min(sm => sm.transform.position.x)).sprite = star_reward;
			oldscore = score;
			score = (int) (score * 1.1f);
			yield return StartCoroutine( UpdateText(goscoreText, oldscore, score, UpdateStar()) );
			yield break;
        } 
		else if(fillStar.fillAmount >= twostar && endstar.First(s => s.transform.position.x > endstar.Min(sm => sm.transform.position.x) && s.transform.position.x < endstar.Max(sm => sm.transform.position.x)).sprite != star_reward) 
		{
            AdsControl.instance.PlaySoundFX(AdsControl.instance.starFX);
            endstar.First(s => s.transform.position.x > endstar.Min(sm => sm.transform.position.x) && s.transform.position.x < endstar.Max(sm => sm.transform.position.x)).sprite = star_reward;
			oldscore = score;
			score = (int) (score * 1.1f);
			yield return StartCoroutine( UpdateText(goscoreText, oldscore, score, UpdateStar()) );
			yield break;
        } 
		else if(fillStar.fillAmount >= threeStar && endstar.First(s => s.transform.position.x == endstar.Max(sm => sm.transform.position.x)).sprite != star_reward) 
		{
            AdsControl.instance.PlaySoundFX(AdsControl.instance.starFX);
            endstar.First(s => s.transform.position.x == endstar.Max(sm => sm.transform.position.x)).sprite = star_reward;
			oldscore = score;
			score = (int) (score * 1.1f);
			yield return StartCoroutine( UpdateText(goscoreText, oldscore, score, UpdateStar()) );
			yield break;
        } 

        // Reached only when no star is left to award, so the saved score includes all star
        // bonuses.
        SaveData();
		SaveScore();
        if(score > PlayerPrefs.GetInt(playMode.ToString() + "Bestscore")) 
		{
            StartCoroutine( UpdateText(bestscoreText, PlayerPrefs.GetInt(playMode.ToString() + "Bestscore"), score) );
            UpdateBestScore();
        }
		// Unlocks Next and a final SaveAndQuit, so the scene cannot change before results are
		// saved.
		loadable = true;
    }

	/// <summary>
	/// Computes the board's bounds and middle from nodeList, so Start must have filled nodeList
	/// first. For rows spanning y 0..6, crNum.y = 7 (odd) and centerY.x = centerY.y = 3. For y
	/// 0..7, crNum.y = 8 (even), centerY.x = 7 - 3 = 4 and centerY.y = 3, the lowest row of the
	/// upper half and the highest row of the lower half.
	/// </summary>
	private void centerXY() 
	{
        minX = nodeList.First( n => n.transform.position.x == nodeList.Min( m => m.transform.position.x)).transform.position.x;
        maxX = nodeList.First( n => n.transform.position.x == nodeList.Max( m => m.transform.position.x)).transform.position.x;
        minY = nodeList.First( n => n.transform.position.y == nodeList.Min( m => m.transform.position.y)).transform.position.y;
        maxY = nodeList.First( n => n.transform.position.y == nodeList.Max( m => m.transform.position.y)).transform.position.y;

        crNum.x = maxX - minX + 1;
        crNum.y = maxY - minY + 1;

        evenColNum = crNum.x % 2 == 0 ? true : false;
        evenRowNum = crNum.y % 2 == 0 ? true : false;

        centerX.x = evenColNum ? maxX - (crNum.x - 2) / 2 : maxX - Mathf.FloorToInt(crNum.x / 2);
        centerX.y = evenColNum ? centerX.x - 1 : centerX.x;
        centerY.x = crNum.y % 2 == 0 ? maxY - (crNum.y - 2) / 2 : maxY - Mathf.FloorToInt(crNum.y / 2);
        centerY.y = crNum.y % 2 == 0 ? centerY.x - 1 : centerY.x;
    }

	/// <summary>
	/// Prepares a retry. Deleting the saved board makes the next Start deal fresh, and hints,
	/// shuffles and score return to the snapshot taken when this board was dealt. Whatever was
	/// earned or spent on the lost board is undone.
	/// </summary>
	public void RecoveryData() 
	{
		File.Delete(mapData);
		hintTimes = PlayerPrefs.GetInt(playMode.ToString() + "Hint");
		shufflingTimes = PlayerPrefs.GetInt(playMode.ToString() + "Shuffling");
		score = PlayerPrefs.GetInt(playMode.ToString() + "Score");
        timer = startTime;
        SaveData();
    }
	public void UpdateBestScore() 
	{
        // Only ever raises the stored best; a lower score leaves it unchanged.
        int bestScore = PlayerPrefs.GetInt(playMode.ToString() + "Bestscore");
        if(score > bestScore) PlayerPrefs.SetInt(playMode.ToString() + "Bestscore", score);
    }

	public void Hint(Objective p1, Objective p2) 
	{
        // The pointer is cleared before SetPointer, so the hinted pair replaces any selection the
        // player had made.
        gameLogic.pointer = null;
        gameLogic.SetPointer(p1, p2);
    }
	public void UpdateNode() 
	{
        // Marks each node Captured when some object sits exactly on its x and y, otherwise Empty.
        // Every node is checked against every object.
        foreach ( Node node in instance.nodeList ) 
            node.UpdateState(instance.objList.Any(o => o.transform.position.x == node.transform.position.x && o.transform.position.y == node.transform.position.y) ? NodeState.Captured : NodeState.Empty);
	}

	/// <summary>
	/// Sets availableMove by searching for the first connectable pair with the same ID. With hint
	/// set, that pair is shown and a hint is spent. With exactly two objects left, a move is
	/// reported without any search. With no objects, or only one, it stays false.
	/// </summary>
	public void UpdateObject(bool hint=false) 
	{
		// Node states are refreshed first, so the path search sees the layout as it is now.
		UpdateNode();
		bool connected = false;
		availableMove = false;
        hashConnector.Clear();
		if(objList.Count == 2) 
		{
			availableMove = true;
			return;
		}
		for(int i=0; i<objList.Count; i++) 
		{
			foreach(Objective obj in objList) 
			{
				// Objects are compared by GetHashCode. A failed pair is recorded under its
				// order-free Connector key, so when the outer loop reaches the other object it
				// does not search the reverse pair.
				if(obj.ID == objList[i].ID && obj.GetHashCode() != objList[i].GetHashCode() && !hashConnector.Contains(Connector(obj.GetHashCode(), objList[i].GetHashCode()))) 
				{
					switch(algor) 
					{
						case Algor.Breadth1stSearch:
					 		// The search reports through the ref argument; connected is false
					 		// going in, because the method returns on the first success.
					 		gameLogic.mapMatrix.BFSearch(ref connected, objList[i], obj, hint);
						 	break;
						 case Algor.aStar:
						 	gameLogic.mapMatrix.aStar(ref connected, objList[i], obj, hint);
						 	break;
					 }
					 if(connected) 
					 {
						availableMove = true;
						Debug.Log("Has visible connector");
						if(hint) 
						{
							// Spending a hint updates the text directly, with no count animation.
							// Clearing hintCallback marks the request as served.
							Hint(objList[i], obj);
							hintTimes--;
							hintCallback = false;
							hintText.text = hintTimes.ToString();
						}
						return;
					 } 
					 else 
					 {
						 hashConnector.Add(Connector(obj.GetHashCode(), objList[i].GetHashCode()));
					 }
				}
			}
		}
		Debug.Log($"No connector la {hashConnector.Count} ");
    }

	/// <summary>
	/// Each call adds 0.1 to 1 s to the clock. randomValue is 0..99, so values 76..99 (24 in 100)
	/// grow typeLength by 1 or 2, because the int Range excludes 3. typeLength is capped at 96,
	/// which limits the IDs that Endless spawns can draw.
	/// </summary>
	public void UpdateGravity() 
	{
        timer += Random.Range(0.1f, 1f);
        int randomValue = Random.Range(0, 100);
        if(randomValue > 75) typeLength += Random.Range(1, 3);
        typeLength = typeLength <= 96 ? typeLength : 96;
        StartCoroutine( Gravity() );
    }

	public void ClearObject(Objective obj) 
	{
        // Removed from objList before being destroyed, so the emptiness check and later searches
        // no longer see it. The round ends when the last object is cleared.
        objList.Remove(obj);
        Destroy(obj.gameObject);
        if(objList.Count == 0) GameEnd();
    }

	public void UpdateScore(string mul) 
	{
        // int.Parse throws on text that is not an integer. Each match adds scoreBase * (1 +
        // multiply); with scoreBase 10 and "2", that adds 30.
        int multiply = int.Parse(mul);
        int oldscore = score;
        score += Mathf.RoundToInt(scoreBase + scoreBase * multiply);
        StartCoroutine( UpdateText(scoreText, oldscore, score) );
    }

	public void SubtractLife() 
	{
        // Endless also forgets its grown type count. At zero lives both save files are deleted, so
        // the next Start runs the first-time defaults from level 1. Otherwise the board is reset
        // through RecoveryData, which saves the reduced life.
        life--;
		if(playMode == Mode.Endless) PlayerPrefs.DeleteKey(playMode.ToString() + "TypeLength");
        if(life <= 0) { File.Delete(gameData); File.Delete(mapData); }
		else RecoveryData();
    }

	public void UpdateLevel() 
	{
        // Classic and ClassicHard have their own maximum; any other mode, Endless included, uses
        // max_arcade.
        int maxLevel = playMode == Mode.Classic ? AdsControl.instance.max_classic : playMode == Mode.ClassicHard ? AdsControl.instance.max_hard : AdsControl.instance.max_arcade;
        Debug.Log("Level Max: " + maxLevel);
		// Congrat is true only when the level just finished is the last one. The level then stays
		// at the maximum instead of rising: with max 20, level 19 becomes 20 without Congrat, and
		// level 20 stays 20 with Congrat.
		Congrat = level == maxLevel ? true : false;
		level = level < maxLevel ? ++level : level;
        // Zeroing the timer stops the countdown. The saved board is deleted so the next level is
        // dealt fresh.
        timer = 0;
        SaveData();
		File.Delete(mapData);
    }

	public void SaveAndQuit(bool save) 
	{
        // Writes progress and the board before leaving, so Start restores this exact round next
        // time.
        if(save) 
		{
            SaveData();
            SaveMap();
            SceneManager.LoadScene("Menu");
        }
		// After the round has ended, the last Menu load waits for loadable, which UpdateStar sets
		// after saving results.
		if(gameend) {
	        if(!loadable) return;
		}
		SceneManager.LoadScene("Menu");
	}

	public void GameOver() 
	{
        AdsControl.instance.PlaySoundFX(AdsControl.instance.loseFX);
		// The score is saved and the best score updated before SubtractLife, because RecoveryData
		// then puts score back to the snapshot. oldscore keeps the earned value for the popup.
		SaveScore();
		int oldscore = score;
        UpdateBestScore();
        SubtractLife();
        gameLogic.disableEvent = true;
        mapCamera.gameObject.SetActive(false);
        gameoverPop.SetActive(true);
        goscoreText = gameoverPop.transform.Find("score_text").GetComponent<Text>();
        bestscoreText = gameoverPop.transform.Find("bestscore_text").GetComponent<Text>();
        StartCoroutine( UpdateText(goscoreText, 0, oldscore, UpdateText(bestscoreText, 0, PlayerPrefs.GetInt(playMode.ToString() + "Bestscore"))) );

        AdsControl.instance.Show(AdsType.Interstitial);
	}

	public void GameEnd() 
	{
        AdsControl.instance.PlaySoundFX(AdsControl.instance.winFX);
		// UpdateLevel runs first, so the new level is saved and the timer zeroed before EndGame
		// starts.
		UpdateLevel();
		StartCoroutine(EndGame());
	}

	public void GetHelper() 
	{
        // Stays true when no hint can be spent or no pair is found; UpdateObject clears it only
        // when it shows a pair.
        hintCallback = true;
		// Hints are spent only when one is left and no animation holds input. UpdateObject
		// refreshes the node states first, so the search sees the current layout.
		if(hintTimes > 0 && !gameLogic.disableEvent) 
		{
			UpdateObject(true);
		}
	}

	public void ReGeneration() 
	{
		// Ignored while an animation holds the lock. Only this player-triggered shuffle costs a
		// charge; automatic ones from UpdateMap and Gravity are free.
		if(gameLogic.disableEvent) return;
        if(shufflingTimes > 0) 
		{
			Shuffle();
            Debug.Log("Shuffle Regen");
            shufflingTimes--;
            shufflingText.text = shufflingTimes.ToString();
		}
	}

	public void Shuffle() 
	{
        // If the lock is held, Shuffling retries on its own every 0.5 s.
        StartCoroutine( Shuffling() );
	}

	public void UpdateMap() 
	{
        // Shuffling ends by calling this method, so automatic shuffles repeat until at least one
        // connectable pair exists.
        UpdateObject();
        if(!availableMove) {
            Shuffle();
            Debug.Log("Shuffle UpdateMap");
        }
	}

	public void Pause(GameObject pausePop) 
	{
		// Pausing is refused while an animation holds the lock, so a slide or shuffle is never
		// frozen halfway.
		if(!gameLogic.disableEvent) 
		{
			gameLogic.disableEvent = true;
            mapCamera.gameObject.SetActive(false);
			pausePop.SetActive(true);
            AdsControl.instance.Show(AdsType.Banner);
		}
	}

	public void Resume(GameObject pausePop) 
	{
		// Releases the lock whenever it is set, whatever set it.
		if(gameLogic.disableEvent) 
		{
			gameLogic.disableEvent = false;
			pausePop.SetActive(false);
			mapCamera.gameObject.SetActive(true);
            AdsControl.instance.Show(AdsType.Banner, false);
        }
	}

	public void Next() 
	{
        // Leads on only after UpdateStar has saved the results.
        if(loadable) 
		{
            SceneManager.LoadScene("Reward");
        }
	}

	public void Restart(bool subtract=false) 
	{
        string sceneName = playMode.ToString();
		// A restart either costs a life or just resets the board to its dealt snapshot.
		if(subtract) SubtractLife();
		else RecoveryData();
        // Endless reloads the current scene. Other modes load the scene named after the mode and
        // the saved level, such as "Classic3", or level 1 when Parse gives null.
        if(playMode == Mode.Endless) SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		else 
		{
			SerializeGameData data = SerializeGameData.Parse(gameData);
            if(data != null)  SceneManager.LoadScene(sceneName + data.level.ToString());
            else SceneManager.LoadScene(sceneName + 1);
		}
	}

	public void HorizontalDraw(IEnumerable<Node> position, float offset=0f) 
	{
		// Places one line segment per node, shifted along x by offset, with no parent.
		foreach ( Node node in position ) 
		{
			Instantiate(gameLogic.lineRenderer, node.transform.position.SetIndex(node.transform.position.x + offset, Vector.X), Quaternion.identity);
		}
	}
	public void VerticalDraw(IEnumerable<Node> position, float offset=0f) 
	{
		foreach ( Node node in position ) 
		{
			// Rotates each segment 90 degrees about z and shifts it along y by offset.
			Instantiate(gameLogic.lineRenderer, node.transform.position.SetIndex(node.transform.position.y + offset, Vector.Y), Quaternion.Euler(0, 0, 90));
		}
	}
	public void ObjectiveDraw(Vector3 position, Vector3 rotation) 
	{
		// Places one segment at an exact position with the given Euler rotation.
		Instantiate(gameLogic.lineRenderer, position, Quaternion.Euler(rotation));
	}
}
