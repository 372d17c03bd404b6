/*
 * Tests spell casting through the rune window, then the HUD and smaller parts of the game: XP and
 * health icons, the minimap, pausing, quality, the texture codec, planes, task ids, humanoid
 * pieces and assorted behaviours. Trace builds the casting script that RunesCastSpells feeds to
 * Game.Do, and the HUD tests mostly read UI objects by path after some frames. Every test except
 * TaskIdsStartAtZeroThenTakeAFreeKey runs inside Game.Run after Game.Play; that one works on its
 * own load context's static task table, which it resets first.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpellHudTests
{
    /// <summary>Casting: the pressed pointer moved over the runes, then the window left to close.</summary>
    static string Trace(params int[] runes)
    {
        string s = "button me startCasting\nframes 1\n";
        // Only the first rune gets a down line, and each rune gets three frames. Trace(4, 6)
        // yields startCasting, frames 1, at rune_4, down, frames 3, at rune_6, frames 3, up,
        // frames 40. Runes are compared by value, so a later rune equal to the first gets another
        // down. No newline ends the script, so callers start theirs with one.
        foreach (int r in runes) s += "at canvas/castUI/rune_" + r + "\n" + (r == runes[0] ? "down\n" : "") + "frames 3\n";
        return s + "up\nframes 40";
    }

    [Fact]
    public void RunesCastSpells()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20");
            var bear = CombatTests.CalmBear();
            // Runes 4 then 6 close the window. Tapping the bear then casts for one MP, hurts it
            // and leaves the player in fight mode.
            Game.Do("frames 40\n" + Trace(4, 6));
            Assert.False(GameObject.Find("canvas/castUI"));
            float hp = bear.statistics.HP;
            Game.Do("at bear\ntap\nframes 30");
            Assert.Equal(Game.Player.statistics.maxMP - 1, Game.Player.statistics.MP, 2);
            Assert.True(bear.statistics.HP < hp);
            Assert.Equal(characterWalking.Mode.fight, Game.Player.mode);

            // Runes 6, 4, 7 are aimed at the bear's cell. MP falling from max − 1 to max − 3 shows
            // this spell cost 2, and it leaves the bear at 0 HP.
            Game.Do(Trace(6, 4, 7) + "\ncell " + bear.characterX + " " + bear.characterZ + "\ntap\nframes 30");
            Assert.Equal(Game.Player.statistics.maxMP - 3, Game.Player.statistics.MP, 2);
            Assert.Equal(0, bear.statistics.HP);

            // A single rune casts nothing: mode and MP stay as they were.
            Game.Do(Trace(1));
            Assert.Equal(characterWalking.Mode.fight, Game.Player.mode);
            Assert.Equal(Game.Player.statistics.maxMP - 3, Game.Player.statistics.MP, 2);
        });
    }
}

public class HudTests
{
    [Fact]
    public void XpBarIconsAndMinimap()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20");
            var p = Game.Player;
            // XP 50 of 100 shows as 50/100 with a half-full bar. A quarter of maximum HP leaves
            // hp_0 half wide and hp_5 empty.
            p.statistics.XP = 50;
            p.statistics.HP = p.statistics.maxHP * 0.25f;
            Game.Do("frames 60");
            Assert.StartsWith("Level 0, 50/100XP   ", GameObject.Find("hud/xpText").GetComponent<Text>().text);
            Assert.EndsWith("FPS", GameObject.Find("hud/xpText").GetComponent<Text>().text);
            Assert.Equal(0.5f, GameObject.Find("hud/xpBar").GetComponent<Image>().fillAmount, 2);
            Assert.Equal(0.5f, GameObject.Find("hud/hp_0").transform.localScale.x, 2);
            Assert.Equal(0, GameObject.Find("hud/hp_5").transform.localScale.x, 2);
            Assert.Equal(0.5f, GameObject.Find("hud/mp_9").transform.localScale.x, 2);

            // tile_1_1 must show terrainMaker.getMap's texture for the player's cell, and still
            // must after walking south below z 0.
            var centre = GameObject.Find("hud/minimap/map/tile_1_1").GetComponent<RawImage>();
            Assert.Same(terrainMaker.getMap(p.characterX, p.characterZ), centre.texture);
            var map = GameObject.Find("hud/minimap/map").GetComponent<RectTransform>();
            // offsetMax is localPosition + sizeDelta·(1 − pivot), e.g. (0, 0) + (200, 200)·0.5 =
            // (100, 100). One press must change it and three must restore it, so it repeats every
            // three presses.
            Vector2 before = map.offsetMax;
            Game.Do("button hud/minimap/map change\nframes 1");
            Assert.NotEqual(before, map.offsetMax);
            Game.Do("button hud/minimap/map change\nbutton hud/minimap/map change\nframes 1");
            Assert.Equal(before, map.offsetMax);
            Game.Do("key S 400");
            Assert.True(p.characterZ < 0);
            Assert.Same(terrainMaker.getMap(p.characterX, p.characterZ), centre.texture);
        });
    }

    [Fact]
    public void PauseQualityPanelsAndEscape()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20\nkey B");
            var bear = GameObject.Find("bear").transform;
            Vector3 at = bear.position;
            // While paused, holding W for 30 must leave the bear where it was.
            Game.Do("key W 30");
            Assert.True(globalVariables.paused);
            Assert.Equal(at, bear.position);
            int z = Game.Player.characterZ;
            // Unpaused, 12 frames of W move the player exactly one cell in z. The button then
            // pauses just as the key does.
            Game.Do("key B\nkey W 12\nbutton globalVariables SetPaused true");
            Assert.Equal(z + 1, Game.Player.characterZ);
            Assert.True(globalVariables.paused);
            // One quality press after unpausing gives level 1, and two more give 0, where the
            // player's shadow projector is off.
            Game.Do("button globalVariables SetPaused false\nbutton hud/qualityButton change");
            Assert.False(globalVariables.paused);
            Assert.Equal(1, QualitySettings.level);
            Game.Do("button hud/qualityButton change\nbutton hud/qualityButton change\nframes 1");
            Assert.Equal(0, QualitySettings.level);
            Assert.False(GameObject.Find("me/shadow").GetComponent<Projector>().enabled);
            Game.Do("button hud/questButton Change");
            Assert.True(GameObject.Find("canvas/characterUI"));
            Game.Do("key Escape\nframes 5");
            Assert.True(Engine.quit);
        });
    }

    [Fact]
    public void TheTextureCodecRoundTrips()
    {
        Game.Run(() =>
        {
            Game.Play("frames 2");
            var codec = GameObject.Find("formatowanie").GetComponent<formatowanie>();
            // The old texture is kept so each of its 40×30 pixels can be compared with the new t1
            // through the private GetIntColor packer.
            Texture2D original = codec.t1;
            MethodInfo pack = typeof(formatowanie).GetMethod("GetIntColor", BindingFlags.NonPublic | BindingFlags.Instance);
            Game.Do("key F");
            // The compressed bit count, not the pixel count.
            object bits = typeof(formatowanie).GetField("size", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(codec);
            Assert.Contains("\n" + bits + " vs 38400\n", Game.Out.ToString());
            Assert.NotSame(original, codec.t1);
            for (int x = 0; x < 40; x++)
                for (int y = 0; y < 30; y++)
                    Assert.Equal(pack.Invoke(codec, new object[] { original.GetPixel(x, y) }), pack.Invoke(codec, new object[] { codec.t1.GetPixel(x, y) }));
        });
    }

    [Fact]
    public void PlanesAreAddedAndRemovedNewestFirst()
    {
        Game.Run(() =>
        {
            Game.Play("frames 70\nbutton planeTest AddPlane\nbutton planeTest AddPlane\nframes 1");
            Assert.Matches("^2 6[01]$", GameObject.Find("hud/planeText").GetComponent<Text>().text);
            Assert.Equal(2, GameObject.Find("plane(Clone)").transform.position.z + 1);
            Game.Do("button planeTest RemovePlane\nframes 1");
            Assert.Equal(1, GameObject.Find("plane(Clone)").transform.position.z);
            Assert.StartsWith("1 ", GameObject.Find("hud/planeText").GetComponent<Text>().text);
            // Past the first thousand the count goes on, and the newest still goes first.
            Game.Do(string.Concat(Enumerable.Repeat("button planeTest AddPlane\n", 999)) + "button planeTest RemovePlane\nframes 1");
            Assert.StartsWith("999 ", GameObject.Find("hud/planeText").GetComponent<Text>().text);
            Assert.Equal("", Game.Err.ToString());
        });
    }

    [Fact]
    public void TaskIdsStartAtZeroThenTakeAFreeKey()
    {
        // Outside Game.Run this test shares its load context's static task table, so it replaces
        // the table first. The first task then gets id 0, and the second gets another id under
        // which it is stored.
        taskHandler.tasks = new System.Collections.Generic.Dictionary<int, task>();
        var first = new task(1);
        var second = new task(1);
        Assert.Equal(0, first.id);
        Assert.NotEqual(0, second.id);
        Assert.Same(second, taskHandler.tasks[second.id]);
    }

    [Fact]
    public void AHumanoidWearsSevenPieces()
    {
        Game.Run(() =>
        {
            Game.Play("frames 2");
            var merchant = GameObject.Find("merchant");
            // The merchant's direct children that have a MeshRenderer, apart from m8, must be
            // these seven in child order, all in material cloth_0.
            var pieces = merchant.transform.Cast<Transform>().Where(t => t.GetComponent<MeshRenderer>() != null && t.name != "m8").ToList();
            Assert.Equal(new[] { "head(Clone)", "torso(Clone)", "leftArm(Clone)", "rightArm(Clone)", "leftLeg(Clone)", "rightLeg(Clone)", "cape(Clone)" }, pieces.Select(t => t.name));
            Assert.All(pieces, t => Assert.Equal("cloth_0", t.GetComponent<MeshRenderer>().material.name));

        });
    }

    [Fact]
    public void SmallBehaviours()
    {
        Game.Run(() =>
        {
            Game.Play("frames 20\nkey W 40\nframes 5");
            // The floor under the player, inside the house, shows its occupied state.
            var floor = terrainMaker.loadedBlocks[40 * 1000 + 41].transform.Cast<Transform>().First(t => t.name == "floor(Clone)");
            Assert.True(floor.Find("occupied").gameObject.activeSelf);
            Assert.False(floor.Find("empty").gameObject.activeSelf);

            var block = terrainMaker.loadedBlocks[40 * 1000 + 30].GetComponent<waves>();
            // With ShallMove on, the block's y must change within 30 frames yet stay within 1.2 of
            // its start.
            block.ShallMove = true;
            float y0 = block.transform.position.y;
            Game.Do("frames 30");
            Assert.NotEqual(y0, block.transform.position.y);
            Assert.InRange(block.transform.position.y, y0 - 1.2f, y0 + 1.2f);

            var cam = GameObject.Find("cam");
            // The camera sits at the player's position plus follow.pr, and the shadow keeps a 90°
            // x rotation.
            Assert.Equal(Game.Player.transform.position + cam.GetComponent<follow>().pr, cam.transform.position);
            Assert.Equal(Quaternion.Euler(90, 0, 0).eulerAngles, GameObject.Find("me/shadow").transform.rotation.eulerAngles);
            // Moving origin off zero is undone within one frame.
            GameObject.Find("origin").transform.position = Vector3.one;
            Game.Do("frames 1");
            Assert.Equal(Vector3.zero, GameObject.Find("origin").transform.position);
            Assert.NotEqual(0, GameObject.Find("campfire").transform.rotation.eulerAngles.y);
            Assert.NotEqual(Color.white, GameObject.Find("campfire").GetComponent<ParticleSystem>().startColor);

            Game.Do("button hud/questButton Change\nframes 1");
            var quests = GameObject.Find("canvas/characterUI/questUI").GetComponent<RectTransform>();
            // The quest window's height is 3·600·0.2 = 360 and its title font is (int)(30·0.8) =
            // 24. An entry's maximum text size is 3, and the messenger text font is 24.
            Assert.Equal(3 * 600 * 0.2f, quests.sizeDelta.y, 2);
            Assert.Equal((int)(30 * 0.8f), GameObject.Find("canvas/characterUI/questUI/questName").GetComponent<Text>().fontSize);
            Assert.Equal(3, GameObject.Find("canvas/characterUI/questUI/questEntry(Clone)/quest").GetComponent<Text>().resizeTextMaxSize);
            Assert.Equal(24, GameObject.Find("canvas/messanger/text").GetComponent<Text>().fontSize);
        });
    }
}
