/*
 * Decides which brick falls into an empty cell and which cells it travels through. FindPath
 * searches from a cell toward row 0: it climbs straight up where possible, steps to a diagonal
 * neighbour when blocked, and backs down to retry diagonals lower in the column. Complete routes
 * to row 0 are cached per cell in pathGrid until ClearCache. FindDropBlock prefers a brick
 * straight above and falls back to the searched path. It records each move in BoardData.PathGrid
 * counters and hands the chosen brick its drop position. Row 0 is where new bricks are created, so
 * a lower y means higher up the column.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using MiveVel.Observer;

public class PathFinder
{
    /// <summary>
    /// Per-cell cache of the remaining route from that cell to row 0, filled by the public
    /// FindPath.
    /// </summary>
    Grid pathGrid = new Grid(BoardData.X, BoardData.Y);
    /// <summary>
    /// Bricks visited during one search, cleared at the start of each public FindPath so no cell is
    /// entered twice within a search.
    /// </summary>
    List<Brick> alreadySearch = new List<Brick>();

    public PathFinder ()
    {

    }

    public void ClearCache()
    {
        pathGrid = new Grid(BoardData.X, BoardData.Y);
    }

    public Brick FindDropBlock(Brick block)
    {
        DebugPathFinding("<<" + block + ">>");
        Brick target = null;

        List<Vector2> route = new List<Vector2>();

        // Computed before the straight-up check, so its visit list and cache updates happen even
        // when the path goes unused.
        List<Vector2> path = FindPath(block);

        target = GetUpsideBlock( block );

        if (target != null)
        {
            // Example: an empty cell at (2,5) with a brick found at (2,2) gives the route (2,5),
            // (2,4), (2,3), (2,2), all in one column.
            for(int i = block.Y; i >= target.Y; i--)
                route.Add(new Vector2(block.X, i));
        }
        else if(path != null)
        {
            for (int i = 0; i < path.Count; i++)
            {
                Vector2 position = path[i];
                Brick next = BoardData.GetBlock((int)position.x, (int) position.y);

                // PASS cells are skipped as candidates but stay in the path prefix copied into the
                // route below.
                if(next.Data.Type == BlockType.PASS)
                    continue;

                if (next.IsEmpty())
                {
                    Brick upsideTarget = GetUpsideBlock(next);

                    if (upsideTarget != null)
                    {
                        for (int j = (int)position.y - 1; j >= upsideTarget.Y; j--)
                            route.Add(new Vector2(position.x, j));

                        next = upsideTarget;
                    }
                }

                // On row 0 a droppable cell that is still empty is filled by a newly created
                // brick.
                if (position.y == 0 && next.CanDrop())
                {
                    if (next.IsEmpty())
                        next = BoardData.CreateNewBlock((int)position.x);
                }

                if (next != null && !next.IsEmpty())
                {
                    target = next;

                    // The path prefix up to this step goes in front of any straight-up entries
                    // added for this cell, so the route reads from the empty cell out to the
                    // source.
                    for (int j = 0; j < i + 1; j++)
                    {
                        route.Insert(j, path[j]);
                    }

                    break;
                }
            }
        }

        for (int j = 0; j < route.Count; j++)
        {
            DebugPathFinding(route[j]);

            if (j > 0)
            {
                Vector2 pos = route[j];
                Vector2 prepos = route[j - 1];

                int x = (int)pos.x;
                int y = (int)pos.y;

                Point point = (Point)BoardData.PathGrid.Get(x, y);

                if (point == null)
                {
                    point = new Point();
                    BoardData.PathGrid.Add(x, y, point);
                }

                // Each step after the first is tallied at its cell: a step in the same column
                // counts in Down, a move to larger x in Left and a move to smaller x in Right.
                if (pos.x == prepos.x)
                {
                    point.Down++;
                }
                else if (pos.x > prepos.x)
                {
                    point.Left++;
                }
                else
                {
                    point.Right++;
                }
            }
        }
        
        if (route.Count > 0)
        {
            target.SetDropPosition(route[route.Count - 1]);
        }

        return target;
    }

    /// <summary>
    /// Walks up the column past empty and Pass cells and returns the first droppable brick not yet
    /// claimed, marking it ToDrop so later calls skip it. A brick that cannot drop blocks the
    /// column and gives null, and reaching row 0 creates a new brick placed at y = 0.
    /// </summary>
    Brick GetUpsideBlock(Brick block)
    {
        int x = block.X;
        int y = block.Y;

        Brick upsideBlock = BoardData.GetBlock(x, y - 1);

        // At row 0 nothing lies above, so the source is a freshly created brick for this column.
        if (y <= 0)
        {
            Brick newBlock = BoardData.CreateNewBlock(block.X);
            newBlock.X = x;
            newBlock.Y = 0;
            
            return newBlock;
        }

        if (upsideBlock.IsEmpty() || upsideBlock.Pass)
            return GetUpsideBlock( upsideBlock );
        else if( !upsideBlock.CanDrop() )
        {
            return null;
        }
        else
        {
            if (!upsideBlock.ToDrop)
            {
                upsideBlock.ToDrop = true;
                return upsideBlock;
            }

            return GetUpsideBlock(upsideBlock);
        }
    }

    public List<Vector2> FindPath(Brick block, int up = 1)
    {
        alreadySearch.Clear();
        List<Vector2> route = new List<Vector2>();

        bool find = FindPath(block, route, up);

        if(find)
        {
            // Only routes ending on row 0 are cached. A route that stops on a filled diagonal
            // neighbour is returned but not stored.
            if(route[route.Count-1].y == 0)
            {
                for( int i = 0 ; i < route.Count ; i++ )
                {
                    Vector2 pos = route[i];

                    int x = (int)pos.x;
                    int y = (int)pos.y;

                    if( pathGrid.Get(x,y) == null )
                    {
                        // Example: for the route (3,4), (3,3), (2,2), (2,1), (2,0), cell (2,2)
                        // caches (2,2), (2,1), (2,0). Cells already cached keep their earlier
                        // suffix.
                        List<Vector2> remain = new List<Vector2>();
                        pathGrid.Add(x, y, remain);

                        for( int j = i ; j < route.Count ; j++ )
                            remain.Add(route[j]);
                    }
                }
            }

            return route;
        }

        return null;
    }

    bool FindPath(Brick block, List<Vector2> route, int up)
    {
        if (alreadySearch.Contains(block))
            return false;

        DebugPathFinding("UP " + block + " up : " + up);

        int x = block.X;
        int y = block.Y;

        List<Vector2> pathChache = (List<Vector2>)pathGrid.Get(block.X, block.Y);

        // A cached suffix begins with this cell itself and already reaches row 0, so it is
        // appended whole and the search ends.
        if (pathChache != null)
        {
            DebugPathFinding("CACHE " + block);

            foreach (Vector2 index in pathChache)
                route.Add(index);

            return true;
        }

        route.Add(new Vector2(x, y));
        alreadySearch.Add(block);

        Brick next = BoardData.GetBlock(x, y - 1);

        if (y == 0)
            return true;
        else 
        {
            // Climbs straight up while the cell above can drop and is unvisited, raising up by one
            // per step so backing down knows how far it may go.
            if (!next.CanDrop() || alreadySearch.Contains(next))
                return FindSideBlock(block, route, up);
            else
                return FindPath(next, route, up + 1);
        }
    }

    bool FindSideBlock(Brick block, List<Vector2> route, int up)
    {
        DebugPathFinding("SIDE " + block + " up : " + up);

        int x = block.X;
        int y = block.Y;

        Brick right = BoardData.GetBlock(x + 1, y - 1);
        Brick left = BoardData.GetBlock(x - 1, y - 1);

        // Only a non-Pass cell may step diagonally, and only into an unvisited, droppable,
        // non-Pass cell. Right is tried before left.
        if (!block.Pass && right != null && right.CanDrop() && !right.Pass && !alreadySearch.Contains(right))
        {
            // A filled diagonal cell ends the search there, so the route stops short of row 0.
            if (!right.IsEmpty())
            {
                DebugPathFinding("right >> " + right + ">>");
                route.Add(new Vector2(x + 1, y - 1));
                return true;
            }
            else
            {
                bool goRight = FindPath(right, route, up);

                if (goRight)
                    return true;

                // On failure only this diagonal cell's entry is removed from the route.
                route.Remove(new Vector2(right.X, right.Y));
            }
        }

        if (!block.Pass && left != null && left.CanDrop() && !left.Pass && !alreadySearch.Contains(left))
        {
            if (!left.IsEmpty())
            {
                DebugPathFinding("left >> " + left + ">>");

                route.Add(new Vector2(x - 1, y - 1));
                return true;
            }
            else
            {
                bool goLeft = FindPath(left, route, up);

                if (goLeft)
                    return true;

                route.Remove(new Vector2(left.X, left.Y));
            }
        }

        // Backs down one row: upside is the cell one row further from row 0, or failing that the
        // second-to-last route entry. Every entry at or above its row is dropped, upside is
        // re-added, and diagonals are retried from there with up reduced. Example: climbing from
        // (2,5) to (2,3) reaches up 3, and repeated failures back down to (2,4) with up 2, then to
        // (2,5) with up 1, where the search gives up.
        if (up > 1)
        {
            Vector2 upside = new Vector2(x, y + 1);

            if (!route.Contains(upside))
            {
                // With fewer than two entries there is no earlier cell to back down to.
                if (route.Count < 2)
                    return false;

                upside = route[route.Count - 2];
            }

            Brick last = BoardData.GetBlock((int)upside.x, (int)upside.y);

            DebugPathFinding("BACK " + last);
            List<Vector2> rm = new List<Vector2>();

            foreach (Vector2 r in route)
            {
                if (r.y <= upside.y)
                    rm.Add(r);
            }

            foreach (Vector2 r in rm)
            {
                route.Remove(r);
            }

            if (!route.Contains(upside))
                route.Add(upside);

            return FindSideBlock(last, route, up - 1);
        }
		
        return false;
    }

    void DebugPathFinding(object obj )
    {
    }
}
