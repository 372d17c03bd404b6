/*
 * Builds a seeded world map once, in mainTerrain.Start. It seeds the shared SeedRandomer,
 * allocates the static grids, and then carves a road network over the tiles on a thread with a
 * large stack, storing each edge's random length on both of its tiles. It then builds the
 * shoreline as a sum of sine waves over an angle: odl gives the radius and Derivate gives its
 * slope. Finally it copies tl, t and colors into static fields. Other classes read all of this
 * static state, so Start must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class BiomePoint {
    public Vector2 pos;
    public int biome;
    public float influence;
    public BiomePoint (Vector2 pos1, int biome1, float influence1) {
        pos=pos1;
        biome=biome1;
        influence=influence1;
    }
}

public class sine {

    int periodNumber;
    float scale;
    float przes;

    public sine(int pn,float sc,float pr) {
        scale=sc;
        periodNumber=pn;
        przes=pr;
    }

    /// <summary>
    /// Returns scale·sin(periodNumber·(x+przes)). For example, sine(2,300,2) at x=0 gives
    /// 300·sin(4), about -227.
    /// </summary>
    public float f (float x) {
        x+=przes;
        x*=periodNumber;
        return Mathf.Sin(x)*scale;
    }

    /// <summary>
    /// This is the exact derivative of f by the chain rule, so the periodNumber factor appears
    /// twice.
    /// </summary>
    public float d (float x) {
        return scale*periodNumber*Mathf.Cos(periodNumber*(x+przes));
    }
}


public class mainTerrain : MonoBehaviour {

    public const int mapsize=200;
    public static int seed;
    const float scale=10f;
    public static List<BiomePoint> bps;
    public Color[] colors;
    public int[] used;
    public static Color[] colors2;
    public Texture2D t;
    public static Texture2D t2;
    public terrainLoader tl;

    public static List<sine> shore;

    /// <summary>
    /// The radius at an angle is 750 plus every wave. With only the first wave at angle 0, it is
    /// about 750-227=523.
    /// </summary>
    public static float odl (float angle) {
        float polomiar=750;
        foreach (sine s in shore)
            polomiar+=s.f(angle);
        return polomiar;
    }

    public static float Derivate (float angle) {
        float polomiar=0;
        foreach (sine s in shore)
            polomiar+=s.d(angle);
        return polomiar;
    }



    /// <summary>
    /// Counts each tile's available neighbours that have not been visited yet. dfs decrements the
    /// count as each neighbour is entered.
    /// </summary>
    public static int[,] il;
    public static bool[,] mg;
    public static bool[,] av;
    /// <summary>
    /// The last index is the direction: 0 is +x, 1 is +y, 2 is -x and 3 is -y. A value of -1 means
    /// there is no road.
    /// </summary>
    public static int[,,] road;
    public static SeedRandomer sr;

    void dfs(int x,int y) {
        mg[x,y]=false;
        il[x-1,y]--;
        il[x+1,y]--;
        il[x,y-1]--;
        il[x,y+1]--;
        // Keeps drawing random directions until every available neighbour has been entered and has
        // decremented this tile's count.
        while (il[x,y]>0) {
            int wybierz=sr.Next()%4;
            if (wybierz==0 && av[x+1,y]) {
                int dl=sr.Next()%108+10;
                road[x,y,0]=dl;
                road[x+1,y,2]=dl;
                if (mg[x+1,y])
                    dfs(x+1,y);

            }
            if (wybierz==1 && av[x,y+1]) {
                int dl=sr.Next()%108+10;
                road[x,y,1]=dl;
                road[x,y+1,3]=dl;
                if (mg[x,y+1])
                    dfs(x,y+1);
            }
            if (wybierz==2 && av[x-1,y]) {
                int dl=sr.Next()%108+10;
                road[x,y,2]=dl;
                road[x-1,y,0]=dl;
                if (mg[x-1,y])
                    dfs(x-1,y);
            }
            if (wybierz==3 && av[x,y-1]) {
                int dl=sr.Next()%108+10;
                road[x,y,3]=dl;
                road[x,y-1,1]=dl;
                if (mg[x,y-1])
                    dfs(x,y-1);
            }
        }
    }

    /// <summary>
    /// Fills only indices 1..x and 1..y. This leaves a border ring that dfs and the neighbour
    /// counts can read without going out of bounds: with x=198, i+1 reaches 199, the last index.
    /// </summary>
    void genRoads(int x,int y) {
        for (int i=1; i<=x; i++)
            for (int j=1; j<=y; j++) {
                mg[i,j]=true;
                if (sr.Next()%10<11)
                    av[i,j]=true;
                for (int p=0; p<4; p++)
                    road[i,j,p]=-1;
            }
        for (int i=1; i<=x; i++)
            for (int j=1; j<=y; j++) {
                if (av[i-1,j]) il[i,j]+=1;
                if (av[i,j-1]) il[i,j]+=1;
                if (av[i+1,j]) il[i,j]+=1;
                if (av[i,j+1]) il[i,j]+=1;
            }
        // Tiles with no available neighbour are removed from the network.
        for (int i=1; i<=x; i++)
            for (int j=1; j<=y; j++)
                if (av[i,j] && il[i,j]==0)
                    av[i,j]=false;
        for (int i=1; i<=x; i++)
            for (int j=1; j<=y; j++)
                if (il[i,j]>0 && av[i,j]) {
                    dfs(i,j);
                }
    }

    // Use this for initialization
    void Start() {
        seed=1420420421;
        sr=new SeedRandomer(seed);
        il=new int[mapsize,mapsize];
        mg=new bool[mapsize,mapsize];
        av=new bool[mapsize,mapsize];
        road=new int[mapsize,mapsize,4];

        // The road walk recurses up to once a tile, deeper than a main thread's stack holds, so it
        // runs on a thread with a stack of its own.
        System.Threading.Thread roads = new System.Threading.Thread(() => genRoads(mapsize-2,mapsize-2), 64 * 1024 * 1024);
        roads.Start();
        roads.Join();


        shore=new List<sine>();
        shore.Add(new sine(2,300,2));
        for (int i=0; i<10; i++)
            shore.Add(new sine(sr.Next()%20+2,scale+(sr.NextFloat()*4)*scale,sr.NextFloat()*Mathf.PI*2));


        characterWalking.tr=tl;
        t2=t;
        colors2=colors;
    }

}
