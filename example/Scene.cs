// The game's scene, built in code as Unity would load it: every object the scripts look up, with the
// inspector values the code implies. Art is blank placeholders. Objects Start in the order made here.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The player's starting cell. World positions are cells times 8, as the campfire position and
    /// Program's cell command use.
    /// </summary>
    public const int StartX = 40, StartZ = 37;

    static GameObject Obj(string name, GameObject parent, params Type[] types)
    {
        var g = new GameObject(name, types);
        if (parent != null) g.transform.SetParent(parent.transform);
        return g;
    }

    static GameObject Prefab(string name, params Type[] types)
    {
        return GameObject.CreatePrefab(name, types);
    }

    /// <summary>A UI object at screen pixel (x, y) relative to its parent, w by h.</summary>
    static GameObject UI(string name, GameObject parent, float x, float y, float w, float h, params Type[] types)
    {
        // RectTransform goes first in the component list so the object's transform is a
        // RectTransform; the cast two lines below depends on this.
        var all = new Type[types.Length + 1];
        all[0] = typeof(RectTransform);
        types.CopyTo(all, 1);
        var g = new GameObject(name, all);
        var rt = (RectTransform)g.transform;
        rt.sizeDelta = new Vector2(w, h);
        if (parent != null) rt.SetParent(parent.transform);
        // The position is set after parenting, so x and y are offsets from the parent; a slot at
        // -50 sits 50 pixels left of its row's centre.
        rt.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static Material[] Materials(string name, int n)
    {
        var m = new Material[n];
        // Red rises and blue falls with the index, so the materials are easy to tell apart. With n
        // = 5, material 2 is (0.4, 0.5, 0.6).
        for (int i = 0; i < n; i++) m[i] = new Material { name = name + "_" + i, color = new Color(i / (float)n, 0.5f, 1 - i / (float)n) };
        return m;
    }

    static Sprite[] Sprites(string name, int n)
    {
        var s = new Sprite[n];
        for (int i = 0; i < n; i++) s[i] = new Sprite { name = name + "_" + i };
        return s;
    }

    static Gradient Gradient(Color a, Color b)
    {
        var g = new Gradient();
        // Only the colour keys change; the gradient's current alpha keys are passed back in as
        // they are.
        g.SetKeys(new[] { new GradientColorKey(a, 0), new GradientColorKey(b, 1) }, g.alphaKeys);
        return g;
    }

    /// <summary>A placed object: its model and the objectInfo that loadBlock fills.</summary>
    static GameObject MapObject(string name)
    {
        var g = Prefab(name, typeof(objectInfo));
        g.AddComponent<MeshRenderer>();
        return g;
    }

    /// <summary>The weapon picture: material, shade, aura (pulsing) and overlay layers.</summary>
    static void WeaponDisplayer(GameObject parent)
    {
        var d = UI("weapon_displayer", parent, 0, 0, 40, 40, typeof(weaponDisplayer));
        UI("material", d, 0, 0, 40, 40, typeof(Image));
        UI("shade", d, 0, 0, 40, 40, typeof(Image));
        // The aura layer starts inactive.
        UI("aura", d, 0, 0, 40, 40, typeof(Image), typeof(gradientPulse)).SetActive(false);
        UI("overlay", d, 0, 0, 40, 40, typeof(Image));
    }

    /// <summary>A slot picture: its item sprite, count or tier, and weapon layers.</summary>
    static void SlotParts(GameObject slot)
    {
        UI("item", slot, 0, 0, 40, 40, typeof(Image));
        // The count text sits in the lower right of the 44 pixel slot, 12 right and 12 down from
        // its centre.
        UI("number", slot, 12, -12, 20, 14, typeof(Text));
        WeaponDisplayer(slot);
    }

    /// <summary>A 6 by 3 inventory panel: "main/row i/slot j".</summary>
    static GameObject Inventory(string name, GameObject parent, float x)
    {
        // The panel is centred at height 300 of the 600 pixel screen, at horizontal position x.
        var eq = UI(name, parent, x, 300, 170, 320, typeof(vInvenory), typeof(VerticalLayoutGroup), typeof(eqHandler));
        var main = UI("main", eq, 0, 0, 170, 320);
        for (int i = 0; i < 6; i++)
        {
            // Row i sits at y = 125 - 50i, so the six rows run from 125 down to -125, 50 apart
            // around the panel's centre.
            var row = UI("row " + i, main, 0, 125 - i * 50, 170, 50);
            for (int j = 0; j < 3; j++)
            {
                // Columns sit at -50, 0 and 50.
                var slot = UI("slot " + j, row, -50 + j * 50, 0, 44, 44, typeof(Image), typeof(vSlot));
                // Every slot points back at the vInvenory of its own panel, so the slots in eqLeft
                // and eqRight belong to different panels.
                slot.GetComponent<vSlot>().inv = eq.GetComponent<vInvenory>();
                SlotParts(slot);
            }
        }
        return eq;
    }

    /// <summary>The box that taps and blasts find on a character other than the player.</summary>
    static void Hitbox(GameObject g)
    {
        var hit = Obj("hitbox", g, typeof(BoxCollider));
        // The box is 8 wide and deep, like a cell, and 40 high, with its centre 14 below the
        // character's origin, so it spans y -34 to 6.
        hit.GetComponent<BoxCollider>().center = new Vector3(0, -14, 0);
        hit.GetComponent<BoxCollider>().size = new Vector3(8, 40, 8);
    }

    /// <summary>A character: the model m8 (colours, weapon, effects).</summary>
    static GameObject Character(GameObject g, float hp, int agility, float bounty, float armor)
    {
        var m8 = Obj("m8", g, typeof(MeshRenderer), typeof(setColor));
        // Five skin materials are handed to setColor.
        m8.GetComponent<setColor>().mat = Materials("skin", 5);
        var cw = g.AddComponent<characterWalking>();
        cw.m8 = m8;
        cw.baseStatistics = new characterWalking.BaseStatistics { baseHP = hp, baseMP = 20, baseHPRegeneration = 0.01f, agility = agility, vitality = 1, soccery = 1, strength = 1, baseBounty = bounty };
        // Magic resist is always half the armor: a bear with armor 20 gets 10.
        cw.statistics = new characterWalking.CurrentStatistics { armor = armor, magicResist = armor / 2 };
        cw.mode = characterWalking.Mode.fight;
        return m8;
    }

    static GameObject Mob(string name, inventory.inventoryType type, mobLogic.mobType logic, float hp, int agility, float bounty, float armor)
    {
        var g = Prefab(name);
        g.tag = "mob";
        Character(g, hp, agility, bounty, armor);
        // The mob's behaviour type and its inventory type are set on the prefab, so every copy
        // made from it starts with them.
        g.AddComponent<mobLogic>().type = logic;
        g.AddComponent<inventory>().typ = type;
        Hitbox(g);
        return g;
    }

    static GameObject Place(GameObject prefab, int x, int z)
    {
        // Place copies the prefab and sets the start cell on the copy only.
        var g = UnityEngine.Object.Instantiate(prefab);
        g.GetComponent<characterWalking>().characterX = x;
        g.GetComponent<characterWalking>().characterZ = z;
        return g;
    }

    public static void Build()
    {
        // These sizes are the ones ToScreen and the UI pixel positions below assume.
        Screen.width = 800;
        Screen.height = 600;

        // Item ids: weapons exactly where weaponCreator fills them (1, 5 to 11), 4 the wand, 14 meat, 15 gold.
        var items = Obj("itemHandler", null, typeof(itemHandler)).GetComponent<itemHandler>();
        // names, prices, isWeapon and sprites are all indexed by item id, so each needs 16
        // entries; id 8 is the longsword at price 30.
        items.names = new[] { "nothing", "shortsword", "health potion", "mana potion", "wand", "battleaxe", "halberd", "mace", "longsword", "dagger", "waraxe", "fang", "bear skin", "bone", "meat", "gold" };
        items.prices = new float[] { 0, 10, 25, 30, 100, 20, 50, 20, 30, 12, 23, 60, 15, 2, 3, 1 };
        items.isWeapon = new bool[16];
        foreach (int i in new[] { 1, 5, 6, 7, 8, 9, 10, 11 }) items.isWeapon[i] = true;
        items.sprites = Sprites("item", 16);
        // weaponCreator gets an empty texture array.
        Obj("weaponCreator", null, typeof(weaponCreator)).GetComponent<weaponCreator>().mats1 = new Texture[0];

        // Status effects 0 to 4: block, stun, frost, ignite, "being OP".
        var effects = new GameObject[5];
        Type[] kinds = { typeof(blockEffect), typeof(stunEffect), typeof(frostEffect), typeof(igniteEffect), typeof(fuckUEffect) };
        // Effect prefab i carries kinds[i], so the order of kinds must follow the numbering in the
        // comment above.
        for (int i = 0; i < 5; i++) effects[i] = Prefab("effect_" + i, typeof(destroyAfter), kinds[i]);
        Obj("statusEffects", null, typeof(statusEffects)).GetComponent<statusEffects>().go1 = effects;

        // The screen: its UI, made before the Starts that look it up and hide it.
        var canvas = UI("canvas", null, 0, 0, 800, 600);
        // The dialog box sits low and centred, at (400, 100), 600 by 150.
        var dialogUI = UI("dialogUI", canvas, 400, 100, 600, 150);
        var textArea = UI("textArea", dialogUI, 0, 0, 600, 150);
        UI("main", textArea, 0, 0, 600, 150, typeof(Text), typeof(dialogHandler));

        var characterUI = UI("characterUI", canvas, 0, 0, 800, 600);
        var questUI = UI("questUI", characterUI, 400, 300, 300, 400, typeof(questHandler), typeof(questListScaler));
        var questName = UI("questName", questUI, 0, 180, 300, 30, typeof(Text), typeof(fontSizeScaleToRect));
        questName.GetComponent<fontSizeScaleToRect>().scale = 0.8f;
        var questLore = UI("questLore", questUI, 0, -150, 300, 80, typeof(Text));
        var tasks = UI("tasks", questUI, 0, 0, 300, 150, typeof(objectiveListScaler));
        // Prefab adds no RectTransform of its own, unlike UI, so these entries list it themselves
        // and set their size by hand.
        var questEntry = Prefab("questEntry", typeof(RectTransform), typeof(setQuest));
        ((RectTransform)questEntry.transform).sizeDelta = new Vector2(280, 30);
        var title = Obj("quest", questEntry, typeof(RectTransform), typeof(Text), typeof(setQuestDisplay));
        ((RectTransform)title.transform).sizeDelta = new Vector2(280, 30);
        var objective = Prefab("objective", typeof(RectTransform), typeof(Text), typeof(setObjective));
        ((RectTransform)objective.transform).sizeDelta = new Vector2(280, 20);
        var qh = questUI.GetComponent<questHandler>();
        // questHandler builds its list from these two templates, placing entries under tasks and
        // filling questName and questLore.
        qh.basicQuestUI1 = questEntry;
        qh.basicObjectiveClickObj1 = objective;
        qh.taskListParent1 = tasks;
        qh.questLore1 = questLore;
        qh.questName1 = questName;

        // The inventories and the hand stand beside characterUI, which the first character hides, so
        // that a body's inventory can open beside the player's; both start closed.
        var eqLeft = Inventory("eqLeft", canvas, 150);
        var eqRight = Inventory("eqRight", canvas, 650);
        eqLeft.SetActive(false);
        eqRight.SetActive(false);
        var handSlot = UI("handSlot", canvas, 0, 0, 44, 44, typeof(hand));
        SlotParts(handSlot);
        var descBox = UI("descBox", canvas, 400, 500, 200, 80, typeof(Image));
        var descText = UI("descText", descBox, 0, 0, 200, 80, typeof(Text));
        // fitSizeToText on the box is given the text inside it.
        descBox.AddComponent<fitSizeToText>().txt = descText.GetComponent<Text>();

        var castUI = UI("castUI", canvas, 400, 300, 300, 300);
        for (int i = 0; i < 8; i++)
        {
            // The eight runes are spread evenly around a circle of radius 112.5; rune 2 is at 90
            // degrees, which puts it at (0, 112.5).
            double a = i / 8.0 * 2 * Math.PI;
            var rune = UI("rune_" + i, castUI, (float)Math.Cos(a) * 112.5f, (float)Math.Sin(a) * 112.5f, 40, 40, typeof(Image), typeof(colorToLeft));
            rune.GetComponent<colorToLeft>().g = Gradient(Color.white, Color.yellow);
        }
        // The casting circle starts hidden.
        castUI.SetActive(false);

        var messanger = UI("messanger", canvas, 400, 560, 600, 30, typeof(messanger));
        UI("text", messanger, 0, 0, 600, 30, typeof(Text), typeof(scaleTextSizeToscreen)).GetComponent<scaleTextSizeToscreen>().scale = 0.04f;

        var loadingScreen = UI("loadingScreen", canvas, 400, 300, 800, 600);
        var loadingBar = UI("loadingBar", loadingScreen, 0, 0, 400, 20, typeof(Image));
        var loadingText = UI("loadingText", loadingScreen, 0, 40, 400, 30, typeof(Text));
        loadingText.GetComponent<Text>().text = "Loading...";

        // globalVariables: the floating damage text, slot backgrounds, town pieces and the marker material.
        var floatUp = Prefab("floatUpText", typeof(TextMesh), typeof(floatUpText), typeof(lookAtCam));
        floatUp.GetComponent<floatUpText>().maxTime = 60;
        floatUp.GetComponent<floatUpText>().speed = 0.2f;
        // Town pieces named by the .struct files: floor (shows whether someone stands on it), wall, roof.
        var floor = MapObject("floor");
        var floorStates = floor.AddComponent<multiStateObject>();
        // The floor's two state children are "empty" and "occupied", and only the first starts
        // active.
        floorStates.states = new[] { Obj("empty", floor), Obj("occupied", floor) };
        floorStates.states[1].SetActive(false);
        var globals = Obj("globalVariables", null, typeof(globalVariables)).GetComponent<globalVariables>();
        globals.floatUpText1 = floatUp;
        globals.slotBackgrounds1 = Sprites("slotBackground", 5);
        globals.mapObjects1 = new[] { floor, MapObject("wall"), MapObject("roof") };
        globals.questTextDisplayer1 = new GameObject[0];
        globals.mat1 = new Material { name = "marker" };
        // Mob spawning is switched on.
        globals.mobSpawning1 = true;

        // HUD: XP bar, HP and MP icons, mode icons, the minimap, the panel and quality buttons and the
        // plane test; they Start once globalVariables has found the player.
        var hud = UI("hud", null, 0, 0, 800, 600);
        var xpText = UI("xpText", hud, 400, 20, 400, 20, typeof(Text));
        UI("xpBar", hud, 400, 10, 400, 10, typeof(Image), typeof(xpBarFill)).GetComponent<xpBarFill>().text = xpText.GetComponent<Text>();
        for (int i = 0; i < 10; i++)
        {
            // Ten HP and ten MP icons sit 20 pixels apart at heights 580 and 560, each with its
            // index as threshold; hp_3 is at x 80 with minHP 3.
            UI("hp_" + i, hud, 20 + i * 20, 580, 20, 20, typeof(Image), typeof(renderIfHp)).GetComponent<renderIfHp>().minHP = i;
            UI("mp_" + i, hud, 20 + i * 20, 560, 20, 20, typeof(Image), typeof(renderIfMp)).GetComponent<renderIfMp>().minMP = i;
        }
        var minimap = UI("minimap", hud, 720, 520, 150, 150);
        var map = UI("map", minimap, 0, 0, 150, 150, typeof(setPos));
        // The minimap has three zoom values.
        map.GetComponent<setPos>().zoom = new float[] { 0.5f, 1, 2 };
        map.GetComponent<setPos>().im = new RawImage[9];
        for (int i = 0; i < 3; i++)
            for (int j = 0; j < 3; j++)
                map.GetComponent<setPos>().im[i * 3 + j] = UI("tile_" + i + "_" + j, map, (i - 1) * 50, (j - 1) * 50, 50, 50, typeof(RawImage)).GetComponent<RawImage>();
        for (int m = 0; m < 6; m++)
            UI("modeIcon_" + m, hud, 750, 40 + m * 30, 20, 20, typeof(Image), typeof(displayIfMode)).GetComponent<displayIfMode>().m = (characterWalking.Mode)m;
        UI("qualityButton", hud, 60, 20, 30, 30, typeof(Image), typeof(shadowButton));
        var inventoryButton = UI("inventoryButton", hud, 780, 300, 30, 30, typeof(Image), typeof(changeState));
        // The inventory button toggles the player's panel and the hand slot; eqRight is not in its
        // list.
        inventoryButton.GetComponent<changeState>().g = new[] { eqLeft, handSlot };
        var questButton = UI("questButton", hud, 780, 330, 30, 30, typeof(Image), typeof(changeState));
        // The quest button toggles characterUI.
        questButton.GetComponent<changeState>().g = new[] { characterUI };
        var planeText = UI("planeText", hud, 100, 100, 100, 20, typeof(Text));
        var planes = Obj("planeTest", null, typeof(instantietePlanes)).GetComponent<instantietePlanes>();
        planes.g = Prefab("plane", typeof(MeshRenderer));
        planes.t = planeText.GetComponent<Text>();

        // The world: colours of the map, the generator, the loader.
        var mt = Obj("mainTerrain", null, typeof(mainTerrain)).GetComponent<mainTerrain>();
        mt.colors = new Color[30];
        // Colours are derived from the index, as (i*37 mod 30, i*11 mod 30, i) over 30; entry 1 is
        // (7/30, 11/30, 1/30).
        for (int i = 0; i < 30; i++) mt.colors[i] = new Color((i * 37 % 30) / 30f, (i * 11 % 30) / 30f, i / 30f);
        // After the loop, entries 6 and 8 are overwritten with fixed colours.
        mt.colors[6] = new Color(0, 0.2f, 0.8f);
        mt.colors[8] = new Color(0.5f, 0.4f, 0.3f);
        // mainTerrain's map texture is 500 by 500 pixels, and the player's spawnMap gets the same
        // texture below.
        mt.t = new Texture2D(500, 500) { name = "bigMap" };
        var ground = Prefab("groundBlock", typeof(MeshRenderer), typeof(BoxCollider), typeof(blockInfo), typeof(waves));
        // The block's collider is 8 units on each side, the size of one cell.
        ground.GetComponent<BoxCollider>().size = new Vector3(8, 8, 8);
        ground.GetComponent<waves>().szped = 0.1f;
        ground.GetComponent<waves>().delta = 2;
        var tm = Obj("terrainMaker", null, typeof(terrainMaker)).GetComponent<terrainMaker>();
        tm.groundBlock1 = ground;
        tm.nullEntity1 = Prefab("nullEntity");
        tm.weed1 = MapObject("weed");
        tm.fence1 = MapObject("fence");
        tm.randomGrass1 = MapObject("grass");
        tm.randomStatue1 = MapObject("statue");
        tm.randomTree1 = new GameObject[6];
        // There are six tree models.
        for (int i = 0; i < 6; i++) tm.randomTree1[i] = MapObject("tree_" + i);
        tm.objects1 = new[] { MapObject("houseWall"), MapObject("houseRoof") };
        // There are nine ground materials.
        tm.ground1 = Materials("ground", 9);
        tm.midH1 = 10;
        tm.maxOnEdge1 = 0.5f;
        // There are six influence values.
        tm.influence1 = new float[] { 1, 1, 1, 1.2f, 1.5f, 2 };
        // terrainLoader starts after terrainMaker has handed it the seed.
        mt.tl = Obj("terrainLoader", tm.gameObject, typeof(terrainLoader)).GetComponent<terrainLoader>();

        var spawner = Obj("enemySpawner", null, typeof(enemySpawner)).GetComponent<enemySpawner>();
        // The numbers are HP, agility, bounty and armor: the bear has 60 HP, 4 agility, 30 bounty
        // and 20 armor.
        var bear = Mob("bear", inventory.inventoryType.bear, mobLogic.mobType.Aggresive, 60, 4, 30, 20);
        var chick = Mob("chick", inventory.inventoryType.chick, mobLogic.mobType.Spooked, 10, 8, 5, 0);
        var sheep = Mob("sheep", inventory.inventoryType.sheep, mobLogic.mobType.Passive, 30, 5, 10, 5);
        var demon = Mob("demon_brawler", inventory.inventoryType.demon_brawler, mobLogic.mobType.Aggresive, 150, 5, 80, 30);
        // The spawner uses the same four prefabs that are placed near the start below.
        spawner.mobs1 = new[] { bear, chick, sheep, demon };
        spawner.maxMobs1 = 20;

        var menu = Obj("menuHandler", null, typeof(menuHandler)).GetComponent<menuHandler>();
        menu.loadingScreen = loadingScreen;
        menu.loading = loadingBar.GetComponent<Image>();
        menu.leltext = loadingText.GetComponent<Text>();
        Obj("touchInput", null, typeof(touchInput));

        // The player.
        var me = Obj("me", null);
        me.tag = "Player";
        // The player has 100 HP, 6 agility, no bounty and 10 armor.
        var m8 = Character(me, 100, 6, 0, 10);
        var cw = me.GetComponent<characterWalking>();
        cw.isPlayer = true;
        cw.mode = characterWalking.Mode.fight;
        cw.blockPower = 30;
        // pcX and pcZ start at the same cell as characterX and characterZ.
        cw.characterX = cw.pcX = StartX;
        cw.characterZ = cw.pcZ = StartZ;
        cw.el = eqLeft;
        cw.er = eqRight;
        cw.hs = handSlot;
        // eqLeft shows the player's own inventory; eqRight gets none here.
        eqLeft.GetComponent<vInvenory>().inv1 = me.AddComponent<inventory>();
        me.GetComponent<inventory>().typ = inventory.inventoryType.human;
        me.AddComponent<spawnMap>().t = mt.t;
        var homing = Prefab("homing", typeof(fixedTargetProjectile), typeof(MeshRenderer));
        homing.GetComponent<fixedTargetProjectile>().speed = 2;
        homing.GetComponent<fixedTargetProjectile>().radius = 4;
        homing.GetComponent<fixedTargetProjectile>().damage = 30;
        var l = Obj("launcher", m8, typeof(launcher)).GetComponent<launcher>();
        l.projectile = homing;
        // The homing launcher starts disabled.
        l.enabled = false;
        cw.l = l;
        var explosion = Prefab("explosion", typeof(explosion), typeof(BoxCollider));
        explosion.GetComponent<explosion>().damage = 20;
        // The explosion's box is 24 units across, three cells wide.
        explosion.GetComponent<BoxCollider>().size = new Vector3(24, 24, 24);
        var shell = Prefab("shell", typeof(projectie), typeof(BoxCollider));
        shell.GetComponent<projectie>().speed = 2;
        shell.GetComponent<projectie>().speedLoss = 0.005f;
        shell.GetComponent<projectie>().explosion = explosion;
        shell.GetComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        // The shell's collider is a trigger.
        shell.GetComponent<BoxCollider>().isTrigger = true;
        // The model faces +x at rotation 0, so the cannon fires along the model's +x.
        var cannon = Obj("cannon", m8, typeof(launcher));
        cannon.GetComponent<launcher>().projectile = shell;
        // Turning 90 degrees about y points the launcher's forward along the model's +x.
        cannon.transform.localRotation = Quaternion.Euler(0, 90, 0);
        var weapon3D = Obj("weapon3D", m8, typeof(weapon3DDisplayer));
        Obj("overlay", weapon3D, typeof(MeshFilter), typeof(MeshRenderer));
        Obj("material", weapon3D, typeof(MeshFilter), typeof(MeshRenderer), typeof(gradientPulse3D));
        Obj("shadow", me, typeof(Projector), typeof(displatIfQuality), typeof(setRot));
        var cast = me.AddComponent<spellCasting>();
        cast.castUI = castUI;
        var meteor = Prefab("meteor", typeof(demancia), typeof(MeshRenderer));
        var spell = Prefab("spell", typeof(fixedTargetProjectile), typeof(MeshRenderer));
        spell.GetComponent<fixedTargetProjectile>().speed = 3;
        spell.GetComponent<fixedTargetProjectile>().radius = 4;
        spell.GetComponent<fixedTargetProjectile>().damage = 40;
        cast.spellObjs = new[] { meteor, spell };

        // The camera looks down at 60 degrees from behind the player, as characterWalking turns it.
        var cam = Obj("cam", null, typeof(Camera), typeof(follow));
        cam.tag = "MainCamera";
        cam.GetComponent<follow>().g = me;
        // The offset is the camera's own rotation applied to (0, 0, -200), so the camera sits 200
        // units back along its view line through the player. The player then projects to the
        // screen centre, (400, 300) in ToScreen.
        cam.GetComponent<follow>().pr = Quaternion.Euler(60, 45, 0) * new Vector3(0, 0, -200);
        cam.transform.rotation = Quaternion.Euler(60, 45, 0);
        cw.cam = cam;
        Obj("origin", null, typeof(zerro));

        // Wear for humanoids: seven pieces and their materials.
        var wear = Obj("wear", null, typeof(wearHandler)).GetComponent<wearHandler>();
        wear.objs = new GameObject[7];
        string[] pieces = { "head", "torso", "leftArm", "rightArm", "leftLeg", "rightLeg", "cape" };
        // Each of the seven pieces is a prefab with a MeshRenderer.
        for (int i = 0; i < 7; i++) wear.objs[i] = Prefab(pieces[i], typeof(MeshRenderer));
        wear.mats = Materials("cloth", 3);

        // Who stands near the start: a merchant, a bear, a sheep and a chick; further off, beyond the
        // aggressive mobs' reach, a demon tagged "enemy" for the X key.
        var merchantPrefab = Prefab("merchant");
        merchantPrefab.tag = "talk";
        Character(merchantPrefab, 100, 2, 0, 10);
        Hitbox(merchantPrefab);
        // Only the merchant is marked important.
        merchantPrefab.AddComponent<mobLogic>().isImportant = true;
        merchantPrefab.AddComponent<dialogable>();
        merchantPrefab.AddComponent<inventory>().typ = inventory.inventoryType.human;
        merchantPrefab.AddComponent<humanoid>();
        // The merchant stands at cell (37, 40), 3 west and 3 north of the player.
        var merchant = Place(merchantPrefab, StartX - 3, StartZ + 3);
        merchant.name = "merchant";
        // The bear is at (44, 37), the sheep at (36, 33) and the chick at (46, 31).
        Place(bear, StartX + 4, StartZ).name = "bear";
        Place(sheep, StartX - 4, StartZ - 4).name = "sheep";
        Place(chick, StartX + 6, StartZ - 6).name = "chick";
        // The demon is at cell (10, 27).
        var enemy = Place(demon, StartX - 30, StartZ - 10);
        enemy.name = "demon";
        // The "enemy" tag replaces the "mob" tag on this copy only; the spawner's demon prefab
        // keeps "mob".
        enemy.tag = "enemy";

        var campfire = Obj("campfire", null, typeof(fire), typeof(ParticleSystem), typeof(particleColor), typeof(spinMeRightRound));
        campfire.GetComponent<spinMeRightRound>().kier = new Vector3(0, 3, 0);
        campfire.GetComponent<particleColor>().g = Gradient(Color.red, Color.yellow);
        // The campfire is at x 304, two cells (16 units) west of the start cell's x of 320, at
        // height 70 and z 296.
        campfire.transform.position = new Vector3(StartX * 8 - 16, 70, StartZ * 8);

        var codec = Obj("formatowanie", null, typeof(formatowanie));
        var tex = new Texture2D(40, 30) { name = "sample" };
        // The left 20 columns get a colour that changes across the texture, and the right half is
        // white.
        for (int x = 0; x < 40; x++)
            for (int y = 0; y < 30; y++)
                tex.SetPixel(x, y, x < 20 ? new Color(x / 40f, y / 30f, 0.5f, 1) : Color.white);
        codec.GetComponent<formatowanie>().t1 = tex;
    }
}
