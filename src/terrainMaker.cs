/*
 * Holds the world's terrain state in static form and creates, moves, hides and destroys the
 * GameObjects of individual blocks. Start copies inspector fields into statics and creates the
 * chunk and block tables, so it must run before any static call. Callers pass global block
 * indices. Each helper splits them into a chunk, 128 blocks a side and stored under kx * 10000 +
 * kz, and a local index into that chunk's arrays. A block spans 8 world units, so a chunk spans
 * 1024. loadedBlocks maps global x * 1000 + z to the live block object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class terrainMaker : MonoBehaviour
{
    /// <summary>
    /// Static copies of the inspector fields ending in 1, set in Start so the static methods can
    /// use them.
    /// </summary>
    public static GameObject randomGrass, randomStatue, nullEntity, weed, fence, groundBlock;
    public static GameObject[] randomTree, objects;
    public GameObject randomGrass1, randomStatue1, nullEntity1, weed1, fence1, groundBlock1;
    public GameObject[] randomTree1, objects1;
    public Material[] ground1;
    public static Material[] ground;

	public static float maxOnEdge, midH = 10;
    public static float[] influence;
    public float maxOnEdge1, midH1;
    public float[] influence1;



    public List<int>[] biomes4climate;

    public int seed;
    /// <summary>
    /// World height of one object level h.
    /// </summary>
    const float perlevel = 12.0f;
    public const float waterLvl = -10.0f;

    public static Dictionary<int, GameObject> loadedBlocks;
    /// <summary>
    /// Keyed by kx * 10000 + kz; terrainLoader adds and removes the entries.
    /// </summary>
    public static SortedList<int, chunk> chunks;


    void Start()
    {
        groundBlock = groundBlock1;
        seed = mainTerrain.seed;
        characterWalking.tr.seed = seed;
        nullEntity = nullEntity1;
        maxOnEdge = maxOnEdge1;
        weed = weed1;
        fence = fence1;
        midH = midH1;
        influence = influence1;
        ground = ground1; randomGrass = randomGrass1;
        randomTree = randomTree1;
        objects = objects1;
        randomStatue = randomStatue1;
        chunks = new SortedList<int, chunk>();

        loadedBlocks = new Dictionary<int, GameObject>();

    }
    public static float getH(int x, int z)
    {
        // Floor division handles negative coordinates: x = -1 gives kx = -1 and local x = 127, and
        // x = 130 gives kx = 1 and local x = 2. A missing chunk makes the SortedList indexer
        // throw.
        int kx = Mathf.FloorToInt(x / 128.0f), kz = Mathf.FloorToInt(z / 128.0f);
        x -= kx * 128;
        z -= kz * 128;

        chunk d = chunks[kx * 10000 + kz];
        return d.t[x, z];

    }
    public static int biom(int x, int z)
    {
        int kx = Mathf.FloorToInt(x / 128.0f), kz = Mathf.FloorToInt(z / 128.0f);
        x -= kx * 128;
        z -= kz * 128;
        chunk d = chunks[kx * 10000 + kz];
        return d.biome[x, z];
    }
    public static Texture2D getMap(int x, int z)
    {
        int kx = Mathf.FloorToInt(x / 128.0f), kz = Mathf.FloorToInt(z / 128.0f);
        x -= kx * 128;
        z -= kz * 128;
        chunk d = chunks[kx * 10000 + kz];
        return d.map;
    }
    public static int color(int x, int z)
    {
        int kx = Mathf.FloorToInt(x / 128.0f), kz = Mathf.FloorToInt(z / 128.0f);
        x -= kx * 128;
        z -= kz * 128;
        chunk d = chunks[kx * 10000 + kz];
        return d.color[x, z];
    }
    public static bool enterable(int x, int z, int side)
    {
        int kx = Mathf.FloorToInt(x / 128.0f), kz = Mathf.FloorToInt(z / 128.0f);
        x -= kx * 128;
        z -= kz * 128;
        chunk d = chunks[kx * 10000 + kz];
        // side picks the per-side flag. A block is enterable only with flag 0, no entity
        // (nullEntity counts as empty) and a biome other than 6, the biome whose blocks get moving
        // waves.
        return d.enterable[x, z, side] == 0 && (d.entity[x, z] == nullEntity || d.entity[x, z] == null)
				&& (d.biome[x,z] != 6);
    }
    public static GameObject entity(int x, int z)
    {

        int kx = Mathf.FloorToInt(x / 128.0f), kz = Mathf.FloorToInt(z / 128.0f);
        x -= kx * 128;
        z -= kz * 128;
        chunk d = chunks[kx * 10000 + kz];
        // nullEntity marks an empty cell; callers see it as null, and setEntity turns null back
        // into it.
        if (d.entity[x, z] == nullEntity) { return null; }
        return d.entity[x, z];
    }

    /// <summary>
    /// Repurposes the live block at global (xp, zp) for global (xn, zn) instead of destroying it
    /// and instantiating a new one. newMaxH sets visibility with the same rule as reloadBlock.
    /// </summary>
    public static void reuseBlock(int xp, int zp, int xn, int zn, int newMaxH)
    {

        GameObject gg = terrainMaker.entity(xp, zp);
        // A non-player entity that isn't flagged important is destroyed and removed from the mob
        // count; any such entity must carry mobLogic.
        if (gg != nullEntity && gg != null && gg.tag != "Player" && !gg.GetComponent<mobLogic>().isImportant)
        {
            enemySpawner.mobNumber--;
            Destroy(gg);
            setEntity(xp, zp, nullEntity);
        }
        // This lookup and the biome lookup use global coordinates, before xp and xn are made
        // chunk-local below.
        GameObject go = loadedBlocks[xp * 1000 + zp];
        blockInfo inf = go.GetComponent<blockInfo>();
        inf.x = xn;
        inf.z = zn;
        int biome = biom(xn, zn);
        int xp1 = Mathf.FloorToInt(xp / 128.0f), zp1 = Mathf.FloorToInt(zp / 128.0f);
        xp -= xp1 * 128;
        zp -= zp1 * 128;
        chunk cp = chunks[xp1 * 10000 + zp1];

        int xn1 = Mathf.FloorToInt(xn / 128.0f), zn1 = Mathf.FloorToInt(zn / 128.0f);
        xn -= xn1 * 128;
        zn -= zn1 * 128;
        chunk c = chunks[xn1 * 10000 + zn1];

        go.GetComponent<Renderer>().material = ground[biome];
        // Destroy is deferred to the end of the frame, so childCount stays stable through this
        // index loop.
        for (int i = 0; i < go.transform.childCount; i++)
        {

            Destroy(go.transform.GetChild(i).gameObject);

        }
        // Height is truncated to a whole unit, and the old block's rotation is kept.
        go.transform.position = new Vector3(xn * 8 + xn1 * 1024, (int)c.t[xn, zn], zn * 8 + zn1 * 1024);
		go.GetComponent<waves> ().ShallMove = (biome == 6); // Czy na tym bloku s¹ fale
        go.name = "block_" + xn1.ToString() + "_" + zn1.ToString() + "_" + xn.ToString() + "_" + zn.ToString();
        cp.loaded[xp, zp] = false;
        c.loaded[xn, zn] = true;
        if (c.objs[xn, zn] != null ? (c.objs[xn, zn].Count > 0) : false)
        {
            foreach (obj o in c.objs[xn, zn])
            {

                // Objects with a negative level sit at the chunk origin at their level height;
                // others sit at their stored offset. Both are shifted by the chunk origin.
                GameObject go1 = Instantiate(o.g, (o.h < 0) ? new Vector3(xn1 * 1024, o.h * perlevel, zn1 * 1024) : o.v + new Vector3(xn1 * 1024, o.h * perlevel, zn1 * 1024), o.q);
                go1.transform.parent = go.transform;
                objectInfo oI = go1.GetComponent<objectInfo>();
                oI.h = o.h;
                oI.c = c;
                oI.x = xn;
                oI.y = zn;
                if (newMaxH < 0)
                {
                    go1.SetActive(oI.h == newMaxH);
                }
                else
                {
                    go1.SetActive(oI.h <= newMaxH && !(oI.h < 0));
                }
            }
        }

        // Cleared before the new key is set, so nothing is lost when both keys are equal.
        loadedBlocks[(xp + xp1 * 128) * 1000 + zp + zp1 * 128] = null;
        loadedBlocks[(xn + xn1 * 128) * 1000 + zn + zn1 * 128] = go;
        go.GetComponent<Renderer>().enabled = newMaxH >= 0;
    }
    /// <summary>
    /// Creates the block object for global (x, z). The mob roll and biome lookup use global
    /// coordinates before they are made local. The block then gets a random yaw, its biome material
    /// and its chunk's objects.
    /// </summary>
    public static void loadBlock(int x, int z, int maxH)
    {
        int eh = biom(x, z);
        enemySpawner.RandomizeMob(x, z);
        int xx = Mathf.FloorToInt(x / 128.0f), zz = Mathf.FloorToInt(z / 128.0f);
        x -= xx * 128;
        z -= zz * 128;
        chunk c = chunks[xx * 10000 + zz];

        // The int cast times 90 makes the yaw a multiple of 90 degrees.
        GameObject go = Instantiate(groundBlock, new Vector3(x * 8 + xx * 1024, (int)c.t[x, z], z * 8 + zz * 1024), Quaternion.Euler(0, (int)c.Randomrange(x, z, 0, 4, 2534) * 90, 0));
        go.name = "block_" + xx.ToString() + "_" + zz.ToString() + "_" + x.ToString() + "_" + z.ToString();
        go.GetComponent<blockInfo>().x = x + xx * 128;
        go.GetComponent<blockInfo>().z = z + zz * 128;
		go.GetComponent<waves> ().ShallMove = (eh == 6); // Czy na tym bloku s¹ fale
        go.GetComponent<Renderer>().material = ground[eh];
        if (c.objs[x, z] != null ? (c.objs[x, z].Count > 0) : false)
        {
			foreach (obj o in c.objs[x, z])
            {

                GameObject go1 = Instantiate(o.g, (o.h < 0) ? new Vector3(xx * 1024, o.h * perlevel, zz * 1024) : o.v + new Vector3(xx * 1024, o.h * perlevel, zz * 1024), o.q);
                go1.transform.parent = go.transform;
                objectInfo oI = go1.GetComponent<objectInfo>();
                oI.h = o.h;
                oI.c = c;
                oI.x = x;
                oI.y = z;
                if (maxH < 0)
                {
                    go1.SetActive(oI.h == maxH);
                }
                else
                {
                    go1.SetActive(oI.h <= maxH && !(oI.h < 0));
                }
            }
        }
        c.loaded[x, z] = true;
        loadedBlocks[(x + xx * 128) * 1000 + z + zz * 128] = go;
        // A negative maxH hides the ground itself.
        go.GetComponent<Renderer>().enabled = maxH >= 0;

    }
    /// <summary>
    /// The block is found by the name that loadBlock and reuseBlock give it, so that format must
    /// match in all three methods.
    /// </summary>
    public static void unloadBlock(int x, int z)
    {
        GameObject gg = terrainMaker.entity(x, z);
        if (gg != nullEntity && gg != null && gg.tag != "Player" && !gg.GetComponent<mobLogic>().isImportant)
        {
            enemySpawner.mobNumber--;
            Destroy(gg);
            setEntity(x, z, nullEntity);
        }
        int xx = Mathf.FloorToInt(x / 128.0f), zz = Mathf.FloorToInt(z / 128.0f);
        x -= xx * 128;
        z -= zz * 128;
        chunk c = chunks[xx * 10000 + zz];
        Destroy(GameObject.Find("block_" + xx.ToString() + "_" + zz.ToString() + "_" + x.ToString() + "_" + z.ToString()));
        c.loaded[x, z] = false;
        loadedBlocks[(x + xx * 128) * 1000 + z + zz * 128] = null;

    }
    /// <summary>
    /// A negative maxH shows only children whose level equals it and hides the ground; otherwise
    /// children with 0 &lt;= h &lt;= maxH show. With maxH = 2, levels 0, 1 and 2 show and -1 is
    /// hidden; with maxH = -1, only level -1 shows.
    /// </summary>
    public static void reloadBlock(int x, int z, int maxH)
    {
        GameObject go = loadedBlocks[x * 1000 + z];
        go.GetComponent<Renderer>().enabled = maxH >= 0;
        foreach (Transform t in go.transform)
        {
            if (maxH < 0)
            {
                t.gameObject.SetActive(t.GetComponent<objectInfo>().h == maxH);
            }
            else
            {
                t.gameObject.SetActive(t.GetComponent<objectInfo>().h <= maxH && !(t.GetComponent<objectInfo>().h < 0));
            }
        }
    }
    /// <summary>
    /// Stores null as nullEntity so a cleared cell matches the marker that entity() checks.
    /// </summary>
    public static void setEntity(int x, int z, GameObject ent)
    {
        int xx = Mathf.FloorToInt(x / 128.0f), zz = Mathf.FloorToInt(z / 128.0f);
        x -= xx * 128;
        z -= zz * 128;
        chunk c = chunks[xx * 10000 + zz];
        if (ent == null)
        {
            c.entity[x, z] = nullEntity;
        }
        else
        {
            c.entity[x, z] = ent;
        }
    }
    /// <summary>
    /// Reads the chunk's areaId array at the local cell, using the same split as the other lookups.
    /// </summary>
    public static int areaId(int x, int z)
    {
        int kx = Mathf.FloorToInt(x / 128.0f), kz = Mathf.FloorToInt(z / 128.0f);
        x -= kx * 128;
        z -= kz * 128;
        chunk d = chunks[kx * 10000 + kz];
        return d.areaId[x, z];
    }




}
