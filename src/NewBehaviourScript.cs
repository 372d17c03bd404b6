using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO.Ports;


public class instantietePlanes : MonoBehaviour
{

    private int il;
    private int fps;
    private float time;
    public GameObject g;
    GameObject[] gs;
    public Text t;
    string fpsstring = string.Empty;

    // Use this for initialization
    void Start()
    {
        gs=new GameObject[1000];
    }

    // Update is called once per frame
    void Update() {
        // Subtracting one second instead of zeroing keeps the leftover fraction, so each count
        // covers one full second: 1.02 leaves 0.02 toward the next window.
        time += Time.deltaTime;
        fps++;
        if (time > 1) {
            fpsstring = fps.ToString();
            fps = 0;
            time--;
        }
        t.text = il.ToString() + " " + fpsstring;
    }

    /// <summary>
    /// Slots are filled from index 1 upward, so gs[1..il] hold live planes and slot 0 stays empty;
    /// each plane is placed at z equal to its index. A full array doubles.
    /// </summary>
    public void AddPlane() {
        il++;
        if (il == gs.Length) System.Array.Resize(ref gs, gs.Length * 2);
        gs[il]=Instantiate(g, new Vector3(0, 0, il), Quaternion.Euler(-90, 0,0));
    }
    /// <summary>
    /// Removes only the newest plane, undoing AddPlane in reverse order.
    /// </summary>
    public void RemovePlane() {
	if (il > 0) {
		Destroy(gs[il]);
    		il--;
	}
    }
}


public class blockEffect : effect
{


    // Use this for initialization
    void Start()
    {

    }


    public override void EndEffect() {
    }

}


public class frostEffect : effect
{


    // Use this for initialization
    void Start()
    {
        // The effect object sits two levels below the character, so the grandparent holds the
        // stats; EndEffect must subtract the same 10.
        transform.parent.parent.GetComponent<characterWalking>().statistics.moveTicks+=10;
    }


    public override void EndEffect() {
        transform.parent.parent.GetComponent<characterWalking>().statistics.moveTicks-=10;
    }

}



public class fuckUEffect : effect
{

    int mt,at;

    // Use this for initialization
    void Start()
    {
        // Saved before being overwritten so EndEffect can put back the values from before this
        // effect.
        mt=transform.parent.parent.GetComponent<characterWalking>().statistics.moveTicks;
        at=transform.parent.parent.GetComponent<characterWalking>().statistics.attackTicks;
        transform.parent.parent.GetComponent<characterWalking>().statistics.moveTicks=2;
        transform.parent.parent.GetComponent<characterWalking>().statistics.attackTicks=2;
    }

    public override void EndEffect() {
        transform.parent.parent.GetComponent<characterWalking>().statistics.moveTicks=mt;
        transform.parent.parent.GetComponent<characterWalking>().statistics.attackTicks=at;
    }

}



public class igniteEffect : effect
{
    int tcks;
    float damage;

    // Use this for initialization
    void Start()
    {
        tcks=0;
    }

    public override void EndEffect() {
    }
    public override void AddEffect(float level) {
        damage=level;
    }


    /// <summary>
    /// Damage lands once every 60 unpaused fixed steps; the counter does not advance while paused.
    /// </summary>
    void FixedUpdate() {
        if (!globalVariables.paused) {
            tcks++;
            if (tcks==60) {
                transform.parent.parent.GetComponent<characterWalking>().getAttacked(null,damage,characterWalking.damageType.tru);
                tcks=0;
            }
        }
    }


}


public class stunEffect : effect
{


    // Use this for initialization
    void Start()
    {

    }


    public override void EndEffect() {
    }

}

public class NewBehaviourScript : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update() {

    }
}




public class demancia : MonoBehaviour {

    int toKill;
    int toDisappear;
    int x,z;
    GameObject caster;

    public void setVars(GameObject g,int x1,int y1) {
        toKill=25;
        toDisappear=27;
        x=x1;
        z=y1;
        caster=g;
    }

    /// <summary>
    /// Both counters drop before the checks: it falls 2 units on each of the first 24 steps (48 in
    /// all), strikes on step 25 and is destroyed on step 27.
    /// </summary>
    void FixedUpdate() {
        toKill--;
        toDisappear--;
        Vector3 pos=transform.position;
        if (toKill>0)
            pos.y-=2;
        transform.position=pos;

        if (toDisappear==0)
            Destroy(this.gameObject);
        if (toKill==0) {
            GameObject b=terrainMaker.entity(x,z);
            if (b)
                b.GetComponent<characterWalking>().getAttacked(caster,100,characterWalking.damageType.tru);
        }
    }
}














public class spawnMap : MonoBehaviour {

    public Texture2D t,t2;

    public void startLoad() {
        // Tiles -250..249 map to pixels 0..499, so the texture needs at least 500x500; Apply runs
        // once after every pixel is set.
        for (int i=-250; i<250; i++)
            for (int j=-250; j<250; j++) {
                t.SetPixel(i+250,j+250,mainTerrain.colors2[terrainMaker.color(i,j)]);
            }
        t.Apply();
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
