/*
 * Decides whether two objectives on a node grid can be joined by a route that avoids nodes whose
 * state is Captured, and optionally draws that route through MapData<Map>.instance. BFSearch
 * orders the pair so the left object (different x) or the lower object (same x) comes first. It
 * then hands the pair to RightSearch or TopSearch, which test a fixed sequence of straight,
 * one-turn and two-turn shapes built from LINQ queries over nodeList and return on the first clear
 * one. aStar is a separate open/closed-list search over node neighbours that rebuilds its route
 * from parent links. The displayPath field is shared state: BFSearch and aStar set it first, and
 * RightSearch and TopSearch read it to decide whether to draw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Matrix
{
    // 가고자 하는 방향에 어떤 타일이 잡혀 있는지 체크하기 위한
    // Left,Right,Top,Bottom 방향 별로 전역변수에 정보를 담아둔다.
    private bool LSearch, RSearch, TSearch, BSearch, displayPath;
    /// <summary>
    /// Clears all four direction flags so that a true left by an earlier BFSearch call cannot leak
    /// into the next result, and puts displayPath back to true. Within one BFSearch call at most
    /// one flag is assigned, because the x-equal and x-unequal branches exclude each other, so the
    /// others keep the false set here.
    /// </summary>
    private void Reset()
    {
        LSearch = RSearch = TSearch = BSearch = false;
        displayPath = true;
    }
    /// <summary>
    /// Chooses the case from the y coordinates alone, using exact float equality: equal y gives
    /// HAngle, begin higher gives DAngle, begin lower gives UAngle. For begin (1,3) and end (4,1)
    /// the result is DAngle. Because x is ignored, RightSearch relies on its caller to put the
    /// object with the smaller x in begin.
    /// </summary>
    private SearchType GetType(Objective begin, Objective end)
    {
        SearchType sType;
        if (begin.transform.position.y == end.transform.position.y) { sType = SearchType.HAngle; }
        else if (begin.transform.position.y > end.transform.position.y) { sType = SearchType.DAngle; }
        else { sType = SearchType.UAngle; }
        return sType;
    }

    /// <summary>
    /// Reports through result whether start and end can be joined, and draws the found shape when
    /// display is true. It normalises the pair so the searching method receives the left object
    /// first when x differs, or the lower object first when x matches, since RightSearch and
    /// TopSearch only look in those directions. Example: start (4,1) and end (1,3) differ in x with
    /// start on the right, so LRM is Left and RightSearch(end, start) runs with begin (1,3) and end
    /// (4,1), which GetType classes as DAngle.
    /// </summary>
    public void BFSearch(ref bool result, Objective start, Objective end, bool display = true)
    {
        /*  검색을 시작할 때 가장 먼저 할 일은
            자신의 위치와 가고 싶은 위치의 관계를 파악해
            방향성을 정해주는 일이다.

            예를들어
            @      자신(Start)이 이런 상황일 때  또는 @


            *      이런 저런 상황.


            =      목적지(end)와


            *      이런저런
            
            =      이런 상황일 때는



                                    
            아래 답1과 같은 방식으로 전역변수에 정보를 담아둔다.


                                    답1


            문제2.
            만약 자신(Start)이
            @    이런식으로 목적지(end)보다 아래에 있다면


           *     이러한 배치는 될 수도 되지 않을 수도 있으므로
            
           =         다음과 같이 경우를 나눈다.




            * * *
            * @ *          답2.    이런식으로
            * = *                  전역변수에 정보를 담게 한다.
            * * *

            
         */

        Reset();
        // Assigned after Reset, which forces displayPath to true; swapping these two lines would
        // make every search draw regardless of display.
        displayPath = display;
        SearchingMethod LRM, TBM;
        // A strictly greater start x picks Left; equal x yields Right here, but such a pair is
        // routed to the column search below, so LRM is only read when x differs.
        LRM = start.transform.position.x > end.transform.position.x ?
            SearchingMethod.Left : SearchingMethod.Right;
        // Equal y yields Top. If start and end also share x, TopSearch(start, end) runs with no
        // cells between them and reports true.
        TBM = start.transform.position.y > end.transform.position.y ?
            SearchingMethod.Bottom : SearchingMethod.Top;

        //종료시 : 출발지에서 도착지까지 가는 길을 타일로 시각화처리
        // 자신의 위치 기준으로 상/하/좌/우 타일 상태를 체크하여
        // 만약 위치한쪽에 자신을 특정할 수 있는 타일이 없다면 체크하지 않는다 
        // 1. start와 end의 x축이 값이 다를 때
        if (start.transform.position.x != end.transform.position.x)
        {
            // 1-1. 방향 체크, 해당 방향으로 검색 시작
            switch (LRM)
            {
                case SearchingMethod.Left:
                    // start lies to the right, so the arguments are swapped to give RightSearch
                    // the smaller x as begin; the outcome is stored in LSearch to keep the
                    // original direction.
                    LSearch = RightSearch(end, start);
                    break;
                case SearchingMethod.Right:
                    // start already has the smaller x, so it is passed as begin unchanged.
                    RSearch = RightSearch(start, end);
                    break;
            }
        }
        // 2. start와 end의 x축의 값이 동일할 때
        if (start.transform.position.x == end.transform.position.x)
        {
            // 2-1. start와 end의 y축 값 체크, y축이 작은쪽에서 큰쪽으로 검색 시작
            switch (TBM)
            {
                case SearchingMethod.Top:
                    // start is lower or level, which matches TopSearch's expectation that begin is
                    // below end.
                    TSearch = TopSearch(start, end);
                    break;
                case SearchingMethod.Bottom:
                    // start is higher, so end becomes begin and TopSearch still scans upward from
                    // the lower object.
                    BSearch = TopSearch(end, start);
                    break;
            }
        }
        // Only the flag assigned in this call can be true, since Reset cleared the rest; the
        // conditional gives the same value as the plain OR.
        result = LSearch || RSearch || TSearch || BSearch ? true : false;
    }

    /// <summary>
    /// Runs a best-first search over MapData&lt;Map&gt;.instance.nodeList from the node at start's
    /// position to the node at end's position, following getNeighbour links. It does not call
    /// Reset, so the direction flags are untouched and displayPath comes straight from display. The
    /// ordering key fCost is read from Node and never assigned in this class. The parent field of
    /// each node added to the open list is overwritten on the shared Node objects. result becomes
    /// true only once end's node is taken off the open list.
    /// </summary>
    public void aStar(ref bool result, Objective start, Objective end, bool display = true)
    {
        displayPath = display;
        var openList = new List<Node>();
        var closeList = new List<Node>();
        // RP, DP, LP and UP collect route nodes by the direction of the step that entered them
        // (right, down, left, up), so each group can be drawn with its own call and offset.
        var RP = new List<Node>();
        var DP = new List<Node>();
        var LP = new List<Node>();
        var UP = new List<Node>();

        // Set before the loop so that an exhausted open list, meaning no route was found, leaves
        // false in result.
        result = false;

        // 1. 두 지점 확보 (시작, 목표) 
        Node startNode = MapData<Map>.instance.nodeList
            .First(n => n.transform.position.x == start.transform.position.x
            && n.transform.position.y == start.transform.position.y);
        // First throws InvalidOperationException when no node has exactly these coordinates. x and
        // y are compared with float equality, so objectives must sit exactly on node positions;
        // the same holds for the start node lookup above.
        Node endNode = MapData<Map>.instance.nodeList
            .First(n => n.transform.position.x == end.transform.position.x
            && n.transform.position.y == end.transform.position.y);

        // 2. 시작 지점Node를 OpenList에 추가
        openList.Add(startNode);
        // 3. OpenList에 가장 낮은 fCost를 가진 Node를 Current로 설정
        while (openList.Count != 0)
        {
            // Picks the first node in insertion order whose fCost equals the open list's minimum;
            // Min is recomputed for each candidate tested. Because the list is non-empty, the
            // minimum node itself matches, so currentNode is not null here.
            var currentNode = openList.FirstOrDefault(node => node.fCost == openList.Min(n => n.fCost));
            // 4.Current를 OpenList에서 ClosedList로 이동
            openList.Remove(currentNode);
            // Moving the node to the closed list before expanding it keeps its own neighbours from
            // queuing it again.
            closeList.Add(currentNode);
            // 5 Current가 도착지면 종료
            if (currentNode == endNode)
            {
                // Reconstruction and drawing happen only when display was requested; the search
                // outcome is the same either way.
                if (displayPath)
                {
                    List<Node> NodePath = new List<Node>();
                    // Walks parent links backwards from the target, reusing endNode as the cursor,
                    // so endNode stops referring to the target; the method returns right after
                    // this block. If start and end are the same node, the body does not run.
                    while (endNode != startNode)
                    {
                        NodePath.Add(endNode);
                        // Stops the walk at a node without a parent rather than dereferencing
                        // null.
                        if (endNode.parent == null) { break; }
                        // Same row as the parent means a horizontal step, and a larger x than the
                        // parent means the step went right. Example: parent (2,5) with node (3,5)
                        // goes to RP; parent (3,5) with node (2,5) goes to LP.
                        if (endNode.transform.position.y == endNode.parent.transform.position.y)
                        {
                            if (endNode.transform.position.x > endNode.parent.transform.position.x)
                            {
                                RP.Add(endNode);
                            }
                            else
                            {                               
                                LP.Add(endNode);
                            }
                        }
                        else
                        {
                            // Same column means a vertical step. A node that differs from its
                            // parent in both x and y is added to no direction list and is
                            // therefore not drawn.
                            if (endNode.transform.position.x == endNode.parent.transform.position.x)
                            {
                                // Example: parent (3,4) with node (3,5) is an upward step into UP;
                                // parent (3,5) with node (3,4) goes to DP.
                                if (endNode.transform.position.y > endNode.parent.transform.position.y)
                                {
                                    UP.Add(endNode);
                                }
                                else
                                {
                                    DP.Add(endNode);
                                }
                            }
                        }
                        endNode = endNode.parent;
                    }
                    NodePath.Add(endNode);
                    NodePath.Reverse();
                    // 길찾기 결과 타일 시각화 처리
                    MapData<Map>.instance.HorizontalDraw(RP, -0.5f);
                    MapData<Map>.instance.VerticalDraw(UP, -0.5f);
                                                     
                    MapData<Map>.instance.HorizontalDraw(LP, 0.5f);
                    MapData<Map>.instance.VerticalDraw(DP, 0.5f);
                }

                // Reached once the target has been taken from the open list, after any drawing.
                result = true;
                return;
            }
            // 6.Current의 이웃 Node들을 하나씩 가져와 이웃은 중에 ClosedList에 이미 들어있거나, 장애물이 있는 경우 넘어감
            foreach (var n in currentNode.getNeighbour())
            {
                // OpenList에 해당 Node가 없다면 Parent를 Current로 설정후 해당 이웃Node를 openList에 추가
                if ((n.state == NodeState.Captured && n != endNode) || closeList.Contains(n)) { continue; }

                // Captured neighbours are passed over unless they are the target, so an occupied
                // destination can still be reached; closed nodes are passed over too. A neighbour
                // already waiting in the open list keeps the parent from its first discovery.
                if (!openList.Contains(n))
                {
                    openList.Add(n);
                    // This link is what the reconstruction above follows back to the start.
                    n.parent = currentNode;
                }

            }

        }

    }

    // 오른쪽 방향 검색
    public bool RightSearch(Objective begin, Objective end)
    {
        // 1. 기준이 되는 점 설정.
        // 2-1. 가능성 있는 케이스 중 가장 낮은 점을 기준으로 for문을 통해서 다른 point와
        //      축이 같은 node들을 모두 리스트에 넣어준 뒤 Captured인지 확인한다.
        // 2-2. 리스트들을 순환 돌리면서
        // 3. 두 점의 특징을 찾아내 정답의 node들을 순환시키며 list에 담아준다.
        // 굴곡점을 찾으려면 axis의 변환이 일어나는 점으로 찿아가므로
        // 일단 위로 움직일 수 있는지 확인해보고, 안되면 가능한 다른 굴곡점으로 가서 다시확인해본다 
        SearchType sType = GetType(begin, end);
        // RightSearch expects begin to have the smaller x, which BFSearch ensures, and reads
        // displayPath without setting it, so a direct call draws according to the last stored
        // value. Every cell set is a LINQ query over MapData<Map>.instance.nodeList using exact
        // float equality. A shape is accepted when none of its cells has state Captured; the first
        // accepted shape draws if requested and returns true. CheckNode and Coor hold paired
        // turning-cell candidates on the begin and end side; CheckNode2 and Coor2 gather cells for
        // the draw calls.
        List<Node> CheckNode = new List<Node>();
        List<Node> CheckNode2 = new List<Node>();
        List<Node> Coor = new List<Node>();
        List<Node> Coor2 = new List<Node>();
        // Each case tries its shapes in a fixed order and ends with break, which falls through to
        // return false after the switch.
        switch (sType)
        {

            //  321
            //  ====
            case SearchType.UAngle:
                //1번
                IEnumerable<Node> UPList, UPCorner3, UPCorner1;
                // UAngle means begin is lower-left of end. This set is the L that climbs begin's
                // column to end's row and then runs right: begin's column above begin up to and
                // including end's row, plus end's row from begin.x up to but not including end.x.
                // Where yields the shared corner once. Example: begin (0,0) and end (3,2) give
                // (0,1), (0,2), (1,2) and (2,2).
                var UPCorner2 =
                MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.x == begin.transform.position.x &&
                    node.transform.position.y <= end.transform.position.y &&
                    node.transform.position.y > begin.transform.position.y ||

                    node.transform.position.x >= begin.transform.position.x &&
                    node.transform.position.x < end.transform.position.x &&
                    node.transform.position.y == end.transform.position.y
                    );

                // The other L runs right along begin's row to end's column, taking x above begin.x
                // up to and including end.x. It then climbs end's column from begin's row to just
                // below end. For begin (0,0) and end (3,2) this is (1,0), (2,0), (3,0) and (3,1).
                var UPCorner4 =
                MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.x <= end.transform.position.x &&
                    node.transform.position.x > begin.transform.position.x &&
                    node.transform.position.y == begin.transform.position.y ||

                    node.transform.position.x == end.transform.position.x &&
                    node.transform.position.y >= begin.transform.position.y &&
                    node.transform.position.y < end.transform.position.y
                    );

                // These queries are deferred, so Any reads each node's state at this moment; the
                // up-then-right L wins when both Ls are clear.
                if (!UPCorner2.Any(node => node.state == NodeState.Captured))
                {

                    if (displayPath)
                    {
                        // For drawing, the L is split into its run along end's row and its run up
                        // begin's column. The corner (begin.x, end.y) satisfies both queries and
                        // is passed to both draw calls.
                        UPCorner1 =
                        MapData<Map>.instance.nodeList.Where
                            (
                            node => node.transform.position.x >= begin.transform.position.x &&
                            node.transform.position.x < end.transform.position.x &&
                            node.transform.position.y == end.transform.position.y
                            );

                        UPCorner3 =
                        MapData<Map>.instance.nodeList.Where
                            (
                            node => node.transform.position.x == begin.transform.position.x &&
                            node.transform.position.y <= end.transform.position.y &&
                            node.transform.position.y > begin.transform.position.y
                            );

                        // Row drawn with 0.5 and column with -0.5; the one-turn shapes make no
                        // ObjectiveDraw call.
                        MapData<Map>.instance.HorizontalDraw(UPCorner1, 0.5f);
                        MapData<Map>.instance.VerticalDraw(UPCorner3, -0.5f);

                    }
                    return true;
                }

                //2번
                if (!UPCorner4.Any(node => node.state == NodeState.Captured))
                {

                    // The right-then-up L is clear. Its row is drawn with -0.5 and its column with
                    // 0.5, the opposite signs of the first L, and the corner (end.x, begin.y)
                    // again appears in both draw lists.
                    if (displayPath)
                    {
                        UPCorner1 =
                        MapData<Map>.instance.nodeList.Where
                            (
                            node => node.transform.position.x <= end.transform.position.x &&
                            node.transform.position.x > begin.transform.position.x &&
                            node.transform.position.y == begin.transform.position.y
                            );

                        UPCorner3 =
                        MapData<Map>.instance.nodeList.Where
                            (
                            node => node.transform.position.x == end.transform.position.x &&
                            node.transform.position.y >= begin.transform.position.y &&
                            node.transform.position.y < end.transform.position.y
                            );

                       MapData<Map>.instance.HorizontalDraw(UPCorner1, -0.5f);
                       MapData<Map>.instance.VerticalDraw(UPCorner3, 0.5f);

                    }
                    return true;
                }
                //3번 시작
                //3번 1,5번
                var UPstart3 =
                    MapData<Map>.instance.nodeList
                    .Where(node => node.transform.position.x == begin.transform.position.x &&
                    node.transform.position.y > begin.transform.position.y)
                    .OrderByDescending(node => node.transform.position.y)
                    .Reverse<Node>()
                    .ToList();

                // Detour over the top. Begin's column above begin and end's column above end are
                // both listed in ascending y, because OrderByDescending followed by Reverse yields
                // ascending order. UPend3 is not materialised, so each use re-runs the query.
                var UPend3 =
                    MapData<Map>.instance.nodeList
                    .Where(node => node.transform.position.x == end.transform.position.x &&
                    node.transform.position.y > end.transform.position.y)
                    .OrderByDescending(node => node.transform.position.y)
                    .Reverse<Node>();
                // The stretch of begin's column from just above begin up to end's row is the first
                // leg and must be free before any row above end can be tried.
                UPList = UPstart3.Where(node => node.transform.position.y <= end.transform.position.y);

                // 3-2번 큰 거 하나
                if (!UPList.Any(node => node.state == NodeState.Captured))
                {
                    // CheckNode receives begin's column above end's row and Coor receives end's
                    // column above end, both nearest first, so index i pairs cells on the same row
                    // when both columns have a node on every row. Example: begin (0,0) and end
                    // (3,2) pair (0,3) with (3,3), then (0,4) with (3,4).
                    CheckNode.Clear();
                    Coor.Clear();
                    CheckNode.AddRange(UPstart3.Where(node => node.transform.position.y > end.transform.position.y));
                    Coor.AddRange(UPend3);
                    // The bound is Coor.Count while CheckNode is indexed too, so begin's column
                    // must reach at least as high as end's. A Captured cell in either column ends
                    // the scan, since every higher row would have to pass through it.
                    for (int i = 0; i < Coor.Count; i++)
                    {
                        if (CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                        {
                            break;
                        }
                        // Cells strictly between the two columns on the candidate row; if none is
                        // Captured, the route goes up begin's column, across this row and down
                        // end's column to end. The lambda still sees this iteration's i because
                        // Any and AddRange enumerate it before i changes.
                        UPCorner2 =
                        MapData<Map>.instance.nodeList.Where(node =>
                        node.transform.position.x > CheckNode[i].transform.position.x &&
                        node.transform.position.x < Coor[i].transform.position.x &&
                        node.transform.position.y == CheckNode[i].transform.position.y);
                        if (!UPCorner2.Any(node => node.state == NodeState.Captured))
                        {
                            if (displayPath)
                            {
                                // Coor2 gathers the vertical cells: begin's column below the
                                // turning row, including the stretch already checked, and end's
                                // column between end and the turning row. CheckNode2 gathers the
                                // row plus the end-side corner Coor[i]; the begin-side corner
                                // CheckNode[i] is in neither list.
                                CheckNode2.Clear();
                                Coor2.Clear();
                                Coor2.AddRange(UPstart3.Where(node =>
                                node.transform.position.y < CheckNode[i].transform.position.y));
                                Coor2.AddRange(UPend3.Where(node =>
                                node.transform.position.y < Coor[i].transform.position.y));
                                CheckNode2.AddRange(UPCorner2);
                                CheckNode2.Add(Coor[i]);

                                // Vertical parts use 0.5 and the row uses -0.5.
                                MapData<Map>.instance.VerticalDraw(Coor2, 0.5f);
                                MapData<Map>.instance.HorizontalDraw(CheckNode2, -0.5f);

                                // Throughout this class, each ObjectiveDraw offset points to the
                                // side on which the route meets that object: +0.5 on y when the
                                // route leaves or enters from above, -0.5 from below, and ±0.5 on
                                // x for right or left. Vertical meetings also pass a rotation with
                                // 90 on Z. Here both legs run upward, so both markers take y+0.5.
                                MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.y + 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));
                                MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.y + 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));
                            }

                            return true;
                        }
                    }
                }
                // Detour underneath: begin's column below begin and end's column below end, each
                // nearest first by descending y, with no Reverse.
                UPstart3 =
                    MapData<Map>.instance.nodeList
                    .Where(node => node.transform.position.x == begin.transform.position.x &&
                    node.transform.position.y < begin.transform.position.y)
                    .OrderByDescending(node => node.transform.position.y)
                    .ToList();
                UPend3 =
                    MapData<Map>.instance.nodeList
                    .Where(node => node.transform.position.x == end.transform.position.x &&
                    node.transform.position.y < end.transform.position.y)
                    .OrderByDescending(node => node.transform.position.y);
                // End's column from just below end down to and including begin's row must be free,
                // since the route climbs it back to end.
                UPList = UPend3.Where(node => node.transform.position.y >= begin.transform.position.y);
                // 3-1번 2개
                
                if (!UPList.Any(node => node.state == NodeState.Captured))
                {
                    // CheckNode takes all of begin's column below begin, and Coor takes end's
                    // column below begin's row, so on a full grid both lists start on the row just
                    // under begin. Example: begin (0,0) and end (3,2) pair (0,-1) with (3,-1). The
                    // bound here is CheckNode.Count, so Coor must be at least as long.
                    CheckNode.Clear();
                    Coor.Clear();
                    CheckNode.AddRange(UPstart3);
                    Coor.AddRange(UPend3.Where(node => node.transform.position.y < begin.transform.position.y));
                    for (int i = 0; i < CheckNode.Count; i++)
                    {
                        if (CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                        {
                            break;
                        }
                        // The row strictly between the pair; if it is clear, the route goes down
                        // from begin, across, and up end's column to end.
                        UPCorner2 =
                        MapData<Map>.instance.nodeList.Where(node =>
                        node.transform.position.y == CheckNode[i].transform.position.y &&
                        node.transform.position.x > CheckNode[i].transform.position.x &&
                        node.transform.position.x < Coor[i].transform.position.x);
                        if (!UPCorner2.Any(node => node.state == NodeState.Captured))
                        {
                            if (displayPath)
                            {

                                // CheckNode2 holds the row plus the end-side corner. Coor2 holds
                                // begin's column between begin and the turning row, and end's
                                // column between the turning row and end. Both parts use -0.5 and
                                // the markers sit at y-0.5.
                                CheckNode2.Clear();
                                Coor2.Clear();
                                CheckNode2.AddRange(UPCorner2);
                                CheckNode2.Add(Coor[i]);
                                Coor2.AddRange(UPstart3.
                                Where(node => node.transform.position.y > CheckNode[i].transform.position.y));
                                Coor2.AddRange(UPend3
                                .Where(node => node.transform.position.y > Coor[i].transform.position.y));

                                MapData<Map>.instance.VerticalDraw(Coor2, -0.5f);
                                MapData<Map>.instance.HorizontalDraw(CheckNode2, -0.5f);

                                MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.y - 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));
                                MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.y - 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));
                            }
                            return true;
                        }
                    }

                }

                // Detour to the left: begin's row left of begin and end's row left of end, nearest
                // first by descending x.
                UPstart3 =
                    MapData<Map>.instance.nodeList
                    .Where(node => node.transform.position.y == begin.transform.position.y &&
                    node.transform.position.x < begin.transform.position.x)
                    .OrderByDescending(node => node.transform.position.x)
                    .ToList();
                UPend3 =
                    MapData<Map>.instance.nodeList
                    .Where(node => node.transform.position.y == end.transform.position.y &&
                    node.transform.position.x < end.transform.position.x)
                    .OrderByDescending(node => node.transform.position.x);
                // End's row from just left of end back to begin's column, inclusive, is the final
                // leg and must be free.
                UPList = UPend3.Where(node => node.transform.position.x >= begin.transform.position.x);
                // 3-3번 
                if (!UPList.Any(node => node.state == NodeState.Captured))
                {
                    // Pairs begin's row left of begin with end's row left of begin.x, column by
                    // column. Example: begin (2,0) and end (5,3) pair (1,0) with (1,3), then (0,0)
                    // with (0,3).
                    CheckNode.Clear();
                    Coor.Clear();
                    CheckNode.AddRange(UPstart3);
                    Coor.AddRange(UPend3.Where(node => node.transform.position.x < begin.transform.position.x));
                    for (int i = 0; i < CheckNode.Count; i++)
                    {
                        if (CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                        {
                            break;
                        }
                        // The candidate column strictly between the two rows at CheckNode[i]'s x;
                        // if it is clear, the route runs left from begin, up this column and right
                        // along end's row.
                        UPCorner2 =
                        MapData<Map>.instance.nodeList.Where(node =>
                        node.transform.position.x == CheckNode[i].transform.position.x &&
                        node.transform.position.y > begin.transform.position.y &&
                        node.transform.position.y < end.transform.position.y);

                        if (!UPCorner2.Any(node => node.state == NodeState.Captured))
                        {
                            if (displayPath)
                            {
                                // Coor2 is the vertical run: the end-side corner plus the column
                                // between the rows. CheckNode2 is the horizontal run: begin's row
                                // between the turning column and begin, and end's row between the
                                // turning column and end. Both are drawn with -0.5.
                                CheckNode2.Clear();
                                Coor2.Clear();
                                Coor2.Add(Coor[i]);
                                Coor2.AddRange(UPCorner2);
                                CheckNode2.AddRange(UPstart3.Where(node =>
                                node.transform.position.x > CheckNode[i].transform.position.x));
                                CheckNode2.AddRange(UPend3.Where(node =>
                                node.transform.position.x > Coor[i].transform.position.x));

                                MapData<Map>.instance.HorizontalDraw(CheckNode2, -0.5f);
                                MapData<Map>.instance.VerticalDraw(Coor2, -0.5f);

                                MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.x - 0.5f, Vector.X), Vector3.zero);
                                MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.x - 0.5f, Vector.X), Vector3.zero);
                            }
                            return true;
                        }
                    }

                }
                // 4번
                IEnumerable<Node> LEFTstart4 =
                    MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y == begin.transform.position.y &&
                    node.transform.position.x > begin.transform.position.x

                    ).OrderByDescending(node => node.transform.position.x)
                    .Reverse<Node>();
                // Detour to the right: begin's row right of begin and end's row right of end, in
                // ascending x after Reverse.
                IEnumerable<Node> LEFTend4 = MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y == end.transform.position.y &&
                    node.transform.position.x > end.transform.position.x
                    ).OrderByDescending(node => node.transform.position.x)
                    .Reverse<Node>();

                // 4-2번
                UPList = LEFTstart4.Where(node => node.transform.position.x <= end.transform.position.x);
                // The part of begin's row up to end.x lies under end's column and must all be free
                // before turning further right.
                if (!UPList.Any(node => node.state == NodeState.Captured))
                {

                    // Turning candidates are begin's row beyond end's column, paired with end's
                    // row right of end. Example: begin (0,0) and end (3,2) pair (4,0) with (4,2).
                    CheckNode.Clear();
                    Coor.Clear();
                    CheckNode.AddRange(LEFTstart4.Where(node => node.transform.position.x > end.transform.position.x));
                    Coor.AddRange(LEFTend4);
                    for (int i = 0; i < CheckNode.Count; i++)
                    {
                        if (CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                        {
                            break;
                        }
                        // The column at the candidate x strictly between the rows; if it is clear,
                        // the route goes right past end's column, up, and back left to end.
                        UPCorner2 =
                        MapData<Map>.instance.nodeList.Where(node =>
                        node.transform.position.x == CheckNode[i].transform.position.x &&
                        node.transform.position.y > begin.transform.position.y &&
                        node.transform.position.y < end.transform.position.y);
                        if (!UPCorner2.Any(node => node.state == NodeState.Captured))
                        {
                            if (displayPath)
                            {
                                // Coor2 holds both horizontal runs, begin's row up to the turning
                                // column and end's row from end to it, drawn with 0.5. CheckNode2
                                // is the end-side corner and the column, drawn with -0.5.
                                CheckNode2.Clear();
                                Coor2.Clear();
                                Coor2.AddRange(LEFTstart4.Where(node =>
                                node.transform.position.x < CheckNode[i].transform.position.x));
                                Coor2.AddRange(LEFTend4.Where(node =>
                                node.transform.position.x < Coor[i].transform.position.x));
                                CheckNode2.Add(Coor[i]);
                                CheckNode2.AddRange(UPCorner2);

                                MapData<Map>.instance.HorizontalDraw(Coor2, 0.5f);
                                MapData<Map>.instance.VerticalDraw(CheckNode2, -0.5f);

                                MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.x + 0.5f, Vector.X), Vector3.zero);
                                MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.x + 0.5f, Vector.X), Vector3.zero);
                            }
                            return true;
                        }
                    }
                }

                // Z shape turning inside the box: begin's and end's columns restricted to rows
                // strictly between them, ascending from begin's row. With begin (0,0) and end
                // (3,3), both lists cover y 1 and 2.
                LEFTstart4 =
                    MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y > begin.transform.position.y &&
                    node.transform.position.y < end.transform.position.y &&
                    node.transform.position.x == begin.transform.position.x
                    ).OrderByDescending(nd => nd.transform.position.y)
                    .Reverse<Node>();
                LEFTend4 = MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y > begin.transform.position.y &&
                    node.transform.position.y < end.transform.position.y &&
                    node.transform.position.x == end.transform.position.x
                    ).OrderByDescending(nd => nd.transform.position.y)
                    .Reverse<Node>();
                // CheckNode and Coor are filled from the same row range, so matching indexes share
                // a row on a full grid.
                CheckNode.Clear();
                Coor.Clear();
                CheckNode.AddRange(LEFTstart4);
                Coor.AddRange(LEFTend4);

                for (int i = 0; i < CheckNode.Count; i++)
                {
                    // Begin's column is climbed in order, so a Captured cell there blocks every
                    // higher row and ends the scan.
                    if (CheckNode[i].state == NodeState.Captured)
                    {
                        break;
                    }
                    // The part of end's column above the candidate row, which the route climbs to
                    // reach end. A Captured cell there, or at either corner, rules out only this
                    // row, so the loop continues rather than stopping.
                    UPCorner4 =
                    LEFTend4.Where(nd =>
                    nd.transform.position.y > CheckNode[i].transform.position.y);

                    if (UPCorner4.Any(node => node.state == NodeState.Captured) ||
                        CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                    {
                        continue;
                    }


                    // The row at the candidate height strictly between the two columns; if it is
                    // clear, the route climbs begin's column, crosses here and climbs end's column
                    // to end.
                    UPCorner2 =
                    MapData<Map>.instance.nodeList.Where
                        (
                        node => node.transform.position.x > begin.transform.position.x &&
                        node.transform.position.x < end.transform.position.x &&
                        node.transform.position.y == CheckNode[i].transform.position.y
                        );

                    if (!UPCorner2.Any(node => node.state == NodeState.Captured))
                    {
                        if (displayPath)
                        {
                            // CheckNode2 is the begin-side corner plus the row, drawn with 0.5.
                            // Coor2 is reused for two separate draws: first begin's column below
                            // the row with 0.5, then end's column above the row with -0.5. The
                            // end-side corner Coor[i] is in no list.
                            CheckNode2.Clear();
                            CheckNode2.Add(CheckNode[i]);
                            CheckNode2.AddRange(UPCorner2);
                            Coor2.Clear();
                            Coor2.AddRange(LEFTstart4.Where
                                    (
                                        node => node.transform.position.y < CheckNode[i].transform.position.y
                                    ));

                            MapData<Map>.instance.VerticalDraw(Coor2, 0.5f);
                            Coor2.Clear();
                            Coor2.AddRange(LEFTend4.Where
                                    (
                                        node => node.transform.position.y > CheckNode[i].transform.position.y
                                    ));

                            MapData<Map>.instance.VerticalDraw(Coor2, -0.5f);
                            MapData<Map>.instance.HorizontalDraw(CheckNode2, 0.5f);
                            MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.y + 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));
                            MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.y - 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));

                        }
                        return true;
                    }
                }

                // Z shape with a vertical middle leg: begin's and end's rows restricted to x
                // strictly between the two objects, ascending.
                LEFTstart4 =
                    MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y == begin.transform.position.y &&
                    node.transform.position.x < end.transform.position.x &&
                    node.transform.position.x > begin.transform.position.x
                    ).OrderByDescending(node => node.transform.position.x)
                    .Reverse<Node>();
                LEFTend4 = MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y == end.transform.position.y &&
                    node.transform.position.x < end.transform.position.x &&
                    node.transform.position.x > begin.transform.position.x
                    ).OrderByDescending(node => node.transform.position.x)
                    .Reverse<Node>();

                CheckNode.Clear();
                Coor.Clear();
                CheckNode.AddRange(LEFTstart4);
                Coor.AddRange(LEFTend4);

                for (int i = 0; i < CheckNode.Count; i++)
                {
                    // Begin's row is walked rightward, so a Captured cell there blocks every
                    // further column.
                    if (CheckNode[i].state == NodeState.Captured)
                    {
                        break;
                    }

                    // End's row right of the candidate column, which leads to end. If it is
                    // blocked, or either corner is Captured, only this column is skipped.
                    UPList = LEFTend4.Where(node => node.transform.position.x > CheckNode[i].transform.position.x);
                    if (UPList.Any(node => node.state == NodeState.Captured) ||
                        CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                    {
                        continue;
                    }

                    // The column at the candidate x strictly between the rows; if it is clear, the
                    // route goes right along begin's row, up this column and right along end's row
                    // to end.
                    UPCorner2 =
                                    MapData<Map>.instance.nodeList.Where
                                    (
                                    node => node.transform.position.y > begin.transform.position.y &&
                                    node.transform.position.y < end.transform.position.y &&
                                    node.transform.position.x == CheckNode[i].transform.position.x
                                    );
                    if (!UPCorner2.Any(node => node.state == NodeState.Captured))
                    {
                        if (displayPath)
                        {
                            // CheckNode2 is the lower corner plus the column, drawn vertically
                            // with 0.5. Coor2 draws begin's row left of the column with 0.5, then
                            // end's row right of it with -0.5.
                            CheckNode2.Clear();
                            CheckNode2.Add(CheckNode[i]);
                            CheckNode2.AddRange(UPCorner2);

                            Coor2.Clear();
                            Coor2.AddRange(LEFTstart4.Where
                                    (
                                        node => node.transform.position.x < CheckNode[i].transform.position.x
                                    ));
                            MapData<Map>.instance.HorizontalDraw(Coor2, 0.5f);

                            Coor2.Clear();
                            Coor2.AddRange(LEFTend4.Where
                                    (
                                        node => node.transform.position.x > CheckNode[i].transform.position.x
                                    ));
                            MapData<Map>.instance.HorizontalDraw(Coor2, -0.5f);

                            MapData<Map>.instance.VerticalDraw(CheckNode2, 0.5f);

                            MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.x + 0.5f, Vector.X), Vector3.zero);
                            MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.x - 0.5f, Vector.X), Vector3.zero);
                        }

                        return true;

                    }
                }
                // Every UAngle shape failed; control falls through to return false.
                break;











            // ====
            //  123
            case SearchType.DAngle:
                // DAngle means begin is upper-left of end. UPCorner2 is reused for the L that
                // descends begin's column to end's row and runs right: begin's column from end's
                // row inclusive up to just below begin, plus end's row from begin.x to just before
                // end.x. Example: begin (0,2) and end (3,0) give (0,0), (0,1), (1,0) and (2,0).
                UPCorner2 =
                    MapData<Map>.instance.nodeList.Where
                        (
                        node => node.transform.position.x == begin.transform.position.x &&
                        node.transform.position.y >= end.transform.position.y &&
                        node.transform.position.y < begin.transform.position.y ||

                        node.transform.position.x >= begin.transform.position.x &&
                        node.transform.position.x < end.transform.position.x &&
                        node.transform.position.y == end.transform.position.y
                        );

               // The other L runs right along begin's row up to end's column inclusive, then down
               // end's column strictly between the rows. For begin (0,2) and end (3,0): (1,2),
               // (2,2), (3,2) and (3,1).
               var DPCorner4 =
                    MapData<Map>.instance.nodeList.Where
                        (
                        node => node.transform.position.x <= end.transform.position.x &&
                        node.transform.position.x > begin.transform.position.x &&
                        node.transform.position.y == begin.transform.position.y ||

                        node.transform.position.x == end.transform.position.x &&
                        node.transform.position.y < begin.transform.position.y &&
                        node.transform.position.y > end.transform.position.y
                        );

                if (!UPCorner2.Any(node => node.state == NodeState.Captured))
                {
                    if (displayPath)
                    {
                        // Drawn as a column part and a row part, both with 0.5; the corner
                        // (begin.x, end.y) is in both lists.
                        UPCorner3 =
                            MapData<Map>.instance.nodeList.Where
                                (
                                node => node.transform.position.x == begin.transform.position.x &&
                                node.transform.position.y >= end.transform.position.y &&
                                node.transform.position.y < begin.transform.position.y
                                );

                        UPCorner1 =
                            MapData<Map>.instance.nodeList.Where
                                (
                                node => node.transform.position.x >= begin.transform.position.x &&
                                node.transform.position.x < end.transform.position.x &&
                                node.transform.position.y == end.transform.position.y

                                );

                        MapData<Map>.instance.HorizontalDraw(UPCorner1, 0.5f);
                        MapData<Map>.instance.VerticalDraw(UPCorner3, 0.5f);
                    }


                    return true;
                }

                if (!DPCorner4.Any(node => node.state == NodeState.Captured))
                {

                    if (displayPath)
                    {
                         UPCorner1 =
                            MapData<Map>.instance.nodeList.Where
                                (
                                node => node.transform.position.x <= end.transform.position.x &&
                                node.transform.position.x > begin.transform.position.x &&
                                node.transform.position.y == begin.transform.position.y
                                );

                         // This column part includes end's column at begin's row, so the corner
                         // (end.x, begin.y) appears in both draw lists; both parts use -0.5.
                         var DPCorner3 =
                            MapData<Map>.instance.nodeList.Where
                                (
                                node => node.transform.position.x == end.transform.position.x &&
                                node.transform.position.y <= begin.transform.position.y &&
                                node.transform.position.y > end.transform.position.y
                                );

                        MapData<Map>.instance.HorizontalDraw(UPCorner1, -0.5f);
                        MapData<Map>.instance.VerticalDraw(DPCorner3, -0.5f);
                    }


                    return true;
                }

                //3번 시작
                //3번 1,5번
                var DPstart3 =
                    MapData<Map>.instance.nodeList
                    .Where(node => node.transform.position.x == begin.transform.position.x &&
                    node.transform.position.y > begin.transform.position.y)
                    .OrderByDescending(node => node.transform.position.y)
                    .Reverse<Node>()
                    .ToList();

                // Detour over the top: both lists hold the cells above each object in ascending
                // order, materialised with ToList.
                var DPend3 =
                    MapData<Map>.instance.nodeList
                    .Where(node => node.transform.position.x == end.transform.position.x &&
                    node.transform.position.y > end.transform.position.y)
                    .OrderByDescending(node => node.transform.position.y)
                    .Reverse<Node>()
                    .ToList();

                // 3-2번 큰 거 하나
                UPCorner2= DPend3.Where(node => node.transform.position.y <= begin.transform.position.y);
                // Checks end's column from just above end up to begin's row inclusive, the stretch
                // the route descends after crossing above begin.
                if (!UPCorner2.Any(node => node.state == NodeState.Captured))
                {
                    // CheckNode is all of begin's column above begin, and Coor is end's column
                    // above begin's row, so on a full grid both start one row above begin.
                    // Example: begin (0,2) and end (3,0) pair (0,3) with (3,3). The loop is
                    // bounded by Coor.Count.
                    CheckNode.Clear();
                    Coor.Clear();
                    CheckNode.AddRange(DPstart3);
                    Coor.AddRange(DPend3.Where(node => node.transform.position.y > begin.transform.position.y));
                    for (int i = 0; i < Coor.Count; i++)
                    {
                        if (CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                        {
                            break;
                        }

                        // UPCorner4 is reused for the row strictly between the paired cells; if it
                        // is clear, the route goes up from begin, across, and down end's column to
                        // end.
                        UPCorner4 =
                            MapData<Map>.instance.nodeList.Where(node =>
                            node.transform.position.x > CheckNode[i].transform.position.x &&
                            node.transform.position.x < Coor[i].transform.position.x &&
                            node.transform.position.y == CheckNode[i].transform.position.y);
                        if (!UPCorner4.Any(node => node.state == NodeState.Captured))
                        {
                            if (displayPath)
                            {
                                // Coor2 is begin's column below the turning row and end's column
                                // below it down to end, drawn with 0.5. CheckNode2 is the row plus
                                // the end-side corner, drawn with -0.5. Markers sit at y+0.5.
                                CheckNode2.Clear();
                                Coor2.Clear();
                                Coor2.AddRange(DPstart3.Where(node =>
                                node.transform.position.y < CheckNode[i].transform.position.y));
                                Coor2.AddRange(DPend3.Where(node =>
                                node.transform.position.y < Coor[i].transform.position.y));
                                CheckNode2.AddRange(UPCorner4);
                                CheckNode2.Add(Coor[i]);

                                MapData<Map>.instance.VerticalDraw(Coor2, 0.5f);
                                MapData<Map>.instance.HorizontalDraw(CheckNode2, -0.5f);

                                MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.y + 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));
                                MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.y + 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));
                            }
                            return true;
                        }
                    }
                }
                // Detour underneath: begin's and end's columns below each object, nearest first.
                DPstart3 =
                   MapData<Map>.instance.nodeList
                   .Where(node => node.transform.position.x == begin.transform.position.x &&
                   node.transform.position.y < begin.transform.position.y)
                   .OrderByDescending(node => node.transform.position.y)
                   .ToList();
                DPend3 =
                    MapData<Map>.instance.nodeList
                    .Where(node => node.transform.position.x == end.transform.position.x &&
                    node.transform.position.y < end.transform.position.y)
                    .OrderByDescending(node => node.transform.position.y)
                    .ToList();

                // Begin's column from just below begin down to end's row inclusive must be free,
                // since the route descends it past end's level.
                IEnumerable<Node> DPList = DPstart3.Where(node =>
                              node.transform.position.y >= end.transform.position.y);

                // 3-1번 2개
                if (!DPList.Any(node => node.state == NodeState.Captured))
                {
                    // CheckNode is begin's column below end's row and Coor is end's column below
                    // end, paired by index. Example: begin (0,2) and end (3,0) pair (0,-1) with
                    // (3,-1).
                    CheckNode.Clear();
                    Coor.Clear();
                    CheckNode.AddRange(DPstart3.Where(node => node.transform.position.y < end.transform.position.y));
                    Coor.AddRange(DPend3);
                    for (int i = 0; i < CheckNode.Count; i++)
                    {
                        if (CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                        {
                            break;
                        }
                        // The row strictly between the pair; if it is clear, the route goes down
                        // begin's column, across, and up end's column to end.
                        UPCorner4 =
                        MapData<Map>.instance.nodeList.Where(node =>
                        node.transform.position.y == CheckNode[i].transform.position.y &&
                        node.transform.position.x > CheckNode[i].transform.position.x &&
                        node.transform.position.x < Coor[i].transform.position.x);
                        if (!UPCorner4.Any(node => node.state == NodeState.Captured))
                        {
                            if (displayPath)
                            {


                                // CheckNode2 is the row plus the end-side corner. Coor2 is begin's
                                // column between begin and the turning row, and end's column
                                // between the turning row and end. All parts are drawn with -0.5
                                // and the markers sit at y-0.5.
                                CheckNode2.Clear();
                                Coor2.Clear();
                                CheckNode2.AddRange(UPCorner4);
                                CheckNode2.Add(Coor[i]);
                                Coor2.AddRange(DPstart3.
                                Where(node => node.transform.position.y > CheckNode[i].transform.position.y));
                                Coor2.AddRange(DPend3
                                .Where(node => node.transform.position.y > Coor[i].transform.position.y));

                                MapData<Map>.instance.VerticalDraw(Coor2, -0.5f);
                                MapData<Map>.instance.HorizontalDraw(CheckNode2, -0.5f);

                                MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.y - 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));
                                MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.y - 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));
                            }
                            return true;
                        }
                    }

                }

                // 3-3번
                DPstart3 =
                    MapData<Map>.instance.nodeList
                    .Where(node => node.transform.position.y == begin.transform.position.y &&
                    node.transform.position.x < begin.transform.position.x)
                    .OrderByDescending(node => node.transform.position.x)
                    .ToList();
                // Detour to the left: begin's row and end's row left of each object, nearest
                // first. The end-side run from end back to begin's column must be free.
                DPend3 =
                    MapData<Map>.instance.nodeList
                    .Where(node => node.transform.position.y == end.transform.position.y &&
                    node.transform.position.x < end.transform.position.x)
                    .OrderByDescending(node => node.transform.position.x)
                    .ToList();

                DPList = DPend3.Where(node =>
                node.transform.position.x >= begin.transform.position.x);

                if (!DPList.Any(node => node.state == NodeState.Captured))
                {
                    CheckNode.Clear();
                    Coor.Clear();
                    // Pairs begin's row left of begin with end's row left of begin.x. Example:
                    // begin (2,3) and end (5,0) pair (1,3) with (1,0).
                    CheckNode.AddRange(DPstart3);
                    Coor.AddRange(DPend3.Where(node => node.transform.position.x < begin.transform.position.x));
                    for (int i = 0; i < CheckNode.Count; i++)
                    {
                        if (CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                        {
                            break;
                        }

                        // The column at the candidate x strictly between the rows; if it is clear,
                        // the route goes left from begin, down, and right along end's row.
                        UPCorner4 =
                        MapData<Map>.instance.nodeList.Where(node =>
                               node.transform.position.x == CheckNode[i].transform.position.x &&
                               node.transform.position.y < begin.transform.position.y &&
                               node.transform.position.y > end.transform.position.y);


                        if (!UPCorner4.Any(node => node.state == NodeState.Captured))
                        {
                            if (displayPath)
                            {
                                // CheckNode2 holds both horizontal runs between the turning column
                                // and each object, drawn with -0.5. Coor2 holds the column and the
                                // end-side corner, drawn with 0.5. Markers sit at x-0.5.
                                CheckNode2.Clear();
                                Coor2.Clear();
                                CheckNode2.AddRange(DPstart3.Where(node =>
                                node.transform.position.x > CheckNode[i].transform.position.x));
                                CheckNode2.AddRange(DPend3.Where(node =>
                                node.transform.position.x > Coor[i].transform.position.x));

                                Coor2.AddRange(UPCorner4);
                                Coor2.Add(Coor[i]);

                                MapData<Map>.instance.HorizontalDraw(CheckNode2, -0.5f);
                                MapData<Map>.instance.VerticalDraw(Coor2, 0.5f);

                                MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.x - 0.5f, Vector.X), Vector3.zero);
                                MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.x - 0.5f, Vector.X), Vector3.zero);
                            }
                            return true;
                        }
                    }
                }

                // 4번
                LEFTstart4 =
                      MapData<Map>.instance.nodeList
                      .Where(node => node.transform.position.y == begin.transform.position.y &&
                      node.transform.position.x > begin.transform.position.x)
                      .OrderByDescending(node => node.transform.position.x)
                      .Reverse<Node>();


                // Detour to the right: begin's and end's rows right of each object, ascending.
                // Begin's row up to end.x must be free before a further column is tried.
                LEFTend4 =
                  MapData<Map>.instance.nodeList
                  .Where(node => node.transform.position.y == end.transform.position.y &&
                  node.transform.position.x > end.transform.position.x)
                  .OrderByDescending(node => node.transform.position.x)
                  .Reverse<Node>();


                // 4-2번 윗부분
                UPList = LEFTstart4.Where(node => node.transform.position.x <= end.transform.position.x);
                if (!UPList.Any(node => node.state == NodeState.Captured))
                {
                    // Pairs begin's row beyond end's column with end's row right of end. Example:
                    // begin (0,2) and end (3,0) pair (4,2) with (4,0).
                    CheckNode.Clear();
                    Coor.Clear();
                    CheckNode.AddRange(LEFTstart4.Where(node => node.transform.position.x > end.transform.position.x));
                    Coor.AddRange(LEFTend4);
                    for (int i = 0; i < CheckNode.Count; i++)
                    {
                        if (CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                        {
                            break;
                        }
                        // The column strictly between the rows at the candidate x; if it is clear,
                        // the route goes right past end's column, down, and back left to end.
                        UPCorner4 =
                        MapData<Map>.instance.nodeList.Where(node =>
                        node.transform.position.x == CheckNode[i].transform.position.x &&
                        node.transform.position.y < begin.transform.position.y &&
                        node.transform.position.y > end.transform.position.y);
                        if (!UPCorner4.Any(node => node.state == NodeState.Captured))
                        {
                            if (displayPath)
                            {
                                // CheckNode2 holds both horizontal runs up to the turning column,
                                // and Coor2 holds the column plus the end-side corner. Both are
                                // drawn with 0.5 and the markers sit at x+0.5.
                                CheckNode2.Clear();
                                Coor2.Clear();

                                CheckNode2.AddRange(LEFTstart4.Where(node =>
                                node.transform.position.x < CheckNode[i].transform.position.x));

                                CheckNode2.AddRange(LEFTend4.Where(node =>
                                node.transform.position.x < Coor[i].transform.position.x));

                                Coor2.AddRange(UPCorner4);
                                Coor2.Add(Coor[i]);

                                MapData<Map>.instance.HorizontalDraw(CheckNode2, 0.5f);
                                MapData<Map>.instance.VerticalDraw(Coor2, 0.5f);

                                MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.x + 0.5f, Vector.X), Vector3.zero);
                                MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.x + 0.5f, Vector.X), Vector3.zero);
                            }
                            return true;
                        }
                    }



                }

                // Z shape with a horizontal middle leg: begin's and end's columns restricted to
                // rows strictly between them, ordered from begin's row downward.
                LEFTstart4 =
                    MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y < begin.transform.position.y &&
                    node.transform.position.y > end.transform.position.y &&
                    node.transform.position.x == begin.transform.position.x
                    ).OrderByDescending(nd => nd.transform.position.y);
                LEFTend4 = MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y < begin.transform.position.y &&
                    node.transform.position.y > end.transform.position.y &&
                    node.transform.position.x == end.transform.position.x
                    ).OrderByDescending(nd => nd.transform.position.y);
                CheckNode.Clear();
                Coor.Clear();
                CheckNode.AddRange(LEFTstart4);
                Coor.AddRange(LEFTend4);


                for (int i = 0; i < CheckNode.Count; i++)
                {
                    // Begin's column is descended in order, so a Captured cell ends the scan for
                    // every lower row.
                    if (CheckNode[i].state == NodeState.Captured)
                    {
                        break;
                    }
                    // End's column below the candidate row, down to end. If it or either corner is
                    // Captured, only this row is skipped.
                    UPCorner4 =
                        LEFTend4.Where(node =>
                        node.transform.position.y < CheckNode[i].transform.position.y);



                    if (UPCorner4.Any(node => node.state == NodeState.Captured) ||
                        CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                    {
                        continue;
                    }

                    // The row strictly between the columns; if it is clear, the route goes down
                    // begin's column, across, and down end's column to end.
                    UPCorner2 =
                    MapData<Map>.instance.nodeList.Where
                        (
                        node => node.transform.position.x > begin.transform.position.x &&
                        node.transform.position.x < end.transform.position.x &&
                        node.transform.position.y == CheckNode[i].transform.position.y
                        );

                    if (!UPCorner2.Any(node => node.state == NodeState.Captured))
                    {
                        if (displayPath)
                        {
                            // CheckNode2 is the begin-side corner plus the row, drawn with 0.5.
                            // Coor2 draws begin's column above the row with -0.5, then end's
                            // column below it with 0.5. Markers sit at begin y-0.5 and end y+0.5.
                            CheckNode2.Clear();
                            CheckNode2.Add(CheckNode[i]);
                            CheckNode2.AddRange(UPCorner2);
                            Coor2.Clear();
                            Coor2.AddRange(LEFTstart4.Where
                                    (
                                        node => node.transform.position.y > CheckNode[i].transform.position.y
                                    ));
                            MapData<Map>.instance.VerticalDraw(Coor2, -0.5f);
                            Coor2.Clear();
                            Coor2.AddRange(LEFTend4.Where
                                    (
                                        node => node.transform.position.y < CheckNode[i].transform.position.y
                                    ));
                            MapData<Map>.instance.VerticalDraw(Coor2, 0.5f);
                            MapData<Map>.instance.HorizontalDraw(CheckNode2, 0.5f);
                            MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.y - 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));
                            MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.y + 0.5f, Vector.Y), Vector3.zero.SetIndex(90f, Vector.Z));
                        }


                        return true;
                    }
                }

                // Z shape with a vertical middle leg: begin's and end's rows restricted to x
                // strictly between the objects, ascending.
                LEFTstart4 =
                    MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y == begin.transform.position.y &&
                    node.transform.position.x < end.transform.position.x &&
                    node.transform.position.x > begin.transform.position.x
                    ).OrderByDescending(node => node.transform.position.x)
                    .Reverse<Node>();
                LEFTend4 = MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y == end.transform.position.y &&
                    node.transform.position.x < end.transform.position.x &&
                    node.transform.position.x > begin.transform.position.x
                    ).OrderByDescending(node => node.transform.position.x)
                    .Reverse<Node>();

                CheckNode.Clear();
                Coor.Clear();
                CheckNode.AddRange(LEFTstart4);
                Coor.AddRange(LEFTend4);

                for (int i = 0; i < CheckNode.Count; i++)
                {
                    // Begin's row is walked rightward, so a Captured cell stops the scan.
                    if (CheckNode[i].state == NodeState.Captured)
                    {
                        break;
                    }

                    // End's row right of the candidate column; a block there or at either corner
                    // skips only this column.
                    UPList = LEFTend4.Where(node => node.transform.position.x > CheckNode[i].transform.position.x);
                    if (UPList.Any(node => node.state == NodeState.Captured) ||
                        CheckNode[i].state == NodeState.Captured || Coor[i].state == NodeState.Captured)
                    {
                        continue;
                    }

                    // The column strictly between the rows; if it is clear, the route goes right
                    // along begin's row, down, and right along end's row to end.
                    UPCorner2 =
                                    MapData<Map>.instance.nodeList.Where
                                    (
                                    node => node.transform.position.y > end.transform.position.y &&
                                    node.transform.position.y < begin.transform.position.y &&
                                    node.transform.position.x == CheckNode[i].transform.position.x
                                    );
                    if (!UPCorner2.Any(node => node.state == NodeState.Captured))
                    {
                        if (displayPath)
                        {
                            // CheckNode2, the corner plus the column, is drawn with -0.5. Coor2
                            // draws begin's row left of the column with 0.5 and end's row right of
                            // it with -0.5.
                            CheckNode2.Clear();
                            CheckNode2.Add(CheckNode[i]);
                            CheckNode2.AddRange(UPCorner2);

                            Coor2.Clear();
                            Coor2.AddRange(LEFTstart4.Where
                                    (
                                        node => node.transform.position.x < CheckNode[i].transform.position.x
                                    ));
                            MapData<Map>.instance.HorizontalDraw(Coor2, 0.5f);

                            Coor2.Clear();
                            Coor2.AddRange(LEFTend4.Where
                                    (
                                        node => node.transform.position.x > CheckNode[i].transform.position.x
                                    ));
                            MapData<Map>.instance.HorizontalDraw(Coor2, -0.5f);

                            MapData<Map>.instance.VerticalDraw(CheckNode2, -0.5f);

                            MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.x + 0.5f, Vector.X), Vector3.zero);
                            MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.x - 0.5f, Vector.X), Vector3.zero);
                        }

                        return true;
                    }
                }
                // Every DAngle shape failed; control falls through to return false.
                break;











            case SearchType.HAngle:
                // HAngle means same row with begin left of end. Between is the row strictly
                // between them; if none of it is Captured, the straight segment is drawn with
                // offset 0. Adjacent objects give an empty Between, which counts as clear.
                var Between = MapData<Map>.instance.nodeList.Where(node =>
              node.transform.position.x > begin.transform.position.x &&
              node.transform.position.x < end.transform.position.x &&
              node.transform.position.y == begin.transform.position.y
              );

                // 6번
                if (!Between.Any(node => node.state == NodeState.Captured))
                {
                    if (displayPath)
                    {
                        MapData<Map>.instance.HorizontalDraw(Between, 0f);
                        MapData<Map>.instance.ObjectiveDraw(begin.transform.position.SetIndex(begin.transform.position.x + 0.5f, Vector.X), Vector3.zero);
                        MapData<Map>.instance.ObjectiveDraw(end.transform.position.SetIndex(end.transform.position.x - 0.5f, Vector.X), Vector3.zero);
                    }
                    return true;
                }


                ///  P12 P11 P10
                ///  북  북   북
                ///  P13 P16 P19
                ///  중  북   북
                ///  P14 P17 P20
                ///  남  북   북
                /// ------------
                /// P15 P18 P21
                /// 북  중    중
                /// ------------
                /// P22 P25  P28
                /// 북  남   남
                /// P23 P26  P29
                /// 중  남   남
                /// P24 P27  P30
                /// 남  남   남


                List<Node> Axis1 = MapData<Map>.instance.nodeList.Where(node =>
               node.transform.position.x == begin.transform.position.x &&
               node.transform.position.y > begin.transform.position.y)
               .OrderByDescending(node => node.transform.position.y)
               .Reverse<Node>()
               .ToList();

                // Detour over the top: begin's and end's columns above each object, ascending and
                // paired by index, so matching entries share a row on a full grid. Example: begin
                // (0,0) and end (3,0) pair (0,1) with (3,1), then (0,2) with (3,2).
                List<Node> Axis2 = MapData<Map>.instance.nodeList.Where(node =>
               node.transform.position.x == end.transform.position.x &&
               node.transform.position.y > end.transform.position.y)
               .OrderByDescending(node => node.transform.position.y)
               .Reverse<Node>()
               .ToList();

                //12
                for (int i = 0; i < Axis1.Count; i++)
                {
                    // A Captured cell in either column stops the upward scan. The loop runs to
                    // Axis1.Count while also indexing Axis2, so end's column must be at least as
                    // tall.
                    if (Axis1[i].state == NodeState.Captured ||
                        Axis2[i].state == NodeState.Captured)
                    {
                        break;
                    }
                    // The row strictly between the paired cells; if it is clear, the route goes
                    // up, across and down.
                    Between =
                    MapData<Map>.instance.nodeList.Where(node => node.transform.position.y ==
                    Axis1[i].transform.position.y && node.transform.position.x > Axis1[i].transform.position.x
                    && node.transform.position.x < Axis2[i].transform.position.x);

                    if (!Between.Any(node => node.state == NodeState.Captured))
                    {
                        if (displayPath)
                        {
                            // Horizontal is the end-side corner plus the row, drawn with -0.5.
                            // Vertical is both columns below the turning row, drawn with 0.5.
                            // Markers sit at y+0.5.
                            List<Node> Horizontal = new List<Node>();
                            List<Node> Vertical = new List<Node>();
                            Horizontal.Add(Axis2[i]);
                            Horizontal.AddRange(Between);

                            Vertical.AddRange(Axis1.Where
                                (
                                    nd => nd.transform.position.y < Axis1[i].transform.position.y
                                ));
                            Vertical.AddRange(Axis2.Where
                                (
                                    nd => nd.transform.position.y < Axis2[i].transform.position.y
                                ));

                            MapData<Map>.instance.HorizontalDraw(Horizontal, -0.5f);

                            MapData<Map>.instance.VerticalDraw(Vertical, 0.5f);

                            MapData<Map>.instance.ObjectiveDraw(begin.transform.position.
                                SetIndex(begin.transform.position.y + 0.5f, Vector.Y)
                                , Vector3.zero.SetIndex(90f, Vector.Z));
                            MapData<Map>.instance.ObjectiveDraw(end.transform.position.
                                SetIndex(end.transform.position.y + 0.5f, Vector.Y)
                                , Vector3.zero.SetIndex(90f, Vector.Z));
                        }


                        return true;

                    }

                }

                // Detour underneath: both columns below each object, nearest first.
                Axis1 = MapData<Map>.instance.nodeList.Where(node =>
               node.transform.position.x == begin.transform.position.x &&
               node.transform.position.y < begin.transform.position.y)
               .OrderByDescending(node => node.transform.position.y)
               .ToList();

                Axis2 = MapData<Map>.instance.nodeList.Where(node =>
               node.transform.position.x == end.transform.position.x &&
               node.transform.position.y < end.transform.position.y)
               .OrderByDescending(node => node.transform.position.y)
               .ToList();

                //10
                for (int i = 0; i < Axis1.Count; i++)
                {
                    // Here a Captured cell in either column returns false at once, where the scan
                    // above only broke out to reach this one. The outcome is the same because no
                    // shape follows.
                    if (Axis1[i].state == NodeState.Captured ||
                        Axis2[i].state == NodeState.Captured)
                    {
                        return false;
                    }
                    Between =
                    MapData<Map>.instance.nodeList.Where(node => node.transform.position.y ==
                    Axis1[i].transform.position.y && node.transform.position.x > Axis1[i].transform.position.x
                    && node.transform.position.x < Axis2[i].transform.position.x);

                    if (!Between.Any(node => node.state == NodeState.Captured))
                    {
                        if (displayPath)
                        {
                            // Horizontal is the end-side corner plus the row. Vertical takes both
                            // columns above the turning row, with both filters comparing against
                            // Axis1[i]'s y. All parts are drawn with -0.5 and the markers sit at
                            // y-0.5.
                            List<Node> Horizontal = new List<Node>();
                            List<Node> Vertical = new List<Node>();
                            Horizontal.Add(Axis2[i]);
                            Horizontal.AddRange(Between);

                            Vertical.AddRange(Axis1.Where
                                (
                                    nd => nd.transform.position.y > Axis1[i].transform.position.y
                                ));
                            Vertical.AddRange(Axis2.Where
                                (
                                    nd => nd.transform.position.y > Axis1[i].transform.position.y
                                ));

                            MapData<Map>.instance.HorizontalDraw(Horizontal, -0.5f);

                            MapData<Map>.instance.VerticalDraw(Vertical, -0.5f);

                            MapData<Map>.instance.ObjectiveDraw(begin.transform.position.
                                SetIndex(begin.transform.position.y - 0.5f, Vector.Y)
                                , Vector3.zero.SetIndex(90f, Vector.Z));
                            MapData<Map>.instance.ObjectiveDraw(end.transform.position.
                                SetIndex(end.transform.position.y - 0.5f, Vector.Y)
                                , Vector3.zero.SetIndex(90f, Vector.Z));
                        }


                        return true;

                    }

                }
                break;

        }
        // Reached when the matched case found no clear shape.
        return false;
    }
    /// <summary>
    /// Searches between two objects in the same column, with begin expected to be the lower one, as
    /// BFSearch arranges. Like RightSearch, it reads displayPath without setting it. It tries the
    /// straight segment first, then a bracket that leaves to the right and comes back, then one
    /// that leaves to the left, and accepts the first with no Captured cell. No detour above or
    /// below the pair is tried here.
    /// </summary>
    public bool TopSearch(Objective begin, Objective end)
    {

        ///  P12 P11 P10
        ///  북  북   북
        ///  P13 P16 P19
        ///  중  북   북
        ///  P14 P17 P20
        ///  남  북   북
        /// ------------------
        /// P15 P18 P21
        /// 북  중    |중|
        /// ------------
        /// P22 P25  |P28|
        /// 북  남   남
        /// P23 P26  |P29|
        /// 중  남   남
        /// P24 P27  P30
        /// 남  남   남

        // 8
        List<Node> LEFTcheck = new List<Node>();
        List<Node> RIGHTcheck = new List<Node>();
        // Cells of the shared column strictly between the objects; for begin (2,0) and end (2,3)
        // these are (2,1) and (2,2). Equal positions give an empty set, which counts as clear.
        IEnumerable<Node> LEFTtop =
            MapData<Map>.instance.nodeList.Where
                (
                    node => node.transform.position.x == begin.transform.position.x &&
                    node.transform.position.y > begin.transform.position.y &&
                    node.transform.position.y < end.transform.position.y
                );
        if (!LEFTtop.Any(node => node.state == NodeState.Captured))
        {
            if (displayPath)
            {
                // Straight segment drawn with offset 0; markers sit at begin y+0.5 and end y-0.5.
                MapData<Map>.instance.VerticalDraw(LEFTtop, 0f);
                MapData<Map>.instance.ObjectiveDraw(begin.transform.position.
                    SetIndex(begin.transform.position.y + 0.5f, Vector.Y)
                    , Vector3.zero.SetIndex(90f, Vector.Z));
                MapData<Map>.instance.ObjectiveDraw(end.transform.position.
                    SetIndex(end.transform.position.y - 0.5f, Vector.Y)
                    , Vector3.zero.SetIndex(90f, Vector.Z));
            }
            return true;
        }

        // 5
        // 시작 지점의 오른쪽부터 탐색
        IEnumerable<Node> LEFTstart =
            MapData<Map>.instance.nodeList.Where
                (
                 node => node.transform.position.y == begin.transform.position.y &&
                 node.transform.position.x > begin.transform.position.x
                ).OrderByDescending(node => node.transform.position.x)
                .Reverse<Node>();
        // 2번째 기준 LEFTend는 목적지의 오른쪽부터 탐색하다가 막히는 부분을
        // 찾기 위한 경로.
        IEnumerable<Node> LEFTend = MapData<Map>.instance.nodeList.Where
                (
                node => node.transform.position.y == end.transform.position.y &&
                node.transform.position.x > end.transform.position.x
                ).OrderByDescending(node => node.transform.position.x)
                .Reverse<Node>();

        // LEFTcheck holds begin's row right of begin and RIGHTcheck holds end's row right of end,
        // both in ascending x, so index i points at the same column on a full grid. Example: begin
        // (2,0) and end (2,3) pair (3,0) with (3,3).
        LEFTcheck.Clear();
        LEFTcheck.AddRange(LEFTstart);
        RIGHTcheck.Clear();
        RIGHTcheck.AddRange(LEFTend);
        // RESULT carries success out of the loop, which exits by break, so the right-side bracket
        // returns true before the left side is tried.
        bool RESULT = false;
        // 5-2
        for (int i = 0; i < LEFTcheck.Count; i++)
        {
            // A Captured cell in either row stops the scan, since every further column lies beyond
            // it. The loop indexes RIGHTcheck up to LEFTcheck.Count.
            if (LEFTcheck[i].state == NodeState.Captured ||
                RIGHTcheck[i].state == NodeState.Captured)
            {
                break;
            }
            // The column at the candidate x strictly between the two rows; if it is clear, the
            // route goes right from begin, up, and left back to end.
            IEnumerable<Node> LEFTside =
                MapData<Map>.instance.nodeList.Where
                (
                node => node.transform.position.y > LEFTcheck[i].transform.position.y &&
                node.transform.position.y < RIGHTcheck[i].transform.position.y &&
                node.transform.position.x == LEFTcheck[i].transform.position.x
                );
            if (!LEFTside.Any(node => node.state == NodeState.Captured))
            {
                if (displayPath)
                {
                    // Vertical is the upper corner plus the column, drawn with -0.5. Horizontal is
                    // begin's row and end's row between each object and the turning column, drawn
                    // with 0.5. Markers sit at x+0.5.
                    List<Node> Vertical = new List<Node>();
                    List<Node> Horizontal = new List<Node>();
                    Vertical.Add(RIGHTcheck[i]);
                    Vertical.AddRange(LEFTside);
                    Horizontal.AddRange(LEFTstart.Where
                            (
                                node => node.transform.position.x < LEFTcheck[i].transform.position.x
                            ));
                    Horizontal.AddRange(LEFTend.Where
                            (
                                node => node.transform.position.x < RIGHTcheck[i].transform.position.x
                            ));
                    MapData<Map>.instance.HorizontalDraw(Horizontal, 0.5f);
                    MapData<Map>.instance.VerticalDraw(Vertical, -0.5f);
                    MapData<Map>.instance.ObjectiveDraw(begin.transform.position.
                        SetIndex(begin.transform.position.x + 0.5f, Vector.X)
                        , Vector3.zero);
                    MapData<Map>.instance.ObjectiveDraw(end.transform.position.
                        SetIndex(end.transform.position.x + 0.5f, Vector.X)
                        , Vector3.zero);
                }
                RESULT = true;
                break;
            }
        }
        if (RESULT == true)
        {
            return true;
        }

        // Left-side bracket: both rows left of each object, nearest first by descending x, paired
        // by index as above.
        LEFTstart =
                    MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y == begin.transform.position.y &&
                    node.transform.position.x < begin.transform.position.x
                    ).OrderByDescending(node => node.transform.position.x);

        LEFTend = MapData<Map>.instance.nodeList.Where
                    (
                    node => node.transform.position.y == end.transform.position.y &&
                    node.transform.position.x < end.transform.position.x
                    ).OrderByDescending(node => node.transform.position.x);


        LEFTcheck.Clear();
        LEFTcheck.AddRange(LEFTstart);
        RIGHTcheck.Clear();
        RIGHTcheck.AddRange(LEFTend);



        for (int i = 0; i < LEFTcheck.Count; i++)
        {

            if (LEFTcheck[i].state == NodeState.Captured || RIGHTcheck[i].state == NodeState.Captured)
            {
                break;
            }

            // The column strictly between the rows at the candidate x; if it is clear, the route
            // goes left from begin, up, and right to end.
            IEnumerable<Node> LEFTside =
                     MapData<Map>.instance.nodeList.Where
                     (
                     node => node.transform.position.y > LEFTcheck[i].transform.position.y &&
                     node.transform.position.y < RIGHTcheck[i].transform.position.y &&
                     node.transform.position.x == LEFTcheck[i].transform.position.x
                     );
            if (!LEFTside.Any(node => node.state == NodeState.Captured))
            {
                if (displayPath)
                {
                    List<Node> Vertical = new List<Node>();
                    List<Node> Horizontal = new List<Node>();
                    Vertical.Add(RIGHTcheck[i]);
                    Vertical.AddRange(LEFTside);

                    // Horizontal now takes cells with x greater than the turning column, the runs
                    // between it and each object. Rows and column are both drawn with -0.5, and
                    // the markers sit at x-0.5.
                    Horizontal.AddRange(LEFTstart.Where
                            (
                                node => node.transform.position.x > LEFTcheck[i].transform.position.x
                            ));
                    Horizontal.AddRange(LEFTend.Where
                            (
                                node => node.transform.position.x > RIGHTcheck[i].transform.position.x
                            ));

                    MapData<Map>.instance.HorizontalDraw(Horizontal, -0.5f);
                    MapData<Map>.instance.VerticalDraw(Vertical, -0.5f);
                    MapData<Map>.instance.ObjectiveDraw(begin.transform.position.
                        SetIndex(begin.transform.position.x - 0.5f, Vector.X)
                        , Vector3.zero);
                    MapData<Map>.instance.ObjectiveDraw(end.transform.position.
                        SetIndex(end.transform.position.x - 0.5f, Vector.X)
                        , Vector3.zero);
                }
                return true;
            }

        }
        // Neither the straight segment nor either bracket was clear.
        return false;
    }
}
