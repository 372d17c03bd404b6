/*
 * Finds a mob's next grid step by breadth-first search from the goal tile (x2, z2) outward over a
 * 101 by 101 distance table, with terrainMaker.enterable deciding each step. findNext returns a
 * direction that shortens the path, along with the path length. findFlee returns a direction that
 * lengthens the distance to the player, along with that distance. Both return (-1, -1) when the
 * start is out of range or unreachable. Directions are 0 for +x, 1 for +z, 2 for -x and 3 for -z.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class pair
{
	public int e1, e2;
	
	public pair(int el1, int el2)
	{
		e1 = el1;
		e2 = el2;
	}
}
public class pathfinder : MonoBehaviour {
	static Queue<Vector2> q;
	static int[,] odl;
	static List<int> moves = new List<int>();
	
	public static pair findNext(int x1, int z1, int x2, int z2)
	{
		moves.Clear();
		
		// Tile (x, z) sits at cell (50+x-x2, 50+z-z2). For example, start (12, 7) with goal (10,
		// 10) is cell (52, 47).
		odl = new int[101, 101];
		for(int i=0; i<101; i++)
			for(int j=0; j<101; j++)
				odl[i, j]=1000000;
		odl[50, 50]=0;
		
		// Starts more than 25 tiles away on either axis are refused. The search itself spans cells
		// 5 to 95, which is 45 tiles each way.
		if(Mathf.Abs(x2-x1)>25 || Mathf.Abs(z2-z1)>25)
			return new pair(-1, -1);
		
		q = new Queue<Vector2>();
		q.Enqueue(new Vector2(50, 50));
		
		while(q.Count != 0)
		{
			Vector2 v = q.Dequeue();
			int a = (int)v.x;
			int b = (int)v.y;
			
			// The search stops when the start cell is dequeued; in breadth-first order its
			// distance is final by then.
			if(a == (50+x1-x2) && b == (50+z1-z2))
			{
				break;
			}
			
			if(a<95 && odl[a+1, b] > odl[a, b] + 1 && terrainMaker.enterable(a+x2-49, b+z2-50, 0))
			{
				odl[a+1, b] = odl[a, b]+1;
				q.Enqueue(new Vector2(a+1, b));
			}
			if(b>5 && odl[a, b-1] > odl[a, b] + 1 && terrainMaker.enterable(a+x2-50, b+z2-51, 1))
			{
				odl[a, b-1] = odl[a, b]+1;
				q.Enqueue(new Vector2(a, b-1));
			}
			if(a>5 && odl[a-1, b] > odl[a, b] + 1 && terrainMaker.enterable(a+x2-51, b+z2-50, 2))
			{
				odl[a-1, b] = odl[a, b]+1;
				q.Enqueue(new Vector2(a-1, b));
			}
			if(b<95 && odl[a, b+1] > odl[a, b] + 1 && terrainMaker.enterable(a+x2-50, b+z2-49, 3))
			{
				odl[a, b+1] = odl[a, b]+1;
				q.Enqueue(new Vector2(a, b+1));
			}
		}
		
		int distance = odl[50+x1-x2, 50+z1-z2];
		
		if(distance == 1000000)
			return new pair(-1, -1);
		
		// Gathers each neighbour of the start that is one step nearer the goal. A random pick
		// among them spreads mobs over equally short paths.
		if(odl[51-x2+x1, 50-z2+z1]==distance-1)
			moves.Add(0);
		if(odl[50-x2+x1, 49-z2+z1]==distance-1)
			moves.Add(3);
		if(odl[49-x2+x1, 50-z2+z1]==distance-1)
			moves.Add(2);
		if(odl[50-x2+x1, 51-z2+z1]==distance-1)
			moves.Add(1);
		
		if(moves.Count == 0)
			return new pair(-1, -1);
		
		return new pair(moves[Random.Range(0, moves.Count)], distance);
	}
	
	public static pair findFlee(int x1, int z1, int x2, int z2)
	{
		moves.Clear();
		
		odl = new int[101, 101];
		for(int i=0; i<101; i++)
			for(int j=0; j<101; j++)
				odl[i, j]=1000000;
		odl[50, 50]=0;
		
		if(Mathf.Abs(x2-x1)>45 || Mathf.Abs(z2-z1)>45)
			return new pair(-1, -1);
		
		q = new Queue<Vector2>();
		q.Enqueue(new Vector2(50, 50));
		
		while(q.Count != 0)
		{
			Vector2 v = q.Dequeue();
			int a = (int)v.x;
			int b = (int)v.y;
			
			if(odl[a, b]+2 == odl[50+x1-x2, 50+z1-z2])
			{
				break;
			}
			
			if(a<95 && odl[a+1, b] > odl[a, b] + 1 && terrainMaker.enterable(a+x2-49, b+z2-50, 0))
			{
				odl[a+1, b] = odl[a, b]+1;
				q.Enqueue(new Vector2(a+1, b));
			}
			if(b>5 && odl[a, b-1] > odl[a, b] + 1 && terrainMaker.enterable(a+x2-50, b+z2-51, 1))
			{
				odl[a, b-1] = odl[a, b]+1;
				q.Enqueue(new Vector2(a, b-1));
			}
			if(a>5 && odl[a-1, b] > odl[a, b] + 1 && terrainMaker.enterable(a+x2-51, b+z2-50, 2))
			{
				odl[a-1, b] = odl[a, b]+1;
				q.Enqueue(new Vector2(a-1, b));
			}
			if(b<95 && odl[a, b+1] > odl[a, b] + 1 && terrainMaker.enterable(a+x2-50, b+z2-49, 3))
			{
				odl[a, b+1] = odl[a, b]+1;
				q.Enqueue(new Vector2(a, b+1));
			}
		}
		
		int distance = odl[50+x1-x2, 50+z1-z2];
		
		if(distance == 1000000)
			return new pair(-1, -1);
		
		// Takes the neighbours that are one step farther from the player, which are the steps that
		// move away from it.
		if(odl[51-x2+x1, 50-z2+z1]==distance+1)
			moves.Add(0);
		if(odl[50-x2+x1, 49-z2+z1]==distance+1)
			moves.Add(3);
		if(odl[49-x2+x1, 50-z2+z1]==distance+1)
			moves.Add(2);
		if(odl[50-x2+x1, 51-z2+z1]==distance+1)
			moves.Add(1);

		if(moves.Count == 0)
			return new pair(-1, -1);
		
		return new pair(moves[Random.Range(0, moves.Count)], distance);
	}
}
