/*
 * Keeps a 4 by 4 window of chunks around chunkX, chunkZ registered in terrainMaker.chunks and
 * builds those chunks gradually. Each push method shifts the window by one chunk along an axis. It
 * loads the new edge row or column and removes the one left behind. loadChunk adds a chunk under
 * key cx * 10000 + cz and queues that key, and FixedUpdate then drives the queued chunks' build
 * calls one at a time. obj and SeedRandomer are small helpers: a placed-object record and a
 * squaring random generator.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Text;
using System.Collections.Generic;

public class terrainLoader : MonoBehaviour
{
    public int seed;
    public int left;
    /// <summary>
    /// The window spans chunkX..chunkX+3 and chunkZ..chunkZ+3, so the start value of -2 covers -2
    /// to 1 on each axis.
    /// </summary>
    public int chunkX = -2, chunkZ = -2;
    static string worldDir;
    /// <summary>
    /// Keys of chunks waiting to be built; the queue is created on the first loadChunk.
    /// </summary>
    Queue<int> q;
    /// <summary>
    /// Moves the window one chunk toward +Z. When chunkZ goes from -2 to -1, row 2 is loaded and
    /// row -2 is removed.
    /// </summary>
    public void pushTerrainZD()
    {

        chunkZ++;
        for (int k = chunkX; k < chunkX + 4; k++)
        {

            loadChunk(k, chunkZ + 3);
            unloadChunk(k, chunkZ - 1);

        }


    }
    /// <summary>
    /// Moves the window toward -Z: the new chunkZ becomes the loaded row, and the row at chunkZ +
    /// 4, just past the far edge, is removed.
    /// </summary>
    public void pushTerrainZU()
    {

        chunkZ--;
        for (int k = chunkX; k < chunkX + 4; k++)
        {

            loadChunk(k, chunkZ);
            unloadChunk(k, chunkZ + 4);

        }


    }
    /// <summary>
    /// Same shifts as the Z pushes, applied along X.
    /// </summary>
    public void pushTerrainXD()
    {

        chunkX++;
        for (int k = chunkZ; k < chunkZ + 4; k++)
        {

            loadChunk(chunkX + 3, k);
            unloadChunk(chunkX - 1, k);

        }


    }
    public void pushTerrainXU()
    {

        chunkX--;
        for (int k = chunkZ; k < chunkZ + 4; k++)
        {

            loadChunk(chunkX, k);
            unloadChunk(chunkX + 4, k);

        }

    }
    public void FixedUpdate()
    {
        // The head key stays queued and gets one build call per physics step until its chunk has
        // been removed or reports built == -1. Only then is it dequeued, so chunks build strictly
        // in queue order.
        if (!globalVariables.paused && (q != null) && !(q.Count == 0))
        {
            int k = q.Peek();
            if (!terrainMaker.chunks.ContainsKey(k) || (terrainMaker.chunks[k].built == -1))
            {

                q.Dequeue();
                return;
            }
            terrainMaker.chunks[k].build();
        }
    }


	void Start () {
		// worldDir is static so the static saveChunk can use it; each seed gets its own folder.
		worldDir = Application.persistentDataPath + "/WorldSaves/" + seed;
		if (!Directory.Exists (worldDir)) {
			Directory.CreateDirectory(worldDir);
		}
		Debug.Log (worldDir);
	}
	/// <summary>
	/// Turns the 4 bytes of an int into chars one to one, for Latin-1 output (one byte a char).
	/// </summary>
	private static char[] itb(int n)
	{
		
		byte[] t = System.BitConverter.GetBytes(n);
		char[] c=new char[4];
		for(int i=0;i<4;i++)
			c[i]=(char) t[i];
		return c;
	}
    public static void saveChunk(chunk c)
    {

		// An existing file is never overwritten. A new file holds 8 bytes, cx then cz in
		// BitConverter byte order, with one Latin-1 char per byte.
		if (!File.Exists(worldDir + "/C" + c.cx+"_"+c.cz+".cq")) { 
			StreamWriter w = new StreamWriter(worldDir + "/C" + c.cx+"_"+c.cz+".cq", false, Encoding.Latin1);
			w.Write(itb(c.cx));
			w.Write(itb(c.cz));
			w.Flush ();
			w.Close ();
		}
    }

    public void loadChunk(int cx, int cz)
    {
		// SortedList.Add throws if the key exists, so a chunk must be unloaded before it is loaded
		// again. For example, (1, 2) gives key 10002. Both branches register and queue the chunk
		// the same way.
		if (File.Exists (worldDir + "/C" + cx + "_" + cz + ".cq")) {
			StreamReader r = new StreamReader (worldDir + "/C" + cx + "_" + cz + ".cq");
			r.Read ();
			r.Close ();
			terrainMaker.chunks.Add (cx * 10000 + cz, new chunk (cx, cz, seed));
			if (q == null) {
				q = new Queue<int> ();
			}
			q.Enqueue (cx * 10000 + cz);
		} else {

			terrainMaker.chunks.Add(cx * 10000 + cz, new chunk(cx, cz, seed));
			if (q == null)
			{
				q = new Queue<int>();
			}
			q.Enqueue(cx * 10000 + cz);

		}
    }
    public void unloadChunk(int cx, int cz)
    {
        // Removing an absent key does nothing. A key still queued for a removed chunk is skipped
        // by FixedUpdate.
        terrainMaker.chunks.Remove(cx * 10000 + cz);
    }
}
/// <summary>
/// Placement record holding prefab g, offset v, rotation q and level h; terrainMaker multiplies h
/// by its per-level height.
/// </summary>
public class obj : object
{
    public GameObject g;
    public Vector3 v;
    public Quaternion q;
    public int h;
    public obj(GameObject g1, Vector3 v1, Quaternion q1, int h1)
    {
        g = g1; v = v1; q = q1; h = h1;
    }
}
public class SeedRandomer
{
    long seed;
    public SeedRandomer(int seed1) { seed = seed1; }
    public int Next()
    {
        // Each call squares the state modulo 1000000007. The state stays below that modulus, so
        // the square fits in a long, and a negative start turns positive after the first call.
        seed = (seed * seed) % 1000000007;
        return (int)seed;
    }
    public float NextFloat()
    {
        seed = (seed * seed) % 1000000007;
        // The state is below 1000000007, so the result runs from 0 up to about 1.
        return seed / 1000000000.0f;
    }
}
