/*
 * Generates one square piece of terrain as a (size + 1) by (size + 1) grid of cells, filled in
 * stages by repeated calls to build(), which advances the built counter one stage per call. Biomes
 * come first, from a weighted nearest-point choice over points that this chunk and its eight
 * neighbours all compute the same way. Heights come next, from recursive midpoint subdivision,
 * then roads from mainTerrain.road, then water and beaches from a shore radius given by
 * mainTerrain.odl. Last come objects, fields and possibly a town whose blocks are laid out by
 * handle() and placeStructure(). Random choices come from Randomrange, a hash of world position,
 * seed and a salt, or from SeedRandomer instances seeded from those values. The finished chunk
 * draws its minimap texture and is passed to terrainLoader.saveChunk.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
public class chunk
{
    /// <summary>
    /// Town rectangle sides start at mdp. handle keeps splitting a block until both sides are under
    /// mdp, and it never cuts across a side that is already under mdp.
    /// </summary>
    const int mdp = 40;//minimal design point
    /// <summary>
    /// Created in the town stage of build() just before handle() runs; handle draws its cut choices
    /// from it in recursion order, so that order fixes the layout.
    /// </summary>
    SeedRandomer seedR;
    /// <summary>
    /// md is the minimum distance of a handle cut from the block start, and also the Randomrange
    /// salt for every height draw.
    /// </summary>
    const int md = 7;
    /// <summary>
    /// Set by the coast stage when any cell lies past the shore radius; a chunk with this set never
    /// gets a town.
    /// </summary>
    bool hasWater;
    public Texture2D map;
    int seed;
    public int cx, cz;
    /// <summary>
    /// Number of subdivision levels for makeQuad; with size 128 the squares go from 128 cells per
    /// side down to 1.
    /// </summary>
    static int step = 8;
    /// <summary>
    /// Cells per side. Each grid below has size + 1 entries per axis, so index size lies at the
    /// same world position as index 0 of the next chunk.
    /// </summary>
    static int size = 128;
    /// <summary>
    /// Four blocking counters per cell, one per side, raised as chars by block() and tree placement
    /// and zeroed by clear().
    /// </summary>
    public char[,,] enterable;
    public float[,] t;
    /// <summary>
    /// Objects to spawn per cell; lists are created lazily by addObj and clear.
    /// </summary>
    public List<obj>[,] objs;
    public bool[,] loaded;
    public GameObject[,] entity;
    /// <summary>
    /// Cells of one building share an id computed as x * 300 + z from one reference cell.
    /// </summary>
    public int[,] areaId;
    public int[,] biome;
    /// <summary>
    /// Colour code per cell, used as an index into mainTerrain.colors2 by redrawMap; it starts as
    /// the biome and is overwritten for roads, fields, trees and similar features.
    /// </summary>
    public int[,] color;
    /// <summary>
    /// Stage counter for build(): 0 biome points, 1-64 biome assignment, 65 heights, 66-69 roads,
    /// 70-101 coast, 102 objects, and 103 finishes in the same call and sets it to -1.
    /// </summary>
    public int built;
    /// <summary>
    /// Biome centres from this chunk and its eight neighbours, filled in stage 0 and cleared once
    /// biomes are assigned.
    /// </summary>
    List<BiomePoint> bps;
    /// <summary>
    /// Places go at the cell's world position, 8 units per cell horizontally and the truncated
    /// height plus 64 vertically, keeping the prefab's own rotation; negative coordinates are
    /// logged and skipped.
    /// </summary>
    void addObj(GameObject go, int x, int z, int h)
    {
        if(x<0|| z < 0)
        {
            Debug.Log("feck off");return;
        }
        if (objs[x, z] == null) objs[x, z] = new List<obj>();
        objs[x, z].Add(new obj(go,new Vector3(x*8, (int)t[x, z]+64,z*8),go.transform.rotation,h));
    }
    /// <summary>
    /// typ -1 picks a rotation from the truncated Randomrange(0, 3) draw, a multiple of 90 degrees
    /// that depends only on the cell; any other typ turns the object by -90 * typ degrees, and
    /// placeStructure passes the same value to block().
    /// </summary>
    void addObj(GameObject go, int x, int z,int typ,  int h)
    {
        if (objs[x, z] == null) objs[x, z] = new List<obj>();
        if(typ==-1) objs[x, z].Add(new obj(go, new Vector3(x * 8, (int)t[x, z] + 64, z * 8), Quaternion.Euler(0, (int)Randomrange(x, z, 0, 3, 713)*90, 0), h));
        else objs[x, z].Add(new obj(go, new Vector3(x * 8, (int)t[x, z] + 64, z * 8), Quaternion.Euler(0, typ * -90, 0), h));
    }
    /// <summary>
    /// Zeroes the cell's four counters and drops its objects; the mirror counters held by
    /// neighbours for the shared edges are left as they are.
    /// </summary>
    void clear(int x, int z)
    {
        if (objs[x, z] == null) objs[x, z] = new List<obj>();
        for (int i = 0; i < 4; i++) enterable[x, z, i] = '\0';
        objs[x, z].Clear();
    }
    /// <summary>
    /// Blocks the edge on side kier from both cells: the cell's own counter is index (kier + 1)
    /// &amp; 3 and the neighbour's is the opposite index. kier 0 pairs with z - 1, 1 with x + 1, 2
    /// with z + 1 and 3 with x - 1, so that neighbour must lie inside the grid. Example: kier 1 at
    /// (5, 7) raises enterable[5,7,2] and enterable[6,7,0].
    /// </summary>
    void block(int x, int z, int kier)
    {
        if (kier==0) { enterable[x, z, 1]++; enterable[x, z - 1, 3]++; }
        if (kier == 1) { enterable[x+1, z, 0]++; enterable[x, z, 2]++; }
        if (kier == 2) { enterable[x, z, 3]++; enterable[x, z+1, 1]++; }
        if (kier == 3) { enterable[x, z, 0]++; enterable[x-1, z, 2]++; }
    }
    /// <summary>
    /// True only when every cell of the inclusive rectangle has biome bm; an empty range such as x1
    /// &gt; x2 also gives true.
    /// </summary>
    public bool checkBiome(int x1, int x2, int y1, int y2, int bm)
    {
        for (int i = x1; i <= x2; i++)
            for (int j = y1; j <= y2; j++)
                if (biome[i, j] != bm) return false;
        return true;
    }
    /// <summary>
    /// Builds a 3 by 2 footprint over columns x-2..x and rows z-1..z. Each cell is set to the
    /// average height of the six cells, cleared, and given area id x * 300 + z and colour 29.
    /// objects[1] goes on every cell and objects[0] on every outer edge, and the four outer sides
    /// are blocked, which needs x &gt;= 3 and z &gt;= 2 and x, z + 1 within size.
    /// </summary>
    public void makeHouse(int x, int z)
    {
        float h = 0;//calculate avarage
        for (int i = x - 2; i <= x; i++) h += t[i, z]+t[i,z-1];
        h /= 6f;
        for (int i = x - 2; i <= x; i++)
        {
            clear(i, z);
            t[i, z] = h;
            areaId[i, z] = x * 300 + z;
            color[i, z] = 29;
            clear(i, z-1);
            t[i, z-1] = h;
            areaId[i, z-1] = x * 300 + z;
            color[i, z-1] = 29;
            addObj(terrainMaker.objects[0], i, z, 2, 0);
            block(i, z, 2);
            addObj(terrainMaker.objects[1], i, z, 2, 1);
            addObj(terrainMaker.objects[0], i, z-1, 0, 0);
            block(i, z-1, 0);
            addObj(terrainMaker.objects[1], i, z-1, 0, 1);
        }
        for (int i = z-1; i <= z; i++)
        {
            addObj(terrainMaker.objects[0], x, i, 1, 0);
            block(x, i, 1);
            addObj(terrainMaker.objects[0], x-2, i, 3, 0);
            block(x-2, i, 3);
        }
    }
    public void place(GameObject g,int obr, int x, int z, int h, int blockType, int sObr, int sX, int sZ)
    {
        obr = (obr + sObr) & 3;
    }
    /// <summary>
    /// Blends heights toward h inside the inclusive rectangle with a soft border obr cells wide. c
    /// is the distance to the nearest edge, counting the edge cell as 1, capped at obr + 1, and a
    /// border cell moves c / obr of the way to h. With obr 3 an edge cell becomes h/3 + 2t/3, the
    /// next 2h/3 + t/3, and from the third inward the cell is h. With obr 0 every cell takes h
    /// directly.
    /// </summary>
    void flatten(int x1, int z1, int x2, int z2, int h, int obr)
    {
        for (int i = x1; i <= x2; i++)
            for (int j = z1; j <= z2; j++)
            {
                int c = obr + 1;
                if (c > i - x1 + 1) c = i - x1 + 1;
                if (c > j - z1 + 1) c = j - z1 + 1;
                if (c > x2 - i + 1) c = x2 - i + 1;
                if (c > z2 - j + 1) c = z2 - j + 1;
                if (c != obr + 1)
                {
                    t[i, j] = ((float)c / obr * h + (1 - (float)c / obr) * t[i, j]);
                }
                else t[i, j] = h;
            }
    }
    /// <summary>
    /// Reads the next integer written as decimal digits. Characters before the first digit are
    /// skipped and each '-' among them flips the sign, so "-12" gives -12 and "--12" gives 12.
    /// Returns 0 if the stream ends before a digit.
    /// </summary>
    int nextInt(StreamReader sr)
    {
        // r starts at 0, outside the digit range, so the skipping loop always runs first.
        int val=0,r=0,sgn=1;
        //jumping spaces
        while (r < 48 || r >= 58)
        {
            if (r == 45) sgn *= -1;
            r = sr.Read();
            if (r < 0) return 0;
        }
        //reading number
        while (r >= 48 && r < 58) { val = val * 10 + r - 48; r = sr.Read(); }
        return val*sgn;
    }
    /// <summary>
    /// Applies a .struct file from the project's Resources folder at (x, z), turned by rot quarter
    /// turns. The file is a stream of integers: an instruction code followed by its arguments.
    /// Offsets (b, c) become (c, -b), (-b, -c) or (-c, b) for rot 1-3, and a facing d becomes (4 -
    /// rot + d) &amp; 3. Example: rot 1, offset (2, 5), facing 1 lands at (x + 5, z - 2) facing 0.
    /// Returns false with no changes when the file is absent.
    /// </summary>
    public bool placeStructure(string name, int x, int z,int rot)
    {
        if(File.Exists(Application.dataPath + "/Resources/" + name + ".struct"))
        {
            FileStream f = File.OpenRead(Application.dataPath + "/Resources/" + name + ".struct");
            StreamReader sr = new StreamReader(Application.dataPath + "/Resources/" + name + ".struct");
            while(!sr.EndOfStream)
            {
                int a, b, c, d, e, move = 0, move2 = 0;
                float h;
                // A code outside 1-7 takes no arguments, so the next number is read as a code; at
                // the end of the stream nextInt returns 0 and the loop stops.
                int nextIns = nextInt(sr);
                switch (nextIns)
                {
                    case 1://object
                        // Code 1 places mapObjects[a] at offset (b, c), facing d, with e as its
                        // height argument.
                        a = nextInt(sr); b = nextInt(sr); c = nextInt(sr); d = nextInt(sr); e = nextInt(sr);
                        d = (4 - rot + d) & 3;
                        //calculateing rotation
                        if (rot == 0) { move = b; move2 = c; }
                        if (rot == 1) { move = c; move2 = -b; }
                        if (rot == 2) { move = -b; move2 = -c; }
                        if (rot == 3) { move = -c; move2 = b; }
                        addObj(globalVariables.mapObjects[a], x + move, z + move2, d, e);
                        break;
                    case 2://block
                        a = nextInt(sr); b = nextInt(sr); c = nextInt(sr); d = nextInt(sr); e = nextInt(sr);
                        d = (4 - rot + d) & 3;
                        //calculateing rotation
                        if (rot == 0) { move = b; move2 = c; }
                        if (rot == 1) { move = c; move2 = -b; }
                        if (rot == 2) { move = -b; move2 = -c; }
                        if (rot == 3) { move = -c; move2 = b; }
                        addObj(globalVariables.mapObjects[a], x + move, z + move2, d, e);
                        //calculates block;
                        for (int i = 0; i < 4; i++) block(x + move, z + move2, i);
                        break;
                    case 3://enterable
                        a = nextInt(sr); b = nextInt(sr); c = nextInt(sr); d = nextInt(sr); e = nextInt(sr);
                        d = (4 - rot + d) & 3;
                        //calculateing rotation
                        if (rot == 0) { move = b; move2 = c; }
                        if (rot == 1) { move = c; move2 = -b; }
                        if (rot == 2) { move = -b; move2 = -c; }
                        if (rot == 3) { move = -c; move2 = b; }
                        addObj(globalVariables.mapObjects[a], x + move, z + move2, d, e);
                        // Code 3 blocks only the turned facing side and leaves the other three
                        // open.
                        block(x + move, z + move2, d);
                        break;
                    case 4://Block
                        // Code 4 takes just an offset and a facing, and blocks that edge without
                        // adding an object.
                        a = nextInt(sr); b = nextInt(sr); d = nextInt(sr);
                        d = (4 - rot + d) & 3;
                        //calculateing rotation
                        if (rot == 0) { move = a; move2 = b; }
                        if (rot == 1) { move = b; move2 = -a; }
                        if (rot == 2) { move = -a; move2 = -b; }
                        if (rot == 3) { move = -b; move2 = a; }
                        block(x + move, z + move2, d);
                        break;
                    case 5://heightSetRect
                        // Code 5 sets the offset rectangle a..b by c..d to the mean of its own
                        // heights; both passes rotate the same way, so they touch the same cells.
                        a = nextInt(sr); b = nextInt(sr); c = nextInt(sr); d = nextInt(sr);
                        h = 0f;
                        for (int i = a; i <= b; i++)
                            for (int j = c; j <= d; j++)
                            {
                                //calculateing rotation
                                if (rot == 0) { move = i; move2 = j; }
                                if (rot == 1) { move = j; move2 = -i; }
                                if (rot == 2) { move = -i; move2 = -j; }
                                if (rot == 3) { move = -j; move2 = i; }
                                h += t[x + move, z + move2];
                            }
                        // Divides by the cell count; for example a..b = 0..2 and c..d = -1..0 give
                        // 6 cells.
                        h /= (b - a + 1)*(d - c + 1);
                        for (int i = a; i <= b; i++)
                            for (int j = c; j <= d; j++)
                            {
                                //calculateing rotation
                                if (rot == 0) { move = i; move2 = j; }
                                if (rot == 1) { move = j; move2 = -i; }
                                if (rot == 2) { move = -i; move2 = -j; }
                                if (rot == 3) { move = -j; move2 = i; }
                                t[x + move, z + move2] = h;
                            }
                        break;
                    case 6://areaIdSetRect
                        // Code 6 takes the id from the rotated (a, b) offset, with the same x *
                        // 300 + z formula as makeHouse, and writes it over the rectangle a..b by
                        // c..d.
                        a = nextInt(sr); b = nextInt(sr); c = nextInt(sr); d = nextInt(sr);
                        //calculateing rotation
                        if (rot == 0) { move = a; move2 = b; }
                        if (rot == 1) { move = b; move2 = -a; }
                        if (rot == 2) { move = -a; move2 = -b; }
                        if (rot == 3) { move = -b; move2 = a; }
                        // nextIns is reused to hold the id; the switch has already chosen this
                        // case, so the reuse does not change which branch runs.
                        nextIns = (x + move) * 300 + z + move2;
                        for (int i = a; i <= b; i++)
                            for (int j = c; j <= d; j++)
                            {
                                //calculateing rotation
                                if (rot == 0) { move = i; move2 = j; }
                                if (rot == 1) { move = j; move2 = -i; }
                                if (rot == 2) { move = -i; move2 = -j; }
                                if (rot == 3) { move = -j; move2 = i; }
                                areaId[x + move, z + move2] = nextIns;
                            }
                        break;
                    case 7://biomeSetRect
                        // Code 7 writes e into both biome and color over the rotated rectangle.
                        a = nextInt(sr); b = nextInt(sr); c = nextInt(sr); d = nextInt(sr); e = nextInt(sr);
                        for (int i = a; i <= b; i++)
                            for (int j = c; j <= d; j++)
                            {
                                //calculateing rotation
                                if (rot == 0) { move = i; move2 = j; }
                                if (rot == 1) { move = j; move2 = -i; }
                                if (rot == 2) { move = -i; move2 = -j; }
                                if (rot == 3) { move = -j; move2 = i; }
                                biome[x + move, z + move2] = e;
                                color[x + move, z + move2] = e;
                            }
                        break;
                }
            }
            sr.Close();
            f.Close();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Each call runs one stage and returns, except that stage 102 falls through into 103, so going
    /// from built 0 to done takes 103 calls.
    /// </summary>
    public void build(){
        if(built== 0)
        {
            bps = new List<BiomePoint>();
            // One biome point per chunk in the 3 by 3 block around this one. Its seed depends only
            // on that chunk's coordinates (cx + i, cz + j) and on seed, so neighbouring chunks
            // compute the same points and biome borders line up across chunk edges.
            for (int i = -1; i <= 1; i++)
                for (int j = -1; j <= 1; j++)
                {
                    long ss = Mathf.Abs((seed * (cx + 1273 + i + 7 * (cz + 4199 + j))) % 1000000007);
                    SeedRandomer sr = new SeedRandomer((int)ss);
                    for (int loop = 0; loop <1; loop++)
                    {
                        // The position is a random cell (low 7 bits, 0-127) inside that chunk.
                        // Influence starts as Next() % 100 + 200 and is scaled by the biome's
                        // terrainMaker.influence.
                        bps.Add(new BiomePoint(new Vector2((sr.Next() & 127) + (cx + i) * size, (sr.Next() & 127) + (cz + j) * size), sr.Next() % 6, sr.Next() % 100+200));
                        bps[bps.Count - 1].influence*= terrainMaker.influence[bps[bps.Count - 1].biome];
                    }
                }
            built++;return;
        }
        if(built>0 && built <= 64)
        {
            // Two columns per call: built 1 covers columns 0-1 and built 64 covers 126-127.
            for (int i = (built - 1) << 1; i < (built << 1); i++)
            {
                for (int j = 0; j <= size; j++)
                {
                    int ob = 0;float odl = 1e11f;
                    foreach (BiomePoint bp in bps)
                    {
                        // The point with the smallest squared distance times influence wins, so a
                        // larger influence shrinks that biome's region. Example: 10 cells from a
                        // point with influence 200 scores 20000, which beats 8 cells from a point
                        // with influence 400 (25600).
                        if ((new Vector2((cx << 7) + i, (cz << 7) + j) - bp.pos).sqrMagnitude * bp.influence < odl)
                        {
                            odl = (new Vector2((cx << 7) + i, (cz << 7) + j) - bp.pos).sqrMagnitude * bp.influence;
                            ob = bp.biome;
                        }
                    }
                    biome[i, j] = ob; color[i, j] = ob;
                }
            }
            built++;
            return;
        }
        
        if (built ==65)//satrt
        {
            // The biome points are no longer needed. Corner heights are drawn at world positions,
            // so a corner shared with a neighbour gets the same height in both chunks, and
            // makeQuad fills the rest.
            bps.Clear();
            randomH(0, 0); randomH(size,0);
            randomH(0, size); randomH(size, size);
            if(step>0)makeQuad(0, size, 0, size,step-1);
            built++;
            return;
        }
        if (built ==66)
        {
            // Each of stages 66-69 creates SeedRandomer(seed) afresh and draws p then q, so all
            // four road arms start from the same point (p, q); that seed does not involve cx or
            // cz.
            SeedRandomer sr = new SeedRandomer(seed);
            int p = 54 + sr.Next() % 20;
            int q = 54 + sr.Next() % 20;
            // road[100 + cx, 100 + cz, n] gives where arm n meets the chunk edge, or -1 for no
            // road. Arm 0 runs toward x = size, 1 toward z = size, 2 toward x = 0 and 3 toward z =
            // 0.
            if (mainTerrain.road[100 + cx, 100 + cz,0] != -1)
            {
                int k = mainTerrain.road[100 + cx, 100 + cz,0];
                for (int i = p; i <= size; i++)
                {
                    // j goes linearly from q at i = p to k at i = size, and the road is painted
                    // three cells wide with 8, the road code setroad also uses. Example: p 60, q
                    // 64, k 100 gives j = 82 at i = 94.
                    int j = (int)(q + (k - q) * ((float)(i - p) / (size - p)));
                    for (int iii = j - 1; iii <= j + 1; iii++)
                    {
                        color[i, iii] = 8;
                        biome[i, iii] = 8;
                    }
                }
            }
            built++;
            return;
        }
        if (built ==67)
        {
            SeedRandomer sr = new SeedRandomer(seed);
            int p = 54 + sr.Next() % 20;
            int q = 54 + sr.Next() % 20;
            if (mainTerrain.road[100 + cx, 100 + cz,1] != -1)
            {
                int k = mainTerrain.road[100 + cx, 100 + cz,1];
                for (int i = q; i <= size; i++)
                {
                    // The same line with the axes swapped: x goes from p at z = q to k at z =
                    // size.
                    int j = (int)(p + (k - p) * ((float)(i - q) / (size - q)));
                    for (int iii = j - 1; iii <= j + 1; iii++)
                    {
                        color[iii, i] = 8;
                        biome[iii, i] = 8;
                    }
                }
            }
            built++;
            return;
        }
        if (built ==68)
        {
            SeedRandomer sr = new SeedRandomer(seed);
            int p = 54 + sr.Next() % 20;
            int q = 54 + sr.Next() % 20;

            if (mainTerrain.road[100 + cx, 100 + cz,2] != -1)
            {
                int k = mainTerrain.road[100 + cx, 100 + cz,2];
                for (int i = 0; i <= p; i++)
                {
                    // Mirror of stage 66 on the x = 0 side: j is k at i = 0 and reaches q at i =
                    // p.
                    int j = (int)(q + (k - q) * ((float)(p - i) / p));
                    for (int iii = j - 1; iii <= j + 1; iii++)
                    {
                        color[i, iii] = 8;
                        biome[i, iii] = 8;
                    }
                }
            }
            built++;
            return;
        }
        if (built == 69)
        {
            SeedRandomer sr = new SeedRandomer(seed);
            int p = 54 + sr.Next() % 20;
            int q = 54 + sr.Next() % 20;
            if (mainTerrain.road[100 + cx, 100 + cz,3] != -1)
            {
                int k = mainTerrain.road[100 + cx, 100 + cz,3];
                for (int i = 0; i <= q; i++)
                {
                    // Mirror of stage 67 on the z = 0 side.
                    int j = (int)(p + (k - p) * ((float)(q - i) / q));
                    for (int iii = j - 1; iii <= j + 1; iii++)
                    {
                        color[iii, i] = 8;
                        biome[iii, i] = 8;
                    }
                }
            }
            built++;
            return;
        }
        if (built <102)//biomeSimplify
        {
            // Four columns per call: built - 70 << 2 parses as (built - 70) << 2, so built 70
            // covers columns 0-3 and built 101 covers 124-127.
            for (int ii = built - 70 << 2; ii < (built - 69 << 2); ii++)
            {
                for (int j = 0; j <= size; j++)
                {
                    // Shore test in world coordinates: r is the distance from the world origin,
                    // and ra, from mainTerrain.odl at that angle, is the shore radius in that
                    // direction; der, derived from mainTerrain.Derivate, sets the width of the
                    // beach bands.
                    Vector2 v = new Vector2((cx << 7)+ii, (cz << 7)+j);
                    float r = v.magnitude;
                    float a = Mathf.Atan2(v.y, v.x);
                    float ra = mainTerrain.odl(a);
                    float der = Mathf.Atan(mainTerrain.Derivate(a));
                    der /= Mathf.Cos(Mathf.Atan(der));
                    der = Mathf.Abs(der);
                    if (r > ra)
                    {
                        color[ii, j] = 6;
                        biome[ii, j] = 6;
                        t[ii, j] = -1f;
                        hasWater = true;
                    }
                    else if (r > ra - 5f * der)//beach
                    {
                        color[ii, j] = 7;
                        biome[ii, j] = 7;
                        t[ii, j] *= (ra - r) / 10f / der;
                    }
                    else if (r > ra - 10f * der)//norm sand
                    {
                        t[ii, j] *= (ra - r) / 10f / der;
                    }
                    // Every water cell ends at height 0, replacing the -1 set above.
                    if (biome[ii, j] == 6) t[ii, j] = 0;
                }
            }
            built++;
            return;
        }
        if (built ==102)//other stuff
        {
            // About 2 chances in 10 per chunk (the truncated draw must be 0 or 1), and only when
            // the coast stage found no water.
            if(Randomrange(cx,cz,0,10,2345)< 2 && !hasWater)
            {
                // Randomrange adds the chunk offset, so each chunk seeds seedR differently.
                seedR = new SeedRandomer((int)Randomrange(0, 0, 9999, 999999, 6431));
                //new road
                int w = seedR.Next() % 60 +mdp, h = seedR.Next() % 60 + mdp;
                int ww = seedR.Next() % (108 - w) + 10, hh = seedR.Next() % (108 - h) + 10;
                w += ww;h += hh;
                w--; h--;
                // The ring road is two cells wide on each side; setroad leaves water cells alone.
                for (int i = ww; i <= w; i++)
                {
                    setroad(i, hh);
                    setroad(i, h);
                    setroad(i, hh + 1);
                    setroad(i, h - 1);
                }
                for (int i = hh; i <= h; i++)
                {
                    setroad(ww, i);
                    setroad(w, i);
                    setroad(ww + 1, i);
                    setroad(w - 1, i);
                }
                // The interior inside the ring road goes to handle(), which splits it recursively.
                handle(ww+2, w-2, hh+2, h-2);
                //setup
                for(int i= 0; i<= size; i++)
                    for(int j= 0; j<= size; j++)
                    {
                        // Outside the town rectangle cells get the usual fill and fields; the
                        // inside is filled by handle().
                        if(i<ww||i>w||j<hh||j>h)
                        {
                            clasicFill(i, j);
                            if(i>13 && j >13 && i<127&& j < 127)
                            {
                                // a and b are widths truncated from draws in 5-200, so a field
                                // forms only when both come out under 12 and the rectangle ending
                                // at (i, j) is all biome 2. The bounds i, j > 13 and < 127 keep i
                                // - a, j - b and the neighbours touched by block() inside the
                                // grid.
                                int a = (int)Randomrange(i, j, 5, 200, 57);
                                int b = (int)Randomrange(i, j, 5, 200, 129);
                                if(a<12 && b < 12 && checkBiome(i-a,i,j-b,j, 2))
                                {
                                    for (int ii = i - a; ii <= i; ii++)
                                        for (int jj = j - b; jj <= j; jj++)
                                        {
                                            // Every field cell is cleared and gets weed. Each edge
                                            // cell gets an outward fence and a block on that edge
                                            // with about a 9 in 10 chance, so the fence has
                                            // occasional gaps.
                                            color[ii, jj] = 28;
                                            clear(ii, jj);
                                            addObj(terrainMaker.weed,ii,jj,-1, 0);
                                            if (ii == i&&(int)Randomrange(ii,jj,0,10,651)!=1)
                                            {
                                                addObj(terrainMaker.fence, ii, jj, 1, 0);
                                                block(ii, jj, 1);
                                            }
                                            if (ii == i-a && (int)Randomrange(ii, jj, 0, 10, 691) != 1)
                                            {
                                                addObj(terrainMaker.fence, ii, jj, 3, 0);
                                                block(ii, jj, 3);
                                            }
                                            if (jj == j && (int)Randomrange(ii, jj, 0, 10, 329) != 1)
                                            {
                                                addObj(terrainMaker.fence, ii, jj, 2, 0);
                                                block(ii, jj, 2);
                                            }
                                            if (jj == j-b && (int)Randomrange(ii, jj, 0, 10, 987) != 1)
                                            {
                                                addObj(terrainMaker.fence, ii, jj, 0, 0);
                                                block(ii, jj, 0);
                                            }
                                        }
                                }
                            }
                        }
                    }
            }
            else
            {
                // Without a town the whole chunk gets the same fill and field pass as the area
                // outside a town.
                for (int i = 0; i <= size; i++)
                    for (int j = 0; j <= size; j++)
                    {
                        clasicFill(i, j);
                        if (i > 13 && j > 13 && i < 127 && j < 127)
                        {
                            int a = (int)Randomrange(i, j, 5, 200, 57);
                            int b = (int)Randomrange(i, j, 5, 200, 129);
                            if (a < 12 && b < 12 && checkBiome(i - a, i, j - b, j, 2))
                            {
                                for (int ii = i - a; ii <= i; ii++)
                                    for (int jj = j - b; jj <= j; jj++)
                                    {
                                        color[ii, jj] = 28;
                                        clear(ii, jj);
                                        addObj(terrainMaker.weed, ii, jj, -1, 0);
                                        if (ii == i && (int)Randomrange(ii, jj, 0, 10, 651) != 1)
                                        {
                                            addObj(terrainMaker.fence, ii, jj, 1, 0);
                                            block(ii, jj, 1);
                                        }
                                        if (ii == i - a && (int)Randomrange(ii, jj, 0, 10, 691) != 1)
                                        {
                                            addObj(terrainMaker.fence, ii, jj, 3, 0);
                                            block(ii, jj, 3);
                                        }
                                        if (jj == j && (int)Randomrange(ii, jj, 0, 10, 329) != 1)
                                        {
                                            addObj(terrainMaker.fence, ii, jj, 2, 0);
                                            block(ii, jj, 2);
                                        }
                                        if (jj == j - b && (int)Randomrange(ii, jj, 0, 10, 987) != 1)
                                        {
                                            addObj(terrainMaker.fence, ii, jj, 0, 0);
                                            block(ii, jj, 0);
                                        }
                                    }
                            }
                        }
                    }
            }
            built++;
        }
        // Reached in the same call that ends stage 102: draws the minimap, saves the chunk and
        // sets built to -1 to mark it done.
        if(built== 103)//completed
        {
            redrawMap();
            terrainLoader.saveChunk(this);
            built = -1;
        }
    }
    /// <summary>
    /// Makes the cell road (biome and colour 8) and clears it, unless it is water (biome 6).
    /// </summary>
    void setroad(int x,int y)
    {
        if (biome[x, y] != 6)
        {
            biome[x, y] = 8;
            color[x, y] = 8;
            clear(x, y);
        }
    }
    /// <summary>
    /// Adds at most one feature, tested in this order: a statue with about a 1 in 1000 chance, else
    /// a tree, else grass with about a 1 in 6 chance on biomes below 5. forest sets the tree odds:
    /// the truncated draw over 1001-2000 falls below 1001 + forest about 20 times in 1000 normally,
    /// about 200 in 1000 on biomes 0 and 1, and never above biome 5.
    /// </summary>
    void clasicFill(int x,int y)
    {
        int forest = 20;
        if (biome[x, y] < 2) forest = 200;
        if (biome[x, y] > 5) forest = 0;
        if ( (int)Randomrange(x, y, 1000, 2002, 89) == 1000)
        {
            color[x, y] = 26;
            addObj(terrainMaker.randomStatue,x,y,-1, 0);
        }
        else
        if ((int)Randomrange(x, y, 1001, 2000, 91) < 1001 + forest)
        {
            // A tree adds 10 to the colour code and blocks all four sides of its own cell only.
            color[x, y] += 10;
            addObj(terrainMaker.randomTree[biome[x, y]], x, y, -1,0);
            for (int i = 0; i < 4; i++) enterable[x, y, i]++;
        }
        else
        if ((int)Randomrange(x, y, 100, 106, 87) == 100&&biome[x,y]<5)
        {
            color[x, y] = 27;
            addObj(terrainMaker.randomGrass, x, y, -1, 0);
        }
    }
    /// <summary>
    /// Splits the rectangle x1..x2 by y1..y2 with two-cell roads until both sides are shorter than
    /// mdp, then fills the leaf block. A leaf picks from a 0-4 draw at its corner: 0 gives natural
    /// fill, 1, 2 or 4 give simpleHouse rows along all four sides, and 3 gives a castle at the
    /// centre. Cuts draw from seedR, so seedR must be set before the first call.
    /// </summary>
    void handle(int x1,int x2,int y1,int y2)
    {
        if (x2 - x1 + 1 < mdp&&y2-y1+1<mdp)
        {
            // Road cells (8) in the leaf take a neighbour's biome. The first sweep copies from j -
            // 1 upward along each column; cells still 8 because the cell below was road too take j
            // + 1 in the reverse sweep.
            for (int i = x1; i <= x2; i++)
                for (int j = y1; j <= y2; j++)
                    if (biome[i, j] == 8)
                    {
                        biome[i, j] = biome[i, j - 1];
                        color[i, j] = biome[i, j];
                    }
            for (int i = x2; i >= x1; i--)
                for (int j = y2; j >= y1; j--)
                    if (biome[i, j] == 8)
                    {
                        biome[i, j] = biome[i, j + 1];
                        color[i, j] = biome[i, j];
                    }
            int ss = (int)Randomrange(x1,y1,0,5,354532);
            if (ss == 0)
            {
                for (int i = x2; i >= x1; i--)
                    for (int j = y2; j >= y1; j--)
                        clasicFill(i, j);
            }
            if (ss == 1||ss== 2 || ss == 4)
            {
                // Houses every 4 cells: along the y1 and y2 edges from x1 + 2 (turned 0 and 2),
                // and along the x1 and x2 edges from y1 + 5 to y2 - 5 (turned 1 and 3).
                for (int i = x1+2; i <= x2-2; i+=4)
                {
                    placeStructure("simpleHouse",i,y1+1,0);
                    placeStructure("simpleHouse",i,y2-1,2);
                }
                for (int i = y1 + 5; i <= y2 - 5; i += 4)
                {
                    placeStructure("simpleHouse",x1+1,i,1);
                    placeStructure("simpleHouse",x2-1,i,3);
                }
            }
            if (ss == 3)
            {
                placeStructure("castle",(x1+x2)>>1,(y1+ y2)>> 1,0);
            }
        }
        else
        {
            // ss is drawn before the size checks, so seedR advances on every split whichever
            // branch runs. When exactly one side is under mdp, the cut divides the other side;
            // otherwise ss 1 cuts across y and ss 0 or 2 cut across x.
            int ss = seedR.Next() % 3;
            if (x2 - x1 + 1 < mdp)
            {
                // k is at least md past y1, and the road rows k and k + 1 are left out of both
                // halves. Example: y1 12, y2 80 gives a modulus of 54, so k falls in 19-72.
                int k = y1 + md + seedR.Next() % (y2 - y1 - 14);
                for (int i = x1; i <= x2; i++) { setroad(i, k); setroad(i, k + 1); }
                handle(x1, x2, y1, k - 1);
                handle(x1, x2, k + 2, y2);
            }
            else
            if (y2 - y1 + 1 < mdp)
            {
                int k = x1 + md + seedR.Next() % (x2 - x1 - 14);
                for (int i = y1; i <= y2; i++) { setroad(k, i); setroad(k + 1, i); }
                handle(x1, k - 1, y1, y2);
                handle(k + 2, x2, y1, y2);
            }
            else
            if (ss == 1)
            {
                int k = y1 + md + seedR.Next() % (y2 - y1 - 14);
                for (int i = x1; i <= x2; i++) { setroad(i, k); setroad(i, k + 1); }
                handle(x1, x2, y1, k - 1);
                handle(x1, x2, k + 2, y2);
            }
            else
            {
                int k = x1 + md + seedR.Next() % (x2 - x1 - 14);
                for (int i = y1; i <= y2; i++) { setroad(k, i); setroad(k + 1, i); }
                handle(x1, k - 1, y1, y2);
                handle(k + 2, x2, y1, y2);
            }
        }
    }
    /// <summary>
    /// Writes colour codes through the mainTerrain.colors2 palette into the size by size texture,
    /// so the row and column at index size are not drawn; Apply() uploads the pixels.
    /// </summary>
    void redrawMap()
    {
        for (int i = 0; i < size; i++)
            for (int j = 0; j < size; j++)
            {
                map.SetPixel(i, j, mainTerrain.colors2[color[i, j]]);
            }
        map.Apply();
    }
    /// <summary>
    /// Returns a value in [min, max] from a hash of the cell, seed and salt data. x and z are
    /// shifted to world coordinates, so callers in different chunks naming the same world cell with
    /// the same data get the same value. Results come in steps of 1/10003. If max &lt; min, both
    /// become their midpoint; for example min 5, max 3 gives 4.
    /// </summary>
    public float Randomrange(long x, long z, float min, float max, int data)
    {

        x += cx * size;
        z += cz * size;
        if (max < min) { max += (min - max) / 2f; min = max; }
        long mi = (long)(min * 10003.0), ma = (long)(max * 10003.0);
        long c = (long)Mathf.Abs((x + 97543) * (z + 73234) * seed % 1000000009 + (x + 3143) * (z + 5725) * (seed * seed % 1000000007) % 1000000009);
        c = (long)Mathf.Abs(c * data) % 1000000009 + (long)Mathf.Abs(c * data);
        // The hash modulo the number of steps, plus mi, scaled back and clamped. Example: min 0,
        // max 10 gives 100031 steps, and a truncated result is 10 only on the top step.
        return Mathf.Clamp((mi + (c % (ma - mi + 1))) / 10003f, min, max);
    }
    /// <summary>
    /// Corner height in midH plus or minus maxOnEdge * 32 (size &gt;&gt; 2), never below 0.
    /// </summary>
    void randomH(int x, int z)
    {
        t[x, z] = Mathf.Max(0,Randomrange(x, z, terrainMaker.midH - terrainMaker.maxOnEdge * (size >> 2), terrainMaker.midH + terrainMaker.maxOnEdge * (size >> 2), md));
    }
    /// <summary>
    /// Sets the midpoint of an edge along x from its two ends, a / 2 away. The range runs from the
    /// higher end minus maxOnEdge * (((a &gt;&gt; 1) - (a &gt;&gt; 2)) &gt;&gt; 1) to the lower end
    /// plus maxOnEdge * (a &gt;&gt; 3); for a = 128 both margins are 16 * maxOnEdge. If the ends
    /// differ by more than both margins together, min exceeds max and Randomrange returns their
    /// midpoint.
    /// </summary>
    void randomPoz(int x, int z, int a)
    {
        t[x, z] = Mathf.Max(0, Randomrange(x, z, Mathf.Max(t[x - (a >> 1), z], t[x + (a >> 1), z]) - terrainMaker.maxOnEdge * ((a >> 1) - (a >> 2) >> 1), Mathf.Min(t[x - (a >> 1), z], t[x + (a >> 1), z]) + terrainMaker.maxOnEdge * (a >> 3), md));
    }
    /// <summary>
    /// The same as randomPoz, along z.
    /// </summary>
    void randomPion(int x, int z, int a)
    {
        t[x, z] = Mathf.Max(0,Randomrange(x, z, Mathf.Max(t[x, z - (a >> 1)], t[x, z + (a >> 1)]) - terrainMaker.maxOnEdge * ((a >> 1) - (a >> 2) >> 1), Mathf.Min(t[x, z - (a >> 1)], t[x, z + (a >> 1)]) + terrainMaker.maxOnEdge * (a >> 3), md));
    }
    /// <summary>
    /// Centre height: the mean of the four corners plus an offset of Randomrange(0, a) - a / 2, for
    /// example -64 to +64 for a = 128, clamped at 0.
    /// </summary>
    void randomMid(int x, int z, int a)
    {
        t[x, z] = Mathf.Max(0,(t[x - (a >> 1), z - (a >> 1)] + t[x - (a >> 1), z + (a >> 1)] + t[x + (a >> 1), z - (a >> 1)] + t[x + (a >> 1), z + (a >> 1)]) / 4f + Randomrange(x, z, 0, a, md) - (a >> 1));
    }
    /// <summary>
    /// Sets the four edge midpoints and the centre of the square, then recurses into its quarters
    /// with s - 1, stopping after s = 0. The quarters use these five points as corners, so they
    /// must be set first. Edge points depend only on their ends and their world position, so a
    /// border shared with a neighbour gets the same heights in both chunks.
    /// </summary>
    void makeQuad(int x1, int x2, int z1, int z2, int s)
    {
        // z1 + z2 >> 1 parses as (z1 + z2) >> 1, the midpoint.
        randomPion(x1, z1 + z2 >> 1, x2 - x1);
        randomPion(x2, z1 + z2 >> 1, x2 - x1);
        randomPoz(x1 + x2 >> 1, z1, x2 - x1);
        randomPoz(x1 + x2 >> 1, z2, x2 - x1);
        randomMid(x1 + x2 >> 1, z1 + z2 >> 1, x2 - x1);
        if (s > 0)
        {
            makeQuad(x1, x1 + x2 >> 1, z1, z1 + z2 >> 1, --s);
            makeQuad(x1, x1 + x2 >> 1, z1 + z2 >> 1, z2, s);
            makeQuad(x1 + x2 >> 1, x2, z1, z1 + z2 >> 1, s);
            makeQuad(x1 + x2 >> 1, x2, z1 + z2 >> 1, z2, s);
        }
    }
    /// <summary>
    /// Only allocates: every grid is (size + 1) squared and zeroed, and built = 0 makes the first
    /// build() call start at stage 0; point filtering keeps each minimap cell a sharp pixel.
    /// </summary>
    public chunk(int xc, int zc, int seed1)
    {
        map = new Texture2D(size, size);
        map.name = "minimap"+xc+'_'+zc;
        map.filterMode = FilterMode.Point;
        built = 0;
        seed = seed1;
        cx = xc;
        cz = zc;
        t = new float[size + 1, size + 1];
        areaId = new int[size + 1, size + 1];
        loaded = new bool[size + 1, size + 1];
        biome = new int[size + 1, size + 1];
        color = new int[size + 1, size + 1];
        enterable = new char[size + 1, size + 1, 4];
        objs = new List<obj>[size + 1, size + 1];
        entity = new GameObject[size + 1, size + 1];
    }
    /// <summary>
    /// Heights for the range x0..x1 by y0..y1 at refinement level iterations. Level 0 draws values
    /// 0-128 on a lattice of spacing 256 in Randomrange's units. Each higher level asks the level
    /// below for a half-sized range padded by one point, doubles its resolution and trims one point
    /// from each side. New points are averages only, so randomness enters only at level 0.
    /// </summary>
    float[,] getTerrain(int x0, int y0,int x1, int y1, int iterations)
    {
        // 1 << 8 - iterations parses as 1 << (8 - iterations).
        int step = 128 >> iterations, step2 = 1 << 8 - iterations;
        Debug.Log((x0 * step2).ToString() +' '+ (x1 * step2).ToString() +' '+ (y0 * step2).ToString() +' '+ (y1 * step2).ToString() +' '+ iterations.ToString());
        if (iterations == 0)
        {
            float[,] F = new float[x1-x0+1,y1-y0+1];
            for (int x = 0; x < x1 - x0 + 1; x++)
                for (int y = 0; y < y1 - y0 + 1; y++)
                    F[x, y] = Randomrange((x0+x) * step2, (y0+y) * step2, 0, 128,md);
            return F;
        }
        //generate points
        //calculate past iteration
        float[,] Fb = getTerrain(Mathf.FloorToInt(x0 / 2) - 1, Mathf.FloorToInt(y0 / 2) - 1, Mathf.CeilToInt(x1 / 2) + 1, Mathf.CeilToInt(y1 / 2) + 1, iterations - 1);
        //copy points
        int xx = Fb.GetLength(0), yy = Fb.GetLength(1);
        // Old points go to even indices. Odd-odd points average their four diagonal neighbours,
        // then the mixed points average their two old neighbours on the axis and the two centre
        // points beside them.
        float[,] G0 = new float[xx * 2, yy * 2];
        for (int x = 0; x < xx; x++)
            for (int y = 0; y < yy; y++)
                G0[x * 2, y * 2] = Fb[x, y];
        //calculate from average
        for (int x = 0; x < xx - 1; x++)
            for (int y = 0; y < yy - 1; y++)
                G0[x * 2 + 1, y * 2 + 1] = (G0[x * 2, y * 2] + G0[x * 2 + 2, y * 2] + G0[x * 2, y * 2 + 2] + G0[x * 2 + 2, y * 2 + 2]) / 4f;
        //calculate from triangle
        for (int x = 0; x < xx - 1; x++)
            for (int y = 1; y < yy - 1; y++)
                G0[x * 2 + 1, y * 2] = (G0[x * 2, y * 2] + G0[x * 2 + 2, y * 2] + G0[x * 2 + 1, y * 2 - 1] + G0[x * 2 + 1, y * 2 + 1]) / 4f;
        //calculate from triangle
        for (int x = 1; x < xx - 1; x++)
            for (int y = 0; y < yy - 1; y++)
                G0[x * 2, y * 2 + 1] = (G0[x * 2, y * 2] + G0[x * 2, y * 2 + 2] + G0[x * 2 + 1, y * 2 + 1] + G0[x * 2 - 1, y * 2 + 1]) / 4f;
        //copy points in range
        float[,] G = new float[xx * 2 - 2, yy * 2 - 2];
        // Drops the outer ring of points, giving a (2xx - 2) by (2yy - 2) result.
        for (int x = 1; x < xx * 2 - 1; x++)
            for (int y = 1; y < yy * 2 - 1; y++)
                G[x - 1, y - 1] = G0[x, y];
        return G;
    }
}
