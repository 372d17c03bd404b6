/*
 * Runs one grid-walking character, player or mob, holding its stats, turning input or pathfinding
 * into one-tile steps, animating each step, turn and hop over a tick countdown, and resolving
 * blocks, damage, healing and death. Update reads clicks, touches or WASD for a living player only
 * while isMoving is 0; FixedUpdate counts isMoving, isBlocking, redTicks and dieTicks down on each
 * unpaused physics tick and slides the body from pcX/pcZ to characterX/characterZ. Every step
 * empties the character's cell in terrainMaker's entity grid and fills it again afterwards, and
 * for the player it loads terrain ahead and unloads terrain behind. RecountStats has to run before
 * any movement, because moveTicks and attackTicks divide the turn speed and the interpolation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;
public class characterWalking : MonoBehaviour
{
    /// <summary>
    /// Set by getAttacked whenever a non-null attacker is passed in; when a mob dies, its bounty is
    /// paid as XP to this object.
    /// </summary>
    GameObject lastAttacker;
    /// <summary>
    /// A child of m8 named "weapon3D", found in Start if it exists; FixedUpdate shows the selected
    /// weapon on it every tick.
    /// </summary>
    GameObject weapon3D;
    /// <summary>
    /// Shared by every instance; only the player's FixedUpdate uses it, to shift terrain chunks as
    /// it nears their edges.
    /// </summary>
    public static terrainLoader tr;
    public GameObject isTalking;
    itemSlot equiped;
    
    public GameObject el;
    public GameObject hs;
    public GameObject er;
    /// <summary>
    /// Target tile for the click-to-walk mode (directControl false); goPlayer steps toward it and
    /// resets it to the current tile when no path exists.
    /// </summary>
    int tX;
    int tZ;
    /// <summary>
    /// Area of the current tile and of the tile before the last goMouse step; reloadBlocks compares
    /// them to decide which tiles to redraw.
    /// </summary>
    int areaId;
    int lastAreaId;
    int deathCount;
    /// <summary>
    /// Facing, 0..3: 0 is +X, 1 is +Z, 2 is -X, 3 is -Z, as go moves; the model's yaw for a facing
    /// is charRot * -90 degrees.
    /// </summary>
    int charRot = 0;
    /// <summary>
    /// Hop height above the body and its vertical speed per tick; setting jumpsp above 0 starts a
    /// hop that FixedUpdate slows by 0.1 per tick.
    /// </summary>
    float jumph = 0;
    float jumpsp = 0;
    /// <summary>
    /// Camera yaw in degrees, kept within 0..360 by the Q/E handling; goMouse adds it so screen
    /// directions match the rotated view.
    /// </summary>
    float camrot = 45;
    /// <summary>
    /// Colour index from 1 to 4, picked in Start; index 0 is reserved for the red hit flash.
    /// </summary>
    int col = 1;
    /// <summary>
    /// Target model yaw (avrot), displayed yaw (pvrot) and degrees added per tick (tckrot);
    /// FixedUpdate moves pvrot toward avrot.
    /// </summary>
    float avrot = 0;
    float pvrot = 0;
    float tckrot = 0;
    /// <summary>
    /// Half-width of the loaded terrain square around the player; 20 gives 41 by 41 tiles.
    /// </summary>
    public int loader = 20;

    /// <summary>
    /// Raw inputs that RecountStats turns into CurrentStatistics; edit these, then call
    /// RecountStats.
    /// </summary>
    [Serializable]
    public class BaseStatistics
    {
        public float baseHP;
        public float baseMP;

        public float baseHPRegeneration;
        public float baseMPRegeneration;

        public float baseBounty;

        public int level;

        public int agility;
        public int vitality;
        public int soccery;
        public int strength;
    }
    /// <summary>
    /// Derived values from RecountStats plus the live HP and MP pools.
    /// </summary>
    [Serializable]
    public class CurrentStatistics
    {
        public float HP;
        public float MP;

        public float mHP;
        public float mMP;

        public float maxHP
        {
            get
            {
                return mHP;
            }
            set
            {
                // Keeps HP at the same fraction of the maximum when the maximum changes, e.g. HP
                // 50 of 100 set to max 150 gives 75; the first assignment, with mHP still 0, fills
                // HP to the new maximum.
                if (mHP != 0)
                    HP /= mHP;
                else
                    HP = 1;
                HP *= value;
                mHP = value;
            }
        }
        public float maxMP
        {
            get
            {
                return mMP;
            }
            set
            {
                // Same proportional rescale as maxHP, applied to MP.
                if (mMP != 0)
                    MP /= mMP;
                else
                    MP = 1;
                MP *= value;
                mMP = value;
            }
        }
        public float healthRegeneration;
        public float armor;
        public float magicResist;
        public float damageMultipler;
        public float magicMultipler;


        public int moveTicks;
        public int attackTicks;

        public int XP2LvlUp;
        public int XP;
        public int bounty;
    }

    public enum Mode
    {
        inventory,
        fight,
        interact,
        dialog,
        questUI,
        spellCasting
    }

    /// <summary>
    /// Recomputes every derived stat from baseStatistics; Start calls it, and Update calls it on
    /// each level-up.
    /// </summary>
    public void RecountStats()
    {
        // Each level multiplies by 1.1: baseHP 100, vitality 5 and level 2 give (100 + 50) * 1.21
        // = 181.5.
        statistics.maxHP = (baseStatistics.baseHP + baseStatistics.vitality*10) * Mathf.Pow(1.1f, baseStatistics.level);

        statistics.maxMP = (baseStatistics.baseMP + baseStatistics.soccery * 10) * Mathf.Pow(1.1f, baseStatistics.level);

        statistics.healthRegeneration = (baseStatistics.baseHPRegeneration + baseStatistics.vitality * 0.00002f) * Mathf.Pow(1.1f, baseStatistics.level);

        // Higher agility means fewer ticks per action: agility 10 gives log base 1.2 of 10 =
        // 12.63, so moveTicks = (int)7.9 = 7 and attackTicks = (int)15.8 = 15.
        statistics.moveTicks = (int)(100 / Mathf.Log(baseStatistics.agility, 1.2f));

        statistics.attackTicks = (int)(200f / Mathf.Log(baseStatistics.agility, 1.2f));

        // Level 0 needs 100 XP and level 1 needs 110; Update's level-up check compares XP against
        // this value.
        statistics.XP2LvlUp = (int)(100f * Mathf.Pow(1.1f, baseStatistics.level));

        // Bounty grows by 1.2 per level, faster than the other stats.
        statistics.bounty = (int)(baseStatistics.baseBounty * Mathf.Pow(1.2f, this.baseStatistics.level));

        // Each strength point adds 1.5 percent compounded: strength 10 gives about 1.16.
        statistics.damageMultipler = Mathf.Pow(1.015f, baseStatistics.strength);

        statistics.magicMultipler = Mathf.Pow(1.02f, baseStatistics.soccery);
    }

    /// <summary>
    /// Maps 0..5 to Mode in declaration order; any other value leaves mode unchanged.
    /// </summary>
    public void setMode(int m)
    {
        if (m == 0)
            mode = Mode.inventory;
        if (m == 1)
            mode = Mode.fight;
        if (m == 2)
            mode = Mode.interact;
        if (m == 3)
            mode = Mode.dialog;
        if (m == 4)
            mode = Mode.questUI;
        if (m == 5)
            mode = Mode.spellCasting;
    }
    public GameObject m8;
    public GameObject cam;
    public bool isPlayer;
    public int blockPower;
    public weaponType wType;
    void endgame()
    {
        Application.Quit();
    }


    int redTicks = 0;
    public launcher l;

    GameObject attacked;
    bool w84attack;
    public Mode mode;

    /// <summary>
    /// Takes the tile coordinates from the clicked object's blockInfo and makes that tile the walk
    /// target, but only when terrainMaker reports it enterable.
    /// </summary>
    void goBlock()
    {
        var t = tO.GetComponent<blockInfo>();
        if(t!=null)
            if (terrainMaker.enterable(t.x, t.z, 1))
            {
                tX = t.x;
                tZ = t.z;
            }
    }

    /// <summary>
    /// Model pitch in degrees; it rises by 5 per tick while dying until it reaches 90, tipping the
    /// model onto its side.
    /// </summary>
    float dieRot;
    /// <summary>
    /// Click-to-walk handler: it consumes the stored click tO once, then, if idle, takes one
    /// pathfinding step toward tX/tZ.
    /// </summary>
    void goPlayer()
    {
        if (tO != null)
        {
            if (mode == Mode.fight)
            {
                // In fight mode, clicking a mob's collider attacks the collider's parent
                // character; clicking a player does nothing; anything else becomes a walk target.
                if (tO.tag.Contains("mob"))
                {
                    setAttack(tO.transform.parent.gameObject);
                }
                else if (tO.tag == "Player")
                { }
                else
                    goBlock();
            }
            if (mode == Mode.interact)
            {
                // Opening a container shows both inventory views plus hs, switches to inventory
                // mode and pauses the game, which stops FixedUpdate's ticking.
                if (tO.tag =="container")
                {
                    er.gameObject.SetActive(true);
                    er.GetComponent<vInvenory>().inv = tO.transform.parent.gameObject.GetComponent<inventory>();
                    er.GetComponent<vInvenory>().isActive = true;
                    el.GetComponent<vInvenory>().isActive = true;
                    el.SetActive(true);
                    hs.SetActive(true);
                    mode = Mode.inventory;
                    globalVariables.paused = true;
                }
                else if (tO.tag.Contains("talk"))
                {
                    UnityEngine.Debug.Log("lel");
                    var whom = tO.transform.parent.gameObject;
                    // The listener turns toward this character first; then this character turns
                    // toward it, easing over half of attackTicks because the step is doubled.
                    if (whom.GetComponent<characterWalking>().talk(this.gameObject))
                    {
                        isTalking = whom;
                        var angle = new Vector2(whom.transform.position.x - this.transform.position.x, whom.transform.position.z - this.transform.position.z);
                        var rot = -Mathf.Atan2(angle.y, angle.x) * 180 / Mathf.PI;
                        pvrot = this.charRot * -90;
                        avrot = rot;
                        tckrot = (odlRot(pvrot, avrot) / this.statistics.attackTicks) * 2;
                        mode = Mode.dialog;
                        dialogUI.SetActive(true);
                        dialogUI.transform.Find("Text").GetComponent<dialogHandler>().startTalk(whom.GetComponent<dialogable>());
                    }
                }
                else
                    goBlock();
            }
            // Cleared so the same click is not handled again on the next frame.
            tO = null;
        }
        if (isMoving == 0)
        {
            if (mode == Mode.fight || mode == Mode.interact)
            {
                UnityEngine.Debug.Log(tX + " " + tZ);
                if (characterX != tX || characterZ != tZ)
                {
                    // The character's own cell is emptied only for the duration of the findNext
                    // query, then restored.
                    terrainMaker.setEntity(characterX, characterZ, terrainMaker.nullEntity);
                    var x = pathfinder.findNext(characterX, characterZ, tX, tZ);
                    terrainMaker.setEntity(characterX, characterZ, this.gameObject);
                    // e1 of -1 means no next step, so the target becomes the current tile and no
                    // more attempts are made.
                    if (x.e1 == -1)
                    { tX = characterX; tZ = characterZ; }
                    else
                        go(x.e1);
                }
            }
        }
    }

    /// <summary>
    /// Turns the pointer's offset from screen centre into one of the four facings and steps that
    /// way. E.g. with camrot 45, a point straight right of centre gives atan2 = 0 and rot = 45, so
    /// nearestRot returns 0 (+X).
    /// </summary>
    void goMouse()
    {
        var angle = new Vector2(touchInput.position.x / Screen.width - 0.5f, touchInput.position.y / Screen.height - 0.5f);
        // A pointer exactly at centre is treated as up-right so that a direction is still picked.
        if (angle == Vector2.zero)
            angle = Vector2.one;
        var rot = camrot - Mathf.Atan2(angle.y, angle.x) * 180 / Mathf.PI;
        go(nearestRot(rot));
        // After the step, redraws the terrain if the character has crossed into another area.
        lastAreaId = areaId;
        areaId = terrainMaker.areaId(characterX, characterZ);
        if (lastAreaId != areaId) reloadBlocks(false);
    }
    /// <summary>
    /// Effects are children of m8 named after the statusEffects prefab plus Unity's "(Clone)"
    /// suffix. A second call for the same effect only resets its remaining time and does not apply
    /// strength again.
    /// </summary>
    public void addEffect(int num, int tiem, float strength)
    {
        var t = m8.transform.Find("effect_" + num.ToString()+"(Clone)");
        if(t==null)
        {
            var b = Instantiate(statusEffects.go[num], m8.transform.position + new Vector3(0, 10, 0), this.transform.rotation);
            b.GetComponent<destroyAfter>().left = tiem;
            b.GetComponent<effect>().AddEffect(strength);
            b.transform.parent = m8.transform;
        }
        else
        {
            t.gameObject.GetComponent<destroyAfter>().left = tiem;
        }
    }
    /// <summary>
    /// Called on the attacker by a successful block: it shows effect 1 for pow ticks and adds pow
    /// ticks to the attacker's action lock.
    /// </summary>
    public void getBlocked(int pow)
    {
        addEffect(1, pow, 0);
        this.isMoving += pow;
    }
    /// <summary>
    /// Ticks left in the current step, turn, attack or stun; 0 means free to act. Starting at 1
    /// makes the first tick record the spawn tile in pcX/pcZ.
    /// </summary>
    public int isMoving = 1;
    /// <summary>
    /// Ticks left in a block window; it starts at 1, so the character counts as blocking until the
    /// first unpaused FixedUpdate.
    /// </summary>
    public int isBlocking = 1;
    /// <summary>
    /// Returns false when the hit is blocked and true when damage is applied; attack uses this
    /// result to decide whether a weapon enchant triggers.
    /// </summary>
    public bool getAttacked(GameObject g,float dmg,damageType dt)
    {
        w84attack = false;
        // Only cut damage can be blocked, and only when blockPower exceeds a tenth of the damage:
        // a 50-damage hit needs a blockPower of at least 6.
        if (isBlocking>0&&blockPower>dmg/10&&dt==damageType.cut)
        {
            g.SendMessage("getBlocked", blockPower);
            // Turns to face the attacker along any axis where the gap exceeds one unit; when both
            // axes differ, the later rotate call, on Z, sets the final facing.
            if (g.transform.position.x - this.transform.position.x > 1)
                this.rotate(0);
            if (g.transform.position.x - this.transform.position.x <- 1)
                this.rotate(2);
            if (g.transform.position.z - this.transform.position.z > 1)
                this.rotate(1);
            if (g.transform.position.z - this.transform.position.z < -1)
                this.rotate(3);
            return false;
        }
        switch(dt)
        {
            case damageType.cut:
                // Armor 50 scales damage by 100/150, so 60 becomes 40; magicResist works the same
                // way on magic; tru damage is applied as given.
                dmg = dmg * 100 / (100 + statistics.armor);
                break;
            case damageType.magic:
                dmg = dmg * 100 / (100 + statistics.magicResist);
                break;
        }
        // HP is clamped to 0..maxHP; death itself is detected later in FixedUpdate once HP is at
        // or below 0.
        statistics.HP = Mathf.Clamp(statistics.HP - dmg, 0, statistics.maxHP);
        var u = Instantiate(globalVariables.floatUpText, this.transform.position + new Vector3(0, 14, 0), Quaternion.Euler(0, 0, 0));
        u.GetComponent<TextMesh>().text = "-" + ((int)dmg).ToString();
        u.transform.parent = this.transform;
        u.GetComponent<TextMesh>().color = Color.red;
        if (g != null)
            lastAttacker = g;
        return true;
    }

    /// <summary>
    /// Called on the character being spoken to: it turns toward the speaker and enters dialog mode.
    /// It always returns true.
    /// </summary>
    public bool talk(GameObject who)
    {
        isTalking = who;
        var angle = new Vector2(who.transform.position.x - this.transform.position.x, who.transform.position.z - this.transform.position.z);
        var rot = -Mathf.Atan2(angle.y, angle.x) * 180 / Mathf.PI;
        pvrot = this.charRot * -90;
        avrot = rot;
        tckrot = (odlRot(pvrot, avrot) / this.statistics.attackTicks) * 2;
        mode = Mode.dialog;
        return true;
    }

    /// <summary>
    /// Ends dialog by snapping to the facing yaw and then easing to the nearest of the four grid
    /// facings, so charRot matches a cardinal direction again.
    /// </summary>
    public void endTalk()
    {
        this.isTalking = null;
        mode = Mode.fight;
        m8.transform.rotation = Quaternion.Euler(dieRot, avrot, 0);
        pvrot = avrot;
        charRot = nearestRot(pvrot);
        avrot = charRot * -90;
        tckrot = (odlRot(pvrot, avrot) / this.statistics.attackTicks) * 2;
    }
    public static GameObject dialogUI;
    public static GameObject questUI;
    void Update()
    {
        // XP must strictly exceed the threshold; the surplus carries over, and at most one level
        // is gained per frame.
        if (this.statistics.XP > this.statistics.XP2LvlUp)
        {
            this.statistics.XP -= this.statistics.XP2LvlUp;
            baseStatistics.level++;
            RecountStats();
            if (this.isPlayer)
                Log.Next("You are now level " + baseStatistics.level.ToString() + ".",Log.LogType.Positive);
        }
        // Input is read only for a living player that has finished its previous action, and only
        // in fight or interact mode.
        if (isPlayer && isMoving == 0 && dieTicks==-1)
        {
            if (mode == Mode.fight || mode == Mode.interact)
            {
                if (directControl)
                {
                    
                    // A fresh press picks a target and acts on it once; a held press only keeps
                    // stepping toward the pointer through goMouse. Presses over UI elements are
                    // ignored.
                    if (touchInput.pressedNow && !EventSystem.current.IsPointerOverGameObject())
                    {
                        RaycastHit hit;
                        Physics.Raycast(Camera.main.ScreenPointToRay(touchInput.position), out hit);
                        GameObject clicked = clickHelper.checkPos(hit.point);

                        if (clicked != null)
                        {
                            if (mode == Mode.fight)
                            {
                                if (clicked.tag.Contains("mob"))
                                {
                                    setAttack(clicked);
                                }
                                else
                                    goMouse();
                            }
                            if (mode == Mode.interact)
                            {
                                if (clicked.tag == "container")
                                {
                                    er.gameObject.SetActive(true);
                                    er.GetComponent<vInvenory>().inv = clicked.GetComponent<inventory>();
                                    er.GetComponent<vInvenory>().isActive = true;
                                    el.GetComponent<vInvenory>().isActive = true;
                                    el.SetActive(true);
                                    hs.SetActive(true);
                                    mode = Mode.inventory;
                                }
                                else if (clicked.tag.Contains("talk"))
                                {
                                    UnityEngine.Debug.Log("lel");
                                    var whom = clicked;
                                    if (whom.GetComponent<characterWalking>().talk(this.gameObject))
                                    {
                                        isTalking = whom;
                                        var angle = new Vector2(whom.transform.position.x - this.transform.position.x, whom.transform.position.z - this.transform.position.z);
                                        var rot = -Mathf.Atan2(angle.y, angle.x) * 180 / Mathf.PI;
                                        pvrot = this.charRot * -90;
                                        avrot = rot;
                                        tckrot = (odlRot(pvrot, avrot) / this.statistics.attackTicks) * 2;
                                        mode = Mode.dialog;
                                        dialogUI.SetActive(true);
                                        dialogUI.transform.Find("textArea/main").GetComponent<dialogHandler>().startTalk(whom.GetComponent<dialogable>());
                                    }
                                }
                                else
                                    goMouse();
                            }
                        }
                        else
                            goMouse();
                    }
                    else if (touchInput.pressed && !EventSystem.current.IsPointerOverGameObject())
                    {
                        goMouse();
                    }
                    else if (Input.GetKey(KeyCode.D))
                    {
                        go(0);
                    }
                    else if (Input.GetKey(KeyCode.W))
                    {
                        go(1);
                    }
                    else if (Input.GetKey(KeyCode.A))
                    {
                        go(2);
                    }
                    else if (Input.GetKey(KeyCode.S))
                    {
                        go(3);
                    }
                }
                else
                {
                    // Click-to-walk mode stores the clicked collider and leaves handling it to
                    // goPlayer.
                    if (touchInput.pressed&& UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null)
                    {
                        RaycastHit hit;
                        Physics.Raycast(Camera.main.ScreenPointToRay(touchInput.position), out hit);
                        GameObject clicked = hit.collider != null ? hit.collider.gameObject : null;
                        if(clicked!=null)
                        tO = clicked;


                    }
                    if (this.isMoving == 0)
                    {
                        goPlayer();
                    }
                }
                
            }
        }
        if (isPlayer)
        {
            // Key handlers that change HP or MP directly, redraw the terrain, or step the height
            // layer up or down and redraw.
            if (Input.GetKeyDown(KeyCode.I))
            {
                if (this.statistics.HP < 10)
                    this.statistics.HP++;
            }
            if (Input.GetKeyDown(KeyCode.U))
            {
                this.statistics.HP--;
            }
            if (Input.GetKeyDown(KeyCode.Y))
            {
                this.statistics.MP++;
            }
            if (Input.GetKeyDown(KeyCode.T))
            {
                this.statistics.MP--;
            }
            if (Input.GetKeyDown(KeyCode.R))
            {
                reloadBlocks(false);
            }
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                characterH++;
                reloadBlocks(true);
            }
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                characterH--;
                reloadBlocks(false);
            }
        }
        // Sets HP to 0 on every object tagged "enemy"; their own FixedUpdate then starts their
        // death.
        if (Input.GetKeyDown(KeyCode.X) && isPlayer)
        {
            var g = GameObject.FindGameObjectsWithTag("enemy");
            foreach (GameObject gg in g)
                gg.GetComponent<characterWalking>().statistics.HP = 0;
        }
    }
    /// <summary>
    /// The last clicked collider in click-to-walk mode, waiting for goPlayer to handle it.
    /// </summary>
    GameObject tO;


    public CurrentStatistics statistics;
    public BaseStatistics baseStatistics;

    [HideInInspector]
    public itemSlot selectedWeapon;

    public int characterX;
    public int characterZ;
    public int characterH;

    /// <summary>
    /// The tile the current step started from; moveMid interpolates from here to
    /// characterX/characterZ, and both match once isMoving reaches 0.
    /// </summary>
    public int pcX;
    public int pcZ;

    [HideInInspector]
    public float php;

    /// <summary>
    /// Redraws the square of side 2*loader+1 around the character. Underground (characterH &lt; 0)
    /// every tile is redrawn at that layer. Otherwise tiles of the previous area get the 1000 that
    /// startLoad passes for tiles outside the area, and tiles of the current area get characterH;
    /// area-0 tiles are skipped unless forceAll is set.
    /// </summary>
    void reloadBlocks(bool forceAll)
    {
        
        for (int i = characterX - loader; i <= characterX + loader; i++)
        {
            for (int j = characterZ - loader; j <= characterZ + loader; j++)
            {
                int id = terrainMaker.areaId(i, j);
                if (characterH < 0)
                    terrainMaker.reloadBlock(i, j, characterH);
                else
                {
                    if (id == lastAreaId && (id != 0 || forceAll))
                        terrainMaker.reloadBlock(i, j, 1000);
                    if (id == areaId && (id != 0 || forceAll))
                        terrainMaker.reloadBlock(i, j, characterH);
                }
            }
        }
    }

    /// <summary>
    /// Locks the character for 40 ticks while the block window is open, so blocking costs the same
    /// time as it protects; it does nothing while paused.
    /// </summary>
    public void block()
    {
        if (!globalVariables.paused)
        {
            addEffect(0, 40, 0);
            isMoving = 40;
            isBlocking = 40;
        }
    }

    /// <summary>
    /// Initial terrain load around the spawn tile, using the same area rule as go;
    /// characterX/characterZ must be set first. It ends by registering the character in the entity
    /// grid.
    /// </summary>
    public void startLoad()
    {
        
        for (int i = characterX - loader; i <= characterX + loader; i++)
        {
            for (int j = characterZ - loader; j <= characterZ + loader; j++)
            {
                if (terrainMaker.areaId(i, j) != terrainMaker.areaId(characterX, characterZ) || terrainMaker.areaId(characterX, characterZ) == 0)
                    terrainMaker.loadBlock(i, j, 1000);
                else
                    terrainMaker.loadBlock(i, j, characterH);
            }
        }
        terrainMaker.setEntity(characterX, characterZ, this.gameObject);
    }
    private void OnDestroy()
    {
        clickHelper.clickable.Remove(this.gameObject);
    }
    /// <summary>
    /// Registers the character for clickHelper lookups, which OnDestroy undoes, and makes its
    /// current tile the walk target.
    /// </summary>
    void Start()
    {
        clickHelper.clickable.Add(this.gameObject);
        tX = characterX;
        tZ = characterZ;
        // GameObject.Find only returns active objects, so the first instance to start caches the
        // shared dialog UI before hiding it.
        if (dialogUI == null)
        {
            dialogUI = GameObject.Find("dialogUI");
            dialogUI.SetActive(false);
        }
        if (questUI == null)
        {
            questUI = GameObject.Find("questUI");
            GameObject.Find("characterUI").SetActive(false);
        }
        RecountStats();
        // Random.Range with int bounds excludes the maximum, so the colour is 1 to 4.
        col = UnityEngine.Random.Range(1, 5);
        m8.GetComponentInChildren<setColor>().set(col);
        if (m8.transform.Find("weapon3D") != null)
        {
            weapon3D = m8.transform.Find("weapon3D").gameObject;
        }
    }
    /// <summary>
    /// Linear blend from before to now as isMoving counts down: with moveTicks 8 and isMoving 6 it
    /// gives (now*2 + before*6)/8, a quarter of the way.
    /// </summary>
    float moveMid(float now, float before)
    {
        return (now * (statistics.moveTicks - isMoving) + before * isMoving) / (statistics.moveTicks);
    }
    bool directControl = true;
    /// <summary>
    /// Mirror of getAttacked for healing: HP is clamped to maxHP, with green floating text.
    /// </summary>
    public void getHealed(GameObject g,float amount)
    {
        statistics.HP =Mathf.Clamp( statistics.HP + amount, 0, statistics.maxHP);
        var u = Instantiate(globalVariables.floatUpText, this.transform.position + new Vector3(0, 14, 0), Quaternion.Euler(0, 0, 0));
        u.GetComponent<TextMesh>().text = "+" + ((int)amount).ToString();
        u.transform.parent = this.transform;
        u.GetComponent<TextMesh>().color = Color.green;
    }
    /// <summary>
    /// -1 means alive. Any other value counts down to 0, at which point death is resolved once and
    /// it becomes -2.
    /// </summary>
    public int dieTicks = -1;
    /// <summary>
    /// Per-tick simulation for every character; apart from the weapon display, nothing runs while
    /// globalVariables.paused is set.
    /// </summary>
    private void FixedUpdate()
    {
        if (weapon3D != null)
        {
            if (this.selectedWeapon != null)
            {
                // The exact type test means only items whose type is exactly weapon are drawn;
                // anything else clears the display.
                if (this.selectedWeapon.held.GetType() == typeof(weapon))
                {
                    weapon3D.GetComponent<weapon3DDisplayer>().Display((weapon)this.selectedWeapon.held);
                }
                else
                {
                    weapon3D.GetComponent<weapon3DDisplayer>().Display(null);
                }
            }
            else
                weapon3D.GetComponent<weapon3DDisplayer>().Display(null);
        }
        if (!globalVariables.paused)
        {
            if (isBlocking>0)
            {
                isBlocking--;
            }
            if (redTicks > 0)
            {
                redTicks--;
            }
            if (redTicks == 0)
                m8.GetComponentInChildren<setColor>().set(col);

            // Any HP drop since the last tick turns the model colour 0 for 30 ticks, after which
            // it returns to col.
            if (statistics.HP < php)
            {
                redTicks = 30;
                m8.GetComponentInChildren<setColor>().set(0);
            }
            php = statistics.HP;
            if (Input.GetKey(KeyCode.Escape))
            {

                endgame();
            }
            // An attack queued by setAttack lands once the hop stops rising: attackTicks 15 gives
            // jumpsp 0.75, which reaches 0 or below after about 8 ticks, near the top of the hop.
            if (jumpsp <= 0 && w84attack)
            {
                attack();
            }
            // Death starts once: players take 100 ticks, mobs 10. Regeneration stops from then on.
            if (statistics.HP <= 0&&this.dieTicks==-1)
            {
                if (isPlayer)
                    dieTicks = 100;
                else
                    dieTicks = 10;
            }
            if (dieTicks == -1)
                statistics.HP = Mathf.Clamp(statistics.HP + statistics.healthRegeneration, 0, statistics.maxHP);

            if (dieTicks != -1 )
            {
                if (dieTicks > 0)
                    dieTicks--;
                if (dieRot != 90)
                    dieRot += 5f;
                if (dieTicks == 0)
                {
                    // -2 marks death as resolved, so none of this block runs again.
                    dieTicks = -2;
                    terrainMaker.setEntity(this.characterX, this.characterZ, null);

                    if (isPlayer)
                    {
                        globalVariables.GetRekt();
                    }
                    else
                    {
                        // A dead mob is retagged "container", so interact mode opens it as a
                        // container.
                        this.gameObject.tag = "container";
                        if (lastAttacker)
                        {
                            {
                                if (statistics.bounty > 0)
                                    Log.LogEvent("SL");
                                // The bounty is zeroed after it is paid, so it is paid only once.
                                lastAttacker.GetComponent<characterWalking>().statistics.XP += this.statistics.bounty;
                                this.statistics.bounty = 0;
                            }
                        }
                    }
                }
            }

            if (isPlayer)
            {
                // Chunks are 128 tiles wide. With chunkX 0 the player is kept between tiles 192
                // and 320, and pushes are triggered whenever it leaves that band.
                if (characterX < (tr.chunkX + 1) * 128 + 64)
                    tr.pushTerrainXU();
                if (characterX > (tr.chunkX + 3) * 128 - 64)
                    tr.pushTerrainXD();
                if (characterZ < (tr.chunkZ + 1) * 128 + 64)
                    tr.pushTerrainZU();
                if (characterZ > (tr.chunkZ + 3) * 128 - 64)
                    tr.pushTerrainZD();
            }
            if (this.isPlayer)
                cam.transform.rotation = Quaternion.Euler(new Vector3(60, camrot, 0));
            // odlRot gives the signed shortest turn. When what remains fits in one step, pvrot
            // snaps to the target; otherwise it advances by tckrot and wraps into 0..360.
            if (Mathf.Abs(odlRot(pvrot % 360, avrot % 360)) <= Mathf.Abs(tckrot))
            {
                pvrot = avrot;
            }
            else
            {
                pvrot = pvrot + tckrot;
                if (pvrot < 0)
                    pvrot += 360;
                if (pvrot > 360)
                    pvrot -= 360;

            }

            m8.transform.rotation = Quaternion.Euler(dieRot, pvrot, 0);
            // A hop below ground ends it; while airborne, the speed drops by 0.1 per tick and only
            // the model m8 is raised, not the body.
            if (jumph < 0)
            {
                jumph = 0;
                jumpsp = 0;
            }
            if (jumph > 0)
            {
                jumpsp -= 0.1f;
            }
            if (jumpsp != 0)
            {
                jumph += jumpsp;
                var h = this.transform.position;
                if (jumph < 0) jumph = 0;
                h.y += jumph;
                m8.transform.position = h;
            }
            if (isMoving != 0)
            {
                isMoving--;
                // At the end of a step the start tile catches up to the new tile, so the next
                // interpolation begins from here.
                if (isMoving == 0)
                {
                    pcX = characterX;
                    pcZ = characterZ;
                }
                // Tiles are 8 world units apart. Above ground the height blends the terrain
                // heights of both tiles plus 64 plus 12 per layer; underground it is 12 per layer
                // only.
                transform.position = new Vector3(moveMid(characterX, pcX) * 8, characterH>=0? moveMid((int)terrainMaker.getH(characterX, characterZ), (int)terrainMaker.getH(pcX, pcZ)) + 64 + characterH * 12:characterH*12, moveMid(characterZ, pcZ) * 8);
            }
            else if (!this.isPlayer)
            {
                // Idle mobs ask mobLogic for their next action every tick.
                this.GetComponent<mobLogic>().move();
            }
            if (isPlayer)
            {
                if (Input.GetKey(KeyCode.Q))
                {
                    camrot -= 1;
                }
                if (Input.GetKey(KeyCode.E))
                {
                    camrot += 1;
                }
                if (camrot < 0)
                    camrot += 360;
                if (camrot > 360)
                    camrot -= 360;
            }
        }
    }
    /// <summary>
    /// Maps a yaw to the nearest facing after folding it into -360..360, e.g. 100 degrees returns
    /// 3. 90 degrees gives 3, not 1, because a facing's yaw is charRot * -90.
    /// </summary>
    int nearestRot(float ang)
    {
        while (ang < -360)
            ang += 360;
        while (ang > 360)
            ang -= 360;
        if (ang > -45 && ang <= 45 || ang <= -315 || ang > 315)
            return 0;
        if (ang > 45 && ang <= 135 || ang <= -225 && ang > -315)
            return 3;
        if (ang > 135 && ang <= 225 || ang <= -135 && ang > -225)
            return 2;
        if (ang > 225 && ang <= 315 || ang <= -45 && ang > -135)
            return 1;
        return -1;
    }
    /// <summary>
    /// Signed shortest turn from rot1 to rot2 in degrees: odlRot(350, 10) is +20 and odlRot(10,
    /// 350) is -20.
    /// </summary>
    float odlRot(float rot1, float rot2)
    {

        int znak = 1;
        while (rot1 < 0)
            rot1 += 360;
        while (rot2 < 0)
            rot2 += 360;
        while (rot1 > 360)
            rot1 -= 360;
        while (rot2 > 360)
            rot2 -= 360;
        // Swaps the two angles without a temporary so that rot1 <= rot2, and flips the sign to
        // match.
        if (rot1 > rot2)
        {
            znak = -1;
            rot1 = rot1 + rot2;
            rot2 = rot1 - rot2;
            rot1 = rot1 - rot2;
        }
        if (rot2 - rot1 < rot1 + 360 - rot2) return (znak * (rot2 - rot1));
        else return (-znak * (rot1 + 360 - rot2));
    }
    public enum damageType
    {
        magic,
        cut,
        tru
    }
    public enum weaponType
    {
        melee,
        ranged
    }
    /// <summary>
    /// Resolves the attack queued by setAttack, then clears it and eases the facing to the nearest
    /// cardinal over half of attackTicks.
    /// </summary>
    public void attack()
    {
        m8.transform.rotation = Quaternion.Euler(dieRot, avrot, 0);
        if (wType == weaponType.melee)
        {
            // A melee attack uses the fist unless the selected item is exactly of type weapon.
            var we = weaponCreator.fist;
            if (this.selectedWeapon != null)
                if (this.selectedWeapon.held != null)
                    if (this.selectedWeapon.held.GetType() == typeof(weapon))
                        we = (weapon)this.selectedWeapon.held;
            // Unity's bool test on a GameObject is also false for a destroyed target.
            if (attacked)
            {
                // Range is measured in world units between the two bodies; adjacent tiles are 8
                // units apart.
                if ((attacked.transform.position - this.transform.position).magnitude < we.range)
                {
                    var d = attacked.GetComponent<characterWalking>().getAttacked(this.gameObject, we.dmg, damageType.cut);
                    if (we.enchant != null)
                        if (d)
                            we.enchant.inflict(attacked);
                }
            }
        }
        else
        {
            if (attacked)
            {
                // A ranged attack costs 1 MP and does nothing when MP is not above 0; the
                // projectile's damage is scaled by magicMultipler.
                if (this.statistics.MP > 0)
                {
                    
                    this.statistics.MP -= 1;
                    var g = l.launch();
                    g.GetComponent<fixedTargetProjectile>().target = attacked.transform;
                    g.GetComponent<fixedTargetProjectile>().cw = this;
                    g.GetComponent<fixedTargetProjectile>().damage *= this.statistics.magicMultipler;
                }
            }
        }
        attacked = null;
        w84attack = false;
        pvrot = avrot;
        charRot = nearestRot(pvrot);
        avrot = charRot * -90;
        tckrot = (odlRot(pvrot, avrot) / this.statistics.attackTicks) * 2;

    }
    /// <summary>
    /// Queues an attack on g1: it turns toward it, locks the character for attackTicks, starts a
    /// hop, and sets w84attack so FixedUpdate calls attack at the top of the hop.
    /// </summary>
    public void setAttack(GameObject g1)
    {
        attacked = g1;
        var angle = new Vector2(g1.transform.position.x - this.transform.position.x, g1.transform.position.z - this.transform.position.z);
        var rot = -Mathf.Atan2(angle.y, angle.x) * 180 / Mathf.PI;
        isMoving = this.statistics.attackTicks;
        jumpsp = 0.05f * statistics.attackTicks;
        w84attack = true;
        pvrot = this.charRot * -90;
        avrot = rot;
        tckrot = (odlRot(pvrot, avrot) / this.statistics.attackTicks) * 2;
    }
    /// <summary>
    /// Turns to facing r on the spot over moveTicks with a hop, and locks the character for that
    /// time.
    /// </summary>
    public void rotate(int r)
    {
        terrainMaker.setEntity(this.characterX, this.characterZ, null);
        pvrot = this.charRot * -90;
        avrot = r * -90;
        if (avrot < 0) avrot += 360;
        if (pvrot < 0) pvrot += 360;
        tckrot = (odlRot(pvrot, avrot) / this.statistics.moveTicks);
        jumpsp = 0.05f * this.statistics.moveTicks;
        this.charRot = r;
        isMoving = this.statistics.moveTicks;
        terrainMaker.setEntity(this.characterX, this.characterZ, this.gameObject);
    }
    /// <summary>
    /// Turns to facing r and steps one tile if terrainMaker allows it. A refused step still uses up
    /// moveTicks. For the player, the loaded square shifts by one row or column, reusing or loading
    /// the leading edge and unloading the trailing one.
    /// </summary>
    public void go(int r)
    {
        terrainMaker.setEntity(this.characterX, this.characterZ, null);
        pvrot = this.charRot * -90;
        avrot = r * -90;
        if (avrot < 0) avrot += 360;
        if (pvrot < 0) pvrot += 360;
        tckrot = (odlRot(pvrot, avrot) / this.statistics.moveTicks);
        jumpsp = 0.05f * this.statistics.moveTicks;
        this.charRot = r;
        isMoving = this.statistics.moveTicks;
        // For +X the column leaving the square is reused as the new leading column instead of
        // being unloaded and loaded.
        if (charRot == 0 && terrainMaker.enterable(characterX + 1, characterZ, 0))
        {
            characterX++;
            if (isPlayer)
            for (int j = characterZ - loader; j <= characterZ + loader; j++)
            {
                if (terrainMaker.areaId(characterX + loader, j) != terrainMaker.areaId(characterX, characterZ) || terrainMaker.areaId(characterX, characterZ) == 0)
                    terrainMaker.reuseBlock(characterX - loader - 1, j, characterX + loader, j, 1000);
                else
                    terrainMaker.reuseBlock(characterX - loader - 1, j, characterX + loader, j, characterH);
            }
        }
        if (charRot == 1 && terrainMaker.enterable(characterX, characterZ + 1, 1))
        {
            characterZ++;
            if (isPlayer)
            for (int j = characterX - loader; j <= characterX + loader; j++)
            {
                if (terrainMaker.areaId(j, characterZ + loader) != terrainMaker.areaId(characterX, characterZ) || terrainMaker.areaId(characterX, characterZ) == 0)
                    terrainMaker.loadBlock(j, characterZ + loader, 1000);
                else
                    terrainMaker.loadBlock(j, characterZ + loader, characterH);
                terrainMaker.unloadBlock(j, characterZ - loader - 1);
            }
        }
        if (charRot == 2 && terrainMaker.enterable(characterX - 1, characterZ, 2))
        {
            characterX--;
            if (isPlayer)
            for (int j = characterZ - loader; j <= characterZ + loader; j++)
            {
                if (terrainMaker.areaId(characterX - loader, j) != terrainMaker.areaId(characterX, characterZ) || terrainMaker.areaId(characterX, characterZ) == 0)
                    terrainMaker.loadBlock(characterX - loader, j, 1000);
                else
                    terrainMaker.loadBlock(characterX - loader, j, characterH);
                terrainMaker.unloadBlock(characterX + loader + 1, j);
            }
        }
        if (charRot == 3 && terrainMaker.enterable(characterX, characterZ - 1, 3))
        {
            characterZ--;
            if (isPlayer)
            for (int j = characterX - loader; j <= characterX + loader; j++)
            {
                if (terrainMaker.areaId(j, characterZ - loader) != terrainMaker.areaId(characterX, characterZ) || terrainMaker.areaId(characterX, characterZ) == 0)
                    terrainMaker.loadBlock(j, characterZ - loader, 1000);
                else
                    terrainMaker.loadBlock(j, characterZ -loader, characterH);
                terrainMaker.unloadBlock(j, characterZ + loader + 1);
            }
        }
        terrainMaker.setEntity(this.characterX, this.characterZ, this.gameObject);
    }
    /// <summary>
    /// Same as go but with no enterable check, so the step always happens, and every direction uses
    /// load and unload.
    /// </summary>
    public void goUnrestricted(int r)
    {
        terrainMaker.setEntity(this.characterX, this.characterZ, null);
        pvrot = this.charRot * -90;
        avrot = r * -90;
        if (avrot < 0) avrot += 360;
        if (pvrot < 0) pvrot += 360;
        tckrot = (odlRot(pvrot, avrot) / this.statistics.moveTicks);
        jumpsp = 0.05f * this.statistics.moveTicks;
        this.charRot = r;
        isMoving = this.statistics.moveTicks;
        if (charRot == 0)
        {
            characterX++;
            if (isPlayer)
            for (int j = characterZ - loader; j <= characterZ + loader; j++)
            {
                if (terrainMaker.areaId(characterX + loader, j) != terrainMaker.areaId(characterX, characterZ) || terrainMaker.areaId(characterX, characterZ) == 0)
                    terrainMaker.loadBlock(characterX + loader, j, 1000);
                else
                    terrainMaker.loadBlock(characterX + loader, j, characterH);
                terrainMaker.unloadBlock(characterX - loader - 1, j);
            }
        }
        if (charRot == 1)
        {
            characterZ++;
            if (isPlayer)
            for (int j = characterX - loader; j <= characterX + loader; j++)
            {
                if (terrainMaker.areaId(j, characterZ + loader) != terrainMaker.areaId(characterX, characterZ) || terrainMaker.areaId(characterX, characterZ) == 0)
                    terrainMaker.loadBlock(j, characterZ + loader, 1000);
                else
                    terrainMaker.loadBlock(j, characterZ + loader, characterH);
                terrainMaker.unloadBlock(j, characterZ - loader - 1);
            }
        }
        if (charRot == 2)
        {
            characterX--;
            if (isPlayer)
            for (int j = characterZ - loader; j <= characterZ + loader; j++)
            {
                if (terrainMaker.areaId(characterX - loader, j) != terrainMaker.areaId(characterX, characterZ) || terrainMaker.areaId(characterX, characterZ) == 0)
                    terrainMaker.loadBlock(characterX - loader, j, 1000);
                else
                    terrainMaker.loadBlock(characterX - loader, j, characterH);
                terrainMaker.unloadBlock(characterX + loader + 1, j);
            }
        }
        if (charRot == 3)
        {
            characterZ--;
            if (isPlayer)
            for (int j = characterX - loader; j <= characterX + loader; j++)
            {
                if (terrainMaker.areaId(j, characterZ - loader) != terrainMaker.areaId(characterX, characterZ) || terrainMaker.areaId(characterX, characterZ) == 0)
                    terrainMaker.loadBlock(j, characterZ - loader, 1000);
                else
                    terrainMaker.loadBlock(j, characterZ - loader, characterH);
                terrainMaker.unloadBlock(j, characterZ + loader + 1);
            }
        }
        terrainMaker.setEntity(this.characterX, this.characterZ, this.gameObject);
    }
}
